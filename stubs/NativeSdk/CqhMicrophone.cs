using System.Runtime.InteropServices;

// Stand-in for the native driver framework's microphone; its debug entity pointer at +300: opaque.
[StructLayout(LayoutKind.Sequential, Size = 304)]
public struct CqhMicrophone
{
}
