extern alias CmxControls;

using System;
using System.Windows.Forms;
using Cmx = CmxControls::Module1;

// The Cqm and Cmx kits' members that the workstation's files call and do not hold (the kits' C++ half is not in
// the tree): the Cqm dialog base's data exchange and close, the Cmx dialog's message map and attributes (built
// once, in 004), and the Cmx file dialog, report edit and selection frame members over the MFC stand-in.
internal unsafe partial class Module1
{
    // CmxDialogBox's data exchange and button release, whose bodies (src/CmxDialogBox.cs) 004 builds.
    internal static void CmxDialogBox_DoDataExchange(CmxDialogBox* b, CDataExchange* pDX) { Cmx.CmxDialogBox_DoDataExchange(b, pDX); }
    internal static void CmxDialogBox_OnLButtonUp(CmxDialogBox* b, uint nFlags, CPoint point) { Cmx.CmxDialogBox_OnLButtonUp(b, nFlags, point); }

    // CqmDialogBox: its data exchange is the Cmx dialog's; closing it is its Cancel.
    internal static void bdeu(CqmDialogBox* b, CDataExchange* pDX) { CmxDialogBox_DoDataExchange((CmxDialogBox*)b, pDX); }
    internal static void bdfl(CqmDialogBox* b) { CWnd.SendMessage((CWnd*)b, CWnd.WM_COMMAND, CDialog.IDCANCEL, 0); }

    // CmxDialogBox: its map takes the left-button release (the end of a drag); its destructor destroys its window.
    private static AFX_MSGMAP* s_cmxDialogMap;

    internal static AFX_MSGMAP* CmxDialogBox_GetThisMessageMap()
    {
        if (s_cmxDialogMap == null)
            s_cmxDialogMap = AFX_MSGMAP.Create(null,
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONUP((p, nFlags, point) => CmxDialogBox_OnLButtonUp((CmxDialogBox*)p, nFlags, point)));
        return s_cmxDialogMap;
    }

    internal static void atrm(CmxDialogBox* b) { CWnd.DestroyWindow((CWnd*)b); }

    internal static uint CmxAttributes_getGridColor(CmxAttributes* a) { return Cmx.Cmx_GetColorMainLo(a); }
    internal static uint CmxAttributes_getBorderColor(CmxAttributes* a, e_BorderColor eBorderColor) { return Cmx.Cmx_GetColorBorder(a, eBorderColor); }
    internal static uint CmxAttributes_getBackColor(CmxAttributes* a) { return Cmx.Cmx_GetColorMenu(a); }
    internal static int CmxAttributes_setBackColor(CmxAttributes* a, uint bkColor) { return Cmx.Cmx_SetColorMenu(a, bkColor); }

    // The base classes' maps (CFileDialog, the Cmx dialog child, CEdit, CListCtrl) add no entry that these
    // classes reach: one empty map stands for them.
    private static AFX_MSGMAP* s_baseMap;
    private static CRuntimeClass* s_fileDialogClass;

    private static AFX_MSGMAP* BaseMap()
    {
        if (s_baseMap == null) s_baseMap = AFX_MSGMAP.Create(null);
        return s_baseMap;
    }

    internal static AFX_MSGMAP* bkdw() { return BaseMap(); }
    internal static AFX_MSGMAP* bkew() { return BaseMap(); }
    internal static AFX_MSGMAP* bkez() { return BaseMap(); }
    internal static AFX_MSGMAP* bkfm() { return BaseMap(); }

    internal static CRuntimeClass* bbpk()
    {
        if (s_fileDialogClass == null) s_fileDialogClass = (CRuntimeClass*)NativeArena.Alloc(sizeof(CRuntimeClass));
        return s_fileDialogClass;
    }

    /// <summary>The file dialog, once its controls are made: centred on its parent.</summary>
    internal static void bket(CmxFileDialog* b)
    {
        Form form = CWnd.GetControl((CWnd*)b) as Form;
        if (form != null && form.Owner != null)
            form.Location = new System.Drawing.Point(form.Owner.Left + (form.Owner.Width - form.Width) / 2, form.Owner.Top + (form.Owner.Height - form.Height) / 2);
    }

    /// <summary>The row that the report editor edits: the focused row of the list it sits on, or -1.</summary>
    internal static int bkfn(CmxReportCtrlEdit* b)
    {
        ListView list = CWnd.GetControl(CWnd.GetParent((CWnd*)b)) as ListView;
        return list == null || list.FocusedItem == null ? -1 : list.FocusedItem.Index;
    }

    /// <summary>The selection frame's cursor over its window: the move cursor; the message is handled (1).</summary>
    internal static int bkgi(CmxSelectionRect* b, CWnd* pWnd, uint nHitTest, uint message)
    {
        Control c = CWnd.GetControl(pWnd);
        if (c == null) return 0;
        c.Cursor = Cursors.SizeAll;
        return 1;
    }
}
