using System.Runtime.InteropServices;

// Stand-in for Win32's TEXTMETRICA: the height first, as the text metrics report it.
[StructLayout(LayoutKind.Sequential, Size = 56)]
public struct tagTEXTMETRICA
{
    public int tmHeight;
}
