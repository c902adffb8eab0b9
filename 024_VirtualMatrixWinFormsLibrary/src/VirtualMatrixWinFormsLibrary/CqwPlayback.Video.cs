/*
 * Local preview of a VMC playback stream. The constructor allocates native buffers and the video
 * output. It then queues a start-getting-frames request. Its reply marks the control Activated or
 * Deactivated, starts one background poller per handle and posts the activation result to the UI
 * thread. The poller reads a frame every 40 ms. The first frame opens the video output in this
 * window. Frames with new times are posted as details, and end of file is posted when it first
 * appears. m_pVideoLock guards the open-pending and output-exists state. ReleaseResources stops
 * the poller, asks the VMC to stop, closes the output and frees the rectangle.
 */
using System;
using System.Drawing;
using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The local preview of a VMC playback stream: the control asks the VMC for the stream's frames,
    /// polls them on a thread named by the stream's handle, shows them in its window through the SDK's
    /// video output, and tells of each frame's details and of the recording's end.
    /// </summary>
    public partial class CqwPlayback
    {
        /// <summary>
        /// Pause between GetFrame calls: 1000 / 40 gives at most 25 polls a second.
        /// </summary>
        private const int PollPeriodMs = 40;

        public unsafe CqwPlayback(CqRecorder* pRecorder, uint nPlaybackHandle)
        {
            m_pRecorder = pRecorder;
            m_nPlaybackHandle = nPlaybackHandle;
            m_pVideoLock = new object();
            m_pRequestsManager = CqwRequestsManager.GetRequestsManager();
            // Native rectangle passed by value to VideoOutput_Open; ReleaseResources frees it with
            // Module1.delete and nulls it.
            m_pRect = (s_QS_WinRect*)Module1.@new((uint)sizeof(s_QS_WinRect));
            m_pLastFrame = (PlaybackFrame*)Module1.@new((uint)sizeof(PlaybackFrame));
            m_pVideoOutput = (CqxVideoOutput*)QsApi.VideoOutput_Create(sizeof(CqxVideoOutput));
            BackColor = Color.Black;
            // Reading Handle creates the window if it does not exist yet, so m_hWnd is valid
            // before any frame opens the output on it.
            m_hWnd = Handle.ToPointer();
            m_eStatus = Status.Activating;
            // If the request cannot even be queued (for example MQS_NOTREADY before the requests
            // manager runs), no reply will ever come, so the status goes straight to Deactivated
            // and no poller starts.
            if (m_pRequestsManager.RequestStartGettingFrames(nPlaybackHandle, OnStartGettingFramesReply, null) != MQS_RESULT.MQS_OK)
            {
                m_eStatus = Status.Deactivated;
            }
        }

        /// <summary>
        /// Runs on whatever thread completes the request, not necessarily the UI thread; that is
        /// why the activation event goes through PostEvent.
        /// </summary>
        private void OnStartGettingFramesReply(object o)
        {
            MQS_RESULT eResult = ((CqsResult)o).eReturnValue;
            m_eStatus = eResult == MQS_RESULT.MQS_OK ? Status.Activated : Status.Deactivated;
            // At most one poller per playback handle: the thread is named by the handle and
            // registered under lock in m_pListOfPollers, and a new one starts only if
            // IsPoolingFramesForHandle reports none for this handle.
            if (eResult == MQS_RESULT.MQS_OK && !IsPoolingFramesForHandle(m_nPlaybackHandle))
            {
                m_bRunning = true;
                m_pPollingThread = new Thread(PollFrames);
                m_pPollingThread.Name = m_nPlaybackHandle.ToString();
                m_pPollingThread.IsBackground = true;
                lock (m_pListOfPollers)
                {
                    m_pListOfPollers.Add(m_pPollingThread);
                }
                m_pPollingThread.Start();
            }
            // Posted on both success and failure, with the MQS result cast to e_CQ_RESULT.
            PostEvent(delegate
            {
                PlaybackActivatedEventHandler pHandler = OnPlaybackActivated;
                if (pHandler != null)
                {
                    pHandler((e_CQ_RESULT)eResult, IntPtr.Zero);
                }
            });
        }

        private void PostEvent(Action pEvent)
        {
            // BeginInvoke needs a live window handle, so events raised before the handle exists or
            // after disposal are dropped, not queued.
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(pEvent);
            }
        }

        // The stream's frames: the first opens the video output on it; a frame of a new time is told to
        // the host, and so is the recording's end, once.
        private unsafe void PollFrames()
        {
            CwsPlayback pService = new CwsPlayback();
            bool bEndReported = false;
            s_QS_Time lastTime = new s_QS_Time();
            while (m_bRunning)
            {
                PlaybackFrame frame;
                // A frame that cannot be read is skipped; the loop only sleeps and tries again.
                if (pService.GetFrame(m_nPlaybackHandle, &frame) == MQS_RESULT.MQS_OK)
                {
                    lock (m_pVideoLock)
                    {
                        // Opens the output once. The handle stays in m_pListOfPending until
                        // OnReplyOpenVideoOutput removes it, so frames that arrive meanwhile do
                        // not start a second open. A failed open leaves m_bVideoOutputExists false
                        // with nothing pending, so the next frame tries again.
                        if (!m_bVideoOutputExists && m_pListOfPending.Count == 0)
                        {
                            m_pListOfPending.Add(m_nPlaybackHandle);
                            QsApi.VideoOutput_Open(m_pVideoOutput, frame.pPlayback, (IntPtr)m_hWnd, *m_pRect, OnReplyOpenVideoOutput);
                        }
                    }
                    // Both halves of the time are compared. A stream that keeps returning the same
                    // frame (e.g. while paused) posts details only once.
                    if (frame.details.time.u_lo != lastTime.u_lo || frame.details.time.u_hi != lastTime.u_hi)
                    {
                        lastTime = frame.details.time;
                        *m_pLastFrame = frame;
                        m_bFramesInfo = true;
                        PostEvent(delegate { raise_OnFrameDetails(&m_pLastFrame->details, IntPtr.Zero); });
                    }
                    // Reports the rising edge only, since bEndReported holds the previous frame's
                    // flag. Flags false, true, true, false, true post the end twice: once at each
                    // change from false to true.
                    if (frame.bEndOfFile && !bEndReported)
                    {
                        PostEvent(delegate { raise_OnEndOfFile(m_nPlaybackHandle, IntPtr.Zero); });
                    }
                    bEndReported = frame.bEndOfFile;
                }
                Thread.Sleep(PollPeriodMs);
            }
            // The poller leaves the list on exit, so a later activation for the same handle can
            // start a new one.
            lock (m_pListOfPollers)
            {
                m_pListOfPollers.Remove(Thread.CurrentThread);
            }
        }

        public void OnReplyOpenVideoOutput(e_CQ_RESULT result)
        {
            lock (m_pVideoLock)
            {
                m_pListOfPending.Remove(m_nPlaybackHandle);
                // Clearing pending and recording the result together under the lock lets the
                // poller see a consistent state on its next frame.
                m_bVideoOutputExists = result == e_CQ_RESULT.isS_OK;
            }
        }

        public void OnReplyCloseVideoOutput(e_CQ_RESULT result)
        {
            // The poller reads this flag, so a later frame opens the output again.
            m_bVideoOutputExists = false;
        }

        public void OnReplyResizeVideoOutput(e_CQ_RESULT result)
        {
            // The pending-resize flag set in OnSizeChanged ends here, before the host hears the
            // result on the UI thread.
            m_bChangingSize = false;
            PostEvent(delegate
            {
                VideoOutputResizedEventHandler pHandler = OnVideoOutputResized;
                if (pHandler != null)
                {
                    pHandler(result, IntPtr.Zero);
                }
            });
        }

        /// <summary>Shows the stream's present frame again.</summary>
        public unsafe void RefreshVideoOutput()
        {
            QsApi.VideoOutput_Refresh(m_pVideoOutput);
        }

        // The video fills the control: a new size moves the output's rectangle.
        protected override unsafe void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The base Control can raise a size change before this constructor has allocated
            // m_pRect, so nothing is done then.
            if (m_pRect == null)
            {
                return;
            }
            // Left and top stay 0, so a 640x480 client area gives the rectangle (0, 0, 640, 480).
            s_QS_WinRect rect = new s_QS_WinRect();
            rect.right = ClientSize.Width;
            rect.bottom = ClientSize.Height;
            SetTargetRect(&rect);
            // Resizes only a video output that already exists and only when not minimized.
            // m_bChangingSize takes the call's result and is cleared by OnReplyResizeVideoOutput.
            if (m_bVideoOutputExists && !m_bIsMinimized)
            {
                m_bChangingSize = QsApi.VideoOutput_Resize(m_pVideoOutput, (IntPtr)m_hWnd, rect, OnReplyResizeVideoOutput);
            }
        }

        // The frames stop, the VMC is told, the video output closes.
        private unsafe void ReleaseResources()
        {
            // Clear the flag before Join: the poller exits after its current GetFrame and sleep,
            // so the join waits about one 40 ms period.
            m_bRunning = false;
            if (m_pPollingThread != null)
            {
                m_pPollingThread.Join();
                m_pPollingThread = null;
            }
            // Only an activated stream is told to stop. Deactivating lasts until the VMC's reply
            // sets Deactivated and raises the handler.
            if (m_eStatus == Status.Activated)
            {
                m_eStatus = Status.Deactivating;
                m_pRequestsManager.RequestStopGettingFrames(m_nPlaybackHandle, delegate(object o)
                {
                    m_eStatus = Status.Deactivated;
                    PlaybackDeactivatedEventHandler pHandler = OnPlaybackDeactivated;
                    if (pHandler != null)
                    {
                        pHandler((e_CQ_RESULT)((CqsResult)o).eReturnValue, IntPtr.Zero);
                    }
                }, null);
            }
            // Closed after the poller has joined, so no frame can start a new open while the
            // output closes.
            if (m_pVideoOutput != null)
            {
                QsApi.VideoOutput_Close(m_pVideoOutput, OnReplyCloseVideoOutput);
            }
            if (m_pRect != null)
            {
                Module1.delete(m_pRect);
                m_pRect = null;
            }
        }
    }
}
