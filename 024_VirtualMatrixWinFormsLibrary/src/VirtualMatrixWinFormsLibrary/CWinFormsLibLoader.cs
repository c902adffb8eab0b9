using System;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// WinForms library Loader
    /// </summary>
    public partial class CWinFormsLibLoader : IDisposable
    {
        /// <summary>
        /// singleton instance of loader
        /// </summary>
        static CWinFormsLibLoader m_instance = null;
        /// <summary>
        /// managed Recorder object
        /// </summary>
        private unsafe CqRecorder* m_pRecorder;
        
        /// <summary>
        /// get singleton instance of loader
        /// </summary>
        /// <param name="pRecorder">[input] managed Recorder object</param>
        /// <param name="strAppName">[input] The loader initialization AppName</param>
        /// <returns>singleton instance of loader</returns>
        public static unsafe CWinFormsLibLoader GetInstance(CqRecorder * pRecorder, sbyte* strAppName)
        {
            // The arguments are used only on the first call; later calls ignore them and return
            // the existing instance.
            if (m_instance == null)
            {
                m_instance = new CWinFormsLibLoader(pRecorder, strAppName);
            }

            // Dispose does not clear m_instance, so calls after Dispose return the same object.
            return m_instance;
        }

        /// <summary>
        /// To prevent external applications from instantiation directly by the new method
        /// </summary>
        private unsafe CWinFormsLibLoader(CqRecorder* pRecorder, sbyte* strAppName)
        {
            m_pRecorder = pRecorder;
            //Loader initializate
            this.InitializeWinFormsLib(strAppName);
        }

        /// <summary>
        /// IDispose: Explicit cleaning WinFormsLibLoader object
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches call ReleaseAll, so BeforeAppClose runs whether or not the object is
            // disposed explicitly.
            if (disposing)
            {
                ReleaseAll();
            }
            else
            {
                ReleaseAll();
            }
        }

        private void ReleaseAll()
        {
            this.BeforeAppClose();

        }

        /// <summary>
        /// IDisposable: Disposing of WinFormsLibLoader Object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already run BeforeAppClose, so the finaliser call is skipped.
            GC.SuppressFinalize(this);
        }
    }
}
