// Stand-in for MFC's CRect: a tagRECT.
public struct CRect
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}
