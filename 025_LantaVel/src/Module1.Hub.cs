using System;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using WinFormEx;

// The settings hub (CqwSettingsMainScreen), which the settings page shows (the Settings button forces that page;
// autc settles on it by itself when the user has none of the wall pages): each of its buttons opens a settings dialog of 024 for the site selected in the TV
// wall's site tree (the first site when none is), kept in the hub's gcroot (+19044) while it is open; the backup and
// restore of the workstation's settings (gcroot +19048); Close.
internal unsafe partial class Module1
{
    internal const uint IDC_HUB_CLOSE = 5524, IDC_HUB_BACKUP = 48036;
    private static CWnd.Vtbl s_hubVtbl;
    internal static CqwSettingsMainScreen* s_pHub;

    // The hub's buttons and the 024 dialogs they open (a dialog of the workstation's settings, for the site).
    private static readonly uint[] s_hubButtons = { 48020, 48021, 48022, 48023, 48024, 48025, 48026, 48027, 48028, 48029, 48030 };

    private static CqwSettings NewSettingsDialog(uint nId, CqRecorder* pRecorder, VelverioAttributes attributes)
    {
        switch (nId)
        {
            case 48020: return new TimeSettings(pRecorder, false, attributes, LoadString(nId));
            case 48021: return new NetWorkSettings(pRecorder, false, attributes, LoadString(nId));
            case 48022: return new SiteName(pRecorder, attributes);
            case 48023: return new SelmeviaSettings(pRecorder, false, attributes, LoadString(nId));
            case 48024: return new AuthorizationForm(pRecorder, false, attributes, LoadString(nId));
            case 48025: return new ManualRecord(pRecorder, false, attributes, LoadString(nId));
            case 48026: return new Registration(pRecorder, false, attributes);
            case 48027: return new TextSettings(pRecorder, false, attributes);
            case 48028: return new LayoutSettingsForm(pRecorder, false, attributes);
            case 48029: return new LayoutLocalMonitors(pRecorder, false, attributes);
            case 48030: return new ClusterSettings(pRecorder, false, attributes, false);
            default: return null;
        }
    }

