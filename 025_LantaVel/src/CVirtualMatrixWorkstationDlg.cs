using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using VirtualMatrixWinFormsLibrary;

/// <summary>
/// The workstation's main dialog (a CqmDialogBox, 432 bytes), laid out as its Module1 functions read it: the
/// delegate map of its managed handlers at +436 (the proxy's gcroot at +440); the 36 controls that its data
/// exchange binds, from +448 (Cmx shade buttons, 796 bytes apart); the quality dialog (+28532) and the kit
/// children it keeps by address; the hosted managed children (CWinFormsControl blocks, each with its control's
/// gcroot 116 bytes in): the monitors layout (+31008), the two site trees (+31132, +31252), the site group
/// (+31372) and the video area of the local display wall (+31740); the alarm notification (+31912); the list of
/// the controls' types in use (+36584); the requested live quality (+36636); the layout operation's status
/// (+37804). The fields that the code names sit in the room after those.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 37808)]
internal unsafe struct CVirtualMatrixWorkstationDlg
{
    internal enum eTabPageType { eTabTVWall, eTabLocalDisplayTVWall, eTabLiveDispCams, eTabPlaybackTVWall, eTabClientSettings }

    internal enum DlgControlType { eLive, eLocalDisplay, ePlayback, eSeparatePopupWindow }

    /// <summary>The flow of a layout operation (aveg): a reset (1), a save and reload (3 to 5), a short reset (6).</summary>
    internal enum Status { eIdle = 0, eResetLayout = 1, eSaveLayout = 3, eSaveLayoutAs = 4, eReloadLayout = 5, eStreamInfoCleared = 6 }

    internal enum eOperationState
    {
        iDLE_,
        eHAVE_NO_LOCAL_DISPLAY_VIDEO_SPACE,
        surl_StartUpdatingResetLayout,
        wrtd_WaitingResettingDataOnSucceed,
        wwru_WaitingWindowReconnectionUpon,
        wuwd_WaitingUntilWorkspaceDownload,
        wrvd_WaitingRefreshVirtualMatrixData,
        sal1_LoadingTemporaryLayout1,
        ssc1_SkippingConfigureCurrentLayout,
        shs2_DemandServerDataSourceHandleSettings,
        wrs_WaitingResettingVirtualControllerConfigurationToServerSucceeded,
        hvts_HandlingVirtualMatrixTableEditSettings,
        wsd_WaitingSavingDataCompleted,
        wscd_WaitingSavingChangesDone,
        stsbdsl_StopTryToSaveBreakDownSuspendedLayout,
        ssc2_StopSkippingConfigureCurrentLayout,
        srs1_SettleRefreshedState1,
        srs2_SettleRefreshedState2,
        srs3_SettleRefreshedState3,
        wlrsfests_WaitingLayoutRefreshSignalFromExecutedScheduleTriggerSuccess,
        sal4_WaitingReloadProductionLayout,
        sal5_WaitingReloadProductionLayoutFailure,
        sal6_WaitingReloadProductionLayout,
    }

    internal enum eOperationEvent
    {
        surl_Succeed,
        wrtd_RefreshVirtualMatrixDataSucceeded,
        wwru_TimedOut,
        wuwd_RefreshDataSucceededInWaitingUntilWorkspaceDownload,
        RefreshVirtualMatrixDataFailure,
        sal1_LoadTemporaryLayout1Succeeded,
        sal1_LoadTemporaryLayout1Failed,
        sal2_LoadTemporaryLayout2Succeeded,
        sal3_LoadTemporaryLayout3Succeeded,
        ssc1_SkipConfigureCurrentLayoutCompleted,
        ssc1_SkipConfigureCurrentLayoutCancelled,
        VirtualMatrixApiWrapper_VirtualMatrixResetSucceeded,
        VirtualMatrixApiWrapper_VirtualMatrixResetFailed,
        VirtualMatrixApiWrapper_ExecuteEditingRoutineSucceeded,
        VirtualMatrixApiWrapper_ExecuteEditingRoutineFailed,
        VirtualMatrixApiWrapper_ExecuteEditingRoutineLocked,
        VirtualMatrixApiWrapper_ExecuteEditingRoutineCancelled,
        WaitingSavingDataSucceeded,
        WaitingSavingDataCompleted,
        sf_SaveOnFailure,
        wwf45_SaveOnFailure,
    }

