using System.Runtime.InteropServices;

// Stand-in for MFC's memory block list node CPlex: the next block at +0, the data after it.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CPlex
{
}
