using System.Runtime.InteropServices;

// Stand-in for the native SDK's recorder (the client's session with the Nucleus); its state is
// QsApi.RecorderState.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqRecorder
{
}
