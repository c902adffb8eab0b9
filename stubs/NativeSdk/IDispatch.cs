using System.Runtime.InteropServices;

// Stand-in for the COM interface IDispatch: opaque, read by offset.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct IDispatch
{
}
