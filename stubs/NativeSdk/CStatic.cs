using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's static control CStatic: a CWnd block (116 bytes) tied to a WinForms Label or PictureBox.
[StructLayout(LayoutKind.Sequential, Size = 116)]
public unsafe struct CStatic
{
    /// <summary>Shows the icon (an HICON__ of LoadIcon) in the control.</summary>
    public static HICON__* SetIcon(CStatic* s, HICON__* hIcon)
    {
        Control c = CWnd.GetControl((CWnd*)s);
        System.Drawing.Icon icon = HICON__.ToIcon(hIcon);
        System.Drawing.Image image = icon == null ? null : icon.ToBitmap();
        if (c is PictureBox) ((PictureBox)c).Image = image;
        else if (c is Label) ((Label)c).Image = image;
        return null;
    }
}
