using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's dialog data exchange CDataExchange: the direction (+0) and the dialog (+4), as 32-bit
// MFC lays them out, and MFC's DDX_Control.
[StructLayout(LayoutKind.Explicit, Size = 8)]
public unsafe struct CDataExchange
{
    [FieldOffset(0)] public int m_bSaveAndValidate;
    [FieldOffset(4)] int pDlgWnd;
    public CWnd* m_pDlgWnd { get { return (CWnd*)pDlgWnd; } set { pDlgWnd = (int)value; } }

    /// <summary>
    /// Binds the member window block to the dialog's control of that id, once: the control that the dialog's
    /// template made, or, where the template has none, a hidden control made for the id.
    /// </summary>
    public static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
    {
        if (rControl->m_hWnd != null) return;
        Control dialog = CWnd.GetControl(pDX->m_pDlgWnd);
        if (dialog == null) return;
        CWnd* item = CWnd.GetDlgItem(pDX->m_pDlgWnd, nIDC);
        Control control = item != null ? CWnd.GetControl(item) : null;
        if (control == null)
        {
            control = new Control { Visible = false };
            dialog.Controls.Add(control);
            CWnd.SetDlgCtrlID(control, nIDC);
        }
        CWnd.Attach(rControl, control);
    }
}
