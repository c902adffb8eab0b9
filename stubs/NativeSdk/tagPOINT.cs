// Stand-in for the Win32 point tagPOINT (POINT).
public struct tagPOINT
{
    public int x;
    public int y;
}
