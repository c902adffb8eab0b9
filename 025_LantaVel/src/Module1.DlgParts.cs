using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;

// The rest of the main dialog's members that its files call and do not hold: the walls' swap, the control types,
// the streams' info, the layout operation's state, the lists it keeps, and the Cqm kit's windows that it keeps by
// address (the quality shuttle is the quality dialog; the picture settings, playback browser, FPS graph, time bar,
// notice, alarm and camera browser windows of the kit are not in the tree, so their addresses stay 0 and the
// calls on them find no window).
internal unsafe partial class Module1
{
    // The walls: the local display wall (the long video area) or the standard one (the monitors layout).
    internal static void avcw(CVirtualMatrixWorkstationDlg* b) { b->m_bWallIsLongCqArea = 1; }
    internal static void avcv(CVirtualMatrixWorkstationDlg* b) { b->m_bWallIsLongCqArea = 0; }

    /// <summary>The live cameras' area comes up on the local display page.</summary>
    internal static void avdq(CVirtualMatrixWorkstationDlg* b)
    {
        b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams;
        autc(b);
    }

    /// <summary>The selected tile's masking changed: the layout's buttons follow.</summary>
    internal static void avdr(CVirtualMatrixWorkstationDlg* b) { avco(b); }

    /// <summary>The video area's selected rectangle on the local wall: its live quality is shown.</summary>
    internal static void auwf(CVirtualMatrixWorkstationDlg* b, int iRect)
    {
        if (b->m_bWallIsLongCqArea != 0 && iRect == b->m_cqLongLiveVideoArea.SelectedRectangle) auuf(b);
    }

    /// <summary>A monitor named by its secondary id: its rect is selected on the layout.</summary>
    internal static void auwh(CVirtualMatrixWorkstationDlg* b, uint nMonitorSecondaryId, e_QS_MonitorRect eRect)
    {
        foreach (VirtualMatrixMonitor monitor in Monitors(b->m_cqLiveVideoArea))
            if (monitor.Data.secondaryId == nMonitorSecondaryId)
            {
                b->m_cqLiveVideoArea.SelectedMonitor = monitor;
                monitor.SelectedRectangle = (MQS_MonitorRect)((uint)eRect & 0xFFFF);
            }
    }

    /// <summary>A monitor's streams changed: its live state is kept for its restore, and the buttons follow.</summary>
    internal static void auvp(CVirtualMatrixWorkstationDlg* b, VirtualMatrixMonitor monitor, VirtualMatrixMonitor.MonitorStream[] aOld, VirtualMatrixMonitor.MonitorStream[] aNew)
    {
        avew(b->m_nBwManager, monitor, -1, 0);
        avco(b);
        auuf(b);
    }

    /// <summary>A playback shown on the local wall (bStarted) or found again: the layout knows it plays back.</summary>
    internal static void avcp(CVirtualMatrixWorkstationDlg* b, VirtualMatrixMonitor.MonitorStream stream, bool bStarted)
    {
        b->m_cqLiveVideoArea.IsInPlaybackMode = true;
    }

    /// <summary>A recording asked from the layout (a monitor's edge playback): the playback page with its time selection.</summary>
    internal static void auxx(CVirtualMatrixWorkstationDlg* b, s_QS_DeviceAddress* pDevAddr, string strSiteName)
    {
        b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
        autc(b);
        Dlg_ShowPlaybackTime(b, pDevAddr, strSiteName);
    }

    /// <summary>A video area's reply: picture settings and quality follow the rectangle's.</summary>
    internal static void OnVideoAreaRequestCompleted(CVirtualMatrixWorkstationDlg* b, CqwVideoArea area, CqwVideoAreaRequest request, int iRect, e_CQ_RESULT eResult)
    {
        if (area == b->m_cqLongLiveVideoArea)
        {
            avdg(b, iRect, eResult);
            avdh(b, iRect, eResult);
        }
        else
            avco(b);
    }

    // The controls' types in use (the list at +36584): each type is made (ausg) and removed again.
    internal static void ausg(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.DlgControlType eType) { Dlg_ShowControlType(b, eType, true); }
    internal static void auwj(CVirtualMatrixWorkstationDlg* b) { avco(b); }
    internal static void auyp(CVirtualMatrixWorkstationDlg* b) { autc(b); }

