using System.Runtime.InteropServices;

// Stand-in for the native SDK's frames retriever: it begins with the playback it reads frames
// from (the code reads it as a CqxPlayback), then the search range; its size is CqxiFramesRetriever's.
[StructLayout(LayoutKind.Sequential, Size = 1240)]
public struct CqxFramesRetriever
{
    public CqxPlayback playback;
    public s_QS_Time initialStartTime;
    public s_QS_Time startTime;
    public s_QS_Time endTime;
}
