using System.Runtime.InteropServices;

// Stand-in for the native SDK's audio playback: a CqxAVPlayback seen as audio (see there).
[StructLayout(LayoutKind.Sequential, Size = 1256)]
public struct CqxAudioPlayback
{
}
