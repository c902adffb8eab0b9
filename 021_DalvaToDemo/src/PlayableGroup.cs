/*
 * Implements IPlayable over a CvnPlaybackGroup, mostly by forwarding each call. AddVideoPlayback
 * converts the WinForms rectangle to an MqsWinRect and passes the control's window handle. Each
 * per-playback end-of-file event is shown to the user, and PlayEofStoppedEvent is raised only once
 * the group reports that nothing is still playing. Time limits and play parameters are read from
 * the first playback id, since the comments state that every group member shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalvaTo;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

namespace DalvaToDemo {
		class PlayableGroup : IPlayable {
				public PlayableGroup(CvnRecorder recorder) {
						m_playbackGroup = new CvnPlaybackGroup(recorder, true);
						// Subscribing here means end-of-file events from any playback added later
						// reach the handler.
						m_playbackGroup.PlaybackPlayEofEvent += HandlePlaybackPlayEofStopped;
				}

				public void Dispose() {
						m_playbackGroup.Dispose();
				}

				public bool IsMultiPlaybackSupported() {
						return true;
				}

				public bool AddVideoPlayback(uint playbackID, IPAddress dbSiteIp, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, DateTime initTime, Control targetControl, Rectangle r) {
						// MqsWinRect takes edges, not a size: a Rectangle at (10,20) of size
						// 300x200 becomes (10,20,310,220).
						MqsWinRect rect = new MqsWinRect(r.Left, r.Top, r.Right, r.Bottom);
						return m_playbackGroup.AddVideoPlayback(playbackID, dbSiteIp, dbSiteType, dbSiteID, dbInfo, devAddr, initTime, targetControl.Handle, rect);
				}

				public bool RemoveInactivePlaybacks() {
						return m_playbackGroup.RemoveInactivePlaybacks();
				}

				public MqsResult RequestDeactivateGivenPlaybacks(IEnumerable<uint> playbackIds, ActionReplyCallback replyCallback) {
						return m_playbackGroup.RequestDeactivateGivenPlaybacks(playbackIds, replyCallback);
				}

				public List<uint> GetPlaybackIds() {
						return m_playbackGroup.GetPlaybackIDs();
				}

				/// <summary>
				/// Each playback is asked separately; the per-id results are not checked, so this
				/// returns true even for an empty group.
				/// </summary>
				public bool AskRefreshVideoOutputs() {
						foreach(uint playbackID in m_playbackGroup.GetPlaybackIDs()) {
								m_playbackGroup.AskRefreshPlaybackVideoOutput(playbackID);
						}
						return true;
				}

				public event SimpleEventCallback PlayEofStoppedEvent;

				/// <summary>
				/// One playback reaching end of file may leave others playing, so the outer event
				/// waits until IsPlayingNow is false. Because the event is invoked directly, a
				/// subscriber must be attached before any playback can reach end of file.
				/// </summary>
				private void HandlePlaybackPlayEofStopped(uint playbackID) {
						MessageBox.Show("Playback (id=" + playbackID + ") - Play has been auto-stopped because of EOF", "Information", MessageBoxButtons.OK);

						if(!m_playbackGroup.IsPlayingNow()) {
								PlayEofStoppedEvent();
						}
				}

				public bool RequestActivate(ActionReplyCallback replyCallback) {
						return m_playbackGroup.RequestActivatePlaybacks(replyCallback);
				}

				public bool RequestDeactivate(ActionReplyCallback replyCallback) {
						return m_playbackGroup.RequestDeactivatePlaybacks(replyCallback);
				}

				/// <summary>
				/// With no playbacks this returns true without sending a request, so the callback
				/// never runs. The lambda drops the playback id to fit the single-playback callback
				/// shape.
				/// </summary>
				public bool RequestGetLimits(CvnPlayback.GetTimeLimitsReplyCallback callback) {
						List<uint> playbackIDs = GetPlaybackIds();
						if(0 < playbackIDs.Count) {
								// All playbacks in the same group has the same playback limits.
								// So it is sufficient to get the limits of one playback among them.
								// (Here picking the first one.)
								if(!m_playbackGroup.RequestGetPlaybackLimits(playbackIDs[0], 43u, (uint playbackID, MqsResult result, uint nRequestID, TimePair limits) => { callback(result, nRequestID, limits); })) {
										// Failed to request getting Playback Time Limits
										return false;
								}
						}

						return true;
				}

				/// <summary>
				/// Returns null for an empty group, so callers must check the result.
				/// </summary>
				public PlaybackPlayParams GetPlaybackPlayParams() {
						List<uint> playbackIDs = GetPlaybackIds();
						if(0 < playbackIDs.Count) {
								// All playbacks in the same group has the same PlaybackPlayParams.
								// So it is sufficient to get the params of one playback among them.
								// (Here picking the first one.)
								PlaybackPlayParams playParams = m_playbackGroup.GetPlaybackPlayParams(playbackIDs[0]);
								return playParams;
						}
						return null;
				}

				public bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ActionReplyCallback replyCallback) {
						return m_playbackGroup.RequestStartPlay(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, replyCallback);
				}

				public bool RequestStopPlay(ActionReplyCallback replyCallback) {
						return m_playbackGroup.RequestStopPlay(replyCallback);
				}

				private CvnPlaybackGroup m_playbackGroup;
		}
}
