/*
 * Shows one reused, modeless time selection for a camera. When Play is pressed, it asks the
 * Nucleus, asynchronously, which site records that camera at the chosen time. The answer comes
 * back on the UI thread through BeginInvoke. A failure shows a message and leaves the selection
 * open. Success queues stop, activate and start requests for rect 0 of the playback video area,
 * switches the tab and closes the selection. s_timeVtbl and s_pTimeSelection are shared by every
 * call.
 */
using System;
using System.Windows.Forms;
using ApiWinFormsBase;

// The playback time selection (CqwPlaybackTimeSelection): for the camera of a monitor's rect that the layout asks a
// recording of (its edge playback), a date and a time; Play asks the Nucleus which site records that camera at that time: a time
// outside its recordings is refused with a message, else the recording plays in the playback page's video area.
internal unsafe partial class Module1
{
    internal const uint IDC_PT_PLAY = 48207, IDC_PT_DATE = 48208, IDC_PT_TIME = 48209, IDC_PT_DEVICE = 48212;
    private static CWnd.Vtbl s_timeVtbl;
    internal static CqwPlaybackTimeSelection* s_pTimeSelection;

    private const long TimeEpoch = 504911232000000000L;   // s_QS_Time counts 100 ns from 1601-01-01 (as the SDK stand-in)

    /// <summary>
    /// The high word is shifted up 32 bits and joined with the low word, and the epoch is added to
    /// get DateTime ticks; for example hi=1, lo=0 lands 4294967296 ticks after the epoch.
    /// </summary>
    private static DateTime FromQsTime(s_QS_Time* t) { return new DateTime(TimeEpoch + (long)(((ulong)t->u_hi << 32) | t->u_lo)); }

    private static void PutQsTime(s_QS_Time* t, DateTime time)
    {
        // This is the reverse of FromQsTime: n=4294967297 stores lo=1 and hi=1.
        long n = time.Ticks - TimeEpoch;
        t->u_lo = (uint)n;
        t->u_hi = (uint)(n >> 32);
    }

