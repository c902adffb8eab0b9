using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's dialog class CDialog, backed by a WinForms Form built from the dialog's template
// (DialogResource). The block extends CWnd's as 32-bit MFC does, 148 bytes: the template id
// (m_lpszTemplateName, a MAKEINTRESOURCE) at +120 and the parent window (m_pParentWnd) at +136, so a
// derived class's own fields start at +148. Its virtual functions (OnInitDialog, DoDataExchange, OnOK,
// OnCancel) are those of the block's CWnd.Vtbl, else MFC's base ones below.
[StructLayout(LayoutKind.Explicit, Size = 148)]
public unsafe struct CDialog
{
    [FieldOffset(120)] int m_lpszTemplateName;
    [FieldOffset(136)] int m_pParentWnd;

    public const int IDOK = 1, IDCANCEL = 2;

    /// <summary>MFC's CDialog(UINT nIDTemplate, CWnd* pParentWnd).</summary>
    public static void Construct(CDialog* d, uint nIDTemplate, CWnd* pParentWnd)
    {
        d->m_lpszTemplateName = (int)nIDTemplate;
        d->m_pParentWnd = (int)pParentWnd;
    }

    /// <summary>A modeless dialog: creates the window and its controls, initializes it and shows it.</summary>
    public static int Create(CDialog* d, uint nIDTemplate, CWnd* pParentWnd)
    {
        Construct(d, nIDTemplate, pParentWnd);
        Form form = CreateWindow(d);
        if (form == null) return 0;
        if (!CWnd.Find(((CWnd*)d)->m_hWnd).Ended) form.Show(CWnd.GetControl((CWnd*)d->m_pParentWnd));
        return 1;
    }

    /// <summary>Runs the dialog modally and answers what EndDialog was given (-1 without a template).</summary>
    public static int DoModal(CDialog* d)
    {
        Form form = CreateWindow(d);
        if (form == null) return -1;
        CWnd.Window win = CWnd.Find(((CWnd*)d)->m_hWnd);
        if (!win.Ended) form.ShowDialog(CWnd.GetControl((CWnd*)d->m_pParentWnd));
        form.Dispose();
        return win.Result;
    }

    // Windows' dialog manager: the window and the template's controls, placed at the centre of the parent (or
    // the screen), then WM_INITDIALOG, which MFC turns into the virtual OnInitDialog.
    static Form CreateWindow(CDialog* d)
    {
        DialogResource template = DialogResource.Find((uint)d->m_lpszTemplateName);
        if (template == null) return null;
        Form form = template.CreateForm();
        Control parent = CWnd.GetControl((CWnd*)d->m_pParentWnd);
        System.Drawing.Rectangle area = parent != null ? parent.RectangleToScreen(parent.ClientRectangle) : Screen.PrimaryScreen.WorkingArea;
        form.Location = new System.Drawing.Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
        CWnd.Attach((CWnd*)d, form);
        CWnd.Window win = CWnd.Find(((CWnd*)d)->m_hWnd);
        form.FormClosing += (s, e) =>
        {
            if (!win.Ended && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                CWnd.Send(form, CWnd.WM_CLOSE, 0, 0);
            }
        };
        CWnd.Vtbl v = CWnd.GetVtbl((CWnd*)d);
        if (v != null && v.OnInitDialog != null) v.OnInitDialog((IntPtr)d);
        else OnInitDialog(d);
        return form;
    }

    /// <summary>MFC's base OnInitDialog: the controls' data go in (UpdateData(FALSE)).</summary>
    public static int OnInitDialog(CDialog* d)
    {
        UpdateData(d, 0);
        return 1;
    }

    /// <summary>Runs the class's DoDataExchange in the direction given.</summary>
    public static int UpdateData(CDialog* d, int bSaveAndValidate)
    {
        CWnd.Vtbl v = CWnd.GetVtbl((CWnd*)d);
        CDataExchange dx = new CDataExchange { m_bSaveAndValidate = bSaveAndValidate, m_pDlgWnd = (CWnd*)d };
        if (v != null && v.DoDataExchange != null) v.DoDataExchange((IntPtr)d, (IntPtr)(&dx));
        return 1;
    }

    /// <summary>Ends the dialog with nResult: its window hides at once and DoModal answers nResult.</summary>
    public static void EndDialog(CDialog* d, int nResult)
    {
        CWnd.Window win = CWnd.Find(((CWnd*)d)->m_hWnd);
        if (win == null || win.Ended) return;
        win.Result = nResult;
        win.Ended = true;
        Form form = (Form)win.Control;
        if (form.Modal) form.DialogResult = DialogResult.OK;
        form.Hide();
    }

    internal static void OnOK(CDialog* d, CWnd.Vtbl v)
    {
        if (v != null && v.OnOK != null) { v.OnOK((IntPtr)d); return; }
        UpdateData(d, 1);
        EndDialog(d, IDOK);
    }

    internal static void OnCancel(CDialog* d, CWnd.Vtbl v)
    {
        if (v != null && v.OnCancel != null) v.OnCancel((IntPtr)d);
        else EndDialog(d, IDCANCEL);
    }
}
