using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class CWinFormsLibLoader
    {
        private string m_strAppName;

        public string AppName
        {
            get { return m_strAppName; }
        }

        /// <summary>
        /// Starts the library for the host application: keeps its name and starts the base
        /// WinForms library (and through it the control kit) under it, with the same recorder.
        /// </summary>
        private unsafe void InitializeWinFormsLib(sbyte* strAppName)
        {
            m_strAppName = (strAppName != null) ? new string(strAppName) : string.Empty;
            CqwLoader.GetInstance(m_pRecorder, strAppName);
        }

        /// <summary>Before the host closes: ends the base library that InitializeWinFormsLib started.</summary>
        private unsafe void BeforeAppClose()
        {
            CqwLoader.GetInstance(m_pRecorder, null).Dispose();
        }
    }
}
