/*
 * Request for appending audio to a playback. It reuses the playback and device fields and changes
 * only the request type.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwAppendAudioToPlaybackRequest : CqwActivatePlaybackVideoRequest
    {
        /// <summary>
        /// The implicit base() call sets ActivatePlayback first, and the body then replaces it, so
        /// the finished object reports AppendAudioToPlayback.
        /// </summary>
        public CqwAppendAudioToPlaybackRequest()
        {
            Boolean bInitSuccess = false;
            try
            {
                m_eRequestType = RequestType.AppendAudioToPlayback;
                
                bInitSuccess = true;
            }
            finally
            {
                // On failure it disposes through CqwActivatePlaybackVideoRequest.Dispose(true),
                // which runs that level's cleanup and continues down the chain.
                if (!bInitSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        private void CleanAllLocalResources()
        {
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