    internal static void auwi(CVirtualMatrixWorkstationDlg* b)
    {
        foreach (CVirtualMatrixWorkstationDlg.DlgControlType eType in Enum.GetValues(typeof(CVirtualMatrixWorkstationDlg.DlgControlType)))
            Dlg_ShowControlType(b, eType, false);
    }

    internal static void aush(CVirtualMatrixWorkstationDlg* b) { avmj((mx*)((byte*)b + 36584)); autc(b); }

    /// <summary>A control type's page: live (the TV wall), local display, playback, or a popup of the local wall.</summary>
    private static void Dlg_ShowControlType(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.DlgControlType eType, bool bShow)
    {
        switch (eType)
        {
            case CVirtualMatrixWorkstationDlg.DlgControlType.eLive: b->m_bHasLiveTVWall = bShow ? 1 : 0; break;
            case CVirtualMatrixWorkstationDlg.DlgControlType.eLocalDisplay: b->m_bHasLocalDisplayTVWall = bShow ? 1 : 0; break;
            case CVirtualMatrixWorkstationDlg.DlgControlType.ePlayback: b->m_bHasPlaybackTVWall = bShow ? 1 : 0; break;
            case CVirtualMatrixWorkstationDlg.DlgControlType.eSeparatePopupWindow: b->m_bHasLiveDispCams = bShow ? 1 : 0; break;
        }
    }

    // The check button 49508 (+24444): nothing in the files names what it opens; its page follows.
    internal static void avae(CVirtualMatrixWorkstationDlg* b) { autc(b); }

    internal static CqwFullScreen* s_pFullScreen;
    private static CWnd.Vtbl s_fullScreenVtbl;

