/*
 * Declares the live video listener inside a struct fixed at 1360 bytes. The first argument of
 * every callback is a CqxiLiveVideo pointer, so a listener shared by several live videos can tell
 * them apart by it. Replies cover activation, recording, picture settings, camera parameters,
 * master control and PTZ dialogs and actions. Events report new frames, format, name and
 * control-mode changes, and the loss of video or recording.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1360)]
public struct CqxiLiveVideo
{
	unsafe public interface ILiveVideoListener
	{
		/// <summary>
		/// The camera name arrives as a raw sbyte pointer, not as a managed string. It must be
		/// converted, for example with new string(sbyte*), before use.
		/// </summary>
		unsafe void OnActivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszCameraName);
		unsafe void OnDeactivateLiveVideoReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		/// <summary>
		/// The start and stop recording replies carry the s_QS_DB handle, and OnRecordingDownEvent
		/// receives it too, so a recording can be identified across these calls.
		/// </summary>
		unsafe void OnStartLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb);
		unsafe void OnStopLiveVideoRecordingReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_DB* hDb);
		unsafe void OnStopAllLiveVideoRecordingsReply(CqxiLiveVideo* pVideo);
		unsafe void OnSetPictureSettingsReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo);
		unsafe void OnChangeLiveCameraParametersReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo);
		unsafe void OnRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnAcknowledgeRequestToBeMasterReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnGetCurrentBitmapReply(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo);
		unsafe void OnGotRequestToBeMasterEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo);
		unsafe void OnNewLiveVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo);
		unsafe void OnNewConvertedVideoFrameEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo);
		unsafe void OnPictureSettingsChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo);
		unsafe void OnVideoFormatChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo);
		unsafe void OnDeviceNameChangedEvent(CqxiLiveVideo* pVideo, e_CQ_RESULT result, sbyte* pszNewCameraName);
		unsafe void OnLiveVideoDownEvent(CqxiLiveVideo* pVideo);
		unsafe void OnRecordingDownEvent(CqxiLiveVideo* pVideo, s_QS_DB* hDb);
		unsafe void OnLiveVideoControlModeChangedEvent(CqxiLiveVideo* pVideo);
		unsafe void OnEventPtzCommandError(CqxiLiveVideo* pVideo, e_CQ_RESULT eResult);
		unsafe void OnReplyOpenPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyClosePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyStartPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyStopPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyShowPtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyHidePtzDialog(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyStartPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
		unsafe void OnReplyStopPtzAction(CqxiLiveVideo* pVideo, e_CQ_RESULT result);
	}; // ILiveVideoListener
}; // CqxiLiveVideo
