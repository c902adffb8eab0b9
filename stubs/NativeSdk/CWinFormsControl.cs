using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's CWinFormsControl<TManagedControl> (afxwinforms.h): a CWnd block that hosts a WinForms
// control as a child window of a dialog, laid out as 32-bit MFC's CWnd (116 bytes) and then the gcroot of the
// control (+116, a GCHandle kept as an int). CreateManagedControl makes the control a child of the parent at
// the rectangle given, with the dialog-control id, and ties the block to it; GetControl answers the control.
[StructLayout(LayoutKind.Sequential, Size = 120)]
public unsafe struct CWinFormsControl
{
    /// <summary>MFC's CreateManagedControl(type, style, rect, parent, id) with the control already made.</summary>
    public static int CreateManagedControl(CWnd* block, Control control, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, int nID)
    {
        Control parent = CWnd.GetControl(pParentWnd);
        if (parent == null || control == null) return 0;
        control.Bounds = System.Drawing.Rectangle.FromLTRB(rect->left, rect->top, rect->right, rect->bottom);
        control.Visible = (dwStyle & 0x10000000) != 0;   // WS_VISIBLE
        parent.Controls.Add(control);
        CWnd.SetDlgCtrlID(control, nID);
        CWnd.Attach(block, control);
        int* root = (int*)((byte*)block + 116);
        if (*root == 0) *root = (int)(IntPtr)GCHandle.Alloc(control);
        else { GCHandle handle = (GCHandle)(IntPtr)(*root); handle.Target = control; }
        return 1;
    }

    public static Control GetControl(CWnd* block)
    {
        int root = *(int*)((byte*)block + 116);
        return root == 0 ? null : ((GCHandle)(IntPtr)root).Target as Control;
    }
}
