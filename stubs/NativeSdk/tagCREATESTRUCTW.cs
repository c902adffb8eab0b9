using System.Runtime.InteropServices;

// Stand-in for the Win32 type window creation parameters tagCREATESTRUCTW, as 32-bit Windows lays it out (48
// bytes); the fields that are read by name are the size (cy, cx) and the style.
[StructLayout(LayoutKind.Explicit, Size = 48)]
public struct tagCREATESTRUCTW
{
    [FieldOffset(16)] public int cy;
    [FieldOffset(20)] public int cx;
    [FieldOffset(32)] public int style;
}
