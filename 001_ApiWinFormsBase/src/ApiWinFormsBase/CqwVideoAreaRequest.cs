/*
 * Abstract base for requests aimed at a video area: each carries a request kind, set by the
 * constructor and read through Type, plus an inner-request flag that starts false. Disposal
 * follows the standard pattern, where the public Dispose calls the virtual Dispose(true) and then
 * suppresses finalization.
 */
using System;

namespace ApiWinFormsBase
{
    public abstract class CqwVideoAreaRequest : IDisposable
    {
        public enum RequestType
        {
            ActivateLiveVideo,
            ActivatePlayback,
            DeactivateVideo,
            DeactivateVideos,
            ChangeRectanglesMode,
            MovePlayback,
            StartPlay,
            StopPlay,
            ChangeLiveCameraParameters,
            ChangeLiveCamerasParameters,
            SetPictureSettings,
            ShowPtzArrows,
            ActivateDatabase,
            DeactivateDatabase,
            StartLiveCameraRecording,
            StopLiveCameraRecording,
            SelectNextRectangle,
            ActivateQuickPlayback,
            AppendAudioToPlayback
        }

        protected RequestType m_eRequestType;
        private bool m_bIsInnerRequest;

        public CqwVideoAreaRequest(RequestType eRequestType)
        {
            m_eRequestType = eRequestType;
            m_bIsInnerRequest = false;
        }

        /// <summary>
        /// Subclasses override this to free their own resources; managed cleanup runs only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeManagedResources();
            }
        }

        private void DisposeManagedResources()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            // Skips finalization for this object, since Dispose(true) has already run the cleanup.
            GC.SuppressFinalize(this);
        }

        public RequestType Type
        {
            get { return m_eRequestType; }
        }

        /// <summary>
        /// Starts false from the constructor, and any holder of the request may change it.
        /// </summary>
        public bool IsInnerRequest
        {
            get { return m_bIsInnerRequest; }
            set { m_bIsInnerRequest = value; }
        }
    }
}
