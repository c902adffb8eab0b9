using System.Runtime.InteropServices;

// Stand-in for the Win32 window creation data tagCREATESTRUCTA (CREATESTRUCTA): opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 48)]
public struct tagCREATESTRUCTA
{
}
