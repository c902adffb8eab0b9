/*
 * Builds and drives a virtual-matrix layout of monitor controls. The constructor makes the drawing
 * objects, hooks up the panel and the VMC services, initializes the requests manager with the
 * recorder and a native debug entity, then asks for the layout settings. The reply rebuilds the
 * monitor list and reads each monitor's state from the VMC. Commands set m_eCurrentOperation and
 * send a request whose user objects usually start with the monitor and the rectangle. Every reply
 * passes through CompleteOperation, which runs the UI work with BeginInvoke, sets the operation
 * back to Ready and raises OperationCompleted, so replies can only be handled once the window
 * handle exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The layout's life and its VMC commands: the monitors come from the VMC's layout settings and
    /// show what the VMC's monitor state says; mode changes, switches, stops and masking go to the VMC
    /// through the requests manager, and each reply updates the monitor on the UI thread before
    /// OperationCompleted tells the host.
    /// </summary>
    public partial class VirtualMatrixLayout
    {
        /// <summary>
        /// The recorder pointer is stored first, because the requests manager is initialized with
        /// it further down.
        /// </summary>
        public unsafe VirtualMatrixLayout(VelverioAttributes hAttributes, CqRecorder* pRecorder)
            : base(hAttributes)
        {
            m_pRecorder = pRecorder;
            InitializeComponent();
            // Each brush and pen made from these colors is released in DisposeManagementObjects.
            m_LayoutBackColor = Color.FromArgb(130, 140, 130);
            m_pLayoutBackColorBrush = new SolidBrush(m_LayoutBackColor);
            m_GradientEdgeColor = Color.FromArgb(100, 110, 100);
            m_GridColor = Color.FromArgb(150, 160, 150);
            m_pGridPen = new Pen(m_GridColor);
            m_VideoHighlightColor = Color.FromArgb(60, 255, 255, 255);
            m_pVideoHighlightBrush = new SolidBrush(m_VideoHighlightColor);
            m_VideoHighlightShadowColor = Color.FromArgb(40, 0, 0, 0);
            m_pVideoHighlightShadowBrush = new SolidBrush(m_VideoHighlightShadowColor);
            m_pNormalCursor = Cursors.Hand;
            m_pDragCursor = Cursors.SizeAll;
            m_pCameraDragCursor = Cursors.Cross;
            m_pVideoRectState = new VideoRectangleState();
            m_nWidthArrowMove = 5;
            m_nHeightArrowMove = 5;
            // The operation stays Initializing until OnPostGetMonitorSettings has built the
            // monitors and sets it to Ready.
            m_eCurrentOperation = OperationType.Initializing;

            // These delegates are kept in fields. SelectMonitorAndRect posts
            // m_pCallbackSwitchToPostSelect through BeginInvoke.
            m_pCallbackSwitchToPostSelect = OnPostSelectMonitor;
            m_pCallbackSwitchToPostOperationCompleted = OnPostToNotifyCompleted;
            m_pCallbackSwitchToDisplayMsgBox = OnPostToDisplayMsgBox;
            m_StopStreamCallback = OnStopStreamCompleted;
            m_StopRecordCallback = OnStopRecordingCompleted;
            m_StopAllCallback = OnStopAllCompleted;
            m_StartRecordCallback = OnStartRecordingCompleted;
            m_ChangeModeCallback = OnChangeModeCompleted;
            m_SwitchCallback = OnLiveSwitchCompleted;
            m_PlaybackSwitchCallback = OnPlaybackSwitchCompleted;
            m_QuickPlaybackSwitchCallback = OnQuickPlaybackSwitchCompleted;
            m_PlaybackGroupSwitchCallback = OnPlaybackGroupSwitchCompleted;
            m_LiveParamsChangedCallback = OnCameraLiveParamsChanged;

            // The panel takes drops so that devices can be dragged onto the layout; its own drag
            // and mouse handlers run alongside those of each monitor.
            m_pMonitorsPanel.AllowDrop = true;
            m_pMonitorsPanel.DragEnter += OnPanelDragEnter;
            m_pMonitorsPanel.DragDrop += OnPanelDragDrop;
            m_pMonitorsPanel.DragLeave += OnPanelDragLeave;
            m_pMonitorsPanel.MouseEnter += OnPanelMouseEnter;
            m_pMonitorsPanel.MouseLeave += OnPanelMouseLeave;
            InitializeArrows();

            m_hSettingsService = new CwsSettings();
            m_hCommandService = new CwsVirtualMatrix();
            m_hDebugService = new CwsDebug();
            // Native memory the size of s_DebugEntity, handed to the requests manager and freed
            // with Module1.delete in DisposeManagementObjects.
            m_pDebugEntity = (s_DebugEntity*)Module1.@new((uint)sizeof(s_DebugEntity));
            m_pRequestsManager = CqwRequestsManager.GetRequestsManager();
            m_pRequestsManager.Initialize(m_pRecorder, m_pDebugEntity);

            // The replies come back through BeginInvoke, which needs the window.
            IntPtr hWnd = Handle;
            // This comes last, so the services, the requests manager and the window handle all
            // exist before any reply can arrive.
            LoadMonitors();
        }

        /// <summary>The VMC's layout settings are asked for; the monitors follow them (at the start, and when the layout changed).</summary>
        public void LoadMonitors()
        {
            // The request is queued rather than sent at once. Its reply goes to
            // OnGetMonitorSettings, and the layout stays empty until that reply comes.
            CqsVmcManager.CqsVMCRequestToQueue pLoad = new CqsVmcManager.CqsVMCRequestToQueue();
            pLoad.eType = CqsVmcManager.CqsVMCRequestType.GetDBMonitorsLayoutSettings;
            pLoad.pRequest = new CqsRequest();
            pLoad.pRequest.pUserCallback = OnGetMonitorSettings;
            CqsVmcManager.Instance().QueueRequest(pLoad);
        }

        // One monitor for each monitor of the layout settings, at its place, showing the VMC's state of it: a
        // monitor already shown takes the settings' data and place, one no longer in the settings goes.
        private void OnPostGetMonitorSettings(object pSettings)
        {
            CwsMonitorSettings[] aSettings = pSettings as CwsMonitorSettings[];
            if (aSettings == null)
            {
                aSettings = new CwsMonitorSettings[0];
            }
            // The list is walked through a copy (ToArray), because removing from a List while a
            // foreach enumerates it throws InvalidOperationException.
            foreach (VirtualMatrixMonitor pOld in m_aMonitorsList.ToArray())
            {
                if (!Array.Exists(aSettings, s => pOld.Data.devAddr.Equals(s.devAddr)))
                {
                    // The selection is cleared before the control goes, so SelectedMonitor never
                    // points at a disposed monitor.
                    if (pOld == SelectedMonitor)
                    {
                        SelectedMonitor = null;
                    }
                    m_aMonitorsList.Remove(pOld);
                    m_pMonitorsPanel.Controls.Remove(pOld);
                    pOld.Dispose();
                }
            }
            Rectangle totalRect = Rectangle.Empty;
            foreach (CwsMonitorSettings settings in aSettings)
            {
                // Monitors are matched by device address, so a monitor already shown is kept,
                // along with its event hookups and streams.
                VirtualMatrixMonitor pMonitor = FindMonitor(settings.devAddr);
                if (pMonitor != null)
                {
                    pMonitor.Data = LayoutSettingsControl.ToData(settings);
                    pMonitor.Location = settings.layoutLocation;
                    // The layout's extent is the union of all the monitor bounds. For example,
                    // monitors at (10,10,100,80) and (120,10,100,80) give (10,10,210,80), whose
                    // Right is 220.
                    totalRect = totalRect.IsEmpty ? pMonitor.Bounds : Rectangle.Union(totalRect, pMonitor.Bounds);
                    continue;
                }
                // Each new monitor uses the layout's current size and name-display settings, and
                // all of its events are routed to this layout's handlers.
                pMonitor = new VirtualMatrixMonitor(LayoutSettingsControl.ToData(settings), VirtualMatrixMonitor.MonitorType.General, m_eMonitorsSize, m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
                pMonitor.Location = settings.layoutLocation;
                pMonitor.MonitorSelected += OnMonitorSelected;
                pMonitor.DeviceDropped += OnMonitorDeviceDropped;
                pMonitor.StopVideoRequest += OnMonitorStopVideoRequest;
                pMonitor.ToggleMaskingRequest += OnMonitorToggleMaskingRequest;
                pMonitor.EdgePlaybackRequest += OnMonitorEdgePlaybackRequest;
                pMonitor.DisplayOwnerInfoRequest += OnMonitorDisplayOwnerInfoRequest;
                pMonitor.QueryActionAllowed += OnMonitorQueryActionAllowed;
                pMonitor.DragEnter += OnMonitorDragEnter;
                pMonitor.DragLeave += OnMonitorDragLeave;
                m_aMonitorsList.Add(pMonitor);
                m_pMonitorsPanel.Controls.Add(pMonitor);
                totalRect = totalRect.IsEmpty ? pMonitor.Bounds : Rectangle.Union(totalRect, pMonitor.Bounds);
            }
            // The total rectangle is empty when there are no monitors, and the panel then simply
            // fills the client area.
            m_totalLayoutRect = totalRect;
            // The panel grows past the client area by a 3-pixel margin. With Right 220 and a
            // client width of 200, the width becomes 223.
            m_pMonitorsPanel.Size = new Size(Math.Max(ClientSize.Width, totalRect.Right + 3), Math.Max(ClientSize.Height, totalRect.Bottom + 3));
            foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
            {
                // Each monitor's mode and streams are read from the VMC now, after every control
                // is in place.
                UpdateMonitor(pMonitor.Data.devAddr);
            }
            // The first monitor and the rectangle it would fill next are selected only when no
            // selection survived the rebuild.
            if (m_aMonitorsList.Count > 0 && SelectedMonitor == null)
            {
                SelectMonitorAndRect(m_aMonitorsList[0], m_aMonitorsList[0].GetNextRectangle(), true);
            }
            m_bIsInitialized = true;
            m_eCurrentOperation = OperationType.Ready;
            ShowArrows();
            // The host learns that initializing is done only after the monitors, their states and
            // the arrows are all in place.
            NotifyOperationCompleted(OperationType.Initializing, null);
        }

        private void OnMonitorSelected(VirtualMatrixMonitor pMonitor)
        {
            SelectMonitorAndRect(pMonitor, pMonitor.SelectedRectangle, true);
        }

        private bool OnMonitorDeviceDropped(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorStream pStream, MQS_MonitorRect eRect)
        {
            // A drop always targets the rectangle under the cursor (bUseRect is true) and counts
            // as a request from the user, not from a control.
            return PerformSwitch(pMonitor, pStream, true, eRect, false);
        }

        private void OnMonitorStopVideoRequest(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            StopStream(pMonitor, eRect);
        }

        private void OnMonitorToggleMaskingRequest(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            ChangeMaskingState(pMonitor, eRect);
        }

        // The recording of the live camera on a monitor's rect: its address and site name go on to the host.
        private unsafe void OnMonitorEdgePlaybackRequest(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            // Only a live stream has a recording to play back, so an empty rectangle or a playback
            // stream is ignored.
            VirtualMatrixMonitor.MonitorStream pStream = pMonitor.GetStreamAt(eRect);
            if (pStream == null || !IsLiveStream(pStream))
            {
                return;
            }
            s_QS_DeviceAddress devAddr;
            // The managed address buffer is copied into a stack struct so that the event can take
            // a pointer to it.
            pStream.devAddr.Extract(&devAddr);
            raise_EdgePlaybackRequest(&devAddr, pStream.siteName);
        }

        private void SelectMonitorAndRect(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect, bool bNotify)
        {
            // A null monitor clears the selection and stops here, with no rectangle set and no
            // notice.
            SelectedMonitor = pMonitor;
            if (pMonitor == null)
            {
                return;
            }
            pMonitor.SelectedRectangle = eRect;
            // BeginInvoke throws InvalidOperationException while the handle does not exist yet,
            // hence the IsHandleCreated check. Posting defers OnPostSelectMonitor until the
            // current event is done.
            if (bNotify && IsHandleCreated)
            {
                BeginInvoke(m_pCallbackSwitchToPostSelect, pMonitor);
            }
        }

        #region Commands

        public bool SetMode(VirtualMatrixMonitor pMonitor, MQS_MonitorMode eMode, bool bCSynchronizedCall, bool bIsRequestFromControl, bool bKeepStreams, MQS_MonitorRect eRect)
        {
            // Nothing is sent when the monitor is already in the asked mode; false then means that
            // no request was made.
            if (pMonitor == null || pMonitor.Data.Mode == eMode)
            {
                return false;
            }
            m_eCurrentOperation = OperationType.ChangeMode;
            if (bCSynchronizedCall)
            {
                // The synchronized path blocks on the command service and refreshes the monitor
                // itself, and it raises no OperationCompleted.
                MQS_RESULT eResult = m_hCommandService.ChangeMode(pMonitor.Data.devAddr, eMode, eRect);
                UpdateMonitor(pMonitor.Data.devAddr);
                m_eCurrentOperation = OperationType.Ready;
                return eResult == MQS_RESULT.MQS_OK;
            }
            // The user objects start with the monitor and the rectangle, so CompleteOperation can
            // fill the completion info; OnChangeModeCompleted then refreshes the monitor.
            return m_pRequestsManager.RequestChangeMode(pMonitor.Data.devAddr, eMode, eRect, OnChangeModeCompleted, new object[] { pMonitor, eMode, eRect }) == MQS_RESULT.MQS_OK;
        }

        public bool SetModeToAllMonitors(MQS_MonitorMode eMode)
        {
            bool bSent = false;
            foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
            {
                // With |= the right side is always evaluated, unlike ||, so every monitor gets its
                // request. The result is true when at least one was sent.
                bSent |= SetMode(pMonitor, eMode, false, false, false, MQS_MonitorRect.MONITORRECT_ALL);
            }
            return bSent;
        }

        /// <summary>Stops what the monitor's rectangle shows; false when it shows nothing.</summary>
        public bool StopStream(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            if (pMonitor == null || pMonitor.GetStreamAt(eRect) == null)
            {
                return false;
            }
            MQS_MonitorAndRectBuffer pMonitorAndRect = null;
            // The helper replaces pMonitorAndRect with a new buffer, so the null start value is
            // never used.
            FillMonitorAndRectStructure(pMonitor, eRect, ref pMonitorAndRect);
            m_eCurrentOperation = OperationType.StopStream;
            // When the reply succeeds, OnStopStreamCompleted empties the rectangle; the user
            // objects give it the monitor and the rectangle.
            return m_pRequestsManager.RequestStopSwitch(pMonitorAndRect, OnStopStreamCompleted, new object[] { pMonitor, eRect }) == MQS_RESULT.MQS_OK;
        }

        public bool StopAllStreams()
        {
            m_eCurrentOperation = OperationType.StopAllStreams;
            // No user objects go with this request, so the completion info has no monitor, and the
            // reply refreshes every monitor.
            return m_pRequestsManager.RequestStopAllSwitches(OnStopAllCompleted, null) == MQS_RESULT.MQS_OK;
        }

        /// <summary>Masks or unmasks what the monitor's rectangle shows (the opposite of its present state).</summary>
        public bool ChangeMaskingState(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            VirtualMatrixMonitor.MonitorStream pStream = pMonitor == null ? null : pMonitor.GetStreamAt(eRect);
            if (pStream == null)
            {
                return false;
            }
            MQS_MonitorAndRectBuffer pMonitorAndRect = null;
            FillMonitorAndRectStructure(pMonitor, eRect, ref pMonitorAndRect);
            // The asked state is the inverse of the stream's bIsMasked as this control knows it,
            // not as the VMC reports it.
            return m_pRequestsManager.RequestChangeMaskingState(pMonitorAndRect, !pStream.bIsMasked, OnReplyChangeMaskingState, new object[] { pMonitor, eRect }) == MQS_RESULT.MQS_OK;
        }

        /// <summary>
        /// Switches the live stream onto the monitor's given rectangle (or the one to fill next); false
        /// when the rectangle is not one of the monitor's mode or the request is refused.
        /// </summary>
        public bool AssignLiveDevice(VirtualMatrixMonitor.MonitorStream pStream, VirtualMatrixMonitor pMonitor, bool bUseInputRect, MQS_MonitorRect eRect, bool bIsRequestFromControl)
        {
            if (pStream == null || pMonitor == null)
            {
                return false;
            }
            // Without bUseInputRect, the target is the monitor's next rectangle to fill, and eRect
            // is ignored.
            MQS_MonitorRect eTarget = bUseInputRect ? eRect : pMonitor.GetNextRectangle();
            int nRects = VirtualMatrixMonitor.GetNumberOfRects(pMonitor.Data.Mode);
            // In single mode only MONITORRECT_ALL is accepted. Otherwise the rectangle must lie
            // between 1 and the mode's rect count; for a 4-rect mode, rectangle 5 is refused.
            if (pMonitor.IsInSingleMode() ? eTarget != MQS_MonitorRect.MONITORRECT_ALL : ((int)eTarget < 1 || (int)eTarget > nRects))
            {
                return false;
            }
            MQS_MonitorAndRectBuffer pMonitorAndRect = null;
            FillMonitorAndRectStructure(pMonitor, eTarget, ref pMonitorAndRect);
            m_eCurrentOperation = OperationType.LiveSwitch;
            // Counted before the request goes out, whatever its result; OnSwitchCompleted counts
            // the replies.
            m_nAssignLiveDeviceRequestsSent++;
            // The stream is the third user object. OnSwitchCompleted places it in the rectangle
            // once the VMC accepts the switch.
            return m_pRequestsManager.RequestSwitchLive(pStream.devAddr, pMonitorAndRect, pStream.nStreamQuality, pStream.nMode, OnLiveSwitchCompleted, new object[] { pMonitor, eTarget, pStream }) == MQS_RESULT.MQS_OK;
        }

        /// <summary>
        /// Shows the camera's recording (in the database of the request) from the start time on the
        /// monitor's rectangle to fill next; the stream's handle comes with PlaybackHandleChanged.
        /// </summary>
        public unsafe bool AssignPlaybackDevice(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorPlaybackRequest pRequest, s_QS_Time* pStartTime, bool bIsQuickPlayback)
        {
            if (pMonitor == null || pRequest == null || pStartTime == null)
            {
                return false;
            }
            // Playback always goes to the next rectangle to fill; there is no way to pick a
            // rectangle.
            MQS_MonitorRect eRect = pMonitor.GetNextRectangle();
            CwsPlaybackItem pItem = new CwsPlaybackItem();
            pItem.devAddr = new MQS_DeviceAddressBuffer();
            pItem.devAddr.Fill(pRequest.pDeviceAddress);
            s_QS_SiteAddress site;
            site.eSiteType = pRequest.eSiteType;
            // The site is built from the request's site type and its dereferenced site ID, so
            // pSiteId must not be null.
            site.SiteID = *pRequest.pSiteId;
            pItem.pAssistant = new MQS_SiteAddressBuffer();
            pItem.pAssistant.Fill(&site);
            pItem.pDbInfo = new MQS_DBInformationBuffer();
            pItem.pDbInfo.Fill(pRequest.pDbInfo);
            FillMonitorAndRectStructure(pMonitor, eRect, ref pItem.pMonitorAndRect);
            MQS_TimeBuffer pStart = new MQS_TimeBuffer();
            pStart.Fill(pStartTime);

            // The stream shares the item's address, assistant and database buffers, so it
            // describes exactly what was asked.
            VirtualMatrixMonitor.MonitorStream pStream = new VirtualMatrixMonitor.MonitorStream();
            pStream.devAddr = pItem.devAddr;
            pStream.devName = pRequest.strDeviceName;
            pStream.siteName = pRequest.strTxName;
            pStream.eStreamType = MQS_StreamType.PLAYBACK;
            pStream.pAssistant = pItem.pAssistant;
            pStream.pDbInfo = pItem.pDbInfo;
            m_eCurrentOperation = bIsQuickPlayback ? OperationType.QuickPlaybackSwitch : OperationType.PlaybackSwitch;
            // Quick and normal playback differ only in the operation type reported to the host;
            // both replies go through OnSwitchCompleted.
            WaitCallback pCallback = bIsQuickPlayback ? new WaitCallback(OnQuickPlaybackSwitchCompleted) : new WaitCallback(OnPlaybackSwitchCompleted);
            return m_pRequestsManager.RequestSwitchPlayback(pItem, pStart, null, pStart, pCallback, new object[] { pMonitor, eRect, pStream }) == MQS_RESULT.MQS_OK;
        }

        /// <summary>The drop's checks (local access, a macro on the monitor), then the live switch.</summary>
        public bool PerformSwitch(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorStream pStream, bool bUseRect, MQS_MonitorRect eRect, bool bIsRequestFromControl)
        {
            if (pMonitor == null || !CheckIsCanDropToMonitor(pMonitor.Data.devAddr))
            {
                return false;
            }
            // The drop event is raised before the switch, whatever the switch's result.
            raise_LiveDeviceDroppedOnMonitor(pMonitor, pStream);
            return AssignLiveDevice(pStream, pMonitor, bUseRect, eRect, bIsRequestFromControl);
        }

        public bool ChangeParamsForLiveStream(VirtualMatrixMonitor pMonitor, uint nQuality, uint nMode)
        {
            // Only the monitor's selected stream is changed, and only when that stream is live.
            VirtualMatrixMonitor.MonitorStream pStream = pMonitor == null ? null : pMonitor.GetCurrentSelectedStream();
            if (pStream == null || !IsLiveStream(pStream))
            {
                return false;
            }
            m_eCurrentOperation = OperationType.ChangeParams;
            // Here the second user object is the stream, not a rectangle, so CompleteOperation
            // cannot fill the monitor; OnCameraLiveParamsChanged sets it from the objects itself.
            return m_pRequestsManager.RequestChangeLiveCameraParams(pStream.nStreamContext, nQuality, nMode, OnCameraLiveParamsChanged, new object[] { pMonitor, pStream, nQuality, nMode }) == MQS_RESULT.MQS_OK;
        }

        // Every live stream of every monitor; the operation completes with the last reply.
        public bool ChangeParamsForLiveStreams(uint nQuality, uint nMode)
        {
            // Both counters are reset on each call, so replies from an earlier batch must not
            // still be pending.
            m_nChangeParamsRequestsSent = 0;
            m_nChangeParamsRepliesGotten = 0;
            foreach (VirtualMatrixMonitor.MonitorStream pStream in GetAllSwitchedStreams())
            {
                // Only requests the manager accepts are counted, so the count equals the number of
                // replies that OnChangedParamsForLiveStream waits for.
                if (IsLiveStream(pStream) && m_pRequestsManager.RequestChangeLiveCameraParams(pStream.nStreamContext, nQuality, nMode, OnChangedParamsForLiveStream, new object[] { pStream, nQuality, nMode }) == MQS_RESULT.MQS_OK)
                {
                    m_nChangeParamsRequestsSent++;
                }
            }
            // When nothing was sent, the current operation is left as it was and false is
            // returned.
            if (m_nChangeParamsRequestsSent > 0)
            {
                m_eCurrentOperation = OperationType.ChangeParams;
            }
            return m_nChangeParamsRequestsSent > 0;
        }

        public void ChangeMonitorOnlineStatus(MQS_DeviceAddressBuffer pDevAddr, bool bIsOnline)
        {
            // An unknown monitor is ignored. A known one is repainted so its online state shows at
            // once.
            VirtualMatrixMonitor pMonitor = FindMonitor(pDevAddr);
            if (pMonitor != null)
            {
                pMonitor.Data.bIsOnline = bIsOnline;
                pMonitor.Invalidate();
            }
        }

        /// <summary>
        /// Puts the monitor back in the mode and live streams it had; false for an unknown monitor. After a mode change
        /// the streams are those of the info as it was asked (the host's info follows the monitor, which the new mode
        /// empties first).
        /// </summary>
        public bool RestoreMonitorState(MonitorRestoreInfo pInfo)
        {
            VirtualMatrixMonitor pMonitor = pInfo == null ? null : FindMonitor(pInfo.DeviceAddress);
            if (pMonitor == null)
            {
                return false;
            }
            // The host's numeric mode is cast straight to MQS_MonitorMode.
            MQS_MonitorMode eMode = (MQS_MonitorMode)pInfo.Mode;
            if (pMonitor.Data.Mode != eMode)
            {
                MonitorRestoreInfo pAsked = new MonitorRestoreInfo();
                pAsked.LiveStream = new SortedDictionary<int, MonitorLiveStream>(pInfo.LiveStream);
                // The monitor appears twice in the user objects: first for CompleteOperation's
                // monitor-and-rect pattern, then after the copied info for the restore handler.
                return m_pRequestsManager.RequestChangeMode(pMonitor.Data.devAddr, eMode, MQS_MonitorRect.MONITORRECT_ALL, OnChangeModeCompletedForRestoreMonitorState, new object[] { pMonitor, eMode, MQS_MonitorRect.MONITORRECT_ALL, pAsked, pMonitor }) == MQS_RESULT.MQS_OK;
            }
            // In the same mode, the streams are switched at once, and true is returned whatever
            // each switch returns.
            RestoreMonitorStateLiveStreams(pInfo, pMonitor);
            return true;
        }

        private void RestoreMonitorStateLiveStreams(MonitorRestoreInfo pInfo, VirtualMatrixMonitor pMonitor)
        {
            // SortedDictionary values come in key order. Each stream goes to its own stored
            // rectangle, and every switch adds to the live-switch request count.
            foreach (MonitorLiveStream pLive in pInfo.LiveStream.Values)
            {
                AssignLiveDevice(ToStream(pLive), pMonitor, true, (MQS_MonitorRect)pLive.Rect, false);
            }
        }

        private void LoadLastStateMonitorStreams(MonitorState pState)
        {
            VirtualMatrixMonitor pMonitor = FindMonitor(pState.DeviceAddress);
            // A monitor that no longer exists, or a state without streams, restores nothing.
            if (pMonitor == null || pState.LiveStream == null)
            {
                return;
            }
            foreach (MonitorLiveStream pLive in pState.LiveStream)
            {
                AssignLiveDevice(ToStream(pLive), pMonitor, true, (MQS_MonitorRect)pLive.Rect, false);
            }
        }

        private static VirtualMatrixMonitor.MonitorStream ToStream(MonitorLiveStream pLive)
        {
            VirtualMatrixMonitor.MonitorStream pStream = new VirtualMatrixMonitor.MonitorStream();
            pStream.devAddr = pLive.CameraAddress;
            pStream.nStreamQuality = pLive.Quality;
            // Only the address, the quality and the live type are set. devName stays unset, so
            // OnSwitchCompleted takes the name from the VMC state, and nMode is whatever
            // MonitorStream starts with.
            pStream.eStreamType = MQS_StreamType.LIVEVIDEO;
            return pStream;
        }

        #endregion

        #region Monitor state

        /// <summary>Reads the VMC's state of the monitor and shows it (at once when called on the UI thread).</summary>
        public void UpdateMonitor(MQS_DeviceAddressBuffer pDevAddr)
        {
            VirtualMatrixMonitor pMonitor = FindMonitor(pDevAddr);
            CwsMonitorState pState = null;
            // A monitor not in the layout, or a failed state query, leaves the display unchanged.
            if (pMonitor == null || m_hCommandService.GetMonitorState(pDevAddr, ref pState) != MQS_RESULT.MQS_OK)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the monitor is updated before UpdateMonitor returns,
                // even off the UI thread.
                Invoke(new SwitchToUpdateMonitorState(FillMonitorSettingsFromMonitorState), pMonitor, pState);
            }
            else
            {
                FillMonitorSettingsFromMonitorState(pMonitor, pState);
            }
        }

        // The monitor takes the state's mode, and each rectangle the stream the state shows there (a stream
        // already shown keeps its flags).
        private unsafe void FillMonitorSettingsFromMonitorState(VirtualMatrixMonitor pMonitor, CwsMonitorState pState)
        {
            if (pMonitor == null || pState == null)
            {
                return;
            }
            // Clone makes a separate shallow copy, so the MonitorUpdated event gets the streams as
            // they were before this update.
            VirtualMatrixMonitor.MonitorStream[] aOldStreams = (VirtualMatrixMonitor.MonitorStream[])pMonitor.GetCurrentStreams().Clone();
            if (pMonitor.Data.Mode != pState.eMode)
            {
                // The mode is changed before the rectangles are filled, so the indexes below fit
                // the new layout.
                pMonitor.SetMode(pState.eMode);
                pMonitor.Data = pMonitor.Data;
            }
            s_QS_DisplayOnMonitor display;
            for (int i = 0; i < pState.aMonitorDisplays.Length; i++)
            {
                VirtualMatrixMonitor.MonitorStream pStream = null;
                // A rectangle the state leaves null gets a null stream, which empties it on the
                // monitor.
                if (pState.aMonitorDisplays[i] != null)
                {
                    // The display record is copied into a stack struct, and its fields are read at
                    // fixed byte offsets from its start.
                    pState.aMonitorDisplays[i].Extract(&display);
                    byte* pRecord = (byte*)&display;
                    MQS_DeviceAddressBuffer pDevAddr = new MQS_DeviceAddressBuffer();
                    pDevAddr.Fill((s_QS_DeviceAddress*)(pRecord + 284));
                    pStream = aOldStreams[i];
                    // A stream already shown is kept, along with its flags and names, only when
                    // its address and stream type match the state; otherwise a new stream is made
                    // with the state's source name.
                    if (pStream == null || pStream.devAddr == null || !pStream.devAddr.Equals(pDevAddr) || pStream.eStreamType != pState.aStreamTypes[i])
                    {
                        pStream = new VirtualMatrixMonitor.MonitorStream();
                        pStream.devAddr = pDevAddr;
                        pStream.devName = SourceName(pState, i);
                        pStream.eStreamType = pState.aStreamTypes[i];
                    }
                    // Context, quality and mode are always refreshed from the state, even for a
                    // kept stream.
                    pStream.nStreamContext = pState.aStreamContexts[i];
                    pStream.nStreamQuality = *(uint*)(pRecord + 1412);
                    pStream.nMode = *(uint*)(pRecord + 1436);
                }
                // The array index is used directly as the rectangle, so index i of the state maps
                // to MQS_MonitorRect value i.
                pMonitor.AssignDeviceToSelectedArea(pStream, true, (MQS_MonitorRect)i);
            }
            raise_MonitorUpdated(pMonitor, aOldStreams, pMonitor.GetCurrentStreams(), IntPtr.Zero);
        }

        // The name of the source that the state shows on the rectangle (@304 of its record), null where none shows.
        private static unsafe string SourceName(CwsMonitorState pState, int nRect)
        {
            s_QS_DisplayOnMonitor display;
            if (pState.aMonitorDisplays[nRect] == null)
            {
                return null;
            }
            pState.aMonitorDisplays[nRect].Extract(&display);
            // String(sbyte*) reads a null-terminated string in the system's ANSI code page.
            return new string((sbyte*)&display + 304);
        }

        private unsafe void FillMonitorAndRectStructure(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect, ref MQS_MonitorAndRectBuffer pMonitorAndRect)
        {
            // The struct is zero-initialized, then filled with the monitor's address and the
            // rectangle's numeric value as the index.
            s_QS_MonitorAndRect monitorAndRect = new s_QS_MonitorAndRect();
            pMonitor.Data.devAddr.Extract(&monitorAndRect.monitor);
            monitorAndRect.nRectIndex = (uint)eRect;
            // A new buffer is always made, replacing whatever the caller's reference held.
            pMonitorAndRect = new MQS_MonitorAndRectBuffer();
            pMonitorAndRect.Fill(&monitorAndRect);
        }

        #endregion

        #region Helpers

        internal static bool IsLiveStream(VirtualMatrixMonitor.MonitorStream pStream)
        {
            // Alarm-, macro- and remote-macro-started video all count as live, while playback does
            // not. This decides which streams can change parameters or start an edge playback.
            return pStream.eStreamType == MQS_StreamType.LIVEVIDEO || pStream.eStreamType == MQS_StreamType.LIVEVIDEO_BY_ALARM || pStream.eStreamType == MQS_StreamType.LIVEVIDEO_BY_MACRO || pStream.eStreamType == MQS_StreamType.STREAM_TYPE_REMOTE_MACRO;
        }

        // A macro runs on the monitor while one of its rectangles shows a stream of a macro.
        private static bool IsMacroRunningOnMonitor(VirtualMatrixMonitor pMonitor)
        {
            foreach (VirtualMatrixMonitor.MonitorStream pStream in pMonitor.GetCurrentStreams())
            {
                // Null rectangles are skipped; only the two macro stream types count.
                if (pStream != null && (pStream.eStreamType == MQS_StreamType.LIVEVIDEO_BY_MACRO || pStream.eStreamType == MQS_StreamType.STREAM_TYPE_REMOTE_MACRO))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsLastRectInRow(MQS_MonitorMode eMode, MQS_MonitorRect eRect)
        {
            // Rectangles are numbered from 1. With 3 columns and 8 rects, rectangles 3 and 6 end
            // their rows by the modulo, and 8 ends the last, shorter row.
            return (int)eRect % VirtualMatrixMonitor.GetNumberOfCols(eMode) == 0 || (int)eRect == VirtualMatrixMonitor.GetNumberOfRects(eMode);
        }

        private List<VirtualMatrixMonitor.MonitorStream> GetAllSwitchedStreams()
        {
            List<VirtualMatrixMonitor.MonitorStream> aStreams = new List<VirtualMatrixMonitor.MonitorStream>();
            foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
            {
                foreach (VirtualMatrixMonitor.MonitorStream pStream in pMonitor.GetCurrentStreams())
                {
                    // Empty rectangles are left out, so the list holds only streams that are
                    // shown.
                    if (pStream != null)
                    {
                        aStreams.Add(pStream);
                    }
                }
            }
            return aStreams;
        }

        // A camera of the workstation's tree (the dragged tree item) can be dropped.
        private unsafe bool IsItemCanBeDropped(IntPtr pItem)
        {
            CxTreeItem* p = (CxTreeItem*)pItem.ToPointer();
            // A null item is refused before it is read; the item must be a device whose device
            // type is 1.
            return p != null && p->m_eType == CxTreeItem.ItemType.eDEVICE && p->m_deviceAddress.eDeviceType == 1;
        }

        private unsafe void DisposeManagementObjects()
        {
            // These are the four GDI objects made in the constructor; null entries are skipped.
            foreach (IDisposable pObject in new IDisposable[] { m_pLayoutBackColorBrush, m_pGridPen, m_pVideoHighlightBrush, m_pVideoHighlightShadowBrush })
            {
                if (pObject != null)
                {
                    pObject.Dispose();
                }
            }
            if (m_pDebugEntity != null)
            {
                Module1.delete(m_pDebugEntity);
                // The field is cleared so that a second call does not free the debug entity twice.
                m_pDebugEntity = null;
            }
        }

        #endregion

        #region Replies

        // Runs the reply's work on the UI thread and then tells the host the operation's result.
        private void CompleteOperation(IAsyncResult pResult, OperationType eType, Action<MQS_RESULT, object[], MoreInfoOperationCompleted> onUi)
        {
            // This runs on the requests manager's thread, so only the reply data is read here;
            // everything touching controls goes through BeginInvoke.
            CqsResult pReply = (CqsResult)pResult.AsyncState;
            object[] aUserObjects = pReply.pUserObject as object[];
            MoreInfoOperationCompleted pInfo = new MoreInfoOperationCompleted();
            pInfo.eOperationResult = pReply.eReturnValue;
            // The monitor and rectangle are filled only when the user objects start with them, as
            // stop, mode and switch requests pass them. Other requests leave them empty.
            if (aUserObjects != null && aUserObjects.Length > 1 && aUserObjects[0] is VirtualMatrixMonitor && aUserObjects[1] is MQS_MonitorRect)
            {
                pInfo.pMonitor = (VirtualMatrixMonitor)aUserObjects[0];
                pInfo.eRect = (MQS_MonitorRect)aUserObjects[1];
            }
            // Without a window handle the reply is dropped: no UI work, no return to Ready and no
            // event.
            if (!IsHandleCreated)
            {
                return;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                if (onUi != null)
                {
                    // The reply's own work runs first, so the host hears of the completion only
                    // after the monitor shows the result.
                    onUi(pReply.eReturnValue, aUserObjects, pInfo);
                }
                m_eCurrentOperation = OperationType.Ready;
                raise_OperationCompleted(eType, pInfo);
            });
        }

        private void OnStopStreamCompleted(IAsyncResult pResult)
        {
            CompleteOperation(pResult, OperationType.StopStream, delegate(MQS_RESULT eResult, object[] aObjects, MoreInfoOperationCompleted pInfo)
            {
                if (eResult == MQS_RESULT.MQS_OK)
                {
                    // A successful stop empties the rectangle; after a failure the monitor keeps
                    // showing the stream.
                    pInfo.pMonitor.AssignDeviceToSelectedArea(null, true, pInfo.eRect);
                }
            });
        }

        private void OnStartRecordingCompleted(IAsyncResult pResult)
        {
            CompleteOperation(pResult, OperationType.StartRecord, null);
        }

        private void OnStopRecordingCompleted(IAsyncResult pResult)
        {
            CompleteOperation(pResult, OperationType.StopRecord, null);
        }

        private void OnStopAllCompleted(IAsyncResult pResult)
        {
            // Every monitor is re-read from the VMC whatever the result, as a stop-all may have
            // stopped some streams and not others.
            CompleteOperation(pResult, OperationType.StopAllStreams, delegate(MQS_RESULT eResult, object[] aObjects, MoreInfoOperationCompleted pInfo)
            {
                foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
                {
                    UpdateMonitor(pMonitor.Data.devAddr);
                }
            });
        }

        private void OnChangeModeCompleted(IAsyncResult pResult)
        {
            CompleteOperation(pResult, OperationType.ChangeMode, delegate(MQS_RESULT eResult, object[] aObjects, MoreInfoOperationCompleted pInfo)
            {
                if (eResult == MQS_RESULT.MQS_OK)
                {
                    // UpdateMonitor runs on the UI thread here, so it fills the monitor directly
                    // without Invoke.
                    UpdateMonitor(((VirtualMatrixMonitor)aObjects[0]).Data.devAddr);
                }
            });
        }

        private void OnLiveSwitchCompleted(IAsyncResult pResult)
        {
            OnSwitchCompleted(pResult, OperationType.LiveSwitch);
        }

        // The stream goes into the rectangle with the context that the VMC gave it.
        private void OnSwitchCompleted(IAsyncResult pResult, OperationType eType)
        {
            CompleteOperation(pResult, eType, delegate(MQS_RESULT eResult, object[] aObjects, MoreInfoOperationCompleted pInfo)
            {
                // The stream is the third user object of both live and playback switches, so both
                // share this handler.
                pInfo.pStream = (VirtualMatrixMonitor.MonitorStream)aObjects[2];
                // The reply is counted whatever its result, to match
                // m_nAssignLiveDeviceRequestsSent.
                m_nAssignLiveDeviceRepliesGotten++;
                if (eResult == MQS_RESULT.MQS_OK)
                {
                    CwsMonitorState pState = null;
                    if (m_hCommandService.GetMonitorState(pInfo.pMonitor.Data.devAddr, ref pState) == MQS_RESULT.MQS_OK)
                    {
                        // The VMC's state gives the stream context for the rectangle. A live
                        // stream made by ToStream, which has no name, takes the name the state
                        // shows.
                        pInfo.pStream.nStreamContext = pState.aStreamContexts[(int)pInfo.eRect];
                        pInfo.pStream.devName = pInfo.pStream.devName ?? SourceName(pState, (int)pInfo.eRect);
                    }
                    pInfo.pMonitor.AssignDeviceToSelectedArea(pInfo.pStream, true, pInfo.eRect);
                    if (eType != OperationType.LiveSwitch)
                    {
                        // Only playback switches announce the new stream, always with a zero
                        // handle.
                        raise_PlaybackHandleChanged(IntPtr.Zero, pInfo.pStream);
                    }
                }
            });
        }

        private void OnPlaybackSwitchCompleted(IAsyncResult pResult)
        {
            OnSwitchCompleted(pResult, OperationType.PlaybackSwitch);
        }

        private void OnQuickPlaybackSwitchCompleted(IAsyncResult pResult)
        {
            OnSwitchCompleted(pResult, OperationType.QuickPlaybackSwitch);
        }

        private void OnPlaybackGroupSwitchCompleted(IAsyncResult pResult)
        {
            CompleteOperation(pResult, OperationType.PlaybackGroupSwitch, delegate(MQS_RESULT eResult, object[] aObjects, MoreInfoOperationCompleted pInfo)
            {
                // Every monitor is re-read from the VMC whatever the result.
                foreach (VirtualMatrixMonitor pMonitor in m_aMonitorsList)
                {
                    UpdateMonitor(pMonitor.Data.devAddr);
                }
            });
        }

        private void OnCameraLiveParamsChanged(IAsyncResult pResult)
        {
            CompleteOperation(pResult, OperationType.ChangeParams, delegate(MQS_RESULT eResult, object[] aObjects, MoreInfoOperationCompleted pInfo)
            {
                // Set here because the second user object is a stream, which CompleteOperation's
                // pattern check rejects.
                pInfo.pMonitor = (VirtualMatrixMonitor)aObjects[0];
                pInfo.pStream = (VirtualMatrixMonitor.MonitorStream)aObjects[1];
                if (eResult == MQS_RESULT.MQS_OK)
                {
                    // Quality and mode change only on success; the boxed values were stored as
                    // uint, so these unboxing casts match.
                    pInfo.pStream.nStreamQuality = (uint)aObjects[2];
                    pInfo.pStream.nMode = (uint)aObjects[3];
                }
            });
        }

        // One of the requests for all live streams: the host hears once the last has its reply.
        private void OnChangedParamsForLiveStream(IAsyncResult pResult)
        {
            CqsResult pReply = (CqsResult)pResult.AsyncState;
            object[] aObjects = (object[])pReply.pUserObject;
            if (pReply.eReturnValue == MQS_RESULT.MQS_OK)
            {
                // The stream is changed on the reply's thread, not through BeginInvoke as in
                // CompleteOperation.
                VirtualMatrixMonitor.MonitorStream pStream = (VirtualMatrixMonitor.MonitorStream)aObjects[0];
                pStream.nStreamQuality = (uint)aObjects[1];
                pStream.nMode = (uint)aObjects[2];
            }
            // The host hears once, at the last reply, with that reply's result. With 3 requests
            // where only the third succeeds, OperationCompleted still reports success.
            if (++m_nChangeParamsRepliesGotten == m_nChangeParamsRequestsSent)
            {
                CompleteOperation(pResult, OperationType.ChangeParams, null);
            }
        }

        #endregion
    }
}
