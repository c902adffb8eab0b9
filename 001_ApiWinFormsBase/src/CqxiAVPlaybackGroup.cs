/*
 * Declares the listener contract for a playback group inside a struct fixed at 100 bytes. The
 * Reply methods report the result of group requests such as activating, playing, stopping and
 * moving. The Event methods receive only the ID of the playback they concern.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 100)]
public struct CqxiAVPlaybackGroup
{
	public unsafe interface IAVPlaybackGroupListener
	{
		void OnActivatePlaybacksReply(e_CQ_RESULT result);
		void OnDeactivatePlaybacksReply(e_CQ_RESULT result);
		void OnDeactivateGivenPlaybacksReply(e_CQ_RESULT result);
		void OnStartPlayReply(e_CQ_RESULT result);
		void OnStopPlayReply(e_CQ_RESULT result);
		void OnMoveReply(e_CQ_RESULT result);
		void OnMoveToTimeReply(e_CQ_RESULT result);
		void OnGetPlaybackTimeLimitsReply(
				uint			playbackID, 
				e_CQ_RESULT		result,
				s_QS_MoreInfoDBGetTimeLimits* pMoreInfo,
				uint			nContextID);

		void OnPlayEofStoppedEvent(uint playbackID);
		void OnPlaybackPlayFrameEvent(uint playbackID);
		void OnSiteConnectionDownEvent(uint playbackID);
		void OnDatabaseDownEvent(uint playbackID);
		void OnPlaybackDownEvent(uint playbackID);
	} // IAVPlaybackGroupListener
} // CqxiAVPlaybackGroup
