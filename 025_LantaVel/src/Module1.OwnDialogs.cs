using System;
using System.Windows.Forms;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;

// The main dialog's own dialogs as it makes and shows them: the layouts dialog (5011/5012 to the main dialog),
// the live quality dialog (5010, the quality shuttle that the main dialog keeps), and their data exchange.
internal unsafe partial class Module1
{
    private static CWnd.Vtbl s_rectsVtbl, s_qualityVtbl;
    internal static CRectsDialog* s_pRectsDialog;

    /// <summary>The quality dialog's data exchange: its eight quality buttons (quality 1 to 8) and "apply to all".</summary>
    internal static void CQualityDialog_DoDataExchange(CQualityDialog* self, CDataExchange* pDX)
    {
        bdeu((CqmDialogBox*)self, pDX);
        uint[] ids = { 49006, 49010, 49011, 49012, 49007, 49008, 49009, 49013 };
        for (int i = 0; i < ids.Length; i++)
            DDX_Control(pDX, (int)ids[i], (CWnd*)((byte*)self + 436 + i * 796));
        DDX_Control(pDX, 49514, (CWnd*)((byte*)self + 6804));
    }

    /// <summary>The quality dialog, a modeless child of the main dialog, made hidden with the dialog.</summary>
    internal static CQualityDialog* CreateQualityDialog(CVirtualMatrixWorkstationDlg* b)
    {
        if (s_qualityVtbl == null)
            s_qualityVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)CQualityDialog_GetMessageMap((CQualityDialog*)p),
                DoDataExchange = (p, pDX) => CQualityDialog_DoDataExchange((CQualityDialog*)p, (CDataExchange*)pDX),
            };
        CQualityDialog* q = (CQualityDialog*)NativeArena.Alloc(sizeof(CQualityDialog));
        CWnd.SetVtbl((CWnd*)q, s_qualityVtbl);
        CQualityDialog_Initialize(q);
        CDialog.Create((CDialog*)q, IDD_QUALITY, (CWnd*)b);
        CWnd.ShowWindow((CWnd*)q, 0);
        return q;
    }

    /// <summary>
    /// The quality button: the quality dialog shows the quality of the selected stream (auuf) and comes up; pressed
    /// again it goes (auuf disables the whole dialog, its Close too, while no live stream is selected).
    /// </summary>
    internal static void Dlg_ShowQualityDialog(CVirtualMatrixWorkstationDlg* b)
    {
        CQualityDialog* q = (CQualityDialog*)b->m_nShuttlerQuality;
        if (CWnd.GetControl((CWnd*)q).Visible)
        {
            CWnd.ShowWindow((CWnd*)q, 0);
            return;
        }
        CQualityDialog_SetQuality(q, (uint)b->m_nRequestLiveVideoQuality);
        *((byte*)q + 6920) = 1;
        CWnd.ShowModeless((CWnd*)q);
        auuf(b);
    }

    /// <summary>The layouts button: the layouts dialog comes up (made once), with the layouts that the selected monitor allows.</summary>
    internal static void Dlg_ShowRectsDialog(CVirtualMatrixWorkstationDlg* b)
    {
        if (s_rectsVtbl == null)
            s_rectsVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)CRectsDialog_GetMessageMap((CRectsDialog*)p),
                DoDataExchange = (p, pDX) => CRectsDialog_DoDataExchange((CRectsDialog*)p, (CDataExchange*)pDX),
            };
        if (s_pRectsDialog == null || CWnd.GetControl((CWnd*)s_pRectsDialog) == null)
        {
            s_pRectsDialog = (CRectsDialog*)NativeArena.Alloc(sizeof(CRectsDialog));
            CWnd.SetVtbl((CWnd*)s_pRectsDialog, s_rectsVtbl);
            CRectsDialog_Initialize(s_pRectsDialog);
            CDialog.Create((CDialog*)s_pRectsDialog, IDD_RECTS, (CWnd*)b);
        }
        // Every layout is allowed (65536 and the bit of each layout): the VMC's monitors take any grid.
        auqp(s_pRectsDialog, 0x10000 | 0x100 | 0x200 | 0x400 | 0x800 | 0x1000 | 0x2000);
        VirtualMatrixMonitor monitor = b->m_cqLiveVideoArea.SelectedMonitor;
        CRectsDialog_EnableLayouts(s_pRectsDialog, monitor != null && !monitor.Data.bIsDisabled ? 1 : 0);
        CWnd.ShowModeless((CWnd*)s_pRectsDialog);
    }
}
