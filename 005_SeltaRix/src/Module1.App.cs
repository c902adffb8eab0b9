using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

// The start of the SeltaRix demo and its main dialog: the application (theApp, InitInstance), the dialog's
// constructor and destructor, the virtual functions and the message maps of its classes, its template, and
// OnInitDialog, which reads the run parameters, opens the session, logs in and starts the zones.
internal unsafe partial class Module1
{
    internal const uint IDD_ABOUTBOX = 100, IDD_SELTARIX_DIALOG = 102;
    // The dialog's messages: a ping of the Nucleus, a camera chosen in the zone, the zone to repaint, a playback's
    // and a live video's change (their object in wParam).
    internal const uint WM_SELTARIX_PING = 3124, WM_SELTARIX_CAMERA = 3125, WM_SELTARIX_REFRESH = 3126,
        WM_SELTARIX_PLAYBACK = 3127, WM_SELTARIX_LIVE = 3128;
    const uint MB_ICONHAND = 0x10;

    // The PTZ buttons: their place in the dialog, control id and command.
    static readonly int[] s_ptzOffsets = { 564, 1368, 2172, 2976, 3780, 4584, 5388, 6192, 6996, 7800 };
    static readonly int[] s_ptzIds = { 1008, 1009, 1000, 1002, 1001, 1003, 1004, 1006, 1005, 1007 };
    static readonly e_QS_PtzCommand[] s_ptzCommands =
    {
        e_QS_PtzCommand.PTZ_COMMAND_ZOOM_IN, e_QS_PtzCommand.PTZ_COMMAND_ZOOM_OUT, e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT,
        e_QS_PtzCommand.PTZ_COMMAND_TILT_UP, e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT, e_QS_PtzCommand.PTZ_COMMAND_TILT_DOWN,
        e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_TILT_UP, e_QS_PtzCommand.PTZ_COMMAND_PAN_LEFT_TILT_DOWN,
        e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_TILT_UP, e_QS_PtzCommand.PTZ_COMMAND_PAN_RIGHT_TILT_DOWN,
    };
    static readonly int[] s_playbackButtons = { 1012, 1013, 1016, 1017, 1018 };

    internal static CSeltaRixApp* theApp;
    internal static string s_commandLine = "";
    static CWnd.Vtbl s_dialogVtbl, s_zoneVtbl, s_ptzButtonVtbl;
    static AFX_MSGMAP* s_appMap, s_aboutMap, s_ptzButtonMap, s_dialogMap, s_zoneMap;

    /// <summary>WinMain: theApp runs InitInstance, which runs the dialog; the exit code is ExitInstance's.</summary>
    [STAThread]
    static int Main(string[] args)
    {
        theApp = (CSeltaRixApp*)@new((uint)sizeof(CSeltaRixApp));
        s_commandLine = string.Join(" ", args);
        CSeltaRixApp_InitInstance(theApp);
        return osd(theApp);
    }

    /// <summary>Runs the main dialog modally; FALSE, so the application ends when it closes.</summary>
    internal static int CSeltaRixApp_InitInstance(CSeltaRixApp* b)
    {
        RegisterDialogTemplate();
        CSeltaRixDlg* dlg = (CSeltaRixDlg*)@new((uint)sizeof(CSeltaRixDlg));
        CSeltaRixDlg_Construct(dlg, null);
        CDialog.DoModal((CDialog*)dlg);
        CSeltaRixDlg_Destruct(dlg);
        delete(dlg);
        return 0;
    }

