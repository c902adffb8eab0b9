// Stand-ins for 005's own native C++ classes (the MFC application and dialog, the owner-drawn buttons, the
// Solvetor* wrappers over the SDK, the video model, zones and their sizer) and its obfuscated holder types,
// which are not in this tree: opaque blocks reached through pointers and read by offset, with the fields the
// code reads by name; enums hold the members that the code names.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSeltaRixApp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSeltaRixDlg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CAboutDlg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DrawableButton { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PtzButton { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct RunParams { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SolvetorLogin { internal enum Status { } }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SolvetorRecorder { internal enum Status { } }
internal struct SolvetorLiveVideo { internal enum Status { } public int _status; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SolvetorPlayback { internal enum Status { } }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SolvetorEnquirer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SolvetorParams { }
internal unsafe struct SolvetorVideoZone { public SolvetorVideoModel* _pVideoModel; public int _nZoneId; }

// talkback, playback and record are the dialog's modes; Playback is another version's name for playback.
internal struct SolvetorVideoModel
{
    internal enum Mode { talkback, playback, record, Playback = playback }

    public int _mode;
    public int _nCurrentIndex;
    public int _bEpisodesOnly;
    public e_SolvetorDlgVolume _eVolume;
    public int _eThreadStatus;
    public int _nPlaybackZones;
    public std.qn _playbackZone;
}
internal struct VideoZoneSizer { internal enum e_Division { } public int _numVideosPerRow; public CRect _normalRect; }
internal enum e_SolvetorDlgVolume { lower, raise, restore }

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct sx { }
internal unsafe struct uh { public IUnknown* p; }
