using System.Runtime.InteropServices;

// Stand-in for the native SDK's CQSData: a data block of a stream; opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CQSData
{
}