    /// <summary>The settings page: the hub comes up (made once), its buttons enabled for the site.</summary>
    internal static void Dlg_ShowSettingsHub(CVirtualMatrixWorkstationDlg* b)
    {
        if (s_hubVtbl == null)
            s_hubVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)SettingsMainScreenGetMessageMap((CqwSettingsMainScreen*)p),
                DoDataExchange = (p, pDX) => SettingsMainScreenDoDataExchange((CqwSettingsMainScreen*)p, (CDataExchange*)pDX),
            };
        if (s_pHub == null || CWnd.GetControl((CWnd*)s_pHub) == null)
        {
            s_pHub = (CqwSettingsMainScreen*)NativeArena.Alloc(sizeof(CqwSettingsMainScreen));
            CWnd.SetVtbl((CWnd*)s_pHub, s_hubVtbl);
            InitSettingsRoot((afp*)((byte*)s_pHub + 19044));
            InitBackupRestoreRoot((afq*)((byte*)s_pHub + 19048));
            InitDelegateProxyRoot((aga*)((byte*)s_pHub + 1516));
            CDialog.Create((CDialog*)s_pHub, IDD_SETTINGS_HUB, (CWnd*)b);
        }
        ResetSettingsMainScreenControls(s_pHub);
        foreach (uint nId in s_hubButtons)
            CWnd.EnableWindow(CWnd.GetDlgItem((CWnd*)s_pHub, (int)nId), 1);
        CWnd.ShowModeless((CWnd*)s_pHub);
    }

    /// <summary>
    /// A settings button: its dialog opens for the site of the tree's selection, and the hub keeps it until it
    /// closes (a second button while one is open brings that one up).
    /// </summary>
    internal static void Hub_OnSettings(CqwSettingsMainScreen* hub, uint nId)
    {
        CqwSettings open = GetSettingsRoot((afp*)((byte*)hub + 19044));
        if (open != null && !open.IsDisposed)
        {
            open.Activate();
            return;
        }
        CVirtualMatrixWorkstationDlg* b = (CVirtualMatrixWorkstationDlg*)CWnd.GetParent((CWnd*)hub);
        CqRecorder* pRecorder = AppRecorder(s_pApp);
        CqwSettings dialog = NewSettingsDialog(nId, pRecorder, Attributes());
        if (dialog == null) return;
        s_QS_DeviceAddress site = Dlg_SelectedSite(b);
        MQS_SiteIDBuffer siteId = new MQS_SiteIDBuffer();
        siteId.Fill(&site.SiteID);
        dialog.SetSiteRegularParameters((MQS_SiteType)site.site.eSiteType, (MQS_SiteSubType)1, siteId, new MQS_IpAddressBuffer(), Dlg_SelectedSiteName(b));
        AssignSettingsRoot((afp*)((byte*)hub + 19044), dialog);
        dialog.FormClosed += delegate { AssignSettingsRoot((afp*)((byte*)hub + 19044), null); };
        dialog.Show(CWnd.GetControl((CWnd*)hub));
    }

    /// <summary>Backup and restore: its dialog (kept in the hub) comes up.</summary>
    internal static void Hub_OnBackupRestore(CqwSettingsMainScreen* hub)
    {
        CqwBackupRestore dialog = GetBackupRestoreRoot((afq*)((byte*)hub + 19048));
        if (dialog == null || dialog.IsDisposed)
        {
            dialog = new CqwBackupRestore();
            AssignBackupRestoreRoot((afq*)((byte*)hub + 19048), dialog);
        }
        dialog.Show(CWnd.GetControl((CWnd*)hub));
        dialog.Activate();
    }

    // The site of the item that the TV wall's site tree has selected (a device's site), else the tree's first site.
    private static s_QS_DeviceAddress Dlg_SelectedSite(CVirtualMatrixWorkstationDlg* b)
    {
        CxTreeItem* pItem = Dlg_SelectedItem(b);
        return pItem == null ? new s_QS_DeviceAddress() : pItem->m_deviceAddress;
    }

    private static string Dlg_SelectedSiteName(CVirtualMatrixWorkstationDlg* b)
    {
        CxTreeItem* pItem = Dlg_SelectedItem(b);
        while (pItem != null && pItem->m_eType != CxTreeItem.ItemType.eSITE) pItem = pItem->m_pParent;
        return pItem == null ? "" : new string(pItem->m_name);
    }

    // The tree's selected item (the tree keeps it; its view's selection is cleared), else the first site.
    private static CxTreeItem* Dlg_SelectedItem(CVirtualMatrixWorkstationDlg* b)
    {
        CxTreeItem* pItem = b->m_liveTVWallWidget.GetSelectedItem();
        if (pItem != null) return pItem;
        foreach (Control c in b->m_liveTVWallWidget.Controls)
        {
            TreeView tree = c as TreeView;
            if (tree != null && tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0)
                return (CxTreeItem*)((IntPtr)tree.Nodes[0].Nodes[0].Tag).ToPointer();
        }
        return null;
    }

    // The hub's map: its buttons, and the dialog-closed notice of a Cqm dialog it opened.
    private static AFX_MSGMAP* s_hubMap;

    internal static AFX_MSGMAP* avsk()
    {
        if (s_hubMap == null)
            s_hubMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_COMMAND_RANGE(48020, 48030, (p, nID) => Hub_OnSettings((CqwSettingsMainScreen*)p, nID)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_HUB_BACKUP, p => Hub_OnBackupRestore((CqwSettingsMainScreen*)p)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_HUB_CLOSE, p => CWnd.ShowWindow((CWnd*)p, 0)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(0x888, (p, w, l) => SettingsMainScreenOnDialogMessage((CqwSettingsMainScreen*)p, w, l)));
        return s_hubMap;
    }
}