    /// <summary>The live state of the monitors that the dialog keeps to restore them after they come back online:
    /// the restore count (+0), the dialog (+4) and the gcroot of the map of monitors' restore records (+8).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct VMDCRestoreLive { }

    // Blocks of the managed children (CWinFormsControl: a CWnd and the control's gcroot at +116).
    internal const int LayoutBlock = 30892, SiteTreeBlock = 31016, LocalSiteTreeBlock = 31136, SiteGroupBlock = 31256, LongAreaBlock = 31624;
    internal const int LiveDispCamsAreaBlock = 28816, FsAreaBlock = 28936, PlaybackAreaBlock = 29056;
    internal const int RequestsManagerRoot = 31376, IconsRoot = 31380, EventsManagerRoot = 31384;

    [FieldOffset(28532)] public int m_nShuttlerQuality;
    [FieldOffset(36636)] public int m_nRequestLiveVideoQuality;
    [FieldOffset(36640)] public eTabPageType m_eSelectedTab;
    [FieldOffset(36644)] public int m_bHasLiveTVWall;
    [FieldOffset(36648)] public int m_bHasLocalDisplayTVWall;
    [FieldOffset(36652)] public int m_bHasLiveDispCams;
    [FieldOffset(36656)] public int m_bHasPlaybackTVWall;
    [FieldOffset(36660)] public int m_bWallIsLongCqArea;
    [FieldOffset(36664)] public byte m_bCreateLongWall;
    [FieldOffset(36668)] public int m_bLongWallTabSelected;
    [FieldOffset(36672)] public int m_bBlockSelectionEvent;
    [FieldOffset(36676)] public int m_nLiveDispCamArea;
    [FieldOffset(36680)] public int m_nPSId;
    [FieldOffset(36684)] public int m_nPlaybackBrowserCtrl;
    [FieldOffset(36688)] public int m_nClFpsGraph;
    [FieldOffset(36692)] public int m_nTimeControlBar;
    [FieldOffset(36696)] public int m_nBwManager;
    [FieldOffset(36700)] public int m_nNoticeMsgDlg;
    [FieldOffset(36704)] public int m_nAlarmBrowserCtrl;
    [FieldOffset(36708)] public fixed int m_nCameraBrowser[3];
    [FieldOffset(36720)] public int m_nCurLoginTypeGeneric;
    [FieldOffset(36724)] private int hIcon;
    public HICON__* m_hIcon { get { return (HICON__*)hIcon; } set { hIcon = (int)value; } }
    [FieldOffset(36728)] public mw m_monitorListForSetupChanged;
    [FieldOffset(36756)] public CWnd m_wndWsInfoEditTab;
    [FieldOffset(36872)] public CWnd m_cqTabInfoGenericView;
    [FieldOffset(36988)] public eOperationState m_eOperationState;
    [FieldOffset(36992)] public int m_pApp;

    private Control Hosted(int block)
    {
        fixed (CVirtualMatrixWorkstationDlg* p = &this) return CWinFormsControl.GetControl((CWnd*)((byte*)p + block));
    }

    public VirtualMatrixLayout m_cqLiveVideoArea { get { return (VirtualMatrixLayout)Hosted(LayoutBlock); } }
    public CqwVideoArea m_cqLongLiveVideoArea { get { return (CqwVideoArea)Hosted(LongAreaBlock); } }
    public CqwVideoArea m_cqLiveDispCamsVideoArea { get { return (CqwVideoArea)Hosted(LiveDispCamsAreaBlock); } }
    public CqwVideoArea m_cqFsLiveVideoArea { get { return (CqwVideoArea)Hosted(FsAreaBlock); } }
    public CqwVideoArea m_cqPlaybackVideoArea { get { return (CqwVideoArea)Hosted(PlaybackAreaBlock); } }
    public CqwSiteTree m_liveTVWallWidget { get { return (CqwSiteTree)Hosted(SiteTreeBlock); } }
    public CqwSiteTree m_localDisplayWidget { get { return (CqwSiteTree)Hosted(LocalSiteTreeBlock); } }
    public CqwSiteTree m_liveDispCamsWidget { get { return (CqwSiteTree)Hosted(LocalSiteTreeBlock); } }

