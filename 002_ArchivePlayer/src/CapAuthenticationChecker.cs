/*
 * Checks that the recorded frames of one camera or microphone in an archive carry good
 * authentication flags. RequestCheckAuthentication builds a playback group for the device and asks
 * to activate it. The activation reply asks for the playback's time limits, and that reply stores
 * them and starts a worker thread. The thread steps through frames with MoveSync, raises
 * OnFrameChecked for each frame, stops at the first bad frame or the last position, then requests
 * deactivation. OnAuthenticationCheckCompleted is raised when deactivation is answered, or
 * directly when a request fails, and m_eState decides whether it carries the thread's result or
 * Error.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DalvaTo;

namespace ArchivePlayer
{
    class CapAuthenticationChecker : IDisposable
    {
        public delegate void AuthenticationCheckCompletedHandler(MqsResult eResult);
        public delegate void FrameCheckedEventHandler(int nFrameNumber, DateTime frameTime);
        /// <summary>
        /// Raised with the outcome of the check: OK, CalculationFailed, StreamNotAuthenticated, a
        /// failing MoveSync result, or Error when the chain broke before the checker thread
        /// finished.
        /// </summary>
        public event AuthenticationCheckCompletedHandler OnAuthenticationCheckCompleted;
        /// <summary>
        /// Raised on the checker thread, not on the caller's thread, with a 1-based count of frames
        /// that passed and that frame's time.
        /// </summary>
        public event FrameCheckedEventHandler OnFrameChecked;

        public CapAuthenticationChecker(CvnRecorder recorder, CapDeviceInfo deviceInfo, System.Net.IPAddress AssistantSiteIp, MqsSiteType AssistantSiteType, MqsSiteID AssistantSiteId, MqsDBInformation dbInfo)
        {
            m_Recorder = recorder;
            m_DeviceInfo = deviceInfo;
            m_AssistantSiteIp = AssistantSiteIp;
            m_AssistantSiteType = AssistantSiteType;
            m_AssistantSiteId = AssistantSiteId;
            m_dbInfo = dbInfo;

            m_PlaybackGroup = null;
            m_eState = State.Deaactivated;

            m_eResult = MqsResult.OK;
            m_bRunning = true;
            // The event starts signalled, so the checker thread's first WaitOne returns at once.
            m_ThreadEvent = new AutoResetEvent(true);
        }

        public CapDeviceInfo DeviceInfo
        {
            get { return m_DeviceInfo; }
        }

        public DateTime StartTime
        {
            get { return m_StartTime; }
        }

        public DateTime EndTime
        {
            get { return m_EndTime; }
        }

        /// <summary>
        /// Returns false, with the state back at Deaactivated, if the device cannot be added or
        /// activation cannot be requested. True only means activation was requested; the outcome
        /// arrives later through OnAuthenticationCheckCompleted.
        /// </summary>
        public bool RequestCheckAuthentication()
        {
            bool bSuccess = false;
            m_eState = State.Initializing;
            m_PlaybackGroup = new CvnPlaybackGroupEx(m_Recorder);

            // Only cameras and microphones get a playback; any other device type leaves bSuccess
            // false, and the request fails.
            switch (m_DeviceInfo.DeviceAddress.deviceAddress.deviceType)
            {
                case MqsDeviceType.Camera: 
                    // A hidden WinForms control is created only to supply a window handle and
                    // client rectangle for the video playback's output.
                    m_VideoControl = new System.Windows.Forms.Control();
                    m_VideoControl.Visible = false;
                    m_VideoControl.CreateControl();
                    System.Drawing.Rectangle videoRectangle = m_VideoControl.ClientRectangle;
                    MqsWinRect rect = new MqsWinRect(videoRectangle.Left, videoRectangle.Top, videoRectangle.Right, videoRectangle.Bottom);
                    bSuccess = m_PlaybackGroup.AddVideoPlayback(0, m_AssistantSiteIp, m_AssistantSiteType, m_AssistantSiteId, m_dbInfo, m_DeviceInfo.DeviceAddress.deviceAddress,
                                                                DateTime.MinValue, m_VideoControl.Handle, rect);
                    break;
                case MqsDeviceType.Microphone:
                    bSuccess = m_PlaybackGroup.AddAudioPlayback(0, m_AssistantSiteIp, m_AssistantSiteType, m_AssistantSiteId, m_dbInfo, m_DeviceInfo.DeviceAddress.deviceAddress,
                                                                DateTime.MinValue);
                    break;
            }

            if (!bSuccess)
            {
                m_eState = State.Deaactivated;
                return false;
            }
            bSuccess = m_PlaybackGroup.RequestActivatePlaybacks(OnReplyActivatePlaybacks);
            if (!bSuccess)
            {
                m_eState = State.Deaactivated;
                return false;
            }

            return true;
        }

        /// <summary>
        /// First reply in the chain. On success it asks for the limits of playback 0, the ID given
        /// when the playback was added. If that request cannot be sent, it tears down; if even
        /// deactivation cannot be requested, it reports completion directly, which yields Error
        /// because the state is not Deactivating.
        /// </summary>
        private void OnReplyActivatePlaybacks(MqsResult eResult)
        {
            if (eResult != MqsResult.OK)
            {
                m_eState = State.Deaactivated;
                if (OnAuthenticationCheckCompleted != null)
                    OnAuthenticationCheckCompleted(MqsResult.Error);
                return;
            }
            bool bSuccess = m_PlaybackGroup.RequestGetPlaybackLimits(0, 0, OnReplyGetTimeLimits);
            if (!bSuccess)
            {
                bSuccess = m_PlaybackGroup.RequestDeactivatePlaybacks(OnReplyDeactivatePlaybacks);
                if (!bSuccess)
                {
                    OnReplyDeactivatePlaybacks(MqsResult.Error);
                }
            }
        }

        /// <summary>
        /// On success it stores the playback's first and last times, which the dialog reads for
        /// progress, then starts the checker thread. StartTime and EndTime are set only on this
        /// path. On failure, both the deactivation reply and the direct report end with Error,
        /// since the state is not Deactivating.
        /// </summary>
        private void OnReplyGetTimeLimits(uint nPlaybackID, MqsResult eResult, uint nRequestID, TimePair playbackLimits)
        {
            if (eResult != MqsResult.OK)
            {
                bool bSuccess = m_PlaybackGroup.RequestDeactivatePlaybacks(OnReplyDeactivatePlaybacks);
                if (!bSuccess)
                {
                    m_eState = State.Deaactivated;
                    if (OnAuthenticationCheckCompleted != null)
                        OnAuthenticationCheckCompleted(MqsResult.Error);
                }
                return;
            }
            m_StartTime = playbackLimits.time1;
            m_EndTime = playbackLimits.time2;

            m_eState = State.Initialized;

            m_CheckerThread = new Thread(CheckerThread);
            m_CheckerThread.Start();
        }

        /// <summary>
        /// Sets m_eResult before stopping on a failed move or a bad frame; a cancel, null playback
        /// data or reaching the end leaves it OK.
        /// </summary>
        private void CheckerThread()
        {
            int nFrameCounter = 0;
            // Consumes the initial signal; the Set after the loop signals it again, so a later run
            // of this thread is not blocked.
            m_ThreadEvent.WaitOne();
            while (m_bRunning)
            {
                MqsResult result = m_PlaybackGroup.MoveSync(MqsMoveType.ToNext);
                if (result != MqsResult.OK)
                {
                    m_eResult = result;
                    break;
                }
                IPlaybackData playbackData = m_PlaybackGroup.GetPlaybackData(0);

                if (playbackData == null)
                {
                    break;
                }

                // A frame fails with CalculationFailed when the GoodAuthentication bit is clear,
                // or when either BadAuthentication or MissingAuthentication is set. This test runs
                // before the HasAuthentication test.
                if (((int)playbackData.CurrentFrameDetails.FrameFlags & (int)MqsFrameFlags.GoodAuthentication) == 0 
                    || ((int)playbackData.CurrentFrameDetails.FrameFlags & (int)(MqsFrameFlags.BadAuthentication | MqsFrameFlags.MissingAuthentication)) != 0)
                {
                    m_eResult = MqsResult.CalculationFailed;
                    break;
                }

                // Reached only by frames marked good; without HasAuthentication the stream counts
                // as not authenticated.
                if (((int)playbackData.CurrentFrameDetails.FrameFlags & (int)MqsFrameFlags.HasAuthentication) == 0)
                {
                    m_eResult = MqsResult.StreamNotAuthenticated;
                    break;
                }

                if (OnFrameChecked != null)
                    OnFrameChecked(++nFrameCounter, playbackData.CurrentFrameDetails.FrameTime);

                MqsDBPositionStatus positionStatus = playbackData.CurrentDBPosition.status;
                // The frame at the last position is still reported above before the loop ends.
                if (positionStatus == MqsDBPositionStatus.Last
                    || positionStatus == MqsDBPositionStatus.AfterLast
                    || positionStatus == MqsDBPositionStatus.Invalid)
                {
                    break;
                }
                Thread.Sleep(1);
            }
            m_ThreadEvent.Set();
            // Deactivating must be set before the request, so OnReplyDeactivatePlaybacks reports
            // m_eResult instead of Error. If the request cannot be sent, the reply handler is
            // called directly.
            m_eState = State.Deactivating;

            if (!m_PlaybackGroup.RequestDeactivatePlaybacks(OnReplyDeactivatePlaybacks))
                OnReplyDeactivatePlaybacks(m_eResult);
            
        }

        /// <summary>
        /// Every reply or direct call lands here. The eResult argument is replaced, so the reported
        /// outcome depends only on m_eState.
        /// </summary>
        private void OnReplyDeactivatePlaybacks(MqsResult eResult)
        {
            if (m_eState == State.Deactivating)
            {
                eResult = m_eResult;
            }
            else
            {
                eResult = MqsResult.Error;
            }
            OnAuthenticationCheckCompleted(eResult);
        }

        public void Dispose()
        {
            // Setting the group to null makes a second Dispose do nothing.
            if (m_PlaybackGroup != null)
                m_PlaybackGroup.Dispose();
            m_PlaybackGroup = null;
        }

        /// <summary>
        /// Has effect only once the checker thread exists. The loop sees the flag at the start of
        /// its next pass, so the current frame is still checked and deactivation runs as for a
        /// normal end.
        /// </summary>
        public void RequestCancelCheck()
        {
            if (m_CheckerThread != null)
                m_bRunning = false;
        }

        private enum State
        {
            Deaactivated = 0,
            Initializing,
            Initialized,
            Deactivating
        };

        private CvnRecorder m_Recorder;
        private CapDeviceInfo m_DeviceInfo;
        private System.Net.IPAddress m_AssistantSiteIp;
        private MqsSiteType m_AssistantSiteType;
        private MqsSiteID m_AssistantSiteId;
        private MqsDBInformation m_dbInfo;

        /// <summary>
        /// Only Deactivating, set by the checker thread, lets OnReplyDeactivatePlaybacks pass
        /// m_eResult through.
        /// </summary>
        private State m_eState;

        private CvnPlaybackGroupEx m_PlaybackGroup;
        private System.Windows.Forms.Control m_VideoControl;
        private DateTime m_StartTime;
        private DateTime m_EndTime;

        private Thread m_CheckerThread;
        private AutoResetEvent m_ThreadEvent;
        /// <summary>
        /// Starts OK; the checker thread overwrites it with the reason it stopped early.
        /// </summary>
        private MqsResult m_eResult;

        /// <summary>
        /// Cleared by RequestCancelCheck and read by the checker thread at the start of each pass.
        /// </summary>
        private bool m_bRunning;
    }
}
