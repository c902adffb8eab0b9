/*
 * Carries quality and mode changes at the video-area level. It derives from CqwVideoAreaRequest,
 * where CqwChangeLiveCameraParametersRequest uses the rect-level base. Otherwise the two classes
 * match field for field.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwChangeLiveCamerasParametersRequest : CqwVideoAreaRequest
    {
        /// <summary>
        /// Both default to 0 and accept any UInt32 unchecked.
        /// </summary>
        UInt32 m_uQuality = 0;
        UInt32 m_uMode = 0;

        public CqwChangeLiveCamerasParametersRequest()
            : base(RequestType.ChangeLiveCamerasParameters)
        {
        }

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
            // The finally guarantees the base disposal even if the local cleanup throws, although
            // the empty CleanAllLocalResources here cannot throw.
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
