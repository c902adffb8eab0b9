/*
 * Request to change live camera quality and mode. It is built on CqwVideoAreaRectRequest rather
 * than the area-level base used by CqwChangeLiveCamerasParametersRequest. Both values are plain
 * UInt32 fields starting at 0.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwChangeLiveCameraParametersRequest : CqwVideoAreaRectRequest
    {
        /// <summary>
        /// There are no range checks: any UInt32 is stored as given, and 0 stays if the value is
        /// never set.
        /// </summary>
        UInt32 m_uQuality = 0;
        UInt32 m_uMode = 0;
        
        public CqwChangeLiveCameraParametersRequest()
            : base(RequestType.ChangeLiveCameraParameters)
        {
        }

        /// <summary>
        /// Empty, so Dispose(true) effectively only calls base.Dispose(true).
        /// </summary>
        private void CleanAllLocalResources()
        {
        }

        public UInt32 Quality
        {
            get { return m_uQuality; }
            set { m_uQuality = value; }
        }

        public UInt32 Mode
        {
            get { return m_uMode; }
            set { m_uMode = value; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            if (bToClean)
            {
                try
                {
                    CleanAllLocalResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
