using System;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
    public partial class CqwLoader
    {
        private string m_strAppName;

        public string AppName
        {
            get { return m_strAppName; }
        }

        public unsafe CqRecorder* Recorder
        {
            get { return m_pRecorder; }
        }

        /// <summary>
        /// Starts the library for the host application: keeps its name and starts the control kit
        /// under it, with the same recorder.
        /// </summary>
        private unsafe void InitializeWinFormsLib(sbyte* strAppName)
        {
            m_strAppName = (strAppName != null) ? new string(strAppName) : string.Empty;
            VelverioLoader.GetInstance(m_pRecorder, strAppName);
        }

        /// <summary>Ends the library: the next GetInstance starts it anew.</summary>
        private void UninitializeWinFormsLib()
        {
            if (m_instance == this)
                m_instance = null;
        }
    }
}