    /// <summary>A monitor's edge playback (the layout's request): the selection comes up for its camera and site.</summary>
    internal static void Dlg_ShowPlaybackTime(CVirtualMatrixWorkstationDlg* b, s_QS_DeviceAddress* pDevAddr, string strSiteName)
    {
        s_QS_DeviceAddress device = *pDevAddr;
        CxTreeItem* pItem = Dlg_FindItem(b->m_liveTVWallWidget, pDevAddr);
        // A camera that the tree does not show gets an empty name.
        string name = pItem == null ? "" : new string(pItem->m_name);
        // The vtable is built once and reused by every dialog created later.
        if (s_timeVtbl == null)
            s_timeVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)CqwPlaybackTimeSelection_GetMessageMap((CqwPlaybackTimeSelection*)p),
                DoDataExchange = (p, pDX) => CqwPlaybackTimeSelection_DoDataExchange((CqwPlaybackTimeSelection*)p, (CDataExchange*)pDX),
                OnInitDialog = p => PlaybackTime_OnInitDialog((CqwPlaybackTimeSelection*)p),
            };
        // The dialog is recreated only when it was never made or its window control is gone;
        // otherwise the open one is retargeted to the new camera.
        if (s_pTimeSelection == null || CWnd.GetControl((CWnd*)s_pTimeSelection) == null)
        {
            s_pTimeSelection = (CqwPlaybackTimeSelection*)NativeArena.Alloc(sizeof(CqwPlaybackTimeSelection));
            CWnd.SetVtbl((CWnd*)s_pTimeSelection, s_timeVtbl);
            CDialog.Create((CDialog*)s_pTimeSelection, IDD_PLAYBACK_TIME, (CWnd*)b);
        }
        CqwPlaybackTimeSelection* self = s_pTimeSelection;
        CqwPlaybackTimeSelection_SetDeviceAddress(self, &device);
        sbyte* pName = NewAnsi(name);
        CqwPlaybackTimeSelection_SetDeviceName(self, pName);
        // Each ANSI buffer is freed as soon as its setter returns, so the pointer is valid only
        // during that call.
        NativeArena.Free(pName);
        pName = NewAnsi(strSiteName ?? "");
        CqwPlaybackTimeSelection_SetTxName(self, pName);
        NativeArena.Free(pName);
        // This is the camera-name control that OnInitDialog attached to IDC_PT_DEVICE.
        CWnd.SetWindowText((CWnd*)((byte*)self + 2552), CqwPlaybackTimeSelection_GetDeviceName(self));
        CqwPlaybackTimeSelection_EnableControls(self, 1);
        CWnd.ShowModeless((CWnd*)self);
    }

    // The camera's item in the site tree (its nodes keep their items), or null where the tree does not show it.
    private static CxTreeItem* Dlg_FindItem(CqwSiteTree tree, s_QS_DeviceAddress* pDevAddr)
    {
        // Only the first TreeView among the tree's controls is searched.
        foreach (Control c in tree.Controls)
            if (c is TreeView) return Dlg_FindItem(((TreeView)c).Nodes, pDevAddr);
        return null;
    }

    private static CxTreeItem* Dlg_FindItem(TreeNodeCollection nodes, s_QS_DeviceAddress* pDevAddr)
    {
        // The search is depth-first: a node is tested before its children, and the first match
        // wins.
        foreach (TreeNode node in nodes)
        {
            CxTreeItem* pItem = node.Tag is IntPtr ? (CxTreeItem*)((IntPtr)node.Tag).ToPointer() : null;
            // A match needs the device ID, the device type and both parts of the site ID to be
            // equal.
            if (pItem != null && pItem->m_eType == CxTreeItem.ItemType.eDEVICE && pItem->m_deviceAddress.nDeviceID == pDevAddr->nDeviceID
                && pItem->m_deviceAddress.eDeviceType == pDevAddr->eDeviceType && pItem->m_deviceAddress.site.SiteID.part1 == pDevAddr->site.SiteID.part1
                && pItem->m_deviceAddress.site.SiteID.part2 == pDevAddr->site.SiteID.part2)
                return pItem;
            // A node whose Tag is not an IntPtr matches nothing, but its children are still
            // searched.
            pItem = Dlg_FindItem(node.Nodes, pDevAddr);
            if (pItem != null) return pItem;
        }
        return null;
    }

    /// <summary>The selection's controls: Play (bound by its data exchange), the date and time pickers, the camera's name.</summary>
    internal static int PlaybackTime_OnInitDialog(CqwPlaybackTimeSelection* self)
    {
        // The base runs first so that the template's items exist before GetDlgItem looks them up.
        CDialog.OnInitDialog((CDialog*)self);
        CWnd.Attach((CWnd*)((byte*)self + 2436), CWnd.GetControl(CWnd.GetDlgItem((CWnd*)self, (int)IDC_PT_DATE)));
        CWnd.Attach((CWnd*)((byte*)self + 2552), CWnd.GetControl(CWnd.GetDlgItem((CWnd*)self, (int)IDC_PT_DEVICE)));
        return 1;
    }

    /// <summary>Play: the chosen time is kept (+2684) and checked against the camera's recordings; inside one it plays.</summary>
    internal static void PlaybackTime_OnPlay(CqwPlaybackTimeSelection* self)
    {
        DateTimePicker date = (DateTimePicker)CWnd.GetControl(CWnd.GetDlgItem((CWnd*)self, (int)IDC_PT_DATE));
        DateTimePicker time = (DateTimePicker)CWnd.GetControl(CWnd.GetDlgItem((CWnd*)self, (int)IDC_PT_TIME));
        // The date comes from one picker and the time of day from the other.
        DateTime chosen = date.Value.Date + time.Value.TimeOfDay;
        // The stored time drops everything below a second (ticks mod 10,000,000), so 14:30:15.7 is
        // kept as 14:30:15; the query below still gets the unrounded value.
        PutQsTime((s_QS_Time*)((byte*)self + 2684), new DateTime(chosen.Ticks - chosen.Ticks % TimeSpan.TicksPerSecond));
        s_QS_DeviceAddress device;
        CqwPlaybackTimeSelection_GetDeviceAddress(self, &device);
        // The controls stay disabled until the answer arrives, which blocks a second Play.
        CqwPlaybackTimeSelection_EnableControls(self, 0);
        CVirtualMatrixWorkstationApp* app = s_pApp;
        Control ui = CWnd.GetControl((CWnd*)self);
        QsApi.CqNucleus_GetRecordingSite(AppRecorder(app), &device, chosen, 0,
            (r, p) =>
            {
                // The site is copied by value inside the callback, so the posted lambda holds no
                // pointer into p; a null p gives an empty site.
                s_QS_SiteAddress site = p == null ? new s_QS_SiteAddress() : p->site;
                ui.BeginInvoke((Action)(() => PlaybackTime_OnRecordingSite(self, r, site)));
            });
    }

    internal static void PlaybackTime_OnRecordingSite(CqwPlaybackTimeSelection* self, e_CQ_RESULT eResult, s_QS_SiteAddress site)
    {
        // The controls are re-enabled on either outcome.
        CqwPlaybackTimeSelection_EnableControls(self, 1);
        CVirtualMatrixWorkstationDlg* b = (CVirtualMatrixWorkstationDlg*)CWnd.GetParent((CWnd*)self);
        // On failure nothing is queued and the selection stays open.
        if (eResult != e_CQ_RESULT.isS_OK)
        {
            QSR_MessageBox((CWnd*)self, 43017u, 42001u, 0, 48, 0u, 0u);
            return;
        }
        CqwPlaybackTimeSelection_SetSiteType(self, site.eSiteType);
        CqwPlaybackTimeSelection_SetSiteID(self, &site.SiteID);
        s_QS_Time t;
        CqwPlaybackTimeSelection_GetTime(self, &t);
        s_QS_DeviceAddress device;
        CqwPlaybackTimeSelection_GetDeviceAddress(self, &device);

        CqwVideoArea area = b->m_cqPlaybackVideoArea;
        // A video already in rect 0 is deactivated first, and that request is queued ahead of the
        // new activation.
        if (area.GetVideoWindow(0) != null)
        {
            CqwDeactivateVideosRequest stop = new CqwDeactivateVideosRequest();
            stop.RectsToDeactivate.Add(0);
            area.AddRequest(stop);
        }
        CqwActivatePlaybackVideoRequest play = new CqwActivatePlaybackVideoRequest();
        play.RectIndex = 0;
        play.SetDeviceAddress(&device);
        play.SetDeviceName(CqwPlaybackTimeSelection_GetDeviceName(self));
        play.SiteType = CqwPlaybackTimeSelection_GetSiteType(self);
        play.SetSiteId(CqwPlaybackTimeSelection_GetSiteID(self));
        play.SetInitTime(&t);
        area.AddRequest(play);
        // Playback starts at step 1 and 100 percent speed once the activation is queued.
        CqwStartPlayRequest start = new CqwStartPlayRequest();
        start.RectIndex = 0;
        start.PlayStep = 1;
        start.SpeedPercent = 100;
        area.AddRequest(start);
        b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
        autc(b);
        // The selection closes with IDOK only after the requests are queued.
        CDialog.EndDialog((CDialog*)self, CDialog.IDOK);
    }
}
