/*
 * Defines the common contract for driving video playback of a single camera or of a group, plus
 * the callback delegate shapes. IPlayable is disposable. Most Request methods report completion
 * through an ActionReplyCallback, and PlayEofStoppedEvent signals that play stopped at end of
 * data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DalvaTo;
using System.Net;

namespace DalvaToDemo
{
	delegate void SimpleEventCallback();

	delegate void GetLimitsReplyCallback(MqsResult result, uint nRequestID, TimePair limits);

	interface IPlayable : IDisposable {
		bool IsMultiPlaybackSupported();
		/// <summary>
		/// targetControl and the rectangle give where the video is drawn.
		/// </summary>
		bool AddVideoPlayback(uint playbackID, IPAddress dbSiteIp, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, DateTime initTime, Control targetControl, Rectangle targetRectangle);
		bool RemoveInactivePlaybacks();
		MqsResult RequestDeactivateGivenPlaybacks(IEnumerable<uint> playbackIds, ActionReplyCallback replyCallback);
		List<uint> GetPlaybackIds();
		bool AskRefreshVideoOutputs();
		bool RequestActivate(ActionReplyCallback replyCallback);
		bool RequestDeactivate(ActionReplyCallback replyCallback);
		bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ActionReplyCallback replyCallback);
		bool RequestStopPlay(ActionReplyCallback replyCallback);
		bool RequestGetLimits(CvnPlayback.GetTimeLimitsReplyCallback callback);
		PlaybackPlayParams GetPlaybackPlayParams();

		event SimpleEventCallback PlayEofStoppedEvent;
	}
}
