/*
 * Playback activation request that adds database-information and initial-time pointers to the
 * device fields. One constructor picks between normal and quick playback. The parameterless one,
 * used by CqwAppendAudioToPlaybackRequest, stays at ActivatePlayback.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public partial class CqwActivatePlaybackVideoRequest : CqwActivateDeviceRequest
    {
        unsafe s_QS_DBInformation* m_pDbInfo = null;
        unsafe s_QS_Time* m_pInitTime = null;

        public unsafe CqwActivatePlaybackVideoRequest([MarshalAs(UnmanagedType.U1)]Boolean bIsQuickPlayback)
            : base(RequestType.ActivatePlayback)
        {
            Boolean bInitSuccess = false;
            try
            {
                // The base sets ActivatePlayback and true overwrites it, so true gives
                // ActivateQuickPlayback and false keeps ActivatePlayback.
                if (bIsQuickPlayback)
                {
                    m_eRequestType = RequestType.ActivateQuickPlayback;
                }

                bInitSuccess = true;
            }
            finally
            {
                // If anything throws before bInitSuccess is set, the base's Dispose(true) releases
                // what the base built. This class's CleanAllLocalResources is skipped on that
                // path.
                if (!bInitSuccess)
                {
                    base.Dispose(true);
                }
            }
        }
        public unsafe CqwActivatePlaybackVideoRequest()
            : base(RequestType.ActivatePlayback)
        {
        }

        /// <summary>
        /// Read-only pointers, null until assigned.
        /// </summary>
        public unsafe s_QS_DBInformation* DbInformation
        {
            get { return m_pDbInfo; }
        }

        public unsafe s_QS_Time* InitTime
        {
            get { return m_pInitTime; }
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
