using System.Runtime.InteropServices;

// Stand-in for the native SDK's window rectangle.
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct s_QS_WinRect
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}
