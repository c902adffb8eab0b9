using System.Runtime.InteropServices;

// 005's own native classes, blocks in NativeArena laid out as the 32-bit program lays them out: the fields that
// the code reads by offset stand at those offsets, the ones it names are named; the rest of each block is where
// this part keeps the state its functions need. Pointers to other blocks are kept in 32-bit slots.

// The application (a CWinApp; the code reads CWinApp's flag word at +172).
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct CSeltaRixApp { }

// The main dialog (a CqmDialogBox, whose CDialog part ends at +148): the video zone (+432), 10 PTZ buttons from
// +564 (804 bytes each), 14 shade buttons from +8604 (796 bytes each), two labels (+19748, +19876), then the icon
// (+20004), the recorder (+20008), the login (+20012), the login parameters (+20016), the timer (+20020), the run
// parameters (+20024), the zone remembered for the one-zone layout (+20028) and whether the controls are enabled
// (+20064).
[StructLayout(LayoutKind.Sequential, Size = 20068)] internal struct CSeltaRixDlg { }

[StructLayout(LayoutKind.Sequential, Size = 148)] internal struct CAboutDlg { }

// A button (CButton) with its colours and bevel at +116 to +128.
[StructLayout(LayoutKind.Sequential, Size = 132)] internal struct DrawableButton { }

// A shade button (796 bytes) with its PTZ command (+796) and the zone it moves (+800).
[StructLayout(LayoutKind.Sequential, Size = 804)] internal struct PtzButton { }

// The run parameters: the mode (+0), the cameras of the zones (an array of their count), the playback start and
// the episodes-only flag.
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe struct RunParams
{
    internal const int MaxCameras = 16;

    public int _mode;
    public int _nCameras;
    public int _bEpisodesOnly;
    public int _bHasTime;
    public s_QS_Time _playbackTime;
    public int _pCameras;

    internal static RunParamsCamera* Camera(RunParams* b, int i) { return (RunParamsCamera*)b->_pCameras + i; }
}

// A camera of the run parameters: its address, the database of its recordings and its name.
[StructLayout(LayoutKind.Sequential, Size = 84)]
internal unsafe struct RunParamsCamera
{
    public s_QS_DeviceAddress _address;
    public fixed sbyte _szDatabase[32];
    public fixed sbyte _szName[32];
}

// The login parameters: application name, Nucleus address, user and password.
[StructLayout(LayoutKind.Sequential, Size = 404)]
internal unsafe struct SolvetorParams
{
    public fixed sbyte _szAppName[100];
    public fixed sbyte _szNucleusIP[100];
    public fixed sbyte _szUser[100];
    public fixed sbyte _szPassword[100];
}

// The login (a CqLogin listener): the last result (+4), the recorder (+16) and the status (+20; 0 logged in).
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct SolvetorLogin { internal enum Status { } }

// The recorder: the SDK's CqRecorder built at +116, then the session status (+52064; 1 open), the last notice
// (+52068), the dialog told of events (+52072) and the last playback time (+52076).
[StructLayout(LayoutKind.Sequential, Size = 52084)] internal struct SolvetorRecorder { internal enum Status { } }

// One zone's live video: its status (0 off, 1 starting, 2 on, 3 refused), the SDK's live video, the model and
// the zone's index in it, the last results of the activation and of the recording, and whether it records.
[StructLayout(LayoutKind.Explicit, Size = 28)]
internal struct SolvetorLiveVideo
{
    internal enum Status { }

    [FieldOffset(0)] public int _status;
    [FieldOffset(4)] public int _pLiveVideo;
    [FieldOffset(8)] public int _pModel;
    [FieldOffset(12)] public int _nIndex;
    [FieldOffset(16)] public int _result;
    [FieldOffset(20)] public int _recordResult;
    [FieldOffset(24)] public int _bRecording;
}

// One zone's playback: the SDK's playback (+0), the model (+4), the zone's index (+8), the last result (+12);
// the play state as the SDK's CqPlayback part keeps it (+1100; 4 playing), the recorder (+1236), the status
// (+1240; 0 off, 1 starting, 2 open, 3 refused), the time of the last frame (+1252), a new frame (+1260) and the
// stream's status (+1268, the SDK's CqxStream part).
[StructLayout(LayoutKind.Sequential, Size = 1272)] internal struct SolvetorPlayback { internal enum Status { } }

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SolvetorEnquirer { }

// The video zone: a window (CWnd, 116 bytes) with its model (+116), the run parameters (+120) and its brush
// (+124); its zone id is its control id.
[StructLayout(LayoutKind.Explicit, Size = 132)]
internal unsafe struct SolvetorVideoZone
{
    [FieldOffset(116)] int pVideoModel;

    public SolvetorVideoModel* _pVideoModel { get { return (SolvetorVideoModel*)pVideoModel; } set { pVideoModel = (int)value; } }

    public int _nZoneId { get { fixed (SolvetorVideoZone* p = &this) return CWnd.GetDlgCtrlID((CWnd*)p); } }
}

// The video model of a zone: the mode (talkback 1, playback 2, record 3) and the zones' videos, laid out by
// its sizer; the selected zone, the talkback audio and the PTZ of the selected camera, the volume.
internal struct SolvetorVideoModel
{
    // Playback is another version's name for playback.
    internal enum Mode { talkback = 1, playback = 2, record = 3, Playback = playback }

    public int _mode;
    public int _nCurrentIndex;
    public int _bEpisodesOnly;
    public e_SolvetorDlgVolume _eVolume;
    public int _eThreadStatus;
    public int _nPlaybackZones;
    public std.qn _playbackZone;
    public int _nLiveZones;
    public std.qm _liveZone;
    public int _pRecorder;
    public int _pWnd;
    public int _pParams;
    public int _pDC;
    public int _nRects;
    public VideoZoneSizer _sizer;
    public int _pPtz;
    public int _nPtzIndex;
    public int _ptzResult;
    public int _pAudio;
    public int _nAudioIndex;
    public int _audioResult;
    public int _nVolume;
}

internal struct VideoZoneSizer { internal enum e_Division { } public int _numVideosPerRow; public CRect _normalRect; }
internal enum e_SolvetorDlgVolume { lower, raise, restore }
