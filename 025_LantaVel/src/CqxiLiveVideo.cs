/*
 * Declares a 1360-byte value type with no managed fields, internal to its assembly, and the
 * listener for live video. Every callback takes a CqxiLiveVideo pointer as its first argument, so
 * one listener can serve several instances and tell them apart by address. The callbacks split
 * into replies (activation, recording, picture settings, master role, bitmap, PTZ dialog and
 * actions) and events (frames, format and name changes, and down notifications).
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1360)]
[System.Runtime.CompilerServices.UnsafeValueType]
internal struct CqxiLiveVideo
{
    /// <summary>
    /// Although declared public, this interface cannot be reached outside the assembly, because it
    /// is nested in an internal struct.
    /// </summary>
    public interface ILiveVideoListener
    {
        /// <summary>
        /// The camera name arrives as an sbyte pointer to 8-bit characters. Turning it into a
        /// string needs an explicit conversion such as new string(sbyte*), which reads up to the
        /// first zero byte.
        /// </summary>
        unsafe void OnActivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszCameraName);

        unsafe void OnDeactivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        /// <summary>
        /// hDb gives the database handle for the recording. The same handle type returns in the
        /// stop reply and in OnRecordingDownEvent.
        /// </summary>
        unsafe void OnStartLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb);

        unsafe void OnStopLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb);

        /// <summary>
        /// Only the instance pointer is passed, with no result code for stopping all recordings.
        /// </summary>
        unsafe void OnStopAllLiveVideoRecordingsReply(CqxiLiveVideo* pVideo);

        unsafe void OnSetPictureSettingsReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo);

        unsafe void OnChangeLiveCameraParametersReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo);

        unsafe void OnRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnAcknowledgeRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnGetCurrentBitmapReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo);

        /// <summary>
        /// This arrives as an event with its own more-info, while requesting and acknowledging the
        /// master role each have their own reply.
        /// </summary>
        unsafe void OnGotRequestToBeMasterEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo);

        /// <summary>
        /// Live frames share s_QS_MoreInfoLiveFrame with the live audio listener; converted frames
        /// use a separate more-info type.
        /// </summary>
        unsafe void OnNewLiveVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo);

        unsafe void OnNewConvertedVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo);

        unsafe void OnPictureSettingsChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo);

        unsafe void OnVideoFormatChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo);

        /// <summary>
        /// The new name arrives as an sbyte pointer, in the same form as the name given on
        /// activation.
        /// </summary>
        unsafe void OnDeviceNameChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszNewCameraName);

        /// <summary>
        /// Down events carry no result code; the recording one adds the affected database handle.
        /// </summary>
        unsafe void OnLiveVideoDownEvent(CqxiLiveVideo* pVideo);

        unsafe void OnRecordingDownEvent(CqxiLiveVideo* pVideo, s_QS_DB* hDb);

        unsafe void OnLiveVideoControlModeChangedEvent(CqxiLiveVideo* pVideo);

        unsafe void OnEventPtzCommandError(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult);

        /// <summary>
        /// The PTZ dialog and action replies from here on carry only the instance and a result
        /// code.
        /// </summary>
        unsafe void OnReplyOpenPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyClosePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyStartPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyStopPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyShowPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyHidePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyStartPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result);

        unsafe void OnReplyStopPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
    }
}
