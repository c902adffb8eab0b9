/*
 * Runs video requests strictly in sequence on the UI thread. AddRequest queues a request.
 * ProcessNextRequest dequeues it and ExecuteRequest starts it, recording in m_pendingRects each
 * rectangle whose window must still reply. The window events wired in PlaceWindow feed
 * OnWindowReply, which ends the request on the first failure or the last reply. CompleteRequest
 * then runs any handler stored in m_replyHandlers by the IPlaybackService methods, raises
 * OnRequestCompleted and disposes the request unless it is inner. Geometry comes from
 * GetRectangleBounds, which both layout and painting use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The video area: a grid of up to MaxRectangles video rectangles, each holding a live or a
    /// playback video window. Requests (CqwVideoAreaRequest) queue up and run one at a time; a
    /// request that waits for the SDK's reply ends when its window's reply event comes, and then
    /// the next one starts. It also serves the playback bar (IPlaybackService), the playback
    /// handle being the rectangle's index.
    /// </summary>
    public unsafe partial class CqwVideoArea : UserControl, IPlaybackService
    {
        /// <summary>
        /// Sizes the window array; the visible count m_nRectangles stays between 1 and this value.
        /// </summary>
        public const int MaxRectangles = 16;

        public delegate void RequestCompletedEventHandler(CqwVideoArea sender, CqwVideoAreaRequest request, int iRect, e_CQ_RESULT eResult);
        public delegate void RectangleEventHandler(CqwVideoArea sender, int iRect);

        public event RequestCompletedEventHandler OnRequestCompleted;
        public event RectangleEventHandler OnPlaybackEof;
        public event RectangleEventHandler OnSelectedRectangleChanged;

        private CqRecorder* m_pRecorder;
        private CqwVideoWindow[] m_aWindows = new CqwVideoWindow[MaxRectangles];
        /// <summary>
        /// Requests that have not started yet; at most one request is current, held in
        /// m_pCurrentRequest.
        /// </summary>
        private Queue<CqwVideoAreaRequest> m_requests = new Queue<CqwVideoAreaRequest>();
        /// <summary>
        /// Non-null from dequeue until CompleteRequest; no other request starts while it is set.
        /// </summary>
        private CqwVideoAreaRequest m_pCurrentRequest;
        /// <summary>
        /// The target rectangle of the latest request executed; -1 until the first one.
        /// </summary>
        private int m_nCurrentRect = -1;
        /// <summary>
        /// The rectangles still owing a reply to the current request; it is cleared when each
        /// request starts and when one ends.
        /// </summary>
        private List<int> m_pendingRects = new List<int>();
        /// <summary>
        /// Keyed by request reference; an entry is removed when its request completes.
        /// </summary>
        private Dictionary<CqwVideoAreaRequest, Delegate> m_replyHandlers = new Dictionary<CqwVideoAreaRequest, Delegate>();
        private int m_nRectangles = 1;
        private int m_nSelectedRectangle;
        private bool m_bExpandedMode;
        /// <summary>
        /// Native memory allocated by the first ActivateDatabase, overwritten by later ones and
        /// freed in Dispose.
        /// </summary>
        private s_QS_SiteAddress* m_pDatabaseSite;

        public CqwVideoArea(CqRecorder* pRecorder)
        {
            m_pRecorder = pRecorder;
            BackColor = Color.Black;
        }

        public int NumberOfRectangles
        {
            get { return m_nRectangles; }
        }

        public int SelectedRectangle
        {
            get { return m_nSelectedRectangle; }
            set
            {
                // Out-of-range or unchanged values return silently without an event. The range is
                // the visible count, not MaxRectangles.
                if (value < 0 || value >= m_nRectangles || value == m_nSelectedRectangle)
                    return;
                m_nSelectedRectangle = value;
                Invalidate();
                RectangleEventHandler handler = OnSelectedRectangleChanged;
                if (handler != null)
                    handler(this, value);
            }
        }

        public int PendingRequests
        {
            // The queued requests plus the running one.
            get { return m_requests.Count + (m_pCurrentRequest != null ? 1 : 0); }
        }

        public CqwVideoWindow GetVideoWindow(int iRect)
        {
            // Null for an empty slot or an index outside 0 to MaxRectangles - 1.
            return (iRect >= 0 && iRect < MaxRectangles) ? m_aWindows[iRect] : null;
        }

        /// <summary>The bounds of a rectangle of the grid: n x n rectangles for n * n of them.</summary>
        public Rectangle GetRectangleBounds(int iRect)
        {
            // The grid side is ceil(sqrt(n)). For 6 rectangles, sqrt is about 2.45, so the grid is
            // 3x3 and three cells stay unused. For 4, the grid is 2x2.
            int nSide = (int)Math.Ceiling(Math.Sqrt(m_nRectangles));
            if (m_bExpandedMode)
                return (iRect == m_nSelectedRectangle) ? ClientRectangle : Rectangle.Empty;
            int nWidth = ClientSize.Width / nSide;
            int nHeight = ClientSize.Height / nSide;
            // Integer division leaves any remainder as a strip at the right and bottom. At width
            // 640 with 3 columns, each cell is 213 wide, and rectangle 5 sits in column 2, row 1,
            // at x 426.
            return new Rectangle((iRect % nSide) * nWidth, (iRect / nSide) * nHeight, nWidth, nHeight);
        }

        public void SetExpandedMode(bool bExpanded)
        {
            m_bExpandedMode = bExpanded;
            LayoutWindows();
        }

        /// <summary>Queues the request; it runs when those before it have ended.</summary>
        public void AddRequest(CqwVideoAreaRequest pRequest)
        {
            m_requests.Enqueue(pRequest);
            // A running request schedules the next one itself from OnWindowReply. Extra scheduled
            // runs do no harm, because the loop rechecks m_pCurrentRequest and the queue.
            if (m_pCurrentRequest == null)
                BeginInvokeIfCreated(new MethodInvoker(ProcessNextRequest));
        }

        private void BeginInvokeIfCreated(Delegate method)
        {
            // Before the handle exists, the method runs at once on the calling thread instead of
            // being posted.
            if (IsHandleCreated)
                BeginInvoke(method);
            else
                method.DynamicInvoke();
        }

        private void ProcessNextRequest()
        {
            // The loop continues only while requests end at once. An ActivateDatabase, for
            // example, succeeds with nothing pending, completes, and the next request is dequeued
            // in the same pass.
            while (m_pCurrentRequest == null && m_requests.Count > 0)
            {
                m_pCurrentRequest = m_requests.Dequeue();
                m_pendingRects.Clear();
                e_CQ_RESULT eResult = ExecuteRequest(m_pCurrentRequest);
                // A failed request, or one that waits for no reply, completes here with its target
                // rectangle.
                if (eResult != e_CQ_RESULT.eCQ_SUCCEED || m_pendingRects.Count == 0)
                    CompleteRequest(m_nCurrentRect, eResult);
            }
        }

        private int RectOf(CqwVideoAreaRequest pRequest)
        {
            CqwVideoAreaRectRequest pRectRequest = pRequest as CqwVideoAreaRectRequest;
            int iRect = (pRectRequest != null) ? pRectRequest.RectIndex : -1;
            // A request without a rectangle, or with a negative RectIndex, targets the selected
            // rectangle.
            return (iRect < 0) ? m_nSelectedRectangle : iRect;
        }

        /// <summary>
        /// Starts the request. Returns eCQ_SUCCEED when it was sent; m_pendingRects then names the
        /// rectangles whose replies end it (none: it ended at once).
        /// </summary>
        private e_CQ_RESULT ExecuteRequest(CqwVideoAreaRequest pRequest)
        {
            m_nCurrentRect = RectOf(pRequest);
            int iRect = m_nCurrentRect;
            // RectOf never returns a negative value, because the selected rectangle is always 0 or
            // more, so only the upper bound needs checking.
            if (iRect >= MaxRectangles)
                return e_CQ_RESULT.E_CQ_INVALID_PARAM;
            CqwVideoWindow window = m_aWindows[iRect];
            e_CQ_RESULT eResult;

            switch (pRequest.Type)
            {
                case CqwVideoAreaRequest.RequestType.ActivateLiveVideo:
                {
                    CqwActivateLiveVideoRequest r = (CqwActivateLiveVideoRequest)pRequest;
                    // An occupied slot refuses the activation, and nothing is created.
                    if (window != null)
                        return e_CQ_RESULT.eCQ_ALREADY_PENDING;
                    CqwLiveVideo live = new CqwLiveVideo(m_pRecorder);
                    // The window is placed before activation so that its Handle exists and its
                    // ClientRectangle already matches the cell size passed below.
                    PlaceWindow(iRect, live);
                    eResult = live.RequestActivateLiveVideo(r.DeviceAddress, r.SiteType, r.SiteId, r.SiteIp, r.DeviceName, r.SiteName, r.SiteSubType, r.Quality, 0, live.Handle, live.ClientRectangle);
                    // An immediate failure removes the window; on success the request waits for
                    // the window's OnActivated.
                    if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
                        RemoveWindow(iRect);
                    else
                        m_pendingRects.Add(iRect);
                    return eResult;
                }
                case CqwVideoAreaRequest.RequestType.ActivatePlayback:
                case CqwVideoAreaRequest.RequestType.ActivateQuickPlayback:
                {
                    CqwActivatePlaybackVideoRequest r = (CqwActivatePlaybackVideoRequest)pRequest;
                    if (window != null)
                        return e_CQ_RESULT.eCQ_ALREADY_PENDING;
                    CqwPlaybackVideo playback = new CqwPlaybackVideo(m_pRecorder);
                    PlaceWindow(iRect, playback);
                    // A request that names no site plays from the area's active database, if any.
                    if (r.SiteId == null && m_pDatabaseSite != null)
                        eResult = playback.RequestActivatePlaybackVideo(r.SiteIp, m_pDatabaseSite->eSiteType, &m_pDatabaseSite->SiteID, r.DbInformation, r.DeviceAddress, r.InitTime, r.DeviceName, r.SiteName);
                    else
                        eResult = playback.RequestActivatePlaybackVideo(r.SiteIp, r.SiteType, r.SiteId, r.DbInformation, r.DeviceAddress, r.InitTime, r.DeviceName, r.SiteName);
                    if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
                        RemoveWindow(iRect);
                    else
                        m_pendingRects.Add(iRect);
                    return eResult;
                }
                case CqwVideoAreaRequest.RequestType.ActivateDatabase:
                {
                    CqwActivateDatabaseRequest r = (CqwActivateDatabaseRequest)pRequest;
                    if (r.DatabaseSiteAddress == null)
                        return e_CQ_RESULT.E_CQ_INVALID_PARAM;
                    // The block is allocated once and reused; each activation copies the new
                    // address into it by value.
                    if (m_pDatabaseSite == null)
                        m_pDatabaseSite = (s_QS_SiteAddress*)Module1.@new((uint)sizeof(s_QS_SiteAddress));
                    *m_pDatabaseSite = *r.DatabaseSiteAddress;
                    // Nothing is pending, so ProcessNextRequest completes this request at once.
                    return e_CQ_RESULT.eCQ_SUCCEED;
                }
                case CqwVideoAreaRequest.RequestType.DeactivateVideo:
                case CqwVideoAreaRequest.RequestType.DeactivateVideos:
                {
                    CqwDeactivateVideosRequest r = pRequest as CqwDeactivateVideosRequest;
                    // When the request carries no list, as a plain DeactivateVideo, the list is
                    // just the target rectangle.
                    List<int> rects = (r != null) ? r.RectsToDeactivate : new List<int>(new int[] { iRect });
                    foreach (int i in rects)
                    {
                        // Empty slots and out-of-range indexes are skipped silently.
                        if (i < 0 || i >= MaxRectangles || m_aWindows[i] == null)
                            continue;
                        // A successful deactivation waits for OnDeactivated; a failure removes the
                        // window at once and adds nothing pending.
                        if (DeactivateWindow(i) == e_CQ_RESULT.eCQ_SUCCEED)
                            m_pendingRects.Add(i);
                        else
                            RemoveWindow(i);
                    }
                    // Reports success even if nothing was deactivated; with nothing pending, it
                    // then completes at once.
                    return e_CQ_RESULT.eCQ_SUCCEED;
                }
                case CqwVideoAreaRequest.RequestType.ChangeRectanglesMode:
                {
                    int nRectangles = ((CqwChangeRectanglesModeRequest)pRequest).NumberOfRectangles;
                    if (nRectangles < 1 || nRectangles > MaxRectangles)
                        return e_CQ_RESULT.E_CQ_INVALID_PARAM;
                    m_nRectangles = nRectangles;
                    // Set directly, so no OnSelectedRectangleChanged is raised. For example, going
                    // from 9 rectangles to 4 with rectangle 6 selected selects rectangle 0.
                    if (m_nSelectedRectangle >= m_nRectangles)
                        m_nSelectedRectangle = 0;
                    // Windows at or beyond the new count stay in the array and are only hidden.
                    LayoutWindows();
                    return e_CQ_RESULT.eCQ_SUCCEED;
                }
                case CqwVideoAreaRequest.RequestType.MovePlayback:
                {
                    CqwPlaybackVideo playback = window as CqwPlaybackVideo;
                    if (playback == null)
                        return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
                    eResult = playback.RequestMove(((CqwMovePlaybackRequest)pRequest).MoveType);
                    if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
                        m_pendingRects.Add(iRect);
                    return eResult;
                }
                case CqwVideoAreaRequest.RequestType.StartPlay:
                {
                    CqwPlaybackVideo playback = window as CqwPlaybackVideo;
                    if (playback == null)
                        return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
                    CqwStartPlayRequest r = (CqwStartPlayRequest)pRequest;
                    eResult = playback.RequestStartPlay(r.PlayStep, r.SpeedPercent);
                    if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
                        m_pendingRects.Add(iRect);
                    return eResult;
                }
                case CqwVideoAreaRequest.RequestType.ChangeLiveCameraParameters:
                {
                    CqwLiveVideo live = window as CqwLiveVideo;
                    if (live == null)
                        return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
                    CqwChangeLiveCameraParametersRequest r = (CqwChangeLiveCameraParametersRequest)pRequest;
                    eResult = live.RequestChangeLiveCameraParameters(r.Quality, r.Mode);
                    if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
                        m_pendingRects.Add(iRect);
                    return eResult;
                }
                case CqwVideoAreaRequest.RequestType.ChangeLiveCamerasParameters:
                {
                    CqwChangeLiveCamerasParametersRequest r = (CqwChangeLiveCamerasParametersRequest)pRequest;
                    // Every active live window gets the change; each success adds a pending
                    // rectangle, and a failure is skipped. With no successes, the request ends at
                    // once.
                    for (int i = 0; i < MaxRectangles; i++)
                    {
                        CqwLiveVideo live = m_aWindows[i] as CqwLiveVideo;
                        if (live != null && live.IsActive() && live.RequestChangeLiveCameraParameters(r.Quality, r.Mode) == e_CQ_RESULT.eCQ_SUCCEED)
                            m_pendingRects.Add(i);
                    }
                    return e_CQ_RESULT.eCQ_SUCCEED;
                }
                case CqwVideoAreaRequest.RequestType.SetPictureSettings:
                {
                    CqwLiveVideo live = window as CqwLiveVideo;
                    if (live == null)
                        return e_CQ_RESULT.CQ_ERR_INVALID_DATA;
                    CqwChangePictureSettingsRequest r = (CqwChangePictureSettingsRequest)pRequest;
                    eResult = live.RequestSetPictureSettings(r.PictureSettings, r.Action);
                    if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
                        m_pendingRects.Add(iRect);
                    return eResult;
                }
            }
            // Request types not handled above end with eCQ_UNSUPPORTED.
            return e_CQ_RESULT.eCQ_UNSUPPORTED;
        }

        private e_CQ_RESULT DeactivateWindow(int iRect)
        {
            // The callers have already checked that the slot is occupied. Any window that is not
            // live is treated as a playback window.
            CqwLiveVideo live = m_aWindows[iRect] as CqwLiveVideo;
            if (live != null)
                return live.RequestDeactivateLiveVideo();
            return ((CqwPlaybackVideo)m_aWindows[iRect]).RequestDeactivatePlaybackVideo();
        }

        /// <summary>A window's reply: the current request ends when the last rectangle it waits for has answered.</summary>
        private void OnWindowReply(int iRect, e_CQ_RESULT eResult)
        {
            // Replies from rectangles that are not pending are ignored, as are replies arriving
            // when no request is running.
            if (m_pCurrentRequest == null || !m_pendingRects.Remove(iRect))
                return;
            // The first failure ends the request at once, and later replies are then ignored. For
            // example, with rectangles {0,1,2} pending, if rectangle 1 fails, the request ends
            // with that failure and rectangle 1, and the replies from 0 and 2 are ignored.
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED || m_pendingRects.Count == 0)
            {
                m_pendingRects.Clear();
                CompleteRequest(iRect, eResult);
                // The next request is posted rather than run inline, so the reply handler returns
                // before it starts.
                BeginInvokeIfCreated(new MethodInvoker(ProcessNextRequest));
            }
        }

        private void CompleteRequest(int iRect, e_CQ_RESULT eResult)
        {
            CqwVideoAreaRequest pRequest = m_pCurrentRequest;
            // The current request is cleared before the handlers run, so a handler that calls
            // AddRequest schedules processing.
            m_pCurrentRequest = null;
            Delegate replyHandler;
            if (m_replyHandlers.TryGetValue(pRequest, out replyHandler))
            {
                m_replyHandlers.Remove(pRequest);
                // The stored handler is removed before it runs, and it runs before
                // OnRequestCompleted.
                replyHandler.DynamicInvoke(eResult);
            }
            RequestCompletedEventHandler handler = OnRequestCompleted;
            if (handler != null)
                handler(this, pRequest, iRect, eResult);
            // Inner requests are not disposed here.
            if (!pRequest.IsInnerRequest)
                pRequest.Dispose();
        }

        private void PlaceWindow(int iRect, CqwVideoWindow window)
        {
            m_aWindows[iRect] = window;
            window.Bounds = GetRectangleBounds(iRect);
            window.Visible = iRect < m_nRectangles;
            // Each delegate captures iRect, so the window reports to the same rectangle for its
            // whole life.
            window.OnActivated += delegate (object sender, e_CQ_RESULT eResult)
            {
                if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
                    BeginInvokeIfCreated(new MethodInvoker(delegate { RemoveWindow(iRect); }));
                OnWindowReply(iRect, eResult);
            };
            // The window goes before the next request runs (OnWindowReply queues it), so that one may use its rectangle.
            window.OnDeactivated += delegate (object sender, e_CQ_RESULT eResult)
            {
                BeginInvokeIfCreated(new MethodInvoker(delegate { RemoveWindow(iRect); }));
                OnWindowReply(iRect, eResult);
            };
            // Pressing the mouse selects the rectangle before the press is forwarded to the
            // window.
            window.MouseDown += delegate (object sender, MouseEventArgs e) { SelectedRectangle = iRect; window.HandleMouseDown(e); };
            window.MouseMove += delegate (object sender, MouseEventArgs e) { window.HandleMouseMove(e); };
            window.MouseUp += delegate (object sender, MouseEventArgs e) { window.HandleMouseUp(e); };
            window.MouseWheel += delegate (object sender, MouseEventArgs e) { window.HandleMouseWheel(e); };

            CqwLiveVideo live = window as CqwLiveVideo;
            if (live != null)
            {
                live.OnReplyChangeLiveCameraParameters += delegate (object sender, e_CQ_RESULT eResult) { OnWindowReply(iRect, eResult); };
                live.OnReplySetPictureSettings += delegate (object sender, e_CQ_RESULT eResult) { OnWindowReply(iRect, eResult); };
            }
            CqwPlaybackVideo playback = window as CqwPlaybackVideo;
            if (playback != null)
            {
                playback.OnReplyStartPlay += delegate (object sender, e_CQ_RESULT eResult) { OnWindowReply(iRect, eResult); };
                playback.OnReplyMove += delegate (object sender, e_CQ_RESULT eResult) { OnWindowReply(iRect, eResult); };
                playback.OnEventEof += delegate (object sender, EventArgs e)
                {
                    RectangleEventHandler handler = OnPlaybackEof;
                    if (handler != null)
                        handler(this, iRect);
                };
            }
            Controls.Add(window);
        }

        private void RemoveWindow(int iRect)
        {
            CqwVideoWindow window = m_aWindows[iRect];
            if (window == null)
                return;
            // The slot is cleared before disposal, so lookups no longer find the window.
            m_aWindows[iRect] = null;
            Controls.Remove(window);
            window.Dispose();
        }

        private void LayoutWindows()
        {
            for (int i = 0; i < MaxRectangles; i++)
            {
                if (m_aWindows[i] == null)
                    continue;
                m_aWindows[i].Bounds = GetRectangleBounds(i);
                // A window is visible only within the visible count and, in expanded mode, only if
                // it is selected.
                m_aWindows[i].Visible = i < m_nRectangles && (!m_bExpandedMode || i == m_nSelectedRectangle);
            }
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutWindows();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only visible rectangles are tested. In expanded mode the others have empty bounds,
            // so a click can only reselect the current one.
            for (int i = 0; i < m_nRectangles; i++)
                if (GetRectangleBounds(i).Contains(e.Location))
                    SelectedRectangle = i;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < m_nRectangles; i++)
            {
                Rectangle rect = GetRectangleBounds(i);
                // DrawRectangle covers width plus one pixels, so shrinking by one keeps the
                // outline inside the cell.
                rect.Width -= 1;
                rect.Height -= 1;
                e.Graphics.DrawRectangle(i == m_nSelectedRectangle ? Pens.Yellow : Pens.Gray, rect);
            }
        }

        #region requests by rectangle
        public e_CQ_RESULT RequestStartPlay(int iRect, int nPlayStep, uint nSpeedPercent)
        {
            // The type check fails at once with eCQ_ERROR; the play itself is queued, and its
            // outcome comes through OnRequestCompleted.
            if (!(GetVideoWindow(iRect) is CqwPlaybackVideo))
                return e_CQ_RESULT.eCQ_ERROR;
            CqwStartPlayRequest r = new CqwStartPlayRequest();
            r.RectIndex = iRect;
            r.PlayStep = nPlayStep;
            r.SpeedPercent = nSpeedPercent;
            AddRequest(r);
            return e_CQ_RESULT.eCQ_SUCCEED;
        }

        public e_CQ_RESULT RequestStopPlay(int iRect)
        {
            CqwPlaybackVideo playback = GetVideoWindow(iRect) as CqwPlaybackVideo;
            // Stopping bypasses the queue and goes straight to the window.
            return (playback == null) ? e_CQ_RESULT.eCQ_ERROR : playback.RequestStopPlay();
        }

        public e_CQ_RESULT RequestMovePlaybackVideo(int iRect, e_QS_MoveType eMoveType)
        {
            if (!(GetVideoWindow(iRect) is CqwPlaybackVideo))
                return e_CQ_RESULT.eCQ_ERROR;
            CqwMovePlaybackRequest r = new CqwMovePlaybackRequest();
            r.RectIndex = iRect;
            r.MoveType = eMoveType;
            AddRequest(r);
            return e_CQ_RESULT.eCQ_SUCCEED;
        }

        public void RequestChangeLiveCameraParameters(int iRect, uint nQuality, uint nMode)
        {
            // Nothing is checked here; a rectangle without a live window fails when the request
            // runs, with CQ_ERR_INVALID_DATA reported through OnRequestCompleted.
            CqwChangeLiveCameraParametersRequest r = new CqwChangeLiveCameraParametersRequest();
            r.RectIndex = iRect;
            r.Quality = nQuality;
            r.Mode = nMode;
            AddRequest(r);
        }

        public void RequestChangeLiveCamerasParameters(uint nQuality, uint nMode)
        {
            CqwChangeLiveCamerasParametersRequest r = new CqwChangeLiveCamerasParametersRequest();
            r.Quality = nQuality;
            r.Mode = nMode;
            AddRequest(r);
        }

        public void RequestClosePtzDialog()
        {
            CqwLiveVideo live = GetVideoWindow(m_nSelectedRectangle) as CqwLiveVideo;
            if (live != null)
                live.RequestClosePtzDialog();
        }

        public bool IsLiveVideoOnRect(int iRect)
        {
            CqwLiveVideo live = GetVideoWindow(iRect) as CqwLiveVideo;
            // A live window that is not active counts as no live video.
            return live != null && live.IsActive();
        }

        public bool AreAnyLiveCamerasDisplayed()
        {
            for (int i = 0; i < MaxRectangles; i++)
                if (IsLiveVideoOnRect(i))
                    return true;
            return false;
        }

        public s_QS_VideoFormat* GetLiveCameraVideoFormat(int iRect)
        {
            CqwLiveVideo live = GetVideoWindow(iRect) as CqwLiveVideo;
            return (live == null) ? null : live.GetVideoFormat();
        }

        public s_QS_PictureSettings* GetLiveCameraPictureSettings(int iRect)
        {
            CqwLiveVideo live = GetVideoWindow(iRect) as CqwLiveVideo;
            return (live == null) ? null : live.GetPictureSettings();
        }
        #endregion

        #region IPlaybackService
        private static e_QS_RESULT ToQsResult(e_CQ_RESULT eResult)
        {
            // Every result other than eCQ_SUCCEED maps to failure.
            return (eResult == e_CQ_RESULT.eCQ_SUCCEED) ? e_QS_RESULT.e_QS_OK : e_QS_RESULT.QS_RESULT_FAILURE;
        }

        public e_CQ_RESULT RequestPlay(uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent, PlayCompletedEventHandler handler)
        {
            // The playback handle is the rectangle index, cast to int.
            if (!(GetVideoWindow((int)nPlaybackHandle) is CqwPlaybackVideo))
                return e_CQ_RESULT.eCQ_ERROR;
            CqwStartPlayRequest r = new CqwStartPlayRequest();
            r.RectIndex = (int)nPlaybackHandle;
            r.PlayStep = nPlayStep;
            r.SpeedPercent = nSpeedPrecent;
            // CompleteRequest calls this with the request's final result, after the queue has
            // reached and finished the request.
            m_replyHandlers[r] = new ResultDelegate(delegate (e_CQ_RESULT eResult) { handler(ToQsResult(eResult), nPlaybackHandle, nPlayStep, nSpeedPrecent); });
            AddRequest(r);
            return e_CQ_RESULT.eCQ_SUCCEED;
        }

        public e_CQ_RESULT RequestPause(uint nPlaybackHandle, PauseCompletedEventHandler handler)
        {
            CqwPlaybackVideo playback = GetVideoWindow((int)nPlaybackHandle) as CqwPlaybackVideo;
            if (playback == null)
                return e_CQ_RESULT.eCQ_ERROR;
            CqwVideoWindow.VideoEventHandler onStopped = null;
            // The variable is declared first so that the delegate can remove itself, which makes
            // it a one-shot listener.
            onStopped = delegate (object sender, e_CQ_RESULT eResult)
            {
                playback.OnReplyStopPlay -= onStopped;
                handler(ToQsResult(eResult), nPlaybackHandle);
            };
            playback.OnReplyStopPlay += onStopped;
            // Pausing is not queued; it stops the window directly.
            e_CQ_RESULT eRes = playback.RequestStopPlay();
            // On an immediate failure the listener is removed and the handler is never called; the
            // error is returned instead.
            if (eRes != e_CQ_RESULT.eCQ_SUCCEED)
                playback.OnReplyStopPlay -= onStopped;
            return eRes;
        }

        public e_CQ_RESULT RequestNextFrame(uint nPlaybackHandle, e_QS_MoveType eMoveType, NextFrameCompletedEventHandler handler)
        {
            if (!(GetVideoWindow((int)nPlaybackHandle) is CqwPlaybackVideo))
                return e_CQ_RESULT.eCQ_ERROR;
            CqwMovePlaybackRequest r = new CqwMovePlaybackRequest();
            r.RectIndex = (int)nPlaybackHandle;
            r.MoveType = eMoveType;
            // Same path as RequestPlay: the handler runs from CompleteRequest with the move's
            // result.
            m_replyHandlers[r] = new ResultDelegate(delegate (e_CQ_RESULT eResult) { handler(ToQsResult(eResult), nPlaybackHandle, eMoveType); });
            AddRequest(r);
            return e_CQ_RESULT.eCQ_SUCCEED;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Windows are removed only when disposing is true.
            if (disposing)
                for (int i = 0; i < MaxRectangles; i++)
                    RemoveWindow(i);
            // The native database address is freed whether or not disposing is true.
            Module1.delete(m_pDatabaseSite);
            m_pDatabaseSite = null;
            base.Dispose(disposing);
        }
    }
}
