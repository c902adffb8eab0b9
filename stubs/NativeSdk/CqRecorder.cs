using System.Runtime.InteropServices;

// Stand-in for the native client SDK's recorder object CqRecorder: opaque, handed around by pointer.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqRecorder
{
}
