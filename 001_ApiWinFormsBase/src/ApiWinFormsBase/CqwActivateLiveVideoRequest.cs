/*
 * Live-video activation request: it reuses the device fields from CqwActivateDeviceRequest, fixes
 * the type to ActivateLiveVideo and adds a quality value.
 */
using System;
using System.Runtime.InteropServices;


namespace ApiWinFormsBase
{
    public class CqwActivateLiveVideoRequest : CqwActivateDeviceRequest
    {
        /// <summary>
        /// Starts at 5, unlike the change-parameter requests whose quality starts at 0. The setter
        /// takes any UInt32 without a range check.
        /// </summary>
        UInt32 m_nQuality = 5;

        public CqwActivateLiveVideoRequest()
            : base(RequestType.ActivateLiveVideo)
        {
        }

        /// <summary>
        /// Empty, so disposal here only forwards to the device-level Dispose.
        /// </summary>
        private void CleanAllLocalResources()
        {
        }

        public UInt32 Quality
        {
            get { return m_nQuality; }
            set { m_nQuality = value; }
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
