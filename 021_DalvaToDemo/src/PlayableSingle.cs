/*
 * Implements IPlayable over one CvnPlayback that holds at most one assigned playback at a time.
 * AddVideoPlayback only stores the site, database, device and start time on the playback and
 * remembers the id and target control. The video window is bound later, in RequestActivate, using
 * the control's whole client area. m_isAssigned gates assignment and GetPlaybackIds.
 * RemoveInactivePlaybacks and RequestDeactivateGivenPlaybacks both clear it, which allows a new
 * playback to be added.
 */
using System;
using System.Collections.Generic;
using DalvaTo;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

namespace DalvaToDemo {
		class PlayableSingle : IPlayable {
				public PlayableSingle(CvnRecorder recorder) {
						// The device type is fixed to Camera for every playback this instance
						// handles.
						m_playback = new CvnPlayback(recorder, MqsDeviceType.Camera, true);
						m_playback.PlaybackPlayEofEvent += HandlePlaybackPlayEofStopped;
						m_isAssigned = false;
				}

				public void Dispose() {
						m_playback.Dispose();
				}

				public bool IsMultiPlaybackSupported() {
						return false;
				}

				public bool AddVideoPlayback(uint playbackID, IPAddress dbSiteIP, MqsSiteType dbSiteType, MqsSiteID dbSiteID, MqsDBInformation dbInfo, MqsDeviceAddress devAddr, DateTime initTime, Control targetControl, Rectangle targetRectangle) {
						/// Single Playback can NOT make playback-group that is composed of multple playbacks
						if(m_isAssigned) {
								return false;
						}

						m_playback.AssistantSiteType = dbSiteType;
						m_playback.AssistantSiteID = dbSiteID;
						m_playback.DbInformation = dbInfo;
						m_playback.AssistantSiteIP = dbSiteIP;

						m_playback.DeviceAddress = devAddr;
						m_playback.InitTime = initTime;

						m_playbackID = playbackID;
						m_targetControl = targetControl;
						m_targetRectangle = targetRectangle;

						m_isAssigned = true;

						return true;
				}

				public bool RemoveInactivePlaybacks() {
						// clear assigned playback
						m_isAssigned = false;
						return true;
				}

				/// <summary>
				/// Gives a list of zero or one ids, depending on whether a playback is assigned.
				/// </summary>
				public List<uint> GetPlaybackIds() {
						List<uint> idList = new List<uint>();
						if(m_isAssigned) {
								idList.Add(m_playbackID);
						}
						return idList;
				}

				/// <summary>
				/// The ids and callback are ignored: only the flag is cleared, and
				/// CompletedImmediately is returned without calling replyCallback.
				/// </summary>
				public MqsResult RequestDeactivateGivenPlaybacks(IEnumerable<uint> playbackIds, ActionReplyCallback replyCallback) {
						// clear assigned playback
						m_isAssigned = false;

						return MqsResult.CompletedImmediately;
				}

				public event SimpleEventCallback PlayEofStoppedEvent;

				public bool AskRefreshVideoOutputs() {
						return m_playback.AskRefreshVideoOutput();
				}
				/// <summary>
				/// With only one playback, the end of play is final, so the outer event is raised
				/// at once. It needs a subscriber attached beforehand.
				/// </summary>
				private void HandlePlaybackPlayEofStopped() {
						MessageBox.Show("Playback - Play has been auto-stopped because of EOF", "Information", MessageBoxButtons.OK);
						PlayEofStoppedEvent();
				}

				public bool RequestActivate(ActionReplyCallback replyCallback) {
						// Requires an earlier AddVideoPlayback, because m_targetControl is set
						// only there. The rectangle is read at activation time, so the control's
						// current size is used.
						Rectangle rect = m_targetControl.ClientRectangle;
						MqsWinRect mqsRect = new MqsWinRect(rect.Left, rect.Top, rect.Right, rect.Bottom);
						return m_playback.RequestActivate(m_targetControl.Handle, mqsRect, replyCallback);
				}

				public bool RequestDeactivate(ActionReplyCallback replyCallback) {
						return m_playback.RequestDeactivate(replyCallback);
				}

				public bool RequestGetLimits(CvnPlayback.GetTimeLimitsReplyCallback callback) {
						// The callback goes straight to the playback, with 47u as the request id.
						return m_playback.RequestGetTimeLimits(47u, callback);
				}

				public PlaybackPlayParams GetPlaybackPlayParams() {
						return m_playback.GetPlaybackPlayParams();
				}

				public bool RequestStartPlay(int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ActionReplyCallback replyCallback) {
						return m_playback.RequestStartPlay(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, replyCallback);
				}

				public bool RequestStopPlay(ActionReplyCallback replyCallback) {
						return m_playback.RequestStopPlay(replyCallback);
				}


				private CvnPlayback m_playback;
				private uint m_playbackID;
				private Control m_targetControl;
				private Rectangle m_targetRectangle;
				private bool m_isAssigned;
		}
}