    /// <summary>The managed handlers of the dialog (msclr's delegate map): each calls its Module1 function.</summary>
    internal sealed class delegate_proxy_type
    {
        private readonly IntPtr m_pNativeTarget;

        internal delegate_proxy_type(CVirtualMatrixWorkstationDlg* pNativeTarget) { m_pNativeTarget = (IntPtr)pNativeTarget; }

        private CVirtualMatrixWorkstationDlg* Dlg { get { return (CVirtualMatrixWorkstationDlg*)m_pNativeTarget; } }

        // PC-RX monitors (local screens): a camera dragged over and dropped on one.
        internal void OnPcrxMonitorDragEnter(object sender, DragEventArgs e) { Module1.Dlg_OnCameraDragEnter(Dlg, sender, e); }
        internal void OnPcrxMonitorDragDrop(object sender, DragEventArgs e) { Module1.Dlg_OnPcrxMonitorDrop(Dlg, sender, e); }
        internal void OnPcrxMonitorDragLeave(object sender, EventArgs e) { Module1.Dlg_OnPcrxMonitorDragLeave(Dlg, sender, e); }

        // The site trees: a camera's drag starts.
        internal void OnItemBeginDrag(CqwSiteTree sender, CxTreeItem* pItem) { CWnd.SendMessage((CWnd*)Dlg, Module1.WM_TREE_ITEM_BEGIN_DRAG, (uint)pItem, 0); }

        // The monitors layout.
        internal void OnMonitorUpdated(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorStream[] aOld, VirtualMatrixMonitor.MonitorStream[] aNew, IntPtr p) { Module1.auvn(Dlg, pMonitor, aOld, aNew, p); }
        internal void OnEdgePlaybackRequest(s_QS_DeviceAddress* pDevAddr, string strSiteName) { Module1.auxv(Dlg, pDevAddr, strSiteName); }
        internal void OnShowAlarmDlgRequest(IntPtr p1, IntPtr p2) { Module1.auxw(Dlg, p1, p2); }
        internal void OnMonitorMaskingStateChanged(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect) { Module1.ausz(Dlg, pMonitor, eRect); }
        internal void OnOperationCompleted(VirtualMatrixLayout.OperationType eType, VirtualMatrixLayout.MoreInfoOperationCompleted pMoreInfo) { Module1.OnLayoutOperationCompleted(Dlg, eType, pMoreInfo); }
        internal void OnLiveDeviceDroppedOnMonitor(VirtualMatrixMonitor pMonitor, VirtualMatrixMonitor.MonitorStream pStream) { Module1.Dlg_OnLiveDeviceDropped(Dlg, pStream); }

        // The VMC's events (from the events manager's thread, handled on the dialog's).
        internal void OnMonitorStateChanged(MQS_DeviceAddressBuffer pDevAddr, CwsMonitorState pState) { OnUi(() => Module1.auvm(Dlg, pDevAddr, pState)); }
        internal void OnMonitorDown(MQS_DeviceAddressBuffer pDevAddr, IntPtr p) { OnUi(() => Module1.auvh(Dlg, pDevAddr, p)); }
        internal void OnMonitorsLayoutChanged(IntPtr p1, IntPtr p2) { OnUi(() => Module1.auve(Dlg, p1, p2)); }

        private void OnUi(Action work)
        {
            Control c = CWnd.GetControl((CWnd*)Dlg);
            if (c != null && !c.IsDisposed && c.IsHandleCreated) c.BeginInvoke(work);
        }

        // The video areas.
        internal void OnVideoAreaSelectionChanged(CqwVideoArea sender, int iRect) { Module1.avcz(Dlg, sender, EventArgs.Empty); }
        internal void OnVideoAreaDragEnter(object sender, DragEventArgs e) { Module1.Dlg_OnCameraDragEnter(Dlg, sender, e); }
        internal void OnVideoAreaDragDrop(object sender, DragEventArgs e) { Module1.Dlg_OnVideoAreaDrop(Dlg, (CqwVideoArea)sender, e); }
        internal void OnVideoAreaRequestCompleted(CqwVideoArea sender, CqwVideoAreaRequest request, int iRect, e_CQ_RESULT eResult) { Module1.OnVideoAreaRequestCompleted(Dlg, sender, request, iRect, eResult); }
    }
}
