/*
 * Keeps one static loader that is created on first request from a native recorder pointer and an
 * application name, and gives it the standard dispose pattern.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace WinFormEx
{
    public partial class VelverioLoader : IDisposable
    {
        private static VelverioLoader m_instance;
        private unsafe CqRecorder* m_pRecorder;

        /// <summary>
        /// Later calls return the first instance and ignore their arguments, so the recorder and
        /// name given first stay in effect.
        /// </summary>
        public static unsafe VelverioLoader GetInstance(CqRecorder* pRecorder, sbyte* strAppName)
        {
            if (m_instance == null)
            {
                m_instance = new VelverioLoader(pRecorder, strAppName);
            }
            return m_instance;
        }

        private void ReleaseUnmanaged()
        {
        }

        private unsafe VelverioLoader(CqRecorder* pRecorder, sbyte* strAppName)
        {
            this.m_pRecorder = pRecorder;
            InitializeWinFormsLib(strAppName);
        }

        private void ReleaseAll()
        {
            ReleaseUnmanaged();
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            // True comes from the public Dispose; false takes only the unmanaged release path.
            if (disposing)
            {
                ReleaseAll();
            }
            else
            {
                ReleaseUnmanaged();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Stops the runtime from finalizing an object that has already been released.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