    /// <summary>
    /// Full screen (49507, +25240): checked, the page's video area (the monitors layout on the TV wall) fills a
    /// full-screen dialog that keeps its former parent (+1232), the area (+1236) and its place (+1240); unchecked, that
    /// dialog closes and gives the area back (CqwFullScreen_OnClose), as its own 49507 or its closing does.
    /// </summary>
    internal static void avaf(CVirtualMatrixWorkstationDlg* b)
    {
        CButton* button = (CButton*)((byte*)b + 25240);
        Control open = s_pFullScreen == null ? null : CWnd.GetControl((CWnd*)s_pFullScreen);
        if (CButton.GetCheck(button) == 0 || open != null && open.Visible)
        {
            if (open != null && open.Visible) CWnd.SendMessage((CWnd*)s_pFullScreen, CWnd.WM_CLOSE, 0, 0);
            return;
        }
        CVirtualMatrixWorkstationDlg.eTabPageType tab = b->m_eSelectedTab;
        int block = tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall ? CVirtualMatrixWorkstationDlg.LayoutBlock
            : tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall ? CVirtualMatrixWorkstationDlg.LongAreaBlock
            : tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams ? CVirtualMatrixWorkstationDlg.LiveDispCamsAreaBlock
            : tab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall ? CVirtualMatrixWorkstationDlg.PlaybackAreaBlock : 0;
        if (block == 0) { CButton.SetCheck(button, 0); return; }
        if (s_fullScreenVtbl == null)
            s_fullScreenVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)CqwFullScreen_GetMessageMap((CqwFullScreen*)p),
                DoDataExchange = (p, pDX) => CqwFullScreen_DoDataExchange((CqwFullScreen*)p, (CDataExchange*)pDX),
            };
        if (open != null) CWnd.DestroyWindow((CWnd*)s_pFullScreen);
        CqwFullScreen* fs = s_pFullScreen = (CqwFullScreen*)NativeArena.Alloc(sizeof(CqwFullScreen));
        CWnd.SetVtbl((CWnd*)fs, s_fullScreenVtbl);
        CDialog.Create((CDialog*)fs, IDD_FULLSCREEN, (CWnd*)b);
        Form form = (Form)CWnd.GetControl((CWnd*)fs);
        Control area = CWinFormsControl.GetControl(Block(b, block));
        *(int*)((byte*)fs + 1232) = (int)CWnd.GetParent(Block(b, block));
        *(int*)((byte*)fs + 1236) = (int)Block(b, block);
        *(tagRECT*)((byte*)fs + 1240) = new tagRECT { left = area.Left, top = area.Top, right = area.Right, bottom = area.Bottom };
        CWnd.SetParent(Block(b, block), (CWnd*)fs);
        form.VisibleChanged += delegate { if (!form.Visible) CButton.SetCheck(button, 0); };
        CWnd.ForwardSize((CWnd*)fs);
        *((byte*)fs + 432) = 1;
        form.FormBorderStyle = FormBorderStyle.None;
        form.Bounds = Screen.FromControl(form).Bounds;
        atrv(fs);
    }

    // The streams' info is cleared (the layout operation that follows starts from it).
    internal static void aury(CVirtualMatrixWorkstationDlg* b) { avew(b->m_nBwManager, null, -1, 0); }
    internal static void ausa(CVirtualMatrixWorkstationDlg* b) { avmj((mx*)((byte*)b + 36584)); }

    /// <summary>The selected rectangle's bypass: the layout's buttons follow.</summary>
    internal static void auuq(CVirtualMatrixWorkstationDlg* b) { avco(b); }

    /// <summary>The PTZ button on the local wall: the selected rectangle's PTZ dialog opens.</summary>
    internal static void auym(CVirtualMatrixWorkstationDlg* b)
    {
        CqwVideoArea area = b->m_cqLongLiveVideoArea;
        CqwLiveVideo live = area == null ? null : area.GetVideoWindow(area.SelectedRectangle) as CqwLiveVideo;
        if (live != null) live.RequestOpenPtzDialog();
    }

    /// <summary>The info edit tab shown or hidden.</summary>
    internal static void auyv(CVirtualMatrixWorkstationDlg* b, bool bShow)
    {
        CWnd.ShowWindow(CWnd.GetDlgItem((CWnd*)b, 48210), bShow ? 5 : 0);
    }

    /// <summary>The button pressed on the dialog's behalf (the shade button's check goes).</summary>
    internal static void atyn(CmxShadeButton* button) { CButton.SetCheck((CButton*)button, 0); }

    /// <summary>A login for the browser that asks for one (the alarm browser): the session's login is used.</summary>
    internal static void auta(CVirtualMatrixWorkstationDlg* b, LoginType eType) { b->m_nCurLoginTypeGeneric = (int)eType; }

    /// <summary>auub: the quality of the streams shown (the quality dialog follows the selection).</summary>
    internal static void auub(CVirtualMatrixWorkstationDlg* b) { auuf(b); }

    // The layout operation's state machine (aveb..avej): its current state, its start and its events.
    internal static void avec(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.eOperationState eInitialState)
    {
        b->m_eOperationState = eInitialState;
    }

    /// <summary>The layout's data saved: every monitor's mode and live streams (the restore record).</summary>
    internal static void ausd(CVirtualMatrixWorkstationDlg* b)
    {
        avex(b->m_nBwManager);
    }

    /// <summary>An event of the operation: the next state (aveg) and its side effects (avee).</summary>
    internal static void Dlg_OnOperationEvent(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent)
    {
        CVirtualMatrixWorkstationDlg.eOperationState eNext = aveg(b, b->m_eOperationState, eEvent);
        avee(b, eEvent, eNext);
        b->m_eOperationState = eNext;
    }

    /// <summary>An event that the state did not expect: written to the log; the operation ends (idle).</summary>
    internal static CVirtualMatrixWorkstationDlg.eOperationState avek(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent, CVirtualMatrixWorkstationDlg.eOperationEvent eExpected)
    {
        QsLog.Write(2, "layout operation: " + eEvent + " where " + eExpected + " was expected", 0, 0, 0, "VirtualMatrixWorkstation");
        return CVirtualMatrixWorkstationDlg.eOperationState.iDLE_;
    }

    /// <summary>An event in a state that no flow knows: the operation stays where it is.</summary>
    internal static CVirtualMatrixWorkstationDlg.eOperationState avel(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent)
    {
        return b->m_eOperationState;
    }

    /// <summary>An event while no operation runs (status 0): nothing to follow.</summary>
    internal static CVirtualMatrixWorkstationDlg.eOperationState avem(CVirtualMatrixWorkstationDlg* b, CVirtualMatrixWorkstationDlg.eOperationEvent eEvent)
    {
        return CVirtualMatrixWorkstationDlg.eOperationState.iDLE_;
    }

    // MFC's CList<DlgControlType> at +36584 (its nodes in NativeArena: next, prev, value).
    private struct ListNode { public int next, prev, value; }

    internal static __POSITION* avml(mx* list, CVirtualMatrixWorkstationDlg.DlgControlType eType, int startAfter)
    {
        for (ListNode* n = (ListNode*)*(int*)((byte*)list + 4); n != null; n = (ListNode*)n->next)
            if (n->value == (int)eType) return (__POSITION*)n;
        return null;
    }

    internal static void avmk(mx* list, __POSITION* pos)
    {
        ListNode* n = (ListNode*)pos;
        if (n->prev != 0) ((ListNode*)n->prev)->next = n->next; else *(int*)((byte*)list + 4) = n->next;
        if (n->next != 0) ((ListNode*)n->next)->prev = n->prev; else *(int*)((byte*)list + 8) = n->prev;
        *(int*)((byte*)list + 12) -= 1;
        NativeArena.Free(n);
    }

    internal static __POSITION* avmi(mx* list, CVirtualMatrixWorkstationDlg.DlgControlType eType)
    {
        ListNode* n = (ListNode*)NativeArena.Alloc(sizeof(ListNode));
        n->value = (int)eType;
        n->prev = *(int*)((byte*)list + 8);
        n->next = 0;
        if (n->prev != 0) ((ListNode*)n->prev)->next = (int)n; else *(int*)((byte*)list + 4) = (int)n;
        *(int*)((byte*)list + 8) = (int)n;
        *(int*)((byte*)list + 12) += 1;
        return (__POSITION*)n;
    }

    internal static void avmj(mx* list)
    {
        while (*(int*)((byte*)list + 4) != 0) avmk(list, (__POSITION*)*(int*)((byte*)list + 4));
    }

    // MFC's CArray of the monitors whose setup changed (m_monitorListForSetupChanged): its data (+4) and size (+8).
    internal static int avjo(mw* list) { return *(int*)((byte*)list + 8); }
    internal static __POSITION* avju(mw* list, int nIndex) { return (__POSITION*)(*(int*)((byte*)list + 4) + 4 * nIndex); }
    internal static void* avjt(mw* list, __POSITION* pos) { return pos; }

    internal static void avjq(mw* list)
    {
        if (*(int*)((byte*)list + 4) != 0) NativeArena.Free((void*)*(int*)((byte*)list + 4));
        *(int*)((byte*)list + 4) = 0;
        *(int*)((byte*)list + 8) = 0;
    }

    // The quality shuttle (m_nShuttlerQuality, the quality dialog): its quality shown, whether it is on.
    internal static void atyz(int hQuality, uint nQuality) { if (hQuality != 0) CQualityDialog_SetQuality((CQualityDialog*)hQuality, nQuality); }
    internal static bool atzc(int hQuality) { return hQuality != 0 && CWnd.IsWindowVisible((CWnd*)hQuality) != 0; }

    // The Cqm kit's windows that the dialog keeps by address (none of them is made here; see the header).
    internal static void atzn(int hTimeBar, bool bLongWall) { if (hTimeBar != 0) CWnd.ShowWindow((CWnd*)hTimeBar, bLongWall ? 5 : 0); }
    internal static void auaa(int hTimeBar, int bEnableClock) { if (hTimeBar != 0) CWnd.EnableWindow((CWnd*)hTimeBar, bEnableClock); }
    internal static void bdsw(int hBrowser, int bShow) { if (hBrowser != 0) CWnd.ShowWindow((CWnd*)hBrowser, bShow != 0 ? 5 : 0); }
    internal static void bdth(int hBrowser) { if (hBrowser != 0) CWnd.ShowWindow((CWnd*)hBrowser, 5); }
    internal static void bdtm(int hBrowser) { if (hBrowser != 0) CWnd.SetFocus((CWnd*)hBrowser); }
    internal static void bdze(int hPictureSettings) { if (hPictureSettings != 0) CWnd.EnableWindow((CWnd*)hPictureSettings, 1); }
    internal static void bdzp(int hPictureSettings) { if (hPictureSettings != 0) CWnd.EnableWindow((CWnd*)hPictureSettings, 0); }
    internal static void bdzj(int hPictureSettings, s_QS_PictureSettings* pSettings) { if (hPictureSettings != 0) CWnd.EnableWindow((CWnd*)hPictureSettings, pSettings != null ? 1 : 0); }
    internal static void beao(int hFpsGraph, s_QS_MsgFPS* pFps) { if (hFpsGraph != 0) CWnd.Invalidate((CWnd*)hFpsGraph, 0); }
    internal static void avmt(int hNotice) { if (hNotice != 0) CWnd.DestroyWindow((CWnd*)hNotice); }
    internal static void avoa(CqmCameraBrowser* pBrowser) { CWnd.DestroyWindow((CWnd*)pBrowser); }
    internal static void aujm(int hPreset) { if (hPreset != 0) NativeArena.Free((void*)hPreset); }
    internal static void bejj(int hWnd) { if (hWnd != 0) CWnd.DestroyWindow((CWnd*)hWnd); }
    internal static void atul(int hWnd) { if (hWnd != 0) CWnd.DestroyWindow((CWnd*)hWnd); }
    internal static bool bdfs(CqmDialogBox* b) { return CWnd.IsWindowEnabled((CWnd*)b) == 0; }

    // The live cameras' window (m_nLiveDispCamArea, a CVideoWindow): its stream stopped, shown, its quality.
    internal static int auiw(int hWindow) { return hWindow == 0 ? 0 : auiw((CVideoWindow*)hWindow); }
    internal static int auix(int hWindow) { return hWindow != 0 && VideoWindow_IsPlaybackActive((CVideoWindow*)hWindow) != 0 ? 1 : 0; }
    internal static void aujc(int hWindow, uint nQuality, uint nMode) { if (hWindow != 0) VideoWindow_ChangeQuality((CVideoWindow*)hWindow, nQuality, nMode); }
    internal static s_QS_PictureSettings* auju(int hWindow) { return hWindow == 0 ? null : VideoWindow_GetPictureSettings((CVideoWindow*)hWindow); }
    internal static bool aukw(int hWindow) { return hWindow != 0 && VideoWindow_IsMaximized((CVideoWindow*)hWindow); }
    internal static void auky(int hWindow) { if (hWindow != 0) VideoWindow_Restore((CVideoWindow*)hWindow); }

    // The SDK's tree items: their state bits.
    internal static int awnr(CxTreeItem* pItem) { return (int)pItem->m_dataStatus; }
    internal static void awnt(CxTreeItem* pItem, int nMask, int nValue) { pItem->m_dataStatus = (uint)(((int)pItem->m_dataStatus & nMask) | (nValue & ~nMask)); }
    internal static void avnr(CqwExplorerDlg.TreeItemData* pData, CxTreeItem* pItem) { *(int*)((byte*)pData + 4) += 1; }

    /// <summary>A playback move as the video area's playback takes it (the next or the previous frame).</summary>
    internal static e_QS_MoveType ToQsMoveType(MQS_MoveType eMoveType)
    {
        return eMoveType == MQS_MoveType.MOVETYPE_NEXT ? e_QS_MoveType.e_QS_MoveNext
            : eMoveType == MQS_MoveType.MOVETYPE_PREVIOUS ? e_QS_MoveType.e_QS_MovePrevious : e_QS_MoveType.eQS_MoveType_Invalid;
    }

    // STL of the dialog's own containers.
    internal static void auwu(std.afb* it, std.afb* other) { memmove(it, other, 12u); }
    /// <summary>std::string's text: in the object (+4) while it fits 16 bytes, else at the address kept there.</summary>
    internal static sbyte* atmj(std.kp* s) { return *(uint*)((byte*)s + 24) < 16 ? (sbyte*)((byte*)s + 4) : (sbyte*)*(int*)((byte*)s + 4); }
}
