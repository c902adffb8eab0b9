using System.Runtime.InteropServices;

// Stand-in for the native SDK's CQSFrame: a frame window of a stream; opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 116)]
public struct CQSFrame
{
}
