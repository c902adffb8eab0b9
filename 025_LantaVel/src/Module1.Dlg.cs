using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using VirtualMatrixWinFormsLibrary;
using WinFormEx;

// The main dialog's own members that its files call and do not hold: its constructor and OnInitDialog (the
// managed children it hosts and the handlers it hooks), its message map, the tabs' pages, the gcroot and list
// helpers, and the handlers of the messages its dialogs send.
internal unsafe partial class Module1
{
    // The dialog's own messages: a site tree's drag starts; the VMC's and the layout's notices come to the UI thread.
    internal const uint WM_TREE_ITEM_BEGIN_DRAG = 0x8001;

    // The main dialog's buttons (see Templates.cs).
    internal const uint IDC_TAB_TVWALL = 48001, IDC_TAB_LOCALDISPLAY = 48002, IDC_TAB_LIVEDISPCAMS = 48003, IDC_TAB_PLAYBACK = 48007, IDC_TAB_SETTINGS = 48008;
    internal const uint IDC_EXIT = 48009, IDC_LAYOUTS = 48010, IDC_QUALITY = 48011, IDC_SAVE_LAYOUT = 48012, IDC_RESET_LAYOUT = 48013;
    internal const uint IDC_STOP = 48014, IDC_STOP_ALL = 48015, IDC_RESTART = 48018;
    internal const uint IDC_SEARCH_PREV = 48205, IDC_SEARCH_NEXT = 48206, IDC_SEARCH_FIND = 48211, IDC_LONG_WALL = 49510;

    private static CWnd.Vtbl s_dlgVtbl;
    private static AFX_MSGMAP* s_dlgMap;

    private static CWnd* Block(CVirtualMatrixWorkstationDlg* b, int offset) { return (CWnd*)((byte*)b + offset); }

    internal static CVirtualMatrixWorkstationDlg.delegate_proxy_type DlgProxy(CVirtualMatrixWorkstationDlg* b)
    {
        return avfk((msclr.delegate_map.@internal.kg*)((byte*)b + 436), b);
    }

