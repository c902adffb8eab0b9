/*
 * Defines an opaque, fixed-size value type for a native live-video object and the listener
 * interface that object uses to report back. Every listener method takes the video object by
 * pointer as its first argument, so one listener can serve several objects and tell them apart.
 * Command replies generally carry an e_CQ_RESULT, and some also carry a MoreInfo or database
 * pointer. Events and the PTZ replies follow.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace SeltaRix
{
    /// <summary>
    /// The struct declares no fields, so managed code sees 1360 bytes with no members; it can only
    /// be used as storage of that size or through a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1360)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct CqxiLiveVideo
    {
        /// <summary>
        /// The interface is marked unsafe because every method takes raw pointers, so each
        /// implementation needs an unsafe context too.
        /// </summary>
        public unsafe interface ILiveVideoListener
        {
            //---------------------------------------------------------
            // Asynchronous Callbacks

            // Called after an ActivateLiveVideo command has completed
            void OnActivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszCameraName);

            // Called after a DeactivateLiveVideo command has completed
            void OnDeactivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            // Called after a StartLiveVideoRecording command has completed
            void OnStartLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb);

            // Called after a StopLiveVideoRecording command has completed
            void OnStopLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb);

            // Called after a StopAllLiveVideoRecordings command has completed
            void OnStopAllLiveVideoRecordingsReply(CqxiLiveVideo* pVideo);

            // Called after a SetPictureSettings command has completed
            void OnSetPictureSettingsReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo);

            // Called after a ChangeLiveCameraParameters command has completed
            void OnChangeLiveCameraParametersReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo);

            // Called after a RequestToBeMaster command has completed
            void OnRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            // Called after a AcknowledgeRequestToBeMaster command has completed
            void OnAcknowledgeRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            // Called after a GetCurrentBitmap command has completed
            void OnGetCurrentBitmapReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo);

            //---------------------------------------------------------
            // Events

            void OnGotRequestToBeMasterEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo);

            /// <summary>
            /// Like most events here, it pairs a result code with a pointer to a MoreInfo struct
            /// whose type differs per event, so each handler must read only its own struct type.
            /// </summary>
            void OnNewLiveVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo);

            void OnNewConvertedVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo);

            void OnPictureSettingsChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo);

            void OnVideoFormatChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo);

            /// <summary>
            /// The new name arrives as a raw sbyte* pointer, as in OnActivateLiveVideoReply, so the
            /// handler has to convert it to a string itself.
            /// </summary>
            void OnDeviceNameChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszNewCameraName);

            /// <summary>
            /// This event carries only the video pointer, with no result code.
            /// </summary>
            void OnLiveVideoDownEvent(CqxiLiveVideo* pVideo);

            /// <summary>
            /// Passes the same s_QS_DB handle type as the start and stop recording replies, so a
            /// handler can match it against the recordings it holds.
            /// </summary>
            void OnRecordingDownEvent(CqxiLiveVideo* pVideo, s_QS_DB* hDb);

            /// <summary>
            /// No result or details come with this event.
            /// </summary>
            void OnLiveVideoControlModeChangedEvent(CqxiLiveVideo* pVideo);

            /// <summary>
            /// The result parameter is named eResult here, unlike the other callbacks.
            /// </summary>
            void OnEventPtzCommandError(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult);

            /// <summary>
            /// Each PTZ reply from here on carries only a result code, with no MoreInfo pointer.
            /// </summary>
            void OnReplyOpenPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyClosePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyStartPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyStopPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyShowPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyHidePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyStartPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

            void OnReplyStopPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
        }
    }
}
