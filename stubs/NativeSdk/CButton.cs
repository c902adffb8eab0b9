using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's button class CButton: a CWnd block (116 bytes) tied to a WinForms button; the check
// state is that of a CheckBox or RadioButton (a push button has none, as in Windows).
[StructLayout(LayoutKind.Sequential, Size = 116)]
public unsafe struct CButton
{
    public static void SetCheck(CButton* b, int nCheck)
    {
        Control c = CWnd.GetControl((CWnd*)b);
        if (c is CheckBox) ((CheckBox)c).CheckState = nCheck == 2 ? CheckState.Indeterminate : nCheck != 0 ? CheckState.Checked : CheckState.Unchecked;
        else if (c is RadioButton) ((RadioButton)c).Checked = nCheck != 0;
    }

    public static int GetCheck(CButton* b)
    {
        Control c = CWnd.GetControl((CWnd*)b);
        if (c is CheckBox) return (int)((CheckBox)c).CheckState;
        return c is RadioButton && ((RadioButton)c).Checked ? 1 : 0;
    }
}
