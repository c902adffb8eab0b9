using System.Windows.Forms;

namespace WinFormEx
{
    public partial class VelverioLoader
    {
        private string m_strAppName;

        /// <summary>
        /// Starts the control library for the host application: keeps its name and turns on the
        /// visual styles the skinned controls are drawn over.
        /// </summary>
        private unsafe void InitializeWinFormsLib(sbyte* strAppName)
        {
            m_strAppName = (strAppName != null) ? new string(strAppName) : string.Empty;
            Application.EnableVisualStyles();
        }
    }
}
