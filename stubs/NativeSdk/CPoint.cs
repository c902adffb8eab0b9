// Stand-in for MFC's CPoint: a tagPOINT.
public struct CPoint
{
    public int x;
    public int y;
}
