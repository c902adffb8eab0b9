// Stand-in for MFC's window class CWnd: opaque, with the window handle that GetSafeHwnd reads.
public unsafe struct CWnd
{
    public HWND__* m_hWnd;
}
