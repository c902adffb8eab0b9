using System.Drawing;
using System.Runtime.InteropServices;

// Stand-in for the Win32 icon handle HICON__: the system icons of LoadIcon(NULL, IDI_*), whose handle is the
// IDI_ number.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct HICON__
{
    public const int IDI_HAND = 32513, IDI_QUESTION = 32514, IDI_EXCLAMATION = 32515, IDI_ASTERISK = 32516;

    public static HICON__* LoadIcon(int lpIconName)
    {
        return ToIcon((HICON__*)lpIconName) != null ? (HICON__*)lpIconName : null;
    }

    public static Icon ToIcon(HICON__* hIcon)
    {
        switch ((int)hIcon)
        {
            case IDI_HAND: return SystemIcons.Hand;
            case IDI_QUESTION: return SystemIcons.Question;
            case IDI_EXCLAMATION: return SystemIcons.Exclamation;
            case IDI_ASTERISK: return SystemIcons.Asterisk;
        }
        return null;
    }
}