    internal static void CSeltaRixDlg_Construct(CSeltaRixDlg* b, CWnd* pParent)
    {
        if (s_dialogVtbl == null)
        {
            s_dialogVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)oty((CSeltaRixDlg*)p),
                DoDataExchange = (p, pDX) => otx((CSeltaRixDlg*)p, (CDataExchange*)pDX),
                OnInitDialog = p => { ouj((CSeltaRixDlg*)p); return 1; },
                OnCancel = p => ovx((CSeltaRixDlg*)p),
            };
            s_zoneVtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)phj((SolvetorVideoZone*)p) };
            s_ptzButtonVtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)otm((PtzButton*)p) };
        }
        CDialog.Construct((CDialog*)b, IDD_SELTARIX_DIALOG, pParent);
        CWnd.SetVtbl((CWnd*)b, s_dialogVtbl);
        SolvetorVideoZone* zone = (SolvetorVideoZone*)((byte*)b + 432);
        CWnd.SetVtbl((CWnd*)zone, s_zoneVtbl);
        for (int i = 0; i < s_ptzOffsets.Length; i++)
        {
            PtzButton* button = (PtzButton*)((byte*)b + s_ptzOffsets[i]);
            otf(button);
            CWnd.SetVtbl((CWnd*)button, s_ptzButtonVtbl);
            otd(button, s_ptzCommands[i], zone);
        }
        *(int*)((byte*)b + 20028) = -1;
        *(bool*)((byte*)b + 20064) = true;
    }

    /// <summary>~CSeltaRixDlg: the zone's model, the login and the parameters go (otw); the recorder's session ends.</summary>
    internal static void CSeltaRixDlg_Destruct(CSeltaRixDlg* b)
    {
        otw(b);
        SolvetorRecorder* recorder = (SolvetorRecorder*)*(int*)((byte*)b + 20008);
        if (recorder != null) SolvetorRecorder_Delete(recorder);
        *(int*)((byte*)b + 20008) = 0;
    }

    // The message maps of the application, the About box, the PTZ button, the dialog and the video zone.
    internal static AFX_MSGMAP* orw()
    {
        if (s_appMap == null) s_appMap = AFX_MSGMAP.Create(null);
        return s_appMap;
    }

    internal static AFX_MSGMAP* otl()
    {
        if (s_aboutMap == null) s_aboutMap = AFX_MSGMAP.Create(null);
        return s_aboutMap;
    }

    internal static AFX_MSGMAP* otn()
    {
        if (s_ptzButtonMap == null)
            s_ptzButtonMap = AFX_MSGMAP.Create(null,
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONDOWN((p, nFlags, point) => oto((PtzButton*)p, nFlags, point)),
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONUP((p, nFlags, point) => otp((PtzButton*)p, nFlags, point)));
        return s_ptzButtonMap;
    }

    internal static AFX_MSGMAP* otz()
    {
        if (s_dialogMap == null)
            s_dialogMap = AFX_MSGMAP.Create(null,
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1021, p => oun((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1024, p => ouo((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1022, p => our((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1018, p => ous((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1016, p => ouu((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1017, p => ouv((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1012, p => ouw((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1013, p => oux((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1010, p => ovf((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1011, p => ovg((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1014, p => ovh((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1015, p => ovi((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1029, p => ovt((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1030, p => ovu((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(1031, p => ovv((CSeltaRixDlg*)p)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_SELTARIX_PING, (p, w, l) => ouz((CSeltaRixDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_SELTARIX_CAMERA, (p, w, l) => ova((CSeltaRixDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_SELTARIX_REFRESH, (p, w, l) => ovb((CSeltaRixDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_SELTARIX_PLAYBACK, (p, w, l) => ovc((CSeltaRixDlg*)p, w, l)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_SELTARIX_LIVE, (p, w, l) => ovd((CSeltaRixDlg*)p, w, l)));
        return s_dialogMap;
    }

    internal static AFX_MSGMAP* phk()
    {
        if (s_zoneMap == null)
            s_zoneMap = AFX_MSGMAP.Create(null,
                AFX_MSGMAP_ENTRY.ON_WM_PAINT(p => phn((SolvetorVideoZone*)p)),
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONUP((p, nFlags, point) => pho((SolvetorVideoZone*)p, nFlags, point)));
        return s_zoneMap;
    }

    /// <summary>
    /// The dialog's template (IDD_SELTARIX_DIALOG): the video zone with the status line under it; on the right the
    /// modes, the layouts, the playback steps and stop, the PTZ pad and zoom, the volume with its line, and Close.
    /// </summary>
    static void RegisterDialogTemplate()
    {
        if (DialogResource.Find(IDD_SELTARIX_DIALOG) != null) return;
        Func<Control> button = () => new Button(), label = () => new Label();
        DialogResource.Register(IDD_SELTARIX_DIALOG, new DialogResource { Caption = "SeltaRix", ClientSize = new Size(880, 530) }
            .Add(1023, () => new Panel { BackColor = Color.Black }, 10, 10, 640, 480)
            .Add(1025, label, 10, 498, 640, 22)
            .Add(1021, button, 664, 10, 66, 26, "Talkback").Add(1024, button, 734, 10, 66, 26, "Playback").Add(1022, button, 804, 10, 66, 26, "Record")
            .Add(1015, button, 664, 46, 48, 26, "1").Add(1014, button, 716, 46, 48, 26, "4").Add(1011, button, 768, 46, 48, 26, "9").Add(1010, button, 820, 46, 50, 26, "16")
            .Add(1013, button, 664, 82, 48, 26, "-10").Add(1012, button, 716, 82, 48, 26, "-1").Add(1016, button, 768, 82, 48, 26, "+1").Add(1017, button, 820, 82, 50, 26, "+10")
            .Add(1018, button, 664, 112, 206, 26, "Stop")
            .Add(1004, button, 664, 156, 66, 26, "Up-Left").Add(1002, button, 734, 156, 66, 26, "Up").Add(1005, button, 804, 156, 66, 26, "Up-Right")
            .Add(1000, button, 664, 186, 66, 26, "Left").Add(1001, button, 804, 186, 66, 26, "Right")
            .Add(1006, button, 664, 216, 66, 26, "Dn-Left").Add(1003, button, 734, 216, 66, 26, "Down").Add(1007, button, 804, 216, 66, 26, "Dn-Right")
            .Add(1008, button, 664, 252, 101, 26, "Zoom in").Add(1009, button, 769, 252, 101, 26, "Zoom out")
            .Add(1029, button, 664, 298, 66, 26, "Vol -").Add(1030, button, 734, 298, 66, 26, "Vol +").Add(1031, button, 804, 298, 66, 26, "Restore")
            .Add(1032, label, 664, 330, 206, 22)
            .Add(1, button, 804, 494, 66, 26, "Close"));
    }

    /// <summary>
    /// OnInitDialog: binds the controls, reads the run parameters (the file the command line names, else
    /// RunParams.txt beside the program), opens the session with the Nucleus, logs in and runs the zones of the
    /// parameters' mode in four rectangles. A step that fails is said in a message box and ends the dialog.
    /// </summary>
    internal static void oui(CSeltaRixDlg* b)
    {
        CDialog.OnInitDialog((CDialog*)b);
        SolvetorRecorder* recorder = SolvetorRecorder_New();
        *(int*)((byte*)b + 20008) = (int)recorder;
        oso(recorder, (CWnd*)b);
        RunParams* runParams = (RunParams*)@new((uint)sizeof(RunParams));
        *(int*)((byte*)b + 20024) = (int)runParams;
        SolvetorParams* loginParams = osv((SolvetorParams*)@new((uint)sizeof(SolvetorParams)));
        *(int*)((byte*)b + 20016) = (int)loginParams;

        string path = s_commandLine.Trim().Trim('"');
        if (path.Length == 0)
        {
            sbyte* dir = stackalloc sbyte[260];
            GetAppDir(dir, 260);
            path = new string(dir) + "\\RunParams.txt";
        }
        string error = RunParams_Load(runParams, loginParams, path);
        if (error == null && !SolvetorRecorder_OpenSession(recorder, loginParams))
            error = "No session with the Nucleus at " + new string(loginParams->_szNucleusIP) + ".";
        if (error == null)
        {
            SolvetorLogin* login = SolvetorLogin_New(recorder);
            *(int*)((byte*)b + 20012) = (int)login;
            SolvetorLogin_Login(login, loginParams);
            if ((int)osp(login) != 0)
                error = "Login refused for user " + new string(loginParams->_szUser) + ": " + SolvetorLogin_Reason(login) + ".";
        }
        if (error != null)
        {
            Say(b, error);
            CDialog.EndDialog((CDialog*)b, CDialog.IDCANCEL);
            return;
        }
        SolvetorVideoZone* zone = (SolvetorVideoZone*)((byte*)b + 432);
        zone->_pVideoModel = SolvetorVideoModel_New(recorder, zone);
        oup(b, 0);
        oum(b, runParams, 4);
        oup(b, 1);
        ovs(b, e_SolvetorDlgVolume.restore);
    }

    /// <summary>The mode's controls: the playback steps and stop show in playback only; the status line says the mode.</summary>
    internal static void ouq(CSeltaRixDlg* b, int bPlayback)
    {
        foreach (int id in s_playbackButtons)
            CWnd.ShowWindow(uij((CWnd*)b, id), bPlayback);
        SolvetorParams* loginParams = (SolvetorParams*)*(int*)((byte*)b + 20016);
        RunParams* runParams = (RunParams*)*(int*)((byte*)b + 20024);
        SetText(uij((CWnd*)b, 1025), new string(loginParams->_szUser) + " logged in at " + new string(loginParams->_szNucleusIP)
            + " - " + ((SolvetorVideoModel.Mode)runParams->_mode).ToString().ToLowerInvariant());
    }

    /// <summary>The master volume: lowered, raised or restored in the zone's model, and shown.</summary>
    internal static void ovs(CSeltaRixDlg* b, e_SolvetorDlgVolume eVolume)
    {
        SolvetorVideoZone* zone = (SolvetorVideoZone*)((byte*)b + 432);
        if (zone->_pVideoModel == null) return;
        phv(zone, eVolume);
        int* size = stackalloc int[2];
        pht(zone, (CSize*)size, eVolume);
        SetText(uij((CWnd*)b, 1032), "Volume: left " + size[0] + " %, right " + size[1] + " %");
    }

    // The teardown of the dialog's objects.
    internal static void oyr(int p) { delete((void*)p); }
    internal static void oyt(RunParams* b) { ozm(b, 1); }

    /// <summary>~RunParams: its cameras go.</summary>
    internal static void ond(RunParams* b)
    {
        delete((void*)b->_pCameras);
        b->_pCameras = 0;
        b->_nCameras = 0;
    }

    /// <summary>Swaps two cameras of the parameters, so the zone chosen for one rectangle shows first and goes back after.</summary>
    internal static void one(RunParams* b, int a1, int a2)
    {
        if (a1 < 0 || a2 < 0 || a1 >= b->_nCameras || a2 >= b->_nCameras) return;
        RunParamsCamera camera = *RunParams.Camera(b, a1);
        *RunParams.Camera(b, a1) = *RunParams.Camera(b, a2);
        *RunParams.Camera(b, a2) = camera;
    }

    static void Say(CSeltaRixDlg* b, string text)
    {
        fixed (sbyte* t = Ansi(text), c = Ansi("SeltaRix"))
            MessageBox(((CWnd*)b)->m_hWnd, t, c, MB_ICONHAND);
    }

    internal static void SetText(CWnd* w, string text)
    {
        fixed (sbyte* t = Ansi(text)) CWnd.SetWindowText(w, t);
    }

    internal static sbyte[] Ansi(string text)
    {
        return (sbyte[])(Array)Encoding.Default.GetBytes(text + "\0");
    }
}