    /// <summary>The dialog's constructor: its template, its virtual functions, its delegate map and restore record.</summary>
    internal static void Dlg_Construct(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationApp* app)
    {
        if (s_dlgVtbl == null)
            s_dlgVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)aurg((CVirtualMatrixWorkstationDlg*)p),
                DoDataExchange = (p, pDX) => aurf((CVirtualMatrixWorkstationDlg*)p, (CDataExchange*)pDX),
                OnInitDialog = p => Dlg_OnInitDialog((CVirtualMatrixWorkstationDlg*)p),
                OnOK = p => { },
                OnCancel = p => { },
            };
        CWnd.SetVtbl((CWnd*)b, s_dlgVtbl);
        CDialog.Construct((CDialog*)b, IDD_VIRTUALMATRIXWORKSTATION_DIALOG, null);
        b->m_pApp = (int)app;
        *(int*)((byte*)b + 440) = (int)(IntPtr)GCHandle.Alloc(null);
        CVirtualMatrixWorkstationDlg.VMDCRestoreLive* restore = (CVirtualMatrixWorkstationDlg.VMDCRestoreLive*)NativeArena.Alloc(sizeof(CVirtualMatrixWorkstationDlg.VMDCRestoreLive));
        *(int*)((byte*)restore + 8) = (int)(IntPtr)GCHandle.Alloc(null);
        b->m_nBwManager = (int)avet(restore, b);
        b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
    }

    private static VelverioAttributes Attributes()
    {
        VelverioAttributes attributes = new VelverioAttributes();
        attributes.m_pButtonProp.m_strFontName = "Arial";
        attributes.m_pButtonProp.m_nFontSize = 8;
        attributes.m_listHeaderTextColor = System.Drawing.SystemColors.ControlText;
        attributes.m_listHeaderTextShadowColor = System.Drawing.SystemColors.ControlLightLight;
        attributes.m_listHeaderBorderTopLeftColor = System.Drawing.SystemColors.ControlLightLight;
        attributes.m_listHeaderBorderBottomRightColor = System.Drawing.SystemColors.ControlDark;
        return attributes;
    }

    /// <summary>Hosts a managed child in its CWinFormsControl block, at the place of the template's frame control of that id.</summary>
    private static void Host(CVirtualMatrixWorkstationDlg* b, int block, Control control, uint nFrameId)
    {
        Control frame = CWnd.GetControl(CWnd.GetDlgItem((CWnd*)b, (int)nFrameId));
        System.Drawing.Rectangle r = frame == null ? new System.Drawing.Rectangle(0, 0, 100, 100) : frame.Bounds;
        tagRECT rect = new tagRECT { left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom };
        CWinFormsControl.CreateManagedControl(Block(b, block), control, 0, &rect, (CWnd*)b, (int)nFrameId + 1000);
        control.Anchor = frame == null ? AnchorStyles.Top | AnchorStyles.Left : frame.Anchor;
        if (frame != null) frame.Visible = false;
    }

    /// <summary>
    /// OnInitDialog: the controls are bound, then the managed children are made and hosted (the monitors layout
    /// over the VMC, the two site trees, the site group, the video areas of the local wall, the live cameras and
    /// the playback), the requests manager and the video icons kept, the handlers hooked (the trees' drags, the
    /// layout's notices, the VMC's events, the PC-RX monitors' drops), and the first tab shown.
    /// </summary>
    internal static int Dlg_OnInitDialog(CVirtualMatrixWorkstationDlg* b)
    {
        CDialog.OnInitDialog((CDialog*)b);
        CVirtualMatrixWorkstationApp* app = (CVirtualMatrixWorkstationApp*)b->m_pApp;
        CqRecorder* pRecorder = AppRecorder(app);
        CVirtualMatrixWorkstationDlg.delegate_proxy_type proxy = DlgProxy(b);
        VelverioAttributes attributes = Attributes();
        CWinFormsLibLoader.GetInstance(pRecorder, null);

        VirtualMatrixLayout layout = new VirtualMatrixLayout(attributes, pRecorder);
        Host(b, CVirtualMatrixWorkstationDlg.LayoutBlock, layout, IDC_AREA_MAIN);
        layout.MonitorUpdated += proxy.OnMonitorUpdated;
        layout.EdgePlaybackRequest += proxy.OnEdgePlaybackRequest;
        layout.ShowAlarmDlgRequest += proxy.OnShowAlarmDlgRequest;
        layout.MonitorMaskingStateChanged += proxy.OnMonitorMaskingStateChanged;
        layout.OperationCompleted += proxy.OnOperationCompleted;
        layout.LiveDeviceDroppedOnMonitor += proxy.OnLiveDeviceDroppedOnMonitor;

        CqwSiteTree tree = new CqwSiteTree();
        Host(b, CVirtualMatrixWorkstationDlg.SiteTreeBlock, tree, IDC_AREA_TREE);
        CqwSiteTree localTree = new CqwSiteTree();
        Host(b, CVirtualMatrixWorkstationDlg.LocalSiteTreeBlock, localTree, IDC_AREA_TREE);
        foreach (CqwSiteTree t in new[] { tree, localTree })
        {
            t.OnItemBeginDrag += proxy.OnItemBeginDrag;
            t.Initialize(pRecorder, false, "VirtualMatrixWorkstation");
        }
        SiteGroup group = new SiteGroup(pRecorder, attributes);
        Host(b, CVirtualMatrixWorkstationDlg.SiteGroupBlock, group, IDC_AREA_GROUP);
        group.InitializeGroupTree();

        CqwVideoArea longArea = new CqwVideoArea(pRecorder);
        Host(b, CVirtualMatrixWorkstationDlg.LongAreaBlock, longArea, IDC_AREA_MAIN);
        longArea.OnSelectedRectangleChanged += proxy.OnVideoAreaSelectionChanged;
        longArea.OnRequestCompleted += proxy.OnVideoAreaRequestCompleted;
        CqwVideoArea liveCamsArea = new CqwVideoArea(pRecorder);
        Host(b, CVirtualMatrixWorkstationDlg.LiveDispCamsAreaBlock, liveCamsArea, IDC_AREA_MAIN);
        foreach (CqwVideoArea area in new[] { longArea, liveCamsArea })
        {
            area.AllowDrop = true;
            area.DragEnter += proxy.OnVideoAreaDragEnter;
            area.DragDrop += proxy.OnVideoAreaDragDrop;
        }
        CqwVideoArea playbackArea = new CqwVideoArea(pRecorder);
        Host(b, CVirtualMatrixWorkstationDlg.PlaybackAreaBlock, playbackArea, IDC_AREA_MAIN);
        playbackArea.OnRequestCompleted += proxy.OnVideoAreaRequestCompleted;
        Host(b, CVirtualMatrixWorkstationDlg.FsAreaBlock, new CqwVideoArea(pRecorder), IDC_AREA_MAIN);

        avfs((aff*)((byte*)b + CVirtualMatrixWorkstationDlg.RequestsManagerRoot));
        avfu((aff*)((byte*)b + CVirtualMatrixWorkstationDlg.RequestsManagerRoot), CqwRequestsManager.GetRequestsManager());

        CqwEventsManager events = new CqwEventsManager(pRecorder);
        events.OnMonitorStateChanged += proxy.OnMonitorStateChanged;
        events.OnMonitorDown += proxy.OnMonitorDown;
        events.OnMonitorsLayoutChanged += proxy.OnMonitorsLayoutChanged;
        events.RegisterForEvents();
        *(int*)((byte*)b + CVirtualMatrixWorkstationDlg.EventsManagerRoot) = (int)(IntPtr)GCHandle.Alloc(events);

        // The quality of the live streams: its dialog, a child of the main dialog.
        b->m_nShuttlerQuality = (int)CreateQualityDialog(b);

        // Every page is there for this user (the pages follow what the login's actions allow).
        b->m_bHasLiveTVWall = 1;
        b->m_bHasLocalDisplayTVWall = 1;
        b->m_bHasLiveDispCams = 1;
        b->m_bHasPlaybackTVWall = 1;
        aurm(b);
        autc(b);
        return 1;
    }

    // The dialog's message map: its buttons, the messages of its dialogs and children.
    internal static AFX_MSGMAP* aurh()
    {
        if (s_dlgMap == null)
            s_dlgMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_TAB_TVWALL, p => Dlg_OnTab((CVirtualMatrixWorkstationDlg*)p, CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_TAB_LOCALDISPLAY, p => Dlg_OnTab((CVirtualMatrixWorkstationDlg*)p, CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_TAB_LIVEDISPCAMS, p => Dlg_OnTab((CVirtualMatrixWorkstationDlg*)p, CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_TAB_PLAYBACK, p => Dlg_OnTab((CVirtualMatrixWorkstationDlg*)p, CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_TAB_SETTINGS, p => Dlg_OnSettingsTab((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_EXIT, p => App_OnExitRequested((CVirtualMatrixWorkstationApp*)((CVirtualMatrixWorkstationDlg*)p)->m_pApp, null, EventArgs.Empty)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_RESTART, p => App_OnRestartRequested((CVirtualMatrixWorkstationApp*)((CVirtualMatrixWorkstationDlg*)p)->m_pApp, null, EventArgs.Empty)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_LAYOUTS, p => Dlg_ShowRectsDialog((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_QUALITY, p => Dlg_ShowQualityDialog((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_STOP, p => ((CVirtualMatrixWorkstationDlg*)p)->m_cqLiveVideoArea.StopSelectedRectangleStream()),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_SAVE_LAYOUT, p => Dlg_OnSaveLayout((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_RESET_LAYOUT, p => Dlg_OnResetLayout((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_STOP_ALL, p => ((CVirtualMatrixWorkstationDlg*)p)->m_cqLiveVideoArea.StopAllStreams()),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_SEARCH_FIND, p => Dlg_OnSearch((CVirtualMatrixWorkstationDlg*)p, true)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_SEARCH_NEXT, p => Dlg_OnSearch((CVirtualMatrixWorkstationDlg*)p, false)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_SEARCH_PREV, p => auyx((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_LONG_WALL, p => avag((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(49507, p => avaf((CVirtualMatrixWorkstationDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(5010, (p, w, l) => auud((CVirtualMatrixWorkstationDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(5011, (p, w, l) => Dlg_OnRectsLayout((CVirtualMatrixWorkstationDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(5012, (p, w, l) => Dlg_OnCustomLayout((CVirtualMatrixWorkstationDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(4991, (p, w, l) => auuo((CVirtualMatrixWorkstationDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(4994, (p, w, l) => { ((CVirtualMatrixWorkstationDlg*)p)->m_cqLiveVideoArea.LoadMonitors(); return 0; }),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(3429, (p, w, l) => avci((CVirtualMatrixWorkstationDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_TREE_ITEM_BEGIN_DRAG, (p, w, l) => auzq((CVirtualMatrixWorkstationDlg*)p, w, l)));
        return s_dlgMap;
    }

    /// <summary>A tab's button: its page is shown if the user has it (autc settles on one that is there).</summary>
    internal static void Dlg_OnTab(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.eTabPageType eTab)
    {
        b->m_eSelectedTab = eTab;
        autc(b);
    }

    /// <summary>
    /// Find (and Next): the page's site tree (as auyx steps back in it) selects the next item whose text holds the
    /// find box's text; Find starts the search over.
    /// </summary>
    internal static void Dlg_OnSearch(CVirtualMatrixWorkstationDlg* b, bool bForceReset)
    {
        CVirtualMatrixWorkstationDlg.eTabPageType tab = b->m_eSelectedTab;
        CqwSiteTree tree = tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall ? b->m_liveTVWallWidget
            : tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall ? b->m_localDisplayWidget
            : tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams ? b->m_liveDispCamsWidget : null;
        string text = CWnd.GetControl(CWnd.GetDlgItem((CWnd*)b, (int)IDC_SEARCH_FIND - 1)).Text.Trim();
        CxTreeItem* pItem = tree == null || text.Length == 0 ? null : tree.GetNextItemInSearch(text, bForceReset);
        if (pItem != null) tree.Select(pItem);
    }

    /// <summary>
    /// The Settings button: the settings page is forced, as auzz forces the TV wall (autc would settle a user who
    /// has a wall page on that page instead).
    /// </summary>
    internal static void Dlg_OnSettingsTab(CVirtualMatrixWorkstationDlg* b)
    {
        b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabClientSettings;
        autd(b);
    }

    /// <summary>
    /// The selected tab's page: its button checked, its children shown and the others' hidden. The TV wall shows the
    /// site tree, the site group and the monitors layout; the local display wall the local site tree and its video
    /// area; the live cameras the local site tree and theirs; the playback its video area; the settings the hub.
    /// </summary>
    internal static void autd(CVirtualMatrixWorkstationDlg* b)
    {
        CVirtualMatrixWorkstationDlg.eTabPageType tab = b->m_eSelectedTab;
        uint[] tabs = { IDC_TAB_TVWALL, IDC_TAB_LOCALDISPLAY, IDC_TAB_LIVEDISPCAMS, IDC_TAB_PLAYBACK, IDC_TAB_SETTINGS };
        for (int i = 0; i < tabs.Length; i++)
            CButton.SetCheck((CButton*)CWnd.GetDlgItem((CWnd*)b, (int)tabs[i]), i == (int)tab ? 1 : 0);
        bool tvWall = tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
        bool local = tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall;
        bool liveCams = tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams;
        bool playback = tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.LayoutBlock), tvWall ? 5 : 0);
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.SiteTreeBlock), tvWall || playback ? 5 : 0);
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.SiteGroupBlock), tvWall ? 5 : 0);
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.LocalSiteTreeBlock), local || liveCams ? 5 : 0);
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.LongAreaBlock), local ? 5 : 0);
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.LiveDispCamsAreaBlock), liveCams ? 5 : 0);
        CWnd.ShowWindow(Block(b, CVirtualMatrixWorkstationDlg.PlaybackAreaBlock), playback ? 5 : 0);
        b->m_bWallIsLongCqArea = local ? 1 : 0;
        b->m_bLongWallTabSelected = local ? 1 : 0;
        if (tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabClientSettings)
            Dlg_ShowSettingsHub(b);
        else if (s_pHub != null)
            CWnd.ShowWindow((CWnd*)s_pHub, 0);
        avco(b);
    }

    /// <summary>
    /// The enabled state of the dialog's buttons for the page shown: the monitor commands on the TV wall.
    /// </summary>
    internal static void avco(CVirtualMatrixWorkstationDlg* b)
    {
        bool tvWall = b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
        foreach (uint id in new[] { IDC_LAYOUTS, IDC_STOP, IDC_STOP_ALL, IDC_SAVE_LAYOUT, IDC_RESET_LAYOUT })
            CWnd.EnableWindow(CWnd.GetDlgItem((CWnd*)b, (int)id), tvWall ? 1 : 0);
    }

    /// <summary>Whether the logged-in user may do the action (the login's list of actions).</summary>
    internal static bool auye(CVirtualMatrixWorkstationDlg* b, e_QS_ActionType eAction)
    {
        CVirtualMatrixWorkstationApp* app = (CVirtualMatrixWorkstationApp*)b->m_pApp;
        RecorderState state = QsApi.CqRecorder_GetState(AppRecorder(app));
        return state != null && state.User != null && Array.IndexOf(state.User.Actions, (int)eAction) >= 0;
    }

    /// <summary>The layouts dialog's choice (5011): the layout of so many rectangles for the selected monitor, or every monitor.</summary>
    internal static int Dlg_OnRectsLayout(CVirtualMatrixWorkstationDlg* b, uint wParam, int lParam)
    {
        MQS_MonitorMode eMode;
        switch (wParam)
        {
            case 1: eMode = MQS_MonitorMode.SINGLE; break;
            case 4: eMode = MQS_MonitorMode.MQS_MONITOR_MODE_2x2; break;
            case 6: eMode = MQS_MonitorMode.MONITOR_MODE_1_PLUS_5; break;
            case 9: eMode = MQS_MonitorMode.MQS_MONITOR_MODE_3x3; break;
            case 10: eMode = MQS_MonitorMode.MONITOR_MODE_2_PLUS_8; break;
            case 16: eMode = MQS_MonitorMode.MQS_MONITOR_MODE_4x4; break;
            case 25: eMode = MQS_MonitorMode.MQS_MONITOR_MODE_5x5; break;
            case 36: eMode = MQS_MonitorMode.MQS_MONITOR_MODE_6x6; break;
            case 64: eMode = MQS_MonitorMode.MQS_MONITOR_MODE_8x8; break;
            default: return 0;
        }
        avad(b, eMode, lParam);
        return 0;
    }

    /// <summary>The layouts dialog's custom layout (5012): the monitor's own layout, the whole screen as one.</summary>
    internal static int Dlg_OnCustomLayout(CVirtualMatrixWorkstationDlg* b, uint wParam, int lParam)
    {
        avad(b, MQS_MonitorMode.MQS_MONITOR_MODE_1xFULL, 0);
        return 0;
    }

    /// <summary>The layout's reply to a command: the wait box closes; a refusal is said.</summary>
    internal static void OnLayoutOperationCompleted(CVirtualMatrixWorkstationDlg* b, VirtualMatrixLayout.OperationType eType, VirtualMatrixLayout.MoreInfoOperationCompleted pMoreInfo)
    {
        avdx(b);
        if (pMoreInfo != null && pMoreInfo.eOperationResult != MQS_RESULT.MQS_OK && pMoreInfo.eOperationResult != MQS_RESULT.MQS_RESULT_MONITOR_SETTINGS_WERE_NOT_CHANGED)
            QsLog.Write(2, eType + " refused: " + pMoreInfo.eOperationResult, 0, 0, 0, "VirtualMatrixWorkstation");
        avco(b);
        auuf(b);
    }

    // PC-RX monitors: a camera dragged from a site tree and dropped on one (the drag enter shows it is taken).
    internal static void Dlg_OnCameraDragEnter(CVirtualMatrixWorkstationDlg* b, object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(IntPtr).FullName))
        {
            e.Effect = DragDropEffects.Link;
            ((Control)sender).Cursor = Cursors.Cross;
        }
    }

    /// <summary>A camera dropped on a PC-RX monitor: switched live on the VMC's monitor of that screen, at the rect under the point, as a drop on its tile.</summary>
    internal static void Dlg_OnPcrxMonitorDrop(CVirtualMatrixWorkstationDlg* b, object sender, DragEventArgs e)
    {
        PcrxMonitor pcrx = (PcrxMonitor)sender;
        pcrx.Cursor = Cursors.Default;
        if (!e.Data.GetDataPresent(typeof(IntPtr).FullName)) return;
        CxTreeItem* pItem = (CxTreeItem*)((IntPtr)e.Data.GetData(typeof(IntPtr).FullName)).ToPointer();
        if (pItem == null || pItem->m_eType != CxTreeItem.ItemType.eDEVICE) return;
        VirtualMatrixLayout layout = b->m_cqLiveVideoArea;
        VirtualMatrixMonitor monitor = layout.FindMonitor(pcrx.DeviceAddress);
        if (monitor == null) return;
        MQS_MonitorRect eRect = PcrxOperations.Instance().GetRectByPoint(pcrx, pcrx.PointToClient(new System.Drawing.Point(e.X, e.Y)));
        VirtualMatrixMonitor.MonitorStream stream = new VirtualMatrixMonitor.MonitorStream();
        stream.devAddr = new MQS_DeviceAddressBuffer();
        stream.devAddr.Fill(&pItem->m_deviceAddress);
        stream.eStreamType = MQS_StreamType.LIVEVIDEO;
        layout.PerformSwitch(monitor, stream, true, eRect, false);
    }

    /// <summary>A camera dropped on the video area of the local display or of the live cameras: it goes live in the rect under the point.</summary>
    internal static void Dlg_OnVideoAreaDrop(CVirtualMatrixWorkstationDlg* b, CqwVideoArea area, DragEventArgs e)
    {
        area.Cursor = Cursors.Default;
        if (!e.Data.GetDataPresent(typeof(IntPtr).FullName)) return;
        CxTreeItem* pItem = (CxTreeItem*)((IntPtr)e.Data.GetData(typeof(IntPtr).FullName)).ToPointer();
        if (pItem == null || pItem->m_eType != CxTreeItem.ItemType.eDEVICE) return;
        System.Drawing.Point point = area.PointToClient(new System.Drawing.Point(e.X, e.Y));
        CqwActivateLiveVideoRequest live = new CqwActivateLiveVideoRequest();
        live.RectIndex = area.SelectedRectangle;
        for (int i = 0; i < area.NumberOfRectangles; i++)
            if (area.GetRectangleBounds(i).Contains(point)) live.RectIndex = i;
        live.SetDeviceAddress(&pItem->m_deviceAddress);
        live.SetDeviceName(pItem->m_name);
        live.SiteType = pItem->m_deviceAddress.site.eSiteType;
        area.AddRequest(live);
    }

    // gcroot helpers of the dialog's delegate map (+440) and of the restore record's map (+8).
    internal static CVirtualMatrixWorkstationDlg.delegate_proxy_type avim(le* root)
    {
        return (CVirtualMatrixWorkstationDlg.delegate_proxy_type)GCHandle.FromIntPtr((IntPtr)(*(int*)root)).Target;
    }

    internal static void avil(le* root, CVirtualMatrixWorkstationDlg.delegate_proxy_type proxy)
    {
        GCHandle handle = GCHandle.FromIntPtr((IntPtr)(*(int*)root));
        handle.Target = proxy;
    }

    internal static void avhf(afn* root, System.Collections.Generic.SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo> map)
    {
        GCHandle handle = GCHandle.FromIntPtr((IntPtr)(*(int*)root));
        handle.Target = map;
    }

    internal static System.Collections.Generic.SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo> avhh(afn* root)
    {
        return (System.Collections.Generic.SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo>)GCHandle.FromIntPtr((IntPtr)(*(int*)root)).Target;
    }

    internal static CqwVideoArea avhe(afm* root) { return (CqwVideoArea)GCHandle.FromIntPtr((IntPtr)(*(int*)root)).Target; }
    internal static SiteGroup avgg(afh* root) { return (SiteGroup)GCHandle.FromIntPtr((IntPtr)(*(int*)root)).Target; }

    /// <summary>
    /// The monitor's live state, kept for its restore after it comes back (the restore record, m_nBwManager):
    /// its mode and the live stream of each rect (eRect -1: all of them).
    /// </summary>
    internal static void avew(int hRestore, VirtualMatrixMonitor monitor, int eRect, int nReserved)
    {
        CVirtualMatrixWorkstationDlg.VMDCRestoreLive* restore = (CVirtualMatrixWorkstationDlg.VMDCRestoreLive*)hRestore;
        if (monitor == null || !avev(restore, monitor, monitor.Data.bIsOnline)) return;
        VirtualMatrixLayout.MonitorRestoreInfo info = avhh((afn*)((byte*)restore + 8))[monitor.Data.devAddr];
        info.Mode = (int)monitor.Data.Mode;
        VirtualMatrixMonitor.MonitorStream[] streams = monitor.GetCurrentStreams();
        for (int i = 0; i < streams.Length; i++)
        {
            if (eRect != -1 && eRect != i) continue;
            info.LiveStream.Remove(i);
            if (streams[i] != null && streams[i].eStreamType == MQS_StreamType.LIVEVIDEO)
            {
                VirtualMatrixLayout.MonitorLiveStream live = new VirtualMatrixLayout.MonitorLiveStream();
                // A copy: the monitor's stream takes the next camera's address in the same buffer.
                live.CameraAddress = new MQS_DeviceAddressBuffer();
                live.CameraAddress.pManagedBuffer = (byte[])streams[i].devAddr.pManagedBuffer.Clone();
                live.Quality = streams[i].nStreamQuality;
                live.Rect = i;
                info.LiveStream[i] = live;
            }
        }
    }

    /// <summary>The layout's monitors (its monitor controls).</summary>
    internal static System.Collections.Generic.List<VirtualMatrixMonitor> Monitors(Control parent)
    {
        System.Collections.Generic.List<VirtualMatrixMonitor> monitors = new System.Collections.Generic.List<VirtualMatrixMonitor>();
        foreach (Control c in parent.Controls)
        {
            if (c is VirtualMatrixMonitor) monitors.Add((VirtualMatrixMonitor)c);
            else monitors.AddRange(Monitors(c));
        }
        return monitors;
    }

    /// <summary>Every monitor's live state (avew for each).</summary>
    internal static void avex(int hRestore)
    {
        CVirtualMatrixWorkstationDlg.VMDCRestoreLive* restore = (CVirtualMatrixWorkstationDlg.VMDCRestoreLive*)hRestore;
        CVirtualMatrixWorkstationDlg* b = (CVirtualMatrixWorkstationDlg*)*(int*)((byte*)restore + 4);
        foreach (VirtualMatrixMonitor monitor in Monitors(b->m_cqLiveVideoArea))
            avew(hRestore, monitor, -1, 0);
    }

    // The layout that Save layout kept: each monitor's mode and live streams as the restore record had them then
    // (the record itself follows every change of the monitors).
    private static System.Collections.Generic.List<VirtualMatrixLayout.MonitorRestoreInfo> s_savedLayout;

    private static VirtualMatrixLayout.MonitorRestoreInfo CopyRestoreInfo(VirtualMatrixLayout.MonitorRestoreInfo info)
    {
        VirtualMatrixLayout.MonitorRestoreInfo copy = new VirtualMatrixLayout.MonitorRestoreInfo();
        copy.DeviceAddress = info.DeviceAddress;
        copy.Mode = info.Mode;
        copy.nLastRestoreCountWhenOnline = info.nLastRestoreCountWhenOnline;
        foreach (System.Collections.Generic.KeyValuePair<int, VirtualMatrixLayout.MonitorLiveStream> live in info.LiveStream)
            copy.LiveStream[live.Key] = live.Value;
        return copy;
    }

    /// <summary>Save layout: every monitor's mode and live streams are taken (ausd) and kept; the status line says so.</summary>
    internal static void Dlg_OnSaveLayout(CVirtualMatrixWorkstationDlg* b)
    {
        ausd(b);
        s_savedLayout = new System.Collections.Generic.List<VirtualMatrixLayout.MonitorRestoreInfo>();
        foreach (VirtualMatrixLayout.MonitorRestoreInfo info in avhh((afn*)((byte*)b->m_nBwManager + 8)).Values)
            s_savedLayout.Add(CopyRestoreInfo(info));
        CWnd.GetControl(CWnd.GetDlgItem((CWnd*)b, 43001)).Text = LoadString(43018);
    }

    /// <summary>Reset layout: the kept layout goes into the restore record and each monitor is restored from it (avey).</summary>
    internal static void Dlg_OnResetLayout(CVirtualMatrixWorkstationDlg* b)
    {
        if (s_savedLayout == null) return;
        CVirtualMatrixWorkstationDlg.VMDCRestoreLive* restore = (CVirtualMatrixWorkstationDlg.VMDCRestoreLive*)b->m_nBwManager;
        System.Collections.Generic.SortedDictionary<MQS_DeviceAddressBuffer, VirtualMatrixLayout.MonitorRestoreInfo> record = avhh((afn*)((byte*)restore + 8));
        foreach (VirtualMatrixLayout.MonitorRestoreInfo info in s_savedLayout)
            record[info.DeviceAddress] = CopyRestoreInfo(info);
        foreach (VirtualMatrixMonitor monitor in Monitors(b->m_cqLiveVideoArea))
            avey(restore, monitor);
        CWnd.GetControl(CWnd.GetDlgItem((CWnd*)b, 43001)).Text = LoadString(43019);
    }

    // The wait box while a request runs (the Cqm dialog's): the dialog's cursor waits until the reply.
    internal static void bdfh(CqmDialogBox* b, CmxDialogBox.e_WaitBoxKind eKind, int bDelay)
    {
        Control c = CWnd.GetControl((CWnd*)b);
        if (c != null) c.Cursor = Cursors.WaitCursor;
    }

    internal static void bdfj(CqmDialogBox* b)
    {
        Control c = CWnd.GetControl((CWnd*)b);
        if (c != null) c.Cursor = Cursors.Default;
    }
}
