/*
 * Lays out video playbacks in a grid of 1, 4, 6, 9 or 16 framed rectangles, drives them through
 * one shared playback group, and draws bookmark text on top of the video. Every public action that
 * touches the group becomes one or more request objects on a single FIFO queue. ProccessRequests
 * posts these requests one at a time and stops as soon as one is waiting for an asynchronous
 * reply; each reply handler ends in HandleReply, which resumes the queue. If playback is running
 * when the set of active playbacks changes, the queued sequence is stop, change, then start again
 * with the remembered step and speed. Video windows are child controls keyed by rectangle index,
 * and playback items, windows and bookmark record sets are linked through that index or through
 * the playback ID. Termination sets a flag that blocks new actions, tears everything down through
 * the same queue, and calls the caller's callback once the queue drains.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalvaTo;
using LorraVel.ManagedUtil;
using ApiWinFormsBase;

namespace ArchivePlayer
{
    /// <summary>
    /// Controls must hold only CapVideoWindow children. OnSizeChanged and FindVideoWindow cast
    /// every child to CapVideoWindow in their foreach loops, so any other control type added here
    /// would make them throw InvalidCastException.
    /// </summary>
    public class CapVideoArea : UserControl, IPlaybackController
    {
        #region Data structures

        // Holds data for a single video area item
        private class VideoAreaItem
        {
            /// <summary>
            /// Describes the device the item plays; FindPlaybackItem(CapDeviceInfo) matches items
            /// on this value with Equals.
            /// </summary>
            public CapDeviceInfo    deviceInfo;
            /// <summary>
            /// Set only for cameras; it stays null for microphones and any other device type, and
            /// DrawPlaybackIcons, UpdateBookmarkRecordSet and OnPlaybackEndOfFile return early for
            /// such items.
            /// </summary>
            public CapVideoWindow   videoWindow;
        };

        /// <summary>
        /// Keeps the database site data together with the playback ID, so that ChangeLayout can
        /// call AddVideoPlayback again for a hidden camera when its rectangle becomes visible,
        /// without asking the caller for that data.
        /// </summary>
        private class PlaybackItem : VideoAreaItem
        {
            /// <summary>
            /// Comes from GeneratePlaybackID and is the key used in every call to the playback
            /// group and in FindPlaybackItem(uint).
            /// </summary>
            public uint                 nID;
            public System.Net.IPAddress dbSiteIp;
            public MqsSiteType          dbSiteType;
            public MqsSiteID            dbSiteId;
            public MqsDBInformation     dbInfo;

        }

        #endregion Data structures

        #region Types

        /// <summary>
        /// Matches OnPostPlaybackFrame so that a frame notification can be handed to BeginInvoke
        /// and run on the control's thread.
        /// </summary>
        private delegate void SwitchOnPlaybackFrame(uint nPlyabckID);

        #endregion Types

        #region Delegates

        public delegate void PlaybackLayoutChangedEventHandler(List<CapDeviceInfo> aDevices);
        public delegate void PlaybackLimitsChangedEventHandler(TimePair playbackTime);
        public delegate void CurrentPlaybackTimeChangedEventHandler(DateTime playbackTime);
        public delegate void PlaybacksStoppedEventHandler();

        #endregion Delegates

        #region Events

        /// <summary>
        /// Raised from HandlePlaybackLayoutChanged after an activation or removal reply, with the
        /// device info of each playback ID the group reports, in the group's order; the list can be
        /// empty.
        /// </summary>
        public event PlaybackLayoutChangedEventHandler      PlaybackLayoutChanged;
        /// <summary>
        /// Raised after each limits reply once at least one reply has given limits; the value is
        /// the union of all ranges received so far.
        /// </summary>
        public event PlaybackLimitsChangedEventHandler      PlaybackLimitsChanged;
        /// <summary>
        /// Raised with the frame time of each valid frame. At end of file it is also raised with
        /// GetCurrentPlaybacksTime when the group stopped in any state other than paused before the
        /// first frame or after the last one.
        /// </summary>
        public event CurrentPlaybackTimeChangedEventHandler PlaybackTimeChanged;
        /// <summary>
        /// Raised only from OnPlaybackEndOfFile, and only once the group reports that it is no
        /// longer playing.
        /// </summary>
        public event PlaybacksStoppedEventHandler           PlaybacksStopped;

        #endregion Events

        #region Members

        private const int m_cGapBetweenFrames = 1;
        /// <summary>
        /// Sizes both m_aRects and m_aBookmarkRecordSet. ChangeLayout scans the same 16 indices
        /// with a literal bound, so both would need changing together.
        /// </summary>
        private const int m_cMaxRectangles = 16;

        /// <summary>
        /// The layout count that a double-click restores when leaving 1x1 mode. The
        /// NumberOfRectangles setter writes it with the count in force before each real change.
        /// </summary>
        private uint                        m_nPrevDisplayedRects;
        /// <summary>
        /// CalcRects has explicit layouts for 1, 4, 6 and 9; any other value is laid out as a 4x4
        /// grid.
        /// </summary>
        private uint                        m_nDisplayedRects;
        /// <summary>
        /// Index of the selected rectangle, or -1 for none. Besides the highlighted frame, it
        /// decides which window ChangeLayout keeps visible in 1x1 mode.
        /// </summary>
        private int                         m_nSelectedRect;
        /// <summary>
        /// The rectangle enlarged by the last double-click; it is selected again when the
        /// double-click returns to the previous layout.
        /// </summary>
        private int                         m_nPrevSelectedRect;
        /// <summary>
        /// Pen width of the frames, and also the inset used by GetRectContent. CalcRects sets it to
        /// 4, 3, 2, 2 and 1 for the 1, 4, 6, 9 and other layouts.
        /// </summary>
        private int                         m_nFrameWidth;
        private Bitmap                      m_LogoFull;
        private Bitmap                      m_LogoSmall;
        /// <summary>
        /// Outer bounds of each rectangle in client coordinates, with the frame included. Only the
        /// first m_nDisplayedRects entries are meaningful, and all of them stay empty until the
        /// first CalcRects call.
        /// </summary>
        private Rectangle[]                 m_aRects;
        private Color                       m_FrameColor;
        private Color                       m_SelectedColor;
        private CvnRecorder                 m_Recorder;
        private MQS_DebugEntity             m_DebugEntity;
        private Logger                      m_Logger;
        private IWaitAnimation              m_waitAnimationInterface;
        /// <summary>
        /// Requests wait here in order. Public methods, reply handlers and RefreshPlaybackLimits
        /// add to it, and only ProccessRequests takes from it.
        /// </summary>
        private Queue<CapVideoAreaRequest>  m_RequestsQueue;
        private CqwBookmarkTextManager      m_BookmarkTextManager;
        private CqwLoader                   m_WinformsBaseLoader;
        /// <summary>
        /// One slot per rectangle index. A slot is filled when its record set is created, before
        /// its activation reply arrives, and is cleared when a deactivation reply or a failed post
        /// disposes the set.
        /// </summary>
        private CvnBookmarkRecordSet[]      m_aBookmarkRecordSet;
        /// <summary>
        /// Called with OK by HandleReply once the queue is empty during termination; it is never
        /// called when RequestTerminate returns CompletedImmediately.
        /// </summary>
        private ActionReplyCallback         m_TerminateCallback;
        /// <summary>
        /// Once set, adding, removing and all playback requests return Abort, and frame
        /// notifications are ignored; nothing shown here clears it again.
        /// </summary>
        private bool                        m_bTerminating;
        /// <summary>
        /// While set, mouse clicks and double-clicks neither change the selection nor zoom a
        /// rectangle.
        /// </summary>
        private bool                        m_bLocked;
        private bool                        m_bShowAuthentication;
        /// <summary>
        /// Holds every added device, including those whose windows are hidden by the current layout
        /// and whose playbacks have been removed from the group.
        /// </summary>
        private List<VideoAreaItem>         m_VideoAreaItems;
        /// <summary>
        /// Created on first use and set back to null after it is disposed, either during
        /// termination or when a deactivation cannot be posted.
        /// </summary>
        private CvnPlaybackGroup            m_PlaybackGroup;
        /// <summary>
        /// Reset to null by each RefreshPlaybackLimits call and then widened by every OK limits
        /// reply; the first such reply sets both ends together.
        /// </summary>
        private DateTime?                   m_StartTime;
        private DateTime?                   m_EndTime;
        /// <summary>
        /// Step and speed of the last play request that got a pending reply. They are reused to
        /// restart play after a queued stop, and are reset to 0 when no playbacks remain. The sign
        /// of the step selects the direction in GetCurrentPlaybacksTime and OnReplyStartPlay.
        /// </summary>
        private int                         m_nCurrentPlayStep;
        private uint                        m_nCurrentPlaySpeed;
        /// <summary>
        /// Time of the last frame shown with a valid position. It is passed as the time argument
        /// when playbacks are added, and is DateTime.MinValue when there are no playbacks.
        /// </summary>
        private DateTime                    m_LastPlaybackFrameTime;

        private System.ComponentModel.IContainer components = null;

        #endregion Members

        #region Public attributes

        /// <summary>
        /// Passed unchanged to the bookmark text manager each time text images are built.
        /// </summary>
        public string BookmarkSettingsXml { get; set; }

        /// <summary>
        /// When false, new bookmark records and clear requests from the text manager are ignored,
        /// so existing images stay as they are.
        /// </summary>
        public bool DisplayBookmarkText { get; set; }
        public bool DisplayBookmarkTextBorder { get; set;}

        public bool ShowAuthentication
        {
            get
            {
                return m_bShowAuthentication;
            }
            set
            {
                // Only a real change redraws. Redrawing goes through DrawPlaybackIcons, so it
                // affects only camera items whose current position is valid.
                if (m_bShowAuthentication != value)
                {
                    m_bShowAuthentication = value;

                    // Redraw all authentication icons
                    foreach (VideoAreaItem item in m_VideoAreaItems)
                    {
                        PlaybackItem playbackItem = item as PlaybackItem;
                        if (playbackItem != null)
                        {
                            DrawPlaybackIcons(playbackItem);
                        }
                    }
                }
            }
        }

        #endregion Public attributes


        #region Public methods

        public uint NumberOfRectangles
        {
            get
            {
                return m_nDisplayedRects;
            }
            set
            {
                // Assigning the current value does nothing, so m_nPrevDisplayedRects keeps the
                // last different layout. For example, going from 4 to 1 stores 4, and a later
                // double-click restores 4.
                if (m_nDisplayedRects != value)
                {
                    m_nPrevDisplayedRects = m_nDisplayedRects;

                    ChangeLayout(value);
                }
            }
        }

        /// <summary>
        /// Adds a single device and queues its activation straight away, unlike the batch method,
        /// which activates once for the whole list.
        /// </summary>
        public MqsResult AddPlaybackDevice(CapDeviceInfo devInfo, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo)
        {
            return AddPlaybackDevice(devInfo, AssistantSiteIp, AssistantSiteType, AssistantSiteId, dbInfo, true);
        }

        /// <summary>
        /// Chooses a layout from the number of cameras, adds every device without activating it,
        /// then queues one activation for the whole batch. It returns OK only when a reply is
        /// pending.
        /// </summary>
        public MqsResult AddPlaybackDevices(List<CapDeviceInfo> devices, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo)
        {
            int cameras = 0;

            foreach (CapDeviceInfo devInfo in devices)
            {
                // Only cameras need a rectangle; microphones are added as audio playbacks without
                // a window.
                if (devInfo.DeviceAddress.deviceAddress.deviceType == MqsDeviceType.Camera)
                {
                    cameras++;
                }
            }

            // Picks the smallest layout that fits: 0 or 1 camera gives 1, 2 to 4 give 4, 5 or 6
            // give 6, 7 to 9 give 9, and 10 or more give 16. With more than 16 cameras the extra
            // ones find no vacant rectangle.
            if (cameras > 9)
            {
                this.NumberOfRectangles = 16;
            }
            else if (cameras > 6)
            {
                this.NumberOfRectangles = 9;
            }
            else if (cameras > 4)
            {
                this.NumberOfRectangles = 6;
            }
            else if (cameras > 1)
            {
                this.NumberOfRectangles = 4;
            }
            else
            {
                this.NumberOfRectangles = 1;
            }

            // Each result is ignored, so a device that cannot be added, for example one with no
            // vacant rectangle, is skipped while the rest are still added and activated.
            foreach (CapDeviceInfo devInfo in devices)
            {
                AddPlaybackDevice(devInfo, AssistantSiteIp, AssistantSiteType, AssistantSiteId, dbInfo, false);
            }

            CapVideoAreaRequestActivatePlaybacks requestActivatePlaybacks = new CapVideoAreaRequestActivatePlaybacks();
            m_RequestsQueue.Enqueue(requestActivatePlaybacks);

            // Queued after the activation request, so bookmark sets are created only once the
            // group has activated the playbacks they need.
            AddActivateBookmarkRecordSetRequests();

            if (this.ProccessRequests())
            {
                StartWaitAnimation();
                return MqsResult.OK;
            }

            return MqsResult.CanNotMeetCondition;
        }


        /// <summary>
        /// When bActivate is false, the device is only added to the group and to m_VideoAreaItems,
        /// and the caller must queue the activation.
        /// </summary>
        private MqsResult AddPlaybackDevice(CapDeviceInfo devInfo, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo, bool bActivate)
        {
            int nRect;
            CapVideoWindow videoWindow = null;

            // Avoid adding playback devices if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }
            
            if (m_PlaybackGroup == null)
            {
                CreatePlaybackGroup();
            }

            PlaybackItem playbackItem = new PlaybackItem();
            

            playbackItem.deviceInfo     = devInfo;
            // The ID is taken before the device type is checked, so microphones and other devices
            // also get one.
            playbackItem.nID            = GeneratePlaybackID();
            playbackItem.dbSiteIp       = AssistantSiteIp;
            playbackItem.dbSiteType     = AssistantSiteType;
            playbackItem.dbSiteId       = AssistantSiteId;
            playbackItem.dbInfo         = dbInfo;

            if (devInfo.DeviceAddress.deviceAddress.deviceType == MqsDeviceType.Camera)
            {
                // Returns the lowest index below the current layout count that has no window;
                // windows hidden by a smaller layout still hold their index.
                nRect = FindVacantRect();
                if (nRect == -1)
                {
                    string strMessage = string.Format("Number of cameras doesn't match display mode.{0}Please change the display mode in order to display{0}more cameras.", Environment.NewLine);
                    CapMessageBox.Show(strMessage, "Archive Player", System.Windows.MessageBoxButton.OK);
                    return MqsResult.CanNotMeetCondition;
                }

                // The window must exist before AddVideoPlayback, because the group is given its
                // handle and client rectangle.
                videoWindow = AddVideoWindow(nRect);

                Rectangle clientRect    = videoWindow.ClientRectangle;
                // MqsWinRect takes left, top, right and bottom rather than a width and height.
                // Because ClientRectangle starts at 0,0, a 394x294 window gives (0, 0, 394, 294).
                MqsWinRect winRect      = new MqsWinRect(clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);

                if (!m_PlaybackGroup.AddVideoPlayback(playbackItem.nID, AssistantSiteIp, AssistantSiteType, AssistantSiteId, dbInfo, devInfo.DeviceAddress.deviceAddress,
                                                      m_LastPlaybackFrameTime, videoWindow.Handle, winRect))
                {
                    // Removing the window frees its rectangle index for the next FindVacantRect
                    // call.
                    Controls.Remove(videoWindow);
                    return MqsResult.CanNotMeetCondition;                     
                }

                videoWindow.SetCaption(devInfo.SiteAddress.name + " - " + devInfo.DeviceAddress.name);
                // Shows zero speed until a play reply and frames arrive.
                videoWindow.DrawPlaybackSpeed(0, 0);

                playbackItem.videoWindow = videoWindow;
            }
            else if (devInfo.DeviceAddress.deviceAddress.deviceType == MqsDeviceType.Microphone)
            {
                if (!m_PlaybackGroup.AddAudioPlayback(playbackItem.nID, AssistantSiteIp, AssistantSiteType, AssistantSiteId, dbInfo, devInfo.DeviceAddress.deviceAddress,
                                                      m_LastPlaybackFrameTime))
                {
                    return MqsResult.CanNotMeetCondition;
                }
            }

            // Device types other than camera and microphone reach this point too, stored with no
            // playback in the group and no window.
            m_VideoAreaItems.Add(playbackItem);

            if (!bActivate)
            {
                return MqsResult.OK;
            }
            
            // Activate the playback group, invoke callback functions and set the waiting animation
            CapVideoAreaRequestActivatePlaybacks requestActivatePlaybacks = new CapVideoAreaRequestActivatePlaybacks();

            // While playing, the group is stopped before activation and started again afterwards
            // with the remembered step and speed, so the new playback joins the running play.
            if (m_PlaybackGroup.IsPlayingNow())
            {
                CapVideoAreaRequestStopPlay requestStopPlay = new CapVideoAreaRequestStopPlay();
                m_RequestsQueue.Enqueue(requestStopPlay);

                m_RequestsQueue.Enqueue(requestActivatePlaybacks);

                AddActivateBookmarkRecordSetRequests();

                CapVideoAreaRequestStartPlay requestStartPlay = new CapVideoAreaRequestStartPlay(m_nCurrentPlayStep, m_nCurrentPlaySpeed, true, false);
                m_RequestsQueue.Enqueue(requestStartPlay);
            }
            else
            {
                m_RequestsQueue.Enqueue(requestActivatePlaybacks);
                
                AddActivateBookmarkRecordSetRequests();
            }

            // If nothing is pending, the item and its window are taken back out so that the local
            // state does not list a device that was never activated.
            if (!ProccessRequests())
            {
                m_VideoAreaItems.Remove(playbackItem);
                if (videoWindow != null)
                {
                    Controls.Remove(videoWindow);
                }

                return MqsResult.CanNotMeetCondition;
            }

            StartWaitAnimation();

            return MqsResult.OK;
        }

        public MqsResult RemovePlaybackDevice(CapDeviceInfo devInfo)
        {
            MqsResult eResult = MqsResult.CanNotMeetCondition;

            // Avoid removing playback devices if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }

            PlaybackItem playbackItem = FindPlaybackItem(devInfo);
            if (playbackItem == null)
            {
                return MqsResult.CanNotMeetCondition;
            }

            // The window is removed before the bookmark requests are built. This lets
            // AddDeactivateBookmarkRecordSetRequests find this rectangle empty and queue
            // deactivation of its record set.
            if (playbackItem.videoWindow != null)
            {
                Controls.Remove(playbackItem.videoWindow);
            }
            
            // Remove the inactive playback and clear display. Then proccess all pending requests.

            List<uint> playbackIDs = new List<uint>();
            playbackIDs.Add(playbackItem.nID);

            CapVideoAreaRequestRemoveActivePlaybacks requestRemovePlaybacks = new CapVideoAreaRequestRemoveActivePlaybacks(playbackIDs);

            // Same pattern as adding: stop, deactivate bookmarks, remove the playback, then
            // restart with the remembered step and speed.
            if (m_PlaybackGroup.IsPlayingNow())
            {
                CapVideoAreaRequestStopPlay requestStopPlay = new CapVideoAreaRequestStopPlay();
                m_RequestsQueue.Enqueue(requestStopPlay);

                AddDeactivateBookmarkRecordSetRequests();

                m_RequestsQueue.Enqueue(requestRemovePlaybacks);

                CapVideoAreaRequestStartPlay requestStartPlay = new CapVideoAreaRequestStartPlay(m_nCurrentPlayStep, m_nCurrentPlaySpeed, true, false);
                m_RequestsQueue.Enqueue(requestStartPlay);
            }
            else
            {
                AddDeactivateBookmarkRecordSetRequests();

                m_RequestsQueue.Enqueue(requestRemovePlaybacks);
            }

            if (ProccessRequests())
            {
                StartWaitAnimation();
                eResult = MqsResult.OK;
            }

            // The item is dropped even when no reply is pending, so a removal that could not be
            // posted still forgets the device locally.
            m_VideoAreaItems.Remove(playbackItem);

            return eResult;
        }

        /// <summary>
        /// Queues a single move of all playbacks to their next frame; the reply only resumes the
        /// queue.
        /// </summary>
        public MqsResult RequestGetNextFrame()
        {
            // Sanity checks

            if (m_PlaybackGroup == null)
            {
                return MqsResult.CanNotMeetCondition;
            }

            // Avoid requesting actions if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }

            CapVideoAreaRequestMovePlaybacks requestMovePlaybacks = new CapVideoAreaRequestMovePlaybacks(MqsMoveType.ToNext);
            m_RequestsQueue.Enqueue(requestMovePlaybacks);

            if (ProccessRequests())
            {
                StartWaitAnimation();
                return MqsResult.OK;
            }

            return MqsResult.CanNotMeetCondition;
        }


        /// <summary>
        /// Same as RequestGetNextFrame, but moving to the previous frame.
        /// </summary>
        public MqsResult RequestGetPreviousFrame()
        {
            // Sanity checks

            if (m_PlaybackGroup == null)
            {
                return MqsResult.CanNotMeetCondition;
            }

            // Avoid requesting actions if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }

            CapVideoAreaRequestMovePlaybacks requestMovePlaybacks = new CapVideoAreaRequestMovePlaybacks(MqsMoveType.ToPrevious);
            m_RequestsQueue.Enqueue(requestMovePlaybacks);

            if (ProccessRequests())
            {
                StartWaitAnimation();
                return MqsResult.OK;
            }

            return MqsResult.CanNotMeetCondition;
        }


        /// <summary>
        /// The sign of nPlayStep sets the direction; nSpeedPercent is a percentage.
        /// OnReplyStartPlay treats a step of 1 or -1 at up to 100 percent as a known direction for
        /// bookmarks.
        /// </summary>
        public MqsResult RequestPlay(int nPlayStep, uint nSpeedPercent)
        {
            
            // Sanity checks

            if (m_PlaybackGroup == null)
            {
                return MqsResult.CanNotMeetCondition;
            }

            // Avoid requesting actions if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }

            // Create all needed requests objects

            CapVideoAreaRequestStopPlay requestStopPlay = null;

            // A running play is stopped first, so a new play request replaces the current step and
            // speed rather than stacking on them.
            if (m_PlaybackGroup.IsPlayingNow())
            {
                requestStopPlay = new CapVideoAreaRequestStopPlay();
            }

            CapVideoAreaRequestStartPlay requestStartPlay = new CapVideoAreaRequestStartPlay(nPlayStep, nSpeedPercent, true, false);

            // Add the requests to the pending requests queue

            if (requestStopPlay != null)
            {
                m_RequestsQueue.Enqueue(requestStopPlay);
            }

            m_RequestsQueue.Enqueue(requestStartPlay);

            // Proccess the requests
            
            if (this.ProccessRequests())
            {
                // Stored only when a reply is pending. Later restarts after queued stops, the
                // speed shown in the windows and the bookmark direction all read these values.
                m_nCurrentPlayStep      = nPlayStep;
                m_nCurrentPlaySpeed     = nSpeedPercent;

                StartWaitAnimation();

                return MqsResult.OK;
            }
            
            return MqsResult.CanNotMeetCondition;
        }


        public MqsResult RequestStopPlay()
        {
            // Sanity checks
            if (m_PlaybackGroup == null)
            {
                return MqsResult.CanNotMeetCondition;
            }

            // Avoid requesting actions if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }

            // Create all needed requests objects
            CapVideoAreaRequestStopPlay requestStopPlay = new CapVideoAreaRequestStopPlay();

            // Add the requests to the pending requests queue
            m_RequestsQueue.Enqueue(requestStopPlay);

            // Proccess the request
            if (ProccessRequests())
            {
                StartWaitAnimation();

                return MqsResult.OK;
            }

            return MqsResult.CanNotMeetCondition;
        }

        public MqsResult RequestMovePlaybackToTime(DateTime time)
        {
            // Sanity checks
            if (m_PlaybackGroup == null)
            {
                return MqsResult.CanNotMeetCondition;
            }

            // Avoid requesting actions if in terminating mode
            if (m_bTerminating)
            {
                return MqsResult.Abort;
            }

            // While playing, the seek is wrapped in stop and start, so play resumes at the new
            // time with the remembered step and speed.
            if (m_PlaybackGroup.IsPlayingNow())
            {
                // Create needed requests objects
                CapVideoAreaRequestStopPlay requestStopPlay = new CapVideoAreaRequestStopPlay();

                // Add the requests to the pending requests queue
                m_RequestsQueue.Enqueue(requestStopPlay);

                CapVideoAreaRequestMovePlaybacksToTime requestMovePlaybacksToTime = new CapVideoAreaRequestMovePlaybacksToTime(time);
                m_RequestsQueue.Enqueue(requestMovePlaybacksToTime);

                CapVideoAreaRequestStartPlay requestStartPlay = new CapVideoAreaRequestStartPlay(m_nCurrentPlayStep, m_nCurrentPlaySpeed, true, false);
                m_RequestsQueue.Enqueue(requestStartPlay);
            }
            else
            {
                CapVideoAreaRequestMovePlaybacksToTime requestMovePlaybacksToTime = new CapVideoAreaRequestMovePlaybacksToTime(time);
                m_RequestsQueue.Enqueue(requestMovePlaybacksToTime);
            }


            // Proccess the request
            if (ProccessRequests())
            {
                StartWaitAnimation();

                return MqsResult.OK;
            }
            
            return MqsResult.CanNotMeetCondition;
        }

        /// <summary>
        /// Returns AlreadyPending on a repeated call, and CompletedImmediately when there is no
        /// group or nothing is waiting. Returns OK when the callback will come later from
        /// HandleReply once every queued teardown reply has arrived.
        /// </summary>
        public MqsResult RequestTerminate(ActionReplyCallback callback)
        {
            bool bRequestsGenerated = false;

            if (m_bTerminating)
            {
                return MqsResult.AlreadyPending;
            }

            if (m_PlaybackGroup == null)
            {
                return MqsResult.CompletedImmediately;
            }

            // Set termination flag
            m_bTerminating      = true;
            // Stored before any request is processed, because HandleReply reads it when the last
            // reply empties the queue.
            m_TerminateCallback = callback;

            // Clear all display controls since they are no longer relevant
            Controls.Clear();

            // Deactivate all bookmark managers
            for (int iBookmarkRec = 0; iBookmarkRec < m_aBookmarkRecordSet.Length; iBookmarkRec++)
            {
                // Every existing record set in all 16 slots is queued for deactivation, ahead of
                // the playback deactivation queued below.
                if (m_aBookmarkRecordSet[iBookmarkRec] != null)
                {
                    CapVideoAreaRequestDeactivateBookmarksRecordSet requestDeactivateBookmarksRecordSet = new CapVideoAreaRequestDeactivateBookmarksRecordSet();
                    requestDeactivateBookmarksRecordSet.Rect = iBookmarkRec;

                    m_RequestsQueue.Enqueue(requestDeactivateBookmarksRecordSet);

                    bRequestsGenerated = true;
                }
            }

            // Deactivate all playback devices
            List<uint> playbackIDs = m_PlaybackGroup.GetPlaybackIDs();
            // With no playback IDs there is nothing to deactivate, so the group is disposed at
            // once and no playback request is queued.
            if (playbackIDs.Count > 0)
            {
                // Request deactivation for all playbacks and proccess requests
                CapVideoAreaRequestDeactivatePlaybacks requestDeactivatePlaybacks = new CapVideoAreaRequestDeactivatePlaybacks();
                m_RequestsQueue.Enqueue(requestDeactivatePlaybacks);

                bRequestsGenerated = true;
            }
            else
            {
                // There are no active playback devices, just destroy the playbackGroup object
                m_PlaybackGroup.Dispose();
                m_PlaybackGroup = null;
            }

            // The callback fires only through HandleReply, so a CompletedImmediately result means
            // the caller gets no callback and should treat termination as finished.
            if (bRequestsGenerated && ProccessRequests())
            {
                return MqsResult.OK;
            }

            return MqsResult.CompletedImmediately;
        }


        /// <summary>
        /// Checks if there are any playback devices that are currently active. This is needed to determine if play requests are possible.
        /// </summary>
        /// <returns>true - The playback group has at least one playback device that is active
        ///          false - Otherwise</returns>
        public bool IsPlaybackActivated()
        {
            if (m_PlaybackGroup == null)
            {
                return false;
            }

            List<uint> aActivePlaybackIDs = m_PlaybackGroup.GetPlaybackIDs();
            if (aActivePlaybackIDs == null || aActivePlaybackIDs.Count == 0)
            {
                return false;
            }

            return true;
        }

        public void Lock()
        {
            m_bLocked   = true;
        }

        public void Unlock()
        {
            m_bLocked   = false;
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Bounds are recomputed for every window, hidden ones included. In 1x1 mode all windows
        /// take the content area of rectangle 0, because whichever window becomes visible there
        /// fills the whole control.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        
            CalcRects();

            foreach (CapVideoWindow childWnd in Controls)
            {
                if (m_nDisplayedRects == 1)
                {
                    childWnd.Bounds = GetRectContent(0);                    
                }
                else
                {
                    childWnd.Bounds = GetRectContent(childWnd.Rectangle);
                }
            }

            // Update images for bookmark text display
            UpdateBookmarkRects();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Paints the frames and the logo background of every displayed rectangle; windows
            // cover the content area, so the logo shows only in empty rectangles.
            for (int i = 0; i < m_nDisplayedRects; i++)
            {
                DrawRect(i, e.Graphics);
            }
        }

        /// <summary>
        /// Handles clicks on the control's own surface; clicks inside a video window reach
        /// HandleMouseClick through OnVideoWindowMouseClick.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            HandleMouseClick(e.Location);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            HandleMouseDoubleClick(e.Location);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

                if (m_WinformsBaseLoader != null)
                {
                    m_WinformsBaseLoader.Dispose();
                    m_WinformsBaseLoader = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion Protected methods

        #region Private methods

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CapVideoArea";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Switches the layout, shows or hides the windows to match, and queues the playback
        /// changes this causes. Hidden cameras are removed from the group but keep their item and
        /// window, so they can be re-added when they are shown again.
        /// </summary>
        private void ChangeLayout(uint nRectangles)
        {
            bool bWindowVisible = false;
            bool bActivatePlayback = false;
            List<PlaybackItem>  aPlaybackItemsToDeactivate = new List<PlaybackItem>();
            List<PlaybackItem>  aPlaybackItemsToActivate = new List<PlaybackItem>();


            // Initialize playback group if this is the first time the control is used
            if (m_PlaybackGroup == null)
            {
                CreatePlaybackGroup();
            }

            // Calculate boundaries of rectangles
            m_nDisplayedRects = nRectangles;
            // The rectangles must be recalculated before any window bounds are set from
            // GetRectContent.
            CalcRects();

            // Update windows visibility

            for (int nRect = 0; nRect < 16; nRect++)
            {
                CapVideoWindow videoWindow = FindVideoWindow(nRect);
                if (videoWindow == null)
                {
                    continue;
                }

                bWindowVisible = false;
                // In 1x1 mode only the window at m_nSelectedRect is shown; with no selection (-1),
                // every window is hidden.
                if (m_nDisplayedRects == 1)     // Display only selected rectangle in 1X1 mode
                {
                    if (m_nSelectedRect >= 0 && m_nSelectedRect == nRect)
                    {
                        bWindowVisible = true;
                    }
                }
                else if (nRect < m_nDisplayedRects)
                {
                    bWindowVisible = true;
                }

                if (bWindowVisible)
                {
                    // Only a change from hidden to visible needs the playback re-added; a window
                    // that is already visible is only moved.
                    if (videoWindow.Visible == false)
                    {
                        PlaybackItem playbackItem = FindPlaybackItem(videoWindow);
                        if (playbackItem != null)
                        {
                            aPlaybackItemsToActivate.Add(playbackItem);
                        }
                    }

                    videoWindow.Visible = true;

                    if (m_nDisplayedRects == 1)
                    {
                        videoWindow.Bounds = GetRectContent(0);
                    }
                    else
                    {
                        videoWindow.Bounds = GetRectContent(nRect);
                    }
                }
                else
                {
                    // Only a change from visible to hidden needs the playback removed from the
                    // group; the window and the item are kept.
                    if (videoWindow.Visible == true)
                    {
                        PlaybackItem playbackItem = FindPlaybackItem(videoWindow);
                        if (playbackItem != null)
                        {
                            aPlaybackItemsToDeactivate.Add(playbackItem);
                        }
                    }

                    videoWindow.Visible = false;
                }
            }


            // Remove inactive playback devices and proccess requests
            if (aPlaybackItemsToDeactivate.Count > 0)
            {
                List<uint> aPlaybackIDs = new List<uint>();

                foreach (PlaybackItem playbackItem in aPlaybackItemsToDeactivate)
                {
                    aPlaybackIDs.Add(playbackItem.nID);
                }

                // Add request to remove the inactive playbacks. This will also cause the needed activations
                CapVideoAreaRequestRemoveActivePlaybacks requestRemoveActivePlaybacks = new CapVideoAreaRequestRemoveActivePlaybacks(aPlaybackIDs);

                // Deactivation is queued only for indices below the new count that have no window
                // at all. Hidden windows still exist, so their record sets are kept.
                AddDeactivateBookmarkRecordSetRequests();

                m_RequestsQueue.Enqueue(requestRemoveActivePlaybacks);
            }
            // Activate needed playback devices
            else if (aPlaybackItemsToActivate.Count > 0)
            {
                foreach (PlaybackItem playbackItem in aPlaybackItemsToActivate)
                {
                    Rectangle clientRect    = playbackItem.videoWindow.ClientRectangle;
                    MqsWinRect winRect      = new MqsWinRect(clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);

                    // The playback is re-added with the site data stored on the item and the last
                    // frame time. On failure the item and its window are dropped completely.
                    if (!m_PlaybackGroup.AddVideoPlayback(playbackItem.nID, playbackItem.dbSiteIp, playbackItem.dbSiteType, playbackItem.dbSiteId, playbackItem.dbInfo, playbackItem.deviceInfo.DeviceAddress.deviceAddress,
                                                      m_LastPlaybackFrameTime, playbackItem.videoWindow.Handle, winRect))
                    {
                        m_VideoAreaItems.Remove(playbackItem);
                        Controls.Remove(playbackItem.videoWindow);
                    }
                    else
                    {
                        bActivatePlayback = true;
                    }
                }

                if (bActivatePlayback)
                {
                    CapVideoAreaRequestActivatePlaybacks requestActivatePlaybacks = new CapVideoAreaRequestActivatePlaybacks();

                    if (m_PlaybackGroup.IsPlayingNow())
                    {
                        CapVideoAreaRequestStopPlay requestStopPlay = new CapVideoAreaRequestStopPlay();
                        m_RequestsQueue.Enqueue(requestStopPlay);

                        m_RequestsQueue.Enqueue(requestActivatePlaybacks);
                        
                        AddActivateBookmarkRecordSetRequests();

                        CapVideoAreaRequestStartPlay requestStartPlay = new CapVideoAreaRequestStartPlay(m_nCurrentPlayStep, m_nCurrentPlaySpeed, true, false);
                        m_RequestsQueue.Enqueue(requestStartPlay);
                    }
                    else
                    {
                        m_RequestsQueue.Enqueue(requestActivatePlaybacks);

                        AddActivateBookmarkRecordSetRequests();
                    }
                }
            }

            // Repaints frames and logos for the new layout even when no request is queued.
            this.Invalidate();
            
            if (ProccessRequests())
            {
                StartWaitAnimation();
            }
        }


        /// <summary>
        /// Fills m_aRects for the current layout and sets m_nFrameWidth. The client size is reduced
        /// by 8 before being divided: a 808x608 control in 4 mode gives 800x600 and four 400x300
        /// rectangles.
        /// </summary>
        private void CalcRects()
        {
            // Holds start coordinates of next rectangle
            Point ptTopLeft;

            int nClientWidth    = this.Width  - 8;
            int nClientHeight   = this.Height - 8;

            int nRectWidth      = 0;
            int nRectHeight     = 0;

            switch (m_nDisplayedRects)
            {
                case 1:        
                    m_nFrameWidth   = 4;
                    nRectWidth      = nClientWidth;
                    nRectHeight     = nClientHeight;
                    break;
                case 4:        
                    m_nFrameWidth   = 3;
                    nRectWidth      = nClientWidth / 2;
                    nRectHeight     = nClientHeight / 2;
                    break;
                case 6:        
                    m_nFrameWidth   = 2;
                    nRectWidth      = nClientWidth / 3;
                    nRectHeight     = nClientHeight / 3;
                    break;
                case 9:        
                    m_nFrameWidth   = 2;
                    nRectWidth      = nClientWidth / 3;
                    nRectHeight     = nClientHeight / 3;
                    break;
                default:        
                    m_nFrameWidth   = 1;
                    nRectWidth      = nClientWidth / 4;
                    nRectHeight     = nClientHeight / 4;
                    break;
            }

            // Create rectangles
            ptTopLeft = new Point(0, 0);

            // The 6 layout is a 3x3 grid in which rectangle 0 takes the top-left 2x2 block,
            // rectangles 1 and 2 stack in the right column, and 3 to 5 fill the bottom row. With a
            // 900x600 client the cells are 300x200 and rectangle 0 is 600x400.
            if (m_nDisplayedRects == 6)
            {
                uint i;

                m_aRects[0].X       = ptTopLeft.X;
                m_aRects[0].Y       = ptTopLeft.Y;
                m_aRects[0].Width   = nRectWidth * 2;
                m_aRects[0].Height  = nRectHeight * 2;

                ptTopLeft.X += m_aRects[0].Width;

                for (i = 1; i < 3; i++)
                {
                    m_aRects[i].X       = ptTopLeft.X;
                    m_aRects[i].Y       = ptTopLeft.Y;
                    m_aRects[i].Width   = nRectWidth;
                    m_aRects[i].Height  = nRectHeight;

                    ptTopLeft.Y += nRectHeight;
                }

                ptTopLeft.X = 0;
                ptTopLeft.Y = nRectHeight * 2;
                
                for (i = 3; i < 6; i++)
                {
                    m_aRects[i].X       = ptTopLeft.X;
                    m_aRects[i].Y       = ptTopLeft.Y;
                    m_aRects[i].Width   = nRectWidth;
                    // The bottom row takes the rest of the height, so integer rounding is absorbed
                    // there: a 601-pixel client with 200-pixel cells gives a bottom row 201 pixels
                    // high.
                    m_aRects[i].Height  = nClientHeight - ptTopLeft.Y;

                    ptTopLeft.X += nRectWidth;
                }
            }
            else
            {
                for (uint i = 0; i < m_nDisplayedRects; i++)
                {
                    // Should we move to the next row?
                    if (ptTopLeft.X + nRectWidth > nClientWidth)
                    {
                        ptTopLeft.X = 0;
                        ptTopLeft.Y += nRectHeight;
                    }

                    m_aRects[i].X       = ptTopLeft.X;
                    m_aRects[i].Y       = ptTopLeft.Y;
                    m_aRects[i].Width   = nRectWidth;
                    m_aRects[i].Height  = nRectHeight;

                    ptTopLeft.X += nRectWidth;
                }
            }
        }


        /// <summary>
        /// Draws the frame with a pen m_nFrameWidth wide. The pen is centred on the outline, so the
        /// rectangle is inset by half the width and shrunk by the full width to keep the stroke
        /// inside the bounds; width 3 gives an inset of 1 and a shrink of 3.
        /// </summary>
        private void DrawRectFrame(int nRect, Graphics g)
        {
            Rectangle rectFrame     = m_aRects[nRect];

            // Compensate for pen drawing
            rectFrame.X      += m_nFrameWidth / 2;
            rectFrame.Y      += m_nFrameWidth / 2;
            rectFrame.Width  -= m_nFrameWidth;
            rectFrame.Height -= m_nFrameWidth;

            // The selected colour depends only on m_nSelectedRect, which is why ClearRectSelection
            // resets that field before redrawing the old frame.
            if (m_nSelectedRect >= 0 && m_nSelectedRect == nRect)
            {
                g.DrawRectangle(new Pen(m_SelectedColor, m_nFrameWidth), rectFrame);
            }
            else
            {
                g.DrawRectangle(new Pen(m_FrameColor, m_nFrameWidth), rectFrame);
            }
        }


        private void DrawRect(int nRect, Graphics g)
        {
            DrawRectFrame(nRect, g);

            Rectangle   rectContent = GetRectContent(nRect);
            Bitmap      logoBitmap;
            // The small logo is used when the content area fits inside the full logo in both
            // dimensions.
            if (rectContent.Width <= m_LogoFull.Width && rectContent.Height <= m_LogoFull.Height)
            {
                logoBitmap = m_LogoSmall;
            }
            else
            {
                logoBitmap = m_LogoFull;
            }

            // The logo's top-left pixel colour fills the whole content area, so the space around a
            // centred logo uses that colour.
            Color bgrColor = logoBitmap.GetPixel(0, 0);
            g.FillRectangle(new SolidBrush(bgrColor), rectContent);

            // A logo larger than the area in either dimension is stretched into it; otherwise it
            // is centred. For a 394x294 area at (3,3) and a 200x100 logo, X is 3+197-100=100 and Y
            // is 3+147-50=100.
            if (rectContent.Width < logoBitmap.Width || rectContent.Height < logoBitmap.Height)
            {
                g.DrawImage(logoBitmap, rectContent);
            }
            else
            {
                // Center rect

                Rectangle logoRect = new Rectangle(0, 0, logoBitmap.Width, logoBitmap.Height);
                logoRect.X = rectContent.Left + (rectContent.Width / 2 - logoRect.Width / 2);
                logoRect.Y = rectContent.Top + (rectContent.Height / 2 - logoRect.Height / 2);

                g.DrawImage(logoBitmap, logoRect);
            }
        }


        /// <summary>
        /// The area inside the frame: the rectangle inset by m_nFrameWidth on each side. A 400x300
        /// rectangle at (0,0) with width 3 gives (3,3) and 394x294; video windows are placed here.
        /// </summary>
        private Rectangle GetRectContent(int nRect)
        {
            Rectangle   rectContent;

            rectContent             = m_aRects[nRect];
            rectContent.X      += m_nFrameWidth;
            rectContent.Y      += m_nFrameWidth;
            rectContent.Width  -= m_nFrameWidth * 2;
            rectContent.Height -= m_nFrameWidth * 2;

            return rectContent;
        }

        /// <summary>
        /// Returns the 0 based rectangle number for the given point (client screen coordinates).
        /// Returns -1 if the given point doesn't lie within any of the displayed rectangles.
        /// </summary>
        private int GetRectByMouse(Point ptMouse)
        {
            // Only displayed rectangles are tested, and the first one containing the point wins.
            for (uint y = 0; y < m_nDisplayedRects; y++)
            {
                if (m_aRects[y].Contains(ptMouse))
                {
                    return (int)y;
                }
            }

            // Point isn't within any of the current rectangles
            return -1;
        }

        /// <summary>
        /// Draws the change at once through CreateGraphics instead of waiting for the next paint; a
        /// negative value leaves nothing selected.
        /// </summary>
        private void SetSelection(int nSelected)
        {
            Graphics g = this.CreateGraphics();

            ClearRectSelection();

            m_nSelectedRect = nSelected;

            // Draw selection frame in the selected rect
            if (m_nSelectedRect >= 0)
            {
                DrawRectFrame(m_nSelectedRect, g);
            }

            g.Dispose();
        }


        /// <summary>
        /// Clears the field before redrawing so that DrawRectFrame paints the old rectangle in the
        /// normal frame colour.
        /// </summary>
        private void ClearRectSelection()
        {
            if (m_nSelectedRect < 0)
            {
                return;
            }

            Graphics g  = this.CreateGraphics();

            int nPrevSelectedRect   = m_nSelectedRect;

            // Erase selection frame
            m_nSelectedRect = -1;
            DrawRectFrame(nPrevSelectedRect, g);

            g.Dispose();
        }


        private void HandleMouseClick(Point ptMouse)
        {
            if (m_bLocked)
            {
                return;
            }

            // Selection cannot change in 1x1 mode, because there the selection decides which
            // single window is shown.
            if (m_nDisplayedRects == 1)
            {
                return;
            }

            Graphics    g = this.CreateGraphics();

            // A click outside every rectangle gives -1, so it clears the selection.
            int nNewSelectedRect    = GetRectByMouse(ptMouse);

            SetSelection(nNewSelectedRect);

            g.Dispose();
        }

        private void HandleMouseDoubleClick(Point ptMouse)
        {
            Graphics    g = this.CreateGraphics();

            if (m_bLocked)
            {
                g.Dispose();
                return;
            }

            // Double-click toggles zoom. In 1x1 mode it restores the previous layout and
            // selection; otherwise it enlarges the rectangle that was clicked.
            if (m_nDisplayedRects == 1)
            {
                // The setter records 1 as the previous count, so the next zoom from a grid stores
                // that grid's count again.
                NumberOfRectangles  = m_nPrevDisplayedRects;
                SetSelection(m_nPrevSelectedRect);
            }
            else
            {
                int nRectToEnlarge = GetRectByMouse(ptMouse);
                // The selection must be set before switching to 1, because ChangeLayout shows only
                // the window at m_nSelectedRect in 1x1 mode. A double-click outside all rectangles
                // selects -1, so no window is shown.
                SetSelection(nRectToEnlarge);
        
                m_nPrevSelectedRect = nRectToEnlarge;
                NumberOfRectangles  = 1;
            }

            g.Dispose();
        }


        private CapVideoWindow AddVideoWindow(int nRect)
        {
            CapVideoWindow  videoWindow = new CapVideoWindow();
    
            // The rectangle index is the window's identity: FindVideoWindow, the bookmark slots
            // and the 1x1 visibility check all use it.
            videoWindow.Rectangle = nRect;
            videoWindow.Bounds  = GetRectContent(nRect);

            // Clicks inside a window are forwarded so that selection and zoom work over the video
            // as well.
            videoWindow.MouseClick          += new MouseEventHandler(this.OnVideoWindowMouseClick);
            videoWindow.MouseDoubleClick    += new MouseEventHandler(this.OnVideoWindowMouseDoubleClick);
            
            videoWindow.Invalidated += new CapVideoWindow.InvalidatedEventHandler(this.OnVideoWindowInvalidated);
            // Every change of Bounds, from layout or resize, reaches the group through
            // OnVideoWindowSizeChanged.
            videoWindow.SizeChanged += new EventHandler(this.OnVideoWindowSizeChanged);

            videoWindow.TabStop             = false;
    
            Controls.Add(videoWindow);

            return videoWindow;
        }

        private void OnVideoWindowSizeChanged(object sender, EventArgs e)
        {
            CapVideoWindow videoWindow = sender as CapVideoWindow;

            // Bounds is set in AddVideoWindow before the window joins Controls, so size changes
            // can arrive before a handle exists; those are skipped.
            if (!videoWindow.IsHandleCreated)
            {
                return;
            }

            PlaybackItem playbackItem = FindPlaybackItem(videoWindow);
            if (playbackItem == null)
            {
                return;
            }

            if (m_PlaybackGroup != null)
            {
                System.Drawing.Rectangle clientRect = videoWindow.ClientRectangle;
                MqsWinRect winRect = new MqsWinRect(clientRect.Left, clientRect.Top, clientRect.Right, clientRect.Bottom);

                // The output is resized to the new client rectangle and then refreshed.
                m_PlaybackGroup.AskResizePlaybackVideoOutput(playbackItem.nID, winRect);
                m_PlaybackGroup.AskRefreshPlaybackVideoOutput(playbackItem.nID);
            }
        }

        private void OnVideoWindowMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            CapVideoWindow  videoWindow = sender as CapVideoWindow;

            // Translate to local coordinates
            Point   pt          = videoWindow.PointToScreen(e.Location);
            Point   ptLocal     = this.PointToClient(pt);

            HandleMouseDoubleClick(ptLocal);
        }

        /// <summary>
        /// Asks the group to redraw the playback's output whenever the window reports it was
        /// invalidated; windows with no playback item are ignored.
        /// </summary>
        private void OnVideoWindowInvalidated(object sender)
        {
            CapVideoWindow      videoWindow = sender as CapVideoWindow;
            PlaybackItem        playbackItem;

            playbackItem = FindPlaybackItem(videoWindow);
            if (m_PlaybackGroup != null && playbackItem != null)
            {
                m_PlaybackGroup.AskRefreshPlaybackVideoOutput(playbackItem.nID);
            }
        }


        private CapVideoWindow FindVideoWindow(int nRect)
        {
            // Hidden windows are also found; null means the index has no window at all.
            foreach (CapVideoWindow childWnd in Controls)
            {	
                if (childWnd.Rectangle == nRect)
                {
                    return childWnd;
                }
            }

            return null;
        }

        private void OnVideoWindowMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            CapVideoWindow  videoWindow = sender as CapVideoWindow;

            // Translate to local coordinates
            Point   pt          = videoWindow.PointToScreen(e.Location);
            Point   ptLocal     = this.PointToClient(pt);

            HandleMouseClick(ptLocal);
        }

        /// <summary>
        /// Runs after activation or removal replies. It draws the first icons and syncs the
        /// bookmark position for each playback the group reports, then raises
        /// PlaybackLayoutChanged.
        /// </summary>
        private void HandlePlaybackLayoutChanged()
        {
            List<uint>          aPlaybackIDs;
            PlaybackItem        playbackItem;

            List<CapDeviceInfo> aDevices = new List<CapDeviceInfo>();

            aPlaybackIDs = m_PlaybackGroup.GetPlaybackIDs();

            foreach (uint nPlaybackID in aPlaybackIDs)
            {
                playbackItem    = FindPlaybackItem(nPlaybackID);
                if (playbackItem != null)
                {
                    aDevices.Add(playbackItem.deviceInfo);

                    // Show initial authentication icons
                    DrawPlaybackIcons(playbackItem);

                    UpdateBookmarkRecordSet(playbackItem);
                }
            }

            // With no playbacks left, step, speed and the last frame time are reset, so the next
            // added playback starts from DateTime.MinValue.
            if (aPlaybackIDs.Count == 0)
            {
                m_nCurrentPlayStep                       = 0;
                m_nCurrentPlaySpeed                      = 0;
                m_LastPlaybackFrameTime         = DateTime.MinValue;
            }

            if (PlaybackLayoutChanged != null)
            {
                PlaybackLayoutChanged(aDevices);
            }
        }

        /// <summary>
        /// Draws the timestamp and authentication state of a camera's current frame. Nothing is
        /// drawn while the position is outside the recording, and in that case an existing icon is
        /// left as it is.
        /// </summary>
        private void DrawPlaybackIcons(PlaybackItem playbackItem)
        {
            IPlaybackData   playbackData;
            CapVideoWindow  videoWindow     = null;

            // All relevant data is drawn on the video window, so currently only
            // video playback is handled
            if (m_PlaybackGroup == null || playbackItem == null || playbackItem.videoWindow == null)
            {
                return;
            }

            videoWindow = playbackItem.videoWindow;

            playbackData = m_PlaybackGroup.GetPlaybackData(playbackItem.nID);
            if (playbackData == null || playbackData.CurrentDBPosition == null || playbackData.CurrentFrameDetails == null)
            {
                return;
            }

            // Don't display anything in these cases
            if (playbackData.CurrentDBPosition.status == MqsDBPositionStatus.Invalid ||
                playbackData.CurrentDBPosition.status == MqsDBPositionStatus.AfterLast ||
                playbackData.CurrentDBPosition.status == MqsDBPositionStatus.BeforeFirst)
            {
                return;
            }

            videoWindow.DrawTimeStamp(playbackData.CurrentFrameDetails.FrameTime);

            // Authentication
            if (m_bShowAuthentication)
            {
                MqsFrameFlags fFlags = playbackData.CurrentFrameDetails.FrameFlags;

                // Good authentication takes priority over bad. If the frame has authentication but
                // neither flag is set, or it has no authentication at all, the window shows
                // authentication as unavailable.
                bool bAuthenticationAvailable = ((fFlags & (MqsFrameFlags.HasAuthentication)) == 0) ? false : true;

                if (bAuthenticationAvailable)
                {
                    if ((fFlags & (MqsFrameFlags.GoodAuthentication)) != 0)
                    {
                        videoWindow.DrawAuthentication(true);
                    }
                    else if ((fFlags & (MqsFrameFlags.BadAuthentication)) != 0)
                    {
                        videoWindow.DrawAuthentication(false);
                    }
                    else
                    {
                        videoWindow.DrawAuthenticationUnavailable();
                    }
                }
                else
                {
                    videoWindow.DrawAuthenticationUnavailable();
                }
            }
            else // Don't display authentication icon
            {
                videoWindow.EarseAuthentication();
            }
        }

        /// <summary>
        /// Moves the record set in the window's rectangle slot to the current frame time, under the
        /// same guards as DrawPlaybackIcons.
        /// </summary>
        private void UpdateBookmarkRecordSet(PlaybackItem playbackItem)
        {
            IPlaybackData   playbackData;
            CapVideoWindow  videoWindow = null;

            // All relevant data is drawn on the video window, so currently only
            // video playback is handled
            if (m_PlaybackGroup == null || playbackItem == null || playbackItem.videoWindow == null)
            {
                return;
            }

            videoWindow = playbackItem.videoWindow;

            playbackData = m_PlaybackGroup.GetPlaybackData(playbackItem.nID);
            if (playbackData == null || playbackData.CurrentDBPosition == null || playbackData.CurrentFrameDetails == null)
            {
                return;
            }

            // Don't display anything in these cases
            if (playbackData.CurrentDBPosition.status == MqsDBPositionStatus.Invalid ||
                playbackData.CurrentDBPosition.status == MqsDBPositionStatus.AfterLast ||
                playbackData.CurrentDBPosition.status == MqsDBPositionStatus.BeforeFirst)
            {
                return;
            }

            if (m_aBookmarkRecordSet[videoWindow.Rectangle] == null)
            {
                return;
            }

            // Update the bookmark manager to the current position
            m_aBookmarkRecordSet[videoWindow.Rectangle].SetPositionByTime(playbackData.CurrentFrameDetails.FrameTime);
        }

        /// <summary>
        /// Clears the cached range and queues one limits request per playback, using the playback
        /// ID as the request ID too. The requests are appended behind anything still queued, so
        /// they run after pending bookmark or start requests. Returns true if a reply is pending.
        /// </summary>
        private bool RefreshPlaybackLimits()
        {
            m_StartTime     = null;
            m_EndTime       = null;

            if (m_PlaybackGroup == null)
            {
                CreatePlaybackGroup();
            }

            List<uint> aPlaybackIDs = m_PlaybackGroup.GetPlaybackIDs();
            foreach (uint nPlaybackID in aPlaybackIDs)
            {
                CapVideoAreaRequestGetPlaybackLimits requestGetPlaybackLimits = new CapVideoAreaRequestGetPlaybackLimits(nPlaybackID, nPlaybackID);
                m_RequestsQueue.Enqueue(requestGetPlaybackLimits);
            }
            
            return ProccessRequests();
        }

        /// <summary>
        /// Walks indices from 0 upward, so cameras fill rectangles in order. With the 1 layout,
        /// only index 0 is considered.
        /// </summary>
        private int FindVacantRect()
        {
            for (int i=0; i<m_nDisplayedRects; i++)
            {
                CapVideoWindow videoWindow  = FindVideoWindow(i);

                if (videoWindow == null)
                {
                    return i;
                }
            }

            return -1;
        }

        private PlaybackItem FindPlaybackItem(CapDeviceInfo devInfo)
        {                
            foreach (VideoAreaItem videoItem in m_VideoAreaItems)
            {                    
                // The exact type check skips any VideoAreaItem that is not a PlaybackItem.
                if (videoItem.GetType() == typeof(PlaybackItem))
                {
                    PlaybackItem playbackItem = videoItem as PlaybackItem;

                    if (playbackItem.deviceInfo.Equals(devInfo))
                    {
                        return playbackItem;
                    }
                }
            }
            return null;
        }

        private PlaybackItem FindPlaybackItem(CapVideoWindow videoWindow)
        {
            foreach (VideoAreaItem videoItem in m_VideoAreaItems)
            {
                if (videoItem.GetType() == typeof(PlaybackItem))
                {
                    PlaybackItem playbackItem = videoItem as PlaybackItem;

                    if (playbackItem.videoWindow == videoWindow)
                    {
                        return playbackItem;
                    }
                }
            }
            return null;
        }

        private PlaybackItem FindPlaybackItem(uint nPlaybackID)
        {
            foreach (VideoAreaItem videoItem in m_VideoAreaItems)
            {
                if (videoItem.GetType() == typeof(PlaybackItem))
                {
                    PlaybackItem playbackItem = videoItem as PlaybackItem;

                    if (playbackItem.nID == nPlaybackID)
                    {
                        return playbackItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// One more than the last ID in the group's list, or 0 when the list is empty: IDs [0, 1,
        /// 2] give 3. It assumes the last entry is the highest.
        /// </summary>
        private uint GeneratePlaybackID()
        {
            if (m_PlaybackGroup == null)
            {
                CreatePlaybackGroup();
            }

            List<uint> aPlaybackIDs = m_PlaybackGroup.GetPlaybackIDs();

            // Start IDs at 0
            if (aPlaybackIDs == null || aPlaybackIDs.Count == 0)
            {
                return 0;
            }

            // Task an ID that is larger by 1 from the current highest ID
            uint nLastID = (uint)aPlaybackIDs[aPlaybackIDs.Count - 1];

            return nLastID + 1;
        }

        private void StartWaitAnimation()
        {
            if (m_waitAnimationInterface != null)
            {
                m_waitAnimationInterface.StartWaitAnimation();
            }
        }

        private void StopWaitAnimation()
        {
            if (m_waitAnimationInterface != null)
            {
                m_waitAnimationInterface.StopWaitAnimation();
            }
        }

        /// <summary>
        /// Creates the internal playback group and registers a callback for
        /// new frame event
        /// </summary>
        private void CreatePlaybackGroup()
        {
            // Both event handlers are attached when the group is created, so frame and end-of-file
            // notifications reach this control for the group's whole lifetime.
            m_PlaybackGroup = new CvnPlaybackGroup(m_Recorder, true);

            m_PlaybackGroup.PlaybackPlayEofEvent    += new CvnPlaybackGroup.GroupPlaybackEventHandler(this.OnPlaybackEndOfFile);
            m_PlaybackGroup.PlayFrameDirectEvent    += new CvnPlaybackGroup.GroupPlaybackEventHandler(this.OnPlaybackFrame);
        }


        /// <summary>
        /// BeginInvoke posts the work to the control's thread and returns without waiting, so the
        /// caller raising the frame event is not held up by drawing.
        /// </summary>
        private void OnPlaybackFrame(uint nPlaybackID)
        {
            BeginInvoke(new SwitchOnPlaybackFrame(OnPostPlaybackFrame), new object[] { nPlaybackID });
        }

        private void OnPostPlaybackFrame(uint nPlaybackID)
        {
            // After termination has started, windows are cleared and the group may already be
            // disposed, so frames still in the message queue are dropped.
            if (m_bTerminating)
            {
                return;
            }

            PlaybackItem        playbackItem;
            IPlaybackData       playbackData;

            playbackItem = FindPlaybackItem(nPlaybackID);
            if (playbackItem == null)
            {
                return;
            }

            playbackData = m_PlaybackGroup.GetPlaybackData(nPlaybackID);
            if (playbackData == null ||
                playbackData.CurrentFrameDetails == null ||
                playbackData.CurrentDBPosition == null)
            {
                return;
            }

            DrawPlaybackIcons(playbackItem);

            UpdateBookmarkRecordSet(playbackItem);

            if (playbackItem.videoWindow != null)
            {
                playbackItem.videoWindow.DrawPlaybackSpeed(m_nCurrentPlayStep, m_nCurrentPlaySpeed);
            }

            // Only frames inside the recording update the last frame time and notify listeners;
            // the icons and speed above are still refreshed.
            if (playbackData.CurrentDBPosition.status != MqsDBPositionStatus.AfterLast &&
                playbackData.CurrentDBPosition.status != MqsDBPositionStatus.BeforeFirst &&
                playbackData.CurrentDBPosition.status != MqsDBPositionStatus.Invalid)
            {
                m_LastPlaybackFrameTime = playbackData.CurrentFrameDetails.FrameTime;

                if (PlaybackTimeChanged != null)
                {
                    PlaybackTimeChanged(m_LastPlaybackFrameTime);
                }
            }
        }

        /// <summary>
        /// Resets the speed shown in the camera window and redraws its icons, records the time at
        /// which the playback stopped, and raises PlaybacksStopped and PlaybackTimeChanged when the
        /// group is no longer playing. Audio playbacks have no window and are ignored.
        /// </summary>
        private void OnPlaybackEndOfFile(uint nPlaybackID)
        {
            PlaybackItem playbackItem = FindPlaybackItem(nPlaybackID);
            if (playbackItem == null)
            {
                return;
            }

            if (playbackItem.videoWindow == null)
            {
                return;
            }

            playbackItem.videoWindow.DrawPlaybackSpeed(0, 0);
            DrawPlaybackIcons(playbackItem);

            IPlaybackData playbackData = m_PlaybackGroup.GetPlaybackData(nPlaybackID);
            
            m_LastPlaybackFrameTime = playbackData.CurrentFrameDetails.FrameTime;

            if (!m_PlaybackGroup.IsPlayingNow())
            {
                if (PlaybacksStopped != null)
                {
                    PlaybacksStopped();
                }
                
                if ((m_PlaybackGroup.GetCurrentGroupState() != MqsPlaybackState.PausedBeforeFirst) &&
                    (m_PlaybackGroup.GetCurrentGroupState() != MqsPlaybackState.PausedAfterLast) &&
                    (PlaybackTimeChanged != null))
                {
                    PlaybackTimeChanged(GetCurrentPlaybacksTime());
                }
            }

            // Wraps the group around: paused before the first frame moves to the last frame, and
            // paused after the last frame moves to the first. The reply goes through OnReplyMove
            // to HandleReply, which also resumes any queued requests.
            if (m_PlaybackGroup.GetCurrentGroupState() == MqsPlaybackState.PausedBeforeFirst)
            {
                m_PlaybackGroup.RequestMove(MqsMoveType.ToLast, OnReplyMove);
            }
            else if (m_PlaybackGroup.GetCurrentGroupState() == MqsPlaybackState.PausedAfterLast)
            {
                m_PlaybackGroup.RequestMove(MqsMoveType.ToFirst, OnReplyMove);
            }
        }

            
        /// <summary>
        /// With no playbacks, returns the last frame time. Otherwise it starts from the first
        /// playback with frame details, then keeps the latest time when playing forward and the
        /// earliest when playing backward. With frames at 10:00:05 and 10:00:07, step 1 gives
        /// 10:00:07, step -1 gives 10:00:05, and step 0 keeps the first one found.
        /// </summary>
        private DateTime GetCurrentPlaybacksTime()
        {
            DateTime dtPlaybackTime     = DateTime.MinValue;
            
            List<uint> aPlaybackIDs = m_PlaybackGroup.GetPlaybackIDs();
            if (aPlaybackIDs == null || aPlaybackIDs.Count == 0)
            {
                return (m_LastPlaybackFrameTime);
            }

            foreach (uint nPlaybackID in aPlaybackIDs)
            {
                IPlaybackData playbackData = m_PlaybackGroup.GetPlaybackData(nPlaybackID);
                
                if (playbackData != null && playbackData.CurrentFrameDetails != null)
                {
                    // DateTime.MinValue marks "nothing taken yet", so a frame whose time is
                    // MinValue would be replaced by the next one.
                    if (dtPlaybackTime == DateTime.MinValue)
                    {
                        dtPlaybackTime = playbackData.CurrentFrameDetails.FrameTime;
                    }
                    else if (m_nCurrentPlayStep > 0)
                    {
                        if (playbackData.CurrentFrameDetails.FrameTime > dtPlaybackTime)
                        {
                            dtPlaybackTime = playbackData.CurrentFrameDetails.FrameTime;
                        }
                    }
                    else if (m_nCurrentPlayStep < 0)
                    {
                        if (playbackData.CurrentFrameDetails.FrameTime < dtPlaybackTime)
                        {
                            dtPlaybackTime = playbackData.CurrentFrameDetails.FrameTime;
                        }
                    }
                }
            }

            return dtPlaybackTime;
        }


        /*
         * Bookmark texts
         */

        #region Bookmark Text

        private void AddActivateBookmarkRecordSetRequests()
        {
            // Queues activation for every index below the current count that has a window, visible
            // or hidden, but no record set yet; filled slots are skipped, so repeated calls add
            // nothing.
            for (int i=0; i<NumberOfRectangles; i++)
            {
                if (FindVideoWindow(i) != null)
                {
                    // Find bookmark record set
                    if (m_aBookmarkRecordSet[i] == null)
                    {
                        // Activate the bookmark record set for the new window
                        CapVideoAreaRequestActivateBookmarksRecordSet requestActivateBookmarksRecordSet = new CapVideoAreaRequestActivateBookmarksRecordSet();
                        requestActivateBookmarksRecordSet.Rect = i;
                        m_RequestsQueue.Enqueue(requestActivateBookmarksRecordSet);
                    }                
                }
            }
        }

        private void AddDeactivateBookmarkRecordSetRequests()
        {
            // Queues deactivation for indices below the current count that have no window but
            // still hold a record set, which happens after a window is removed.
            for (int i=0; i<NumberOfRectangles; i++)
            {
                if (FindVideoWindow(i) == null)
                {
                    // Find bookmark record set in this rectangle
                    if (m_aBookmarkRecordSet[i] != null)
                    {
                        CapVideoAreaRequestDeactivateBookmarksRecordSet requestDeactivateBookmarksRecordSet = new CapVideoAreaRequestDeactivateBookmarksRecordSet();
                        requestDeactivateBookmarksRecordSet.Rect = i;
                        m_RequestsQueue.Enqueue(requestDeactivateBookmarksRecordSet);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs queued requests in order until one posts an asynchronous call, then returns true
        /// and leaves the rest for HandleReply. A handler that returns false, whether it failed or
        /// had nothing to wait for, lets the loop continue. Returns false only after the queue has
        /// been drained with no reply pending.
        /// </summary>
        private bool ProccessRequests()
        {
            while (m_RequestsQueue.Count > 0)
            {
                bool bWaitingForRequests;
                CapVideoAreaRequest request = (CapVideoAreaRequest)m_RequestsQueue.Dequeue();

                bWaitingForRequests = false;

                switch (request.RequestType)
                {
                    case VideoAreaRequestType.ActivatePlaybacks: // Activate playback devices
                    {
                        bWaitingForRequests = HandleRequestActivatePlaybacks(request);
                    }
                    break;

                    case VideoAreaRequestType.GetPlaybackLimits:     // Get common playback limits
                    {
                        bWaitingForRequests = HandleRequestGetPlaybackLimits(request);
                    }
                    break;

                    case VideoAreaRequestType.RemoveActivePlaybacks: // Remove playback devices
                    {
                        bWaitingForRequests = HandleRequestRemoveActivePlaybacks(request);
                    }
                    break;

                    case VideoAreaRequestType.StartPlay:             // Start playback
                    {
                        bWaitingForRequests = HandleRequestStartPlay(request);          
                    }
                    break;

                    case VideoAreaRequestType.StopPlay:              // Stop playback
                    {
                        bWaitingForRequests = HandleRequestStopPlay(request);
                    }
                    break;

                    case VideoAreaRequestType.MovePlaybacks:          // Move the playbacks back/next step
                    {
                        bWaitingForRequests = HandleRequestMovePlaybacks(request);
                    }
                    break;

                    case VideoAreaRequestType.MovePlaybacksToTime:   // Move the playbacks to a specific time
                    {
                        bWaitingForRequests = HandleRequestMovePlaybacksToTime(request);
                    }
                    break;

                    case VideoAreaRequestType.ActivateBookmarksRecordSet: // Activate bookmark record set for a rect
                    {
                        bWaitingForRequests = HandleRequestActivateBookmarksRecordSet(request);
                    }
                    break;

                    case VideoAreaRequestType.DeactivateBookmarksRecordSet: // Deactivate bookmark record set for a rect
                    {
                        bWaitingForRequests = HandleRequestDeactivateBookmarksRecordSet(request);
                    }
                    break;

                    case VideoAreaRequestType.DeactivatePlaybacks:   // Deactivate playback devices
                    {
                        bWaitingForRequests = HandleRequestDeactivatePlaybacks(request);
                    }
                    break;
                }

                if (bWaitingForRequests)
                {
                    return true;
                }
            }

            // Reached only after the loop has emptied the queue, so the wait animation stops here.
            if (m_RequestsQueue.Count == 0)
            {
                StopWaitAnimation();
            }

            return false;
        }

        private bool HandleRequestActivatePlaybacks(CapVideoAreaRequest request)
        {
            m_Logger.ErrorInfo("CapVideoArea.HandleRequestActivatePlaybacks: Calling RequestActivatePlaybacks()\n", m_DebugEntity);

            bool bSuccessfullyPosted = m_PlaybackGroup.RequestActivatePlaybacks(this.OnReplyActivatePlaybacks);
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestActivatePlaybacks: Waiting for RequestActivatePlaybacks() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestActivatePlaybacks: RequestActivatePlaybacks() failed\n", m_DebugEntity);
            }

            return bSuccessfullyPosted;
        }

        /// <summary>
        /// On success, reports the new layout and then refreshes the limits. A failed activation
        /// skips both but still repaints and resumes the queue.
        /// </summary>
        private void OnReplyActivatePlaybacks(MqsResult eResult)
        {
            m_Logger.ErrorInfo("CapVideoArea.OnReplyActivatePlaybacks()\n", m_DebugEntity);

            if (eResult == MqsResult.OK)
            {
                HandlePlaybackLayoutChanged();

                // True means limits replies are pending and their handler will call HandleReply,
                // so returning here avoids resuming the queue twice.
                if (RefreshPlaybackLimits())
                {
                    return;
                }
            }

            this.Invalidate();

            HandleReply();
        }

        private bool HandleRequestGetPlaybackLimits(CapVideoAreaRequest request)
        {
            bool                                bSuccessfullyPosted;
            CapVideoAreaRequestGetPlaybackLimits            requestGetPlaybackLimits;

            requestGetPlaybackLimits = request as CapVideoAreaRequestGetPlaybackLimits;

            m_Logger.ErrorInfo("CapVideoArea.HandleRequestGetPlaybackLimits: Calling RequestGetPlaybackLimits()\n", m_DebugEntity);

            bSuccessfullyPosted = m_PlaybackGroup.RequestGetPlaybackLimits(requestGetPlaybackLimits.PlaybackID, requestGetPlaybackLimits.RequestID, this.OnReplyGetPlaybackLimits);
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestGetPlaybackLimits: Waiting for RequestGetPlaybackLimits() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestGetPlaybackLimits: RequestGetPlaybackLimits() failed\n", m_DebugEntity);
            }

            return bSuccessfullyPosted;
        }

        /// <summary>
        /// Widens the cached range with each reply to the union of all playbacks. For example,
        /// 10:00–11:00 and 10:30–12:00 give 10:00–12:00. Listeners get the range as it stands after
        /// every reply from the first that gave limits on, not only after the last.
        /// </summary>
        private void OnReplyGetPlaybackLimits(uint nPlaybackID, MqsResult eResult, uint nRequestID, TimePair playbackLimits)
        {
            m_Logger.ErrorInfo("CapVideoArea.OnReplyGetPlaybackLimits()\n", m_DebugEntity);

            // A failed or empty reply leaves the range unchanged; it is still reported once a reply
            // has given limits, and the queue still continues.
            if (eResult == MqsResult.OK && playbackLimits != null)
            {
                // take the union of all the playback limits

                if (!m_StartTime.HasValue || playbackLimits.time1 < m_StartTime)
                {
                    m_StartTime = playbackLimits.time1;
                }

                if (!m_EndTime.HasValue || playbackLimits.time2 > m_EndTime)
                {
                    m_EndTime = playbackLimits.time2;
                }

            }

            // Both ends are first set by the same OK reply, so m_EndTime has a value whenever
            // m_StartTime does.
            if (m_StartTime.HasValue)
            {
                TimePair timePair   = new TimePair();
                timePair.time1      = m_StartTime.Value;
                timePair.time2      = m_EndTime.Value;

                if (PlaybackLimitsChanged != null)
                {
                    PlaybackLimitsChanged(timePair);
                }
            }
 
            HandleReply();
        }

        private bool HandleRequestRemoveActivePlaybacks(CapVideoAreaRequest request)
        {
            bool                                bWaitingForReply = false;
            MqsResult                           eResult;

            CapVideoAreaRequestRemoveActivePlaybacks        requestRemoveActivePlaybacks;
            requestRemoveActivePlaybacks = request as CapVideoAreaRequestRemoveActivePlaybacks;

            m_Logger.ErrorInfo("CapVideoArea.HandleRequestRemoveActivePlaybacks: Calling RequestRemovePlaybacks()\n", m_DebugEntity);
            
            // Unlike the other group calls, this one returns an MqsResult, and only OK means a
            // reply is awaited.
            eResult = m_PlaybackGroup.RequestDeactivateGivenPlaybacks(requestRemoveActivePlaybacks.PlaybacksToRemove, this.OnReplyRemovePlaybacks);
            
            switch (eResult)
            {
                case MqsResult.OK:
                {
                    m_Logger.ErrorInfo("CapVideoArea.HandleRequestRemoveActivePlaybacks: Waiting for RequestRemovePlaybacks() to complete\n", m_DebugEntity);
                    bWaitingForReply = true;
                }
                break;

                // CompletedImmediately is treated as finished, so the queue moves on without
                // waiting.
                case MqsResult.CompletedImmediately:
                {
                    m_Logger.ErrorInfo("CapVideoArea.HandleRequestRemoveActivePlaybacks: eResult for RequestRemovePlaybacks() is CompletedImmediately\n", m_DebugEntity);
                }
                break;

                default:
                {
                    m_Logger.Error(String.Format("CapVideoArea.HandleRequestRemoveActivePlaybacks: RequestRemovePlaybacks() failed - {0}\n", eResult), m_DebugEntity);
                }
                break;
            }

            return bWaitingForReply;
        }

        private void OnReplyRemovePlaybacks(MqsResult eResult)
        {
            m_Logger.ErrorInfo("CapVideoArea.OnReplyRemovePlaybacks()\n", m_DebugEntity);

            // Remove inactive playbacks
            m_PlaybackGroup.RemoveInactivePlaybacks();
        
            HandlePlaybackLayoutChanged();

            if (RefreshPlaybackLimits())
            {
                return;
            }

            HandleReply();
        }

        private bool HandleRequestStartPlay(CapVideoAreaRequest request)
        {
            bool                                bSuccessfullyPosted;
            CapVideoAreaRequestStartPlay        requestStartPlay;
            
            requestStartPlay        = request as CapVideoAreaRequestStartPlay;

            m_Logger.ErrorInfo("CapVideoArea.HandleRequestStartPlay: Calling RequestStartPlay()\n", m_DebugEntity);

            bSuccessfullyPosted = m_PlaybackGroup.RequestStartPlay(requestStartPlay.PlayStep, requestStartPlay.SpeedPercent, requestStartPlay.GetFrameData,
                                                      requestStartPlay.EpisodesOnly, this.OnReplyStartPlay);
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestStartPlay: Waiting for RequestStartPlay() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestStartPlay: RequestStartPlay() failed\n", m_DebugEntity);
            }

            return bSuccessfullyPosted;
        }


        /// <summary>
        /// Works out a direction for the bookmark sets from the remembered step and speed: step 1
        /// at up to 100 percent is forward, step -1 at up to 100 percent is backward, and anything
        /// else, such as step 1 at 200 percent or step 2, is unknown.
        /// </summary>
        private void OnReplyStartPlay(MqsResult eResult)
        {
            m_Logger.ErrorInfo("CapVideoArea.OnReplyStartPlay()\n", m_DebugEntity);

            // Determine playback direction for bookmark managers
            CvnBookmarkRecordSet.Direction direction;
            if (m_nCurrentPlayStep == 1 && m_nCurrentPlaySpeed <= 100)
            {
                direction = CvnBookmarkRecordSet.Direction.BookmarkDirectionForward;
            }
            else if (m_nCurrentPlayStep == -1 && m_nCurrentPlaySpeed <= 100)
            {
                direction = CvnBookmarkRecordSet.Direction.BookmarkDirectionBackward;
            }
            else
            {
                direction = CvnBookmarkRecordSet.Direction.BookmarkDirectionUnknown;
            }

            // Update all bookmark managers with the determined direction
            for (int i=0; i<m_aBookmarkRecordSet.Length; i++)
            {
                if (m_aBookmarkRecordSet[i] != null)
                {
                    m_aBookmarkRecordSet[i].CurrentDirection = direction;
                }
            }

            HandleReply();
        }


        private bool HandleRequestStopPlay(CapVideoAreaRequest request)
        {
	        bool            bSuccessfullyPosted;

            m_Logger.ErrorInfo("CapVideoArea.HandleRequestStopPlay: Calling RequestStopPlay()\n", m_DebugEntity);

	        bSuccessfullyPosted = m_PlaybackGroup.RequestStopPlay(this.OnReplyStopPlay);

	        if (bSuccessfullyPosted)
	        {
		        m_Logger.ErrorInfo("CapVideoArea.HandleRequestStopPlay: Waiting for RequestStopPlay() to complete\n", m_DebugEntity);
	        }
	        else
	        {
		        m_Logger.Error("CapVideoArea.HandleRequestStopPlay: RequestStopPlay() failed\n", m_DebugEntity);
	        }

	        return bSuccessfullyPosted;
        }


        /// <summary>
        /// Clears the speed shown in every camera window and sets every bookmark set's direction to
        /// unknown, whatever result the stop reply carries.
        /// </summary>
        private void OnReplyStopPlay(MqsResult eResult)
        {
            m_Logger.ErrorInfo("CapVideoArea.OnReplyStopPlay()\n", m_DebugEntity);

            // Clear playback speed
            foreach (VideoAreaItem videoItem in m_VideoAreaItems)
            {
                if (videoItem.GetType() == typeof(PlaybackItem))
                {
                    PlaybackItem playbackItem = videoItem as PlaybackItem;

                    if (playbackItem.videoWindow != null)
                    {
                        playbackItem.videoWindow.DrawPlaybackSpeed(0, 0);
                    }
                }
            }

            // Update direction for bookmark managers
            for (int i=0; i<m_aBookmarkRecordSet.Length; i++)
            {
                if (m_aBookmarkRecordSet[i] != null)
                {
                    m_aBookmarkRecordSet[i].CurrentDirection = CvnBookmarkRecordSet.Direction.BookmarkDirectionUnknown;
                }
            }

            HandleReply();
        }


        private bool HandleRequestMovePlaybacks(CapVideoAreaRequest request)
        {
            bool                                bSuccessfullyPosted;
            CapVideoAreaRequestMovePlaybacks                requestMovePlaybacks;
            
            requestMovePlaybacks    = request as CapVideoAreaRequestMovePlaybacks;
            
            m_Logger.ErrorInfo("CapVideoArea.HandleRequestMovePlaybacks: Calling RequestMove()\n", m_DebugEntity);

            bSuccessfullyPosted = m_PlaybackGroup.RequestMove(requestMovePlaybacks.MoveType, this.OnReplyMove);
            
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestMovePlaybacks: Waiting for RequestMove() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestMovePlaybacks: RequestMove() failed\n", m_DebugEntity);
            }

            return bSuccessfullyPosted;
        }

        /// <summary>
        /// The move result is not examined; the reply only resumes the queue. OnPlaybackEndOfFile
        /// also uses this as the reply for its wrap-around moves.
        /// </summary>
        private void OnReplyMove(MqsResult eResult)
        {
            m_Logger.ErrorInfo("CapVideoArea.OnReplyMove()\n", m_DebugEntity);

            HandleReply();
        }

        private bool HandleRequestMovePlaybacksToTime(CapVideoAreaRequest request)
        {
            bool                                bSuccessfullyPosted;
            CapVideoAreaRequestMovePlaybacksToTime          requestMovePlaybacksToTime;
            
            requestMovePlaybacksToTime  = request as CapVideoAreaRequestMovePlaybacksToTime;

            m_Logger.ErrorInfo("CapVideoArea.HandleRequestMovePlaybacksToTime: Calling RequestMoveToTime()\n", m_DebugEntity);

            bSuccessfullyPosted = m_PlaybackGroup.RequestMoveToTime(requestMovePlaybacksToTime.MoveTime, this.OnReplyMovePlaybacksToTime);
            
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestMovePlaybacksToTime: Waiting for RequestMoveToTime() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestMovePlaybacksToTime: RequestMoveToTime() failed\n", m_DebugEntity);
            }

            return bSuccessfullyPosted;
        }

        /// <summary>
        /// After a seek, redraws icons and moves bookmark positions for every playback, since
        /// frames at the new time can otherwise arrive without the bookmark sets knowing of the
        /// jump.
        /// </summary>
        private void OnReplyMovePlaybacksToTime(MqsResult eResult)
        {
            List<uint>              aPlaybackIDs;
            PlaybackItem            playbackItem;

            m_Logger.ErrorInfo("CapVideoArea.OnReplyMovePlaybacksToTime()\n", m_DebugEntity);
            
            aPlaybackIDs = m_PlaybackGroup.GetPlaybackIDs();

            foreach (uint nPlaybackID in aPlaybackIDs)
            {
                playbackItem    = FindPlaybackItem(nPlaybackID);
                if (playbackItem != null)
                {
                    DrawPlaybackIcons(playbackItem);

                    UpdateBookmarkRecordSet(playbackItem);
                }
            }

            HandleReply();
        }


        /// <summary>
        /// Creates and activates a record set for the camera in the request's rectangle, using the
        /// playback's own init time, device and site data.
        /// </summary>
        private bool HandleRequestActivateBookmarksRecordSet(CapVideoAreaRequest request)
        {
            int                                 iRect;
            bool                                bSuccessfullyPosted;
            PlaybackItem                        playbackItemForRect;
            IPlaybackData                       playbackData;
            CapVideoAreaRequestActivateBookmarksRecordSet   requestActivateBookmarksRecordSet;

            requestActivateBookmarksRecordSet   = request as CapVideoAreaRequestActivateBookmarksRecordSet;
            iRect                               = requestActivateBookmarksRecordSet.Rect;

            // get playback device for given rect
            playbackItemForRect     = FindPlaybackItem(FindVideoWindow(iRect));
            // A rectangle with no camera, or a playback the group has no data for, is skipped, and
            // the queue moves on.
            if (playbackItemForRect == null)
            {
                return false;
            }

            // get playback data
            playbackData    = m_PlaybackGroup.GetPlaybackData(playbackItemForRect.nID);
            if (playbackData == null)
            {
                return false;
            }


            m_aBookmarkRecordSet[iRect] = new CvnBookmarkRecordSet(m_Recorder, true, playbackData.InitTime,
                                                                   playbackData.DeviceAddress, playbackData.DBSiteType, playbackData.DBSiteID,
                                                                   string.Empty, playbackData.DBSiteIP, playbackData.DBInformation);
            // Subscribed before activation, so records reported during activation already reach
            // OnEventNewBookmarkRecord.
            m_aBookmarkRecordSet[iRect].NewRecordEvent += new CvnBookmarkRecordSet.NewRecordEventHandler(OnEventNewBookmarkRecord);

            // If the request cannot be posted, the set is disposed at once and its slot cleared.
            bSuccessfullyPosted = m_aBookmarkRecordSet[iRect].RequestActivate(OnReplyActivateBookmarksRecordSet);
    
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestActivateBookmarksRecordSet: Waiting for RequestActivate() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestActivateBookmarksRecordSet: RequestActivate() failed\n", m_DebugEntity);

                m_aBookmarkRecordSet[iRect].Dispose();
                m_aBookmarkRecordSet[iRect] = null;
            }

            return bSuccessfullyPosted;
        }

        private void OnReplyActivateBookmarksRecordSet(Object sender, MqsResult eResult)
        {
            int             iRect = -1;
            PlaybackItem    playbackItem;

            CvnBookmarkRecordSet bookmarkRecord = (CvnBookmarkRecordSet)sender;

            // Find the bookmark record set index in the container
            for (int i=0; i<m_aBookmarkRecordSet.Length; i++)
            {
                // The slot is found by reference; iRect stays -1 if the slot was already cleared,
                // and then nothing is disposed on error.
                if (m_aBookmarkRecordSet[i] == bookmarkRecord)
                {
                    iRect = i;
                    break;
                }
            }

            // If there was an error, dispose of the bookmark manager object
            // and remove it from the rect container
            if (eResult != MqsResult.OK)
            {
                if (iRect >= 0)
                {
                    m_aBookmarkRecordSet[iRect] = null;
                    bookmarkRecord.Dispose();
                }
            }
            else
            {
                // Update to current playback position
                playbackItem    = FindPlaybackItem(FindVideoWindow(iRect));
                // After a successful activation, the set is moved to the playback's current frame
                // time, because frames may have played while it was activating.
                UpdateBookmarkRecordSet(playbackItem);
            }

            HandleReply();            
        }


        private bool HandleRequestDeactivateBookmarksRecordSet(CapVideoAreaRequest request)
        {
            bool                                bSuccessfullyPosted;
            int                                 iRect = -1;
            CapVideoAreaRequestDeactivateBookmarksRecordSet request_deactivateBookmarksRecordSet;

            request_deactivateBookmarksRecordSet    = request as CapVideoAreaRequestDeactivateBookmarksRecordSet;
            iRect                                   = request_deactivateBookmarksRecordSet.Rect;

            // An empty slot needs no deactivation, so the queue moves on.
            if (m_aBookmarkRecordSet[iRect] == null)
            {
                return false;
            }

            bSuccessfullyPosted     = m_aBookmarkRecordSet[iRect].RequestDeactivate(OnReplyDeactivateBookmarksRecordSet);

            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestDeactivateBookmarksRecordSet: Waiting for RequestDeactivate() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestDeactivateBookmarksRecordSet: RequestDeactivate() failed\n", m_DebugEntity);

                m_aBookmarkRecordSet[iRect].Dispose();
                m_aBookmarkRecordSet[iRect] = null;
            }

            return bSuccessfullyPosted;
        }

        private void OnReplyDeactivateBookmarksRecordSet(Object sender, MqsResult eResult)
        {
            int         iRect = -1;

            // Find the bookmark record set index in the container
            for (int i=0; i<m_aBookmarkRecordSet.Length; i++)
            {
                // The slot is found by reference, and the set is disposed only if it is still
                // stored there.
                if (m_aBookmarkRecordSet[i] == sender)
                {
                    iRect = i;
                    break;
                }
            }

            if (iRect >= 0)
            {
                m_aBookmarkRecordSet[iRect].Dispose();
                m_aBookmarkRecordSet[iRect] = null;
            }

            HandleReply();            
        }

 
        /// <summary>
        /// If deactivation cannot be posted, the group is disposed at once, and HandleReply then
        /// finishes termination when the queue is empty.
        /// </summary>
        private bool HandleRequestDeactivatePlaybacks(CapVideoAreaRequest request)
        {
            bool bSuccessfullyPosted;

            // Request deactivation for all playbacks and proccess requests
            bSuccessfullyPosted = m_PlaybackGroup.RequestDeactivatePlaybacks(OnReplyDeactivatePlaybacks);
            if (bSuccessfullyPosted)
            {
                m_Logger.ErrorInfo("CapVideoArea.HandleRequestDeactivatePlaybacks: Waiting for RequestDeactivatePlaybacks() to complete\n", m_DebugEntity);
            }
            else
            {
                m_Logger.Error("CapVideoArea.HandleRequestDeactivateBookmarksRecordSet: RequestDeactivatePlaybacks() failed\n", m_DebugEntity);

                m_PlaybackGroup.Dispose();
                m_PlaybackGroup = null;
            }

            return bSuccessfullyPosted;
        }

        /// <summary>
        /// The group is disposed whatever result comes back; termination is the only path shown
        /// that queues this request.
        /// </summary>
        private void OnReplyDeactivatePlaybacks(MqsResult eResult)
        {
            // Destroy playback group
            m_PlaybackGroup.Dispose();
            m_PlaybackGroup = null;

            HandleReply();
        }


        /// <summary>
        /// Finds the rectangle of the record set that raised the event and rebuilds that
        /// rectangle's text images from the bookmark XML.
        /// </summary>
        private void OnEventNewBookmarkRecord(CvnBookmarkRecordSet sender, string bookmarkXml)
        {
            int iRect = -1;

            if (!this.DisplayBookmarkText)
            {
                return;
            }

            // Find bookmark manager
            for (int i=0; i<m_aBookmarkRecordSet.Length; i++)
            {
                if (m_aBookmarkRecordSet[i] == sender)
                {
                    iRect = i;
                    break;
                }
            }

            if (iRect == -1)
            {
                return;
            }

            // Update images in this rectangle
            SetBookmarkImages(iRect, bookmarkXml);
        }


        /// <summary>
        /// Goes through all rectangles in the class and updates textimages on the ones that already have bookmarks
        /// This method should be called after changing the size of the videoareas, since changing
        /// the rectangles will clear all the text images from the controls.
        /// </summary>
        private void UpdateBookmarkRects()
        {
            CapVideoWindow videoWindow;

            // Set bookmark texts for all open bookmark managers
            for (int i=0; i<NumberOfRectangles; i++)
            {
                // Find video window
                videoWindow = FindVideoWindow(i);
                if (videoWindow == null)
                {
                    // There isn't a video window in this rectangle
                    continue;
                }

                // Check if there's existing bookmark XML for this rect
                if (m_BookmarkTextManager.RectangleContainers[i] != null &&
                    !string.IsNullOrEmpty(m_BookmarkTextManager.RectangleContainers[i].sBookmarkXml))
                {
                    // Recreate images
                    SetBookmarkImages(i, m_BookmarkTextManager.RectangleContainers[i].sBookmarkXml);
                }
            }
        }

        /// <summary>
        /// Replaces a window's text images with ones built from the bookmark XML. The drawing area
        /// is the window size minus 32 pixels of height: a 394x294 window gives 394x262.
        /// </summary>
        private void SetBookmarkImages(int iRect, string sBookmarkXml)
        { 
            bool                                            bTextWasSet = false;
            Rectangle                                       pDrawBounds;
            CapVideoWindow                                  videoWindow = this.FindVideoWindow(iRect);
            CqwBookmarkTextManager.BookmarkTextImageContainer rectangleContainer;

            if (videoWindow == null)
            {
                return;
            }

            // Remove any existing images
            videoWindow.RemovePositionalImages();

            // Draw on this window. Some space should be left on the bottom of the
            // window, so the timestamp has a place.
            pDrawBounds     = new Rectangle(0, 0, videoWindow.Bounds.Width, videoWindow.Bounds.Height - 32);
        
            // The manager stores its images in RectangleContainers[iRect], which is read straight
            // after it returns true.
            if (m_BookmarkTextManager.GetTextImagesForBookmark(sBookmarkXml, this.BookmarkSettingsXml, iRect, pDrawBounds))
            {
                rectangleContainer = m_BookmarkTextManager.RectangleContainers[iRect];
                bTextWasSet        = false;

                for (int i=0; i<rectangleContainer.aBookmarkTextImages.Length; i++)
                {
                    if (rectangleContainer.aBookmarkTextImages[i] != null)
                    {
                        Rectangle srcRect   = (Rectangle)rectangleContainer.aBookmarkTextImages[i].pImageRect;
                        Bitmap srcBitmap    = (Bitmap)rectangleContainer.aBookmarkTextImages[i].pTextImage;

                        videoWindow.AddPositionalImage(srcBitmap, srcRect, this.DisplayBookmarkTextBorder, false);

                        bTextWasSet = true;
                    }
                }

                // The image region is updated only if at least one image was added.
                if (bTextWasSet)
                {
                    videoWindow.UpdateImagesRegion();
                }
            }
        }

        /// <summary>
        /// Called by the text manager to clear a rectangle; ignored while bookmark text display is
        /// off or the rectangle has no window.
        /// </summary>
        private void OnRequestClearBookmarkRectText(int iRect, IntPtr ptr)
        {
            if (!this.DisplayBookmarkText)
            {
                return;
            }

            CapVideoWindow videoWindow = this.FindVideoWindow(iRect);
            if (videoWindow == null)
            {
                return;
            }

            videoWindow.RemovePositionalImages();
        }

        /// <summary>
        /// Called at the end of every reply handler. An empty queue stops the wait animation and,
        /// during termination, fires the terminate callback. Otherwise the next requests run, and
        /// the animation stops if none of them is waiting.
        /// </summary>
        private void HandleReply()
        {
            if (m_RequestsQueue.Count == 0)
            {
                StopWaitAnimation();

                if (m_bTerminating && m_TerminateCallback != null)
                {
                    m_TerminateCallback(MqsResult.OK);
                }
            }
            else if (!ProccessRequests())
            {
                StopWaitAnimation();
            }
        }

        #endregion Private methods


        #region Constructors/Destructors


        public CapVideoArea(DalvaTo.CvnRecorder recorder, IWaitAnimation waitAnimation, MQS_DebugStream debugStream)
        {
            InitializeComponent();

            m_Recorder              = recorder;
            m_waitAnimationInterface    = waitAnimation;

            // Starts in the 4 layout with rectangle 0 selected; m_aRects stays empty until the
            // first CalcRects, which OnSizeChanged or ChangeLayout triggers.
            m_nDisplayedRects       = 4;
            m_nPrevDisplayedRects   = 4;
            m_nSelectedRect         = m_nPrevSelectedRect = 0;
            
            m_aRects        = new Rectangle[m_cMaxRectangles];
            m_FrameColor    = Color.FromArgb(100, 100, 100);
            m_SelectedColor = Color.FromArgb(255, 0, 150);

            m_VideoAreaItems = new List<VideoAreaItem>();

            // The relative paths are resolved against the process's current directory, not the
            // assembly's folder.
            m_LogoFull  = new System.Drawing.Bitmap("..\\resources\\VideoAreaLogo1.bmp");
            m_LogoSmall = new System.Drawing.Bitmap("..\\resources\\VideoAreaLogo16.bmp");

            m_RequestsQueue = new Queue<CapVideoAreaRequest>();
            m_WinformsBaseLoader = CqwLoader.GetInstance("ArchivePlayer");
            m_BookmarkTextManager = new CqwBookmarkTextManager();
            // Lets the text manager clear a rectangle's images through
            // OnRequestClearBookmarkRectText.
            m_BookmarkTextManager.OnRequestClearRectText += new CqwBookmarkTextManager.RequestClearRectTextEventHandlder(this.OnRequestClearBookmarkRectText);

            m_aBookmarkRecordSet            = new CvnBookmarkRecordSet[m_cMaxRectangles];

            m_bTerminating              = false;
            m_TerminateCallback         = null;
            m_nCurrentPlayStep          = 0;
            m_nCurrentPlaySpeed         = 0;
            m_LastPlaybackFrameTime     = DateTime.MinValue;

            // The debug entity is always created, but it is initialized only when a debug stream
            // is supplied.
            m_DebugEntity           = new MQS_DebugEntity();
            if (debugStream != null)
            {
                m_DebugEntity.Initialize(debugStream, 59, this, null);
            }

            m_Logger                = new Logger();
        }

        #endregion Constructors/Destructors
    }
}
