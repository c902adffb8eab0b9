// Stand-in for the Win32 rectangle tagRECT (RECT).
public struct tagRECT
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}
