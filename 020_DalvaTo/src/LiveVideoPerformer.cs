/*
 * Adapts the native live-video listener callbacks to managed results and events for the owning
 * requester. Each request reply converts the native result code with ResultBuilder and passes it
 * to the CbkReplier kept for that request kind, while frame and settings events are forwarded to
 * m_owner. The getters read from the native object held in m_pLiveVideo and wrap what it returns,
 * giving null when the native side returns null. Disposal releases that native object and clears
 * the pointer, so later releases do nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DalvaTo
{
    internal partial class LiveVideoPerformer
      : CqxiLiveVideo.ILiveVideoListener
      , IDisposable
    {
        /// <summary>
        /// Requester whose FireEvent methods receive the frames and change notifications raised by
        /// this class.
        /// </summary>
        private CvnLiveVideoRequester m_owner;
        /// <summary>
        /// Native live-video object. Null means nothing is held, which GetActivationStatus reports
        /// as Off and ReleaseNative treats as already released.
        /// </summary>
        private unsafe CqxiLiveVideo* m_pLiveVideo;
        private string m_jpegSnapshotFile;
        /// <summary>
        /// Each request kind has its own replier, so an activate reply and a deactivate reply reach
        /// separate repliers.
        /// </summary>
        private readonly CbkReplier<MqsResult> m_activateReplier;
        private readonly CbkReplier<MqsResult> m_deactivateReplier;
        private readonly CbkReplier<MqsResult> m_setPictureSettingsReplier;
        private readonly CbkReplier<MqsResult> m_changeVideoFormatReplier;
        private readonly CbkReplier<MqsResult> m_getJpegSnapshotReplier;

        private void Destroy()
        {
            this.ReleaseNative();
        }
        /// <summary>
        /// Both Dispose paths call this. Setting the pointer to null after CleanUp makes a second
        /// call skip the native cleanup instead of passing the same pointer again.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (m_pLiveVideo != null)
            {
                NativeBridge.CqxiLiveVideo_CleanUp(m_pLiveVideo);
                m_pLiveVideo = null;
            }
        }

        /// <summary>
        /// Returns the status of the LiveVideoStream, on (recieving), off (not), or
        /// starting (to receive), or stopping (recieve).
        /// </summary>
        public unsafe Status GetActivationStatus()
        {
            Status status;
            // Without a native object there is no stream to query, so the status is Off.
            if (m_pLiveVideo != null)
            {
                switch (Module1.CqxLiveVideo_GetStatus((CqxLiveVideo*)m_pLiveVideo))
                {
                case CqxLiveVideo.Status.Status_Starting:
                    status = Status.Starting;
                    break;
                case CqxLiveVideo.Status.Status_On:
                    status = Status.On;
                    break;
                case CqxLiveVideo.Status.Status_Stopping:
                    status = Status.Stopping;
                    break;
                // Any native status other than starting, on or stopping, including off, maps to
                // Off.
                default:
                    status = Status.Off;
                    break;
                }
            }
            else
            {
                status = Status.Off;
            }
            return status;
        }

        /// <summary>
        /// Called when the LiveVideo request to activate has finished.
        ///
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual unsafe void OnActivateLiveVideoReply(CqxiLiveVideo* pVideo, 
            e_CQ_RESULT cqResult, sbyte* pszCameraName)
        {
            // The video pointer and camera name are not used; only the converted result reaches
            // the replier.
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            m_activateReplier.HandleReply(result);
        }

        /// <summary>
        /// Called when the LiveVideo request to deactivate has finished.
        ///
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual unsafe void OnDeactivateLiveVideoReply(CqxiLiveVideo* pVideo, 
            e_CQ_RESULT cqResult)
        {
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            m_deactivateReplier.HandleReply(result);
        }

        public virtual unsafe void OnSetPictureSettingsReply(CqxiLiveVideo* pVideo,
            e_CQ_RESULT cqResult, s_QS_MoreInfoSetPictureSettings* pMoreInfo)
        {
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            m_setPictureSettingsReplier.HandleReply(result);
        }

        /// <summary>
        /// This method is called asynchronously in response to a user requested change via CqxiLiveVideo::ChangeLiveCameraParameters().
        /// </summary>
        public virtual unsafe void OnChangeLiveCameraParametersReply(CqxiLiveVideo* pVideo,
            e_CQ_RESULT cqResult, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo)
        {
            // The native reply for a camera-parameter change is delivered through the video-format
            // replier.
            MqsResult result = ResultBuilder.ToManaged(cqResult);
            m_changeVideoFormatReplier.HandleReply(result);
        }

        /// <summary>
        /// This event signals the arrival of a camera frame from the server.
        /// 
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual unsafe void OnNewLiveVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT cqResult, s_QS_MoreInfoLiveFrame* pMoreInfo)
        {
            IEnumerable<IValnebexFrame> frameSeq = null;
            IEnumerator<IValnebexFrame> frameObjs = null;
            // The first int of the more-info block is passed as the frame handle, with 0 as the
            // second argument. One native frame event can yield several managed frames, each fired
            // separately below.
            frameSeq = ValnebexFrame.BuildFramesFromQSFrameHandle(*(int*)pMoreInfo, 0);


            if (frameSeq != null)
            {
                frameObjs = frameSeq.GetEnumerator();
                // The finally block disposes the enumerator even when a FireEvent_LiveFrame
                // handler throws partway through the sequence. Frames after the throwing one are
                // not fired.
                try
                {
                    IValnebexFrame frameObj = null;
                    while (frameObjs.MoveNext())
                    {
                        frameObj = frameObjs.Current;

                        m_owner.FireEvent_LiveFrame(frameObj);
                    }
                }
                finally
                {
                    if (frameObjs != null)
                    {
                        frameObjs.Dispose();
                    }
                }
            }

        }

        /// <summary>
        /// This event signals the arrival of a converted frame of data from the server.
        /// 
        /// Do not call code that might take a while and/or block inside this function.
        /// </summary>
        public virtual unsafe void OnNewConvertedVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT cqResult, s_QS_MoreInfoConvertToFrame* pMoreInfo)
        {
            IValnebexFrame frameObj = null;
            // Unlike live frames, a converted frame is built directly from the more-info pointer.
            // It produces at most one frame, fired through the converted-frame event.
            frameObj = ValnebexFrame.BuildFromMoreInfoConvert(pMoreInfo);

            if (frameObj != null)
            {
                m_owner.FireEvent_ConvertedLiveFrame(frameObj);
            }
        }

        public virtual unsafe void OnPictureSettingsChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT cqResult, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo)
        {
            // The more-info contents are not passed on. The owner only learns that the settings
            // changed and can call GetActualPictureSettings for the new values.
            m_owner.FireEvent_PictureSettingsChanged();
        }

        public virtual unsafe void OnVideoFormatChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT cqResult, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
        {
            m_owner.FireEvent_VideoFormatChanged();
        }

        /// <summary>
        /// This and the following notifications are received but not forwarded to the owner;
        /// nothing happens when they arrive.
        /// </summary>
        public virtual unsafe void OnGotRequestToBeMasterEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo)
        {
        }

        public virtual unsafe void OnDeviceNameChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT cqResult, sbyte* pszDeviceName)
        {
        }

        public virtual unsafe void OnLiveVideoDownEvent(CqxiLiveVideo* pVideo)
        {
        }

        public virtual unsafe void OnRecordingDownEvent(CqxiLiveVideo* pVideo,
            s_QS_DB* hDb)
        {
        }

        public virtual unsafe void OnLiveVideoControlModeChangedEvent(CqxiLiveVideo* pVideo)
        {
        }

        public virtual unsafe void OnEventPtzCommandError(CqxiLiveVideo* pVideo,
            e_CQ_RESULT cqResult)
        {
        }

        public unsafe MqsVideoFormat GetActualVideoFormat()
        {
            // Queries the actual format from the native object. A null native result gives a null
            // MqsVideoFormat, so callers must handle null.
            s_QS_VideoFormat* pQsFormat = NativeBridge.CqxLiveVideo_GetActualVideoFormat((CqxLiveVideo*)m_pLiveVideo);
            MqsVideoFormat picSettings;
            if (pQsFormat != null)
            {
                picSettings = new MqsVideoFormat(pQsFormat);
            }
            else
            {
                picSettings = null;
            }
            return picSettings;
        }
        public unsafe MqsPictureSettings GetActualPictureSettings()
        {
            // The stream object is reached by offsetting m_pLiveVideo by a fixed number of bytes,
            // so this depends on the native object's memory layout. Null settings give a null
            // result.
            s_QS_PictureSettings* pQsSettings = Module1.CqLiveVideoStream_GetPictureSettings((CqLiveVideoStream*)((byte*)m_pLiveVideo + 1060));
            MqsPictureSettings picSettings;
            if (pQsSettings != null)
            {
                picSettings = new MqsPictureSettings(pQsSettings);
            }
            else
            {
                picSettings = null;
            }
            return picSettings;
        }
        public unsafe MqsFrameDetails GetLastFrameDetails()
        {
            // Uses the same offset stream as GetActualPictureSettings. Null details from the
            // native side return null.
            s_QS_FrameDetails* pQsDetails = Module1.CqLiveVideoStream_GetFrameDetails((CqLiveVideoStream*)((byte*)m_pLiveVideo + 1060));
            MqsFrameDetails pvDetails;
            if (pQsDetails != null)
            {
                pvDetails = new MqsFrameDetails(pQsDetails);
            }
            else
            {
                pvDetails = null;
            }
            return pvDetails;
        }

        private unsafe void SetAuxilliaryParams(MqsVideoFormat vf, MqsFpsRequest fr)
        {
            // The format and the frame-rate request are applied before the two native calls, which
            // then run with false and the unknown site subtype.
            SetVideoFormat(vf);
            SetFpsRequest(fr);
            NativeBridge.CqxLiveVideo_IssueGenLockBurstReset((CqxLiveVideo*)m_pLiveVideo, false);
            NativeBridge.CqxLiveVideo_Change60HzTo59_94Hz((CqxLiveVideo*)m_pLiveVideo, e_QS_SiteSubType.QS_SITE_SUBTYPE_UNKNOWN);
        }

        /// <summary>
        /// With disposing true the call goes through Destroy, and with false it calls ReleaseNative
        /// directly. Both paths end in the same native release.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.Destroy();
            } else {
                this.ReleaseNative();
            }
        }
        public void Dispose() {
            this.Dispose(true);
            // Finalization is suppressed because the native object has already been released.
            GC.SuppressFinalize(this);
        }
    }
}
