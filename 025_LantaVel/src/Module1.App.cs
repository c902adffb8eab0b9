using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;

// The application's own members that its files call and do not hold: InitInstance (the Cqm recorder's session,
// the login it starts with, the PC-RX monitors and the VMC, then the main dialog), the shutdown's steps, the
// hidden main window that takes the SDK's notices, and the message map of the application.
internal unsafe partial class Module1
{
    internal const uint IDD_DUMMY = 100, IDD_VIRTUALMATRIXWORKSTATION_DIALOG = 102;

    // theApp, its login (the Cqm kit's CqmLogin: the user at +3100, the password at +3096, its recorder at +3092).
    internal static CVirtualMatrixWorkstationApp* s_pApp;
    internal static CqmLogin* vqx;
    private static AFX_MSGMAP* s_appMap;

    private static CqRecorder* AppRecorder(CVirtualMatrixWorkstationApp* app) { return (CqRecorder*)((byte*)app + 240); }
    private static CDummyDialog* MainWnd(CVirtualMatrixWorkstationApp* app) { return (CDummyDialog*)*(int*)((byte*)app + 32); }
    internal static CVirtualMatrixWorkstationDlg* MainDialog(CDummyDialog* dummy) { return dummy == null ? null : (CVirtualMatrixWorkstationDlg*)*(int*)((byte*)dummy + 148); }

    /// <summary>Runs on the UI thread (the hidden main window's), later.</summary>
    internal static void Post(CVirtualMatrixWorkstationApp* app, Action work)
    {
        Control ui = CWnd.GetControl((CWnd*)MainWnd(app));
        if (ui != null && !ui.IsDisposed) ui.BeginInvoke(work);
    }

    private static CVirtualMatrixWorkstationApp.delegate_proxy_type AppProxy(CVirtualMatrixWorkstationApp* app)
    {
        return aunz((ie*)((byte*)app + 204), app);
    }

    /// <summary>The application's constructor: its gcroots (the termination timer's and the proxy's), the recorder's session.</summary>
    internal static CVirtualMatrixWorkstationApp* App_Construct(CVirtualMatrixWorkstationApp* app)
    {
        auoa((adn*)((byte*)app + 52308));
        auof((ki*)((byte*)app + 208));
        NativeObject.Attach(AppRecorder(app), new RecorderState());
        *(int*)((byte*)app + 52304) = 1;
        return app;
    }

    /// <summary>
    /// CWinApp::InitInstance: the hidden main window, the login with the user and password given, and the SDK
    /// session's start; the rest follows the session's replies (App_OnInitResult, App_OnLoginResult,
    /// App_OnConnectResult, aumm). FALSE when the main window cannot be made.
    /// </summary>
    internal static int App_InitInstance(CVirtualMatrixWorkstationApp* app, string user, string password)
    {
        s_pApp = app;
        RegisterTemplates();
        CDummyDialog* dummy = (CDummyDialog*)NativeArena.Alloc(sizeof(CDummyDialog));
        if (CDialog.Create((CDialog*)dummy, IDD_DUMMY, null) == 0)
            return 0;
        *(int*)((byte*)app + 32) = (int)dummy;

        vqx = (CqmLogin*)NativeArena.Alloc(sizeof(CqmLogin));
        bkmm((ATL.fd*)((byte*)vqx + 3100), user == null ? null : NewAnsi(user));
        bkmm((ATL.fd*)((byte*)vqx + 3096), password == null ? null : NewAnsi(password));
        *(int*)((byte*)vqx + 3092) = (int)AppRecorder(app);

        QsApi.CqRecorder_Initialize(AppRecorder(app), "VirtualMatrixWorkstation", null, null,
            r => Post(app, () => App_OnInitResult(app, r)));
        return 1;
    }

    /// <summary>
    /// CqmLogin::Login: the session logs in with the login's user and password (bAuto: without asking for them).
    /// The request's answer is at once: no user or password, or accepted; the reply comes to App_OnLoginResult.
    /// </summary>
    internal static e_QS_RESULT bdbq(CqmLogin* login, int bAuto)
    {
        string user = Ansi(bklj((ATL.fe*)((byte*)login + 3100)));
        string password = Ansi(bklj((ATL.fe*)((byte*)login + 3096)));
        if (string.IsNullOrEmpty(user))
            return e_QS_RESULT.QS_RESULT_NO_USERNAME_PASSWORD;
        CVirtualMatrixWorkstationApp* app = s_pApp;
        bool sent = QsApi.CqLogin_Login((CqmRecorder*)*(int*)((byte*)login + 3092), user, password,
            (r, info) => Post(app, () => App_OnLoginResult(app, r)));
        return sent ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE;
    }

    /// <summary>The application's login reply: the PC-RX monitors start (App_OnConnectResult follows), or the refusal is reported.</summary>
    internal static void App_OnLoginResult(CVirtualMatrixWorkstationApp* app, e_CQ_RESULT eResult)
    {
        if (eResult != e_CQ_RESULT.isS_OK)
        {
            aumm(app, e_QS_RESULT.QS_RESULT_FAILURE, eResult);
            return;
        }
        PcrxOperations ops = PcrxOperations.Instance();
        ops.OnRecorderInitalized += AppProxy(app).OnRecorderInitialized;
        ops.OnRecorderTerminated += AppProxy(app).OnRecorderTerminated;
        if (ops.InitializeRecorder() != MQS_RESULT.MQS_OK)
            aumm(app, e_QS_RESULT.QS_RESULT_FAILURE);
    }

    internal static void aumm(CVirtualMatrixWorkstationApp* app, e_QS_RESULT eResult)
    {
        aumm(app, eResult, eResult == e_QS_RESULT.QS_SUCCESS ? e_CQ_RESULT.isS_OK : e_CQ_RESULT.eCQ_ERROR);
    }

    /// <summary>
    /// The end of the start: with the session up, the VMC is initialized for the user and the main dialog is made
    /// and shown; a failure (the login refused, no user given, PC-RX or VMC down) is reported and the program ends.
    /// </summary>
    internal static void aumm(CVirtualMatrixWorkstationApp* app, e_QS_RESULT eResult, e_CQ_RESULT eDetail)
    {
        if (eResult != e_QS_RESULT.QS_SUCCESS)
        {
            uint nMsgId = eResult == e_QS_RESULT.QS_RESULT_PASSWORD_CHANGE_REQUIRED ? 43013u
                : eResult == e_QS_RESULT.QS_RESULT_NO_USERNAME_PASSWORD ? 43014u
                : eDetail == e_CQ_RESULT.eCQ_INVALID_USER || eDetail == e_CQ_RESULT.eCQ_INVALID_PASSWORD ? 43015u : 43016u;
            QsLog.Write(1, LoadString(nMsgId) + " (" + eDetail + ")", 0, 0, 0, "VirtualMatrixWorkstation");
            QSR_MessageBox((CWnd*)MainWnd(app), nMsgId, 42001u, 0, 16, 0u, 0u);
            Environment.ExitCode = 1;
            atkp(MainWnd(app), eResult);
            return;
        }
        VmcOperations vmc = new VmcOperations();
        string user = Ansi(bklj((ATL.fe*)((byte*)vqx + 3100)));
        string password = Ansi(bklj((ATL.fe*)((byte*)vqx + 3096)));
        vmc.InitializeCompleted += (r, p) => Post(app, () => App_OnVmcInitialized(app, r));
        if (vmc.RequestInitialize(user, password) != MQS_RESULT.MQS_OK)
            App_OnVmcInitialized(app, MQS_RESULT.MQS_ERROR);
    }

    /// <summary>The VMC is up: the main dialog is made (modeless, the program's visible window) and shown.</summary>
    internal static void App_OnVmcInitialized(CVirtualMatrixWorkstationApp* app, MQS_RESULT eResult)
    {
        if (eResult != MQS_RESULT.MQS_OK)
        {
            aumm(app, e_QS_RESULT.QS_RESULT_FAILURE, e_CQ_RESULT.eCQ_NOT_READY);
            return;
        }
        CDummyDialog* dummy = MainWnd(app);
        CVirtualMatrixWorkstationDlg* dlg = (CVirtualMatrixWorkstationDlg*)NativeArena.Alloc(sizeof(CVirtualMatrixWorkstationDlg));
        Dlg_Construct(dlg, app);
        *(int*)((byte*)dummy + 148) = (int)dlg;
        CDialog.Create((CDialog*)dlg, IDD_VIRTUALMATRIXWORKSTATION_DIALOG, null);
        Form form = CWnd.GetControl((CWnd*)dlg) as Form;
        if (form != null)
            form.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; App_OnExitRequested(app, s, e); } };
    }

    // The shutdown's steps (aumq/aumr run them): the SDK session ends (aumv follows), the state, a restart.
    internal static int aumu(CVirtualMatrixWorkstationApp* app)
    {
        return QsApi.CqRecorder_Terminate(AppRecorder(app), r => Post(app, () => aumv(app, r))) ? 1 : 0;
    }

    /// <summary>The application's state (1 running, 5 shutting down), which the restart notices read.</summary>
    internal static void aunr(CVirtualMatrixWorkstationApp* app, int nState)
    {
        *(int*)((byte*)app + 52304) = nState;
    }

    /// <summary>Whether the PC-RX monitors are up, so that the shutdown ends them first (aumr) or not (aumq).</summary>
    internal static bool aumn(CVirtualMatrixWorkstationApp* app)
    {
        return *(byte*)((byte*)app + 236) != 0;
    }

    /// <summary>The layout to reload with: the tab the main dialog shows.</summary>
    internal static int aumo(CVirtualMatrixWorkstationApp* app)
    {
        CVirtualMatrixWorkstationDlg* dlg = MainDialog(MainWnd(app));
        return dlg == null ? 0 : (int)dlg->m_eSelectedTab;
    }

    /// <summary>After the shutdown, the restart that was asked for: the program starts again (a computer's restart
    /// or shutdown is not this program's to do, and is written to the log).</summary>
    internal static void aunw(CVirtualMatrixWorkstationApp* app)
    {
        CVirtualMatrixWorkstationApp.RestartLevel level = (CVirtualMatrixWorkstationApp.RestartLevel)(*(int*)((byte*)app + 52300));
        if (level == CVirtualMatrixWorkstationApp.RestartLevel.eRestartApplication)
            System.Diagnostics.Process.Start(System.Reflection.Assembly.GetEntryAssembly().Location, string.Join(" ", Environment.GetCommandLineArgs(), 1, Environment.GetCommandLineArgs().Length - 1));
        else
            QsLog.Write(1, "asked to " + level + "; the computer is left as it is", 0, 0, 0, "VirtualMatrixWorkstation");
    }

    /// <summary>CqmRecorder::Disconnect: the session ends (bWait: the caller goes on without waiting for the reply).</summary>
    internal static void bdcm(CqmRecorder* recorder, bool bWait)
    {
        QsApi.CqLogin_Logout(recorder, r => { });
    }

    // The crash reporter (the handle at +52312): none is installed on this machine.
    internal static bool aulr(int hReporter) { return hReporter != 0 && CrashReport_IsEnabled((VnCrashReportWrapper*)hReporter); }
    internal static VnCrashReportHandler* ault(int hReporter) { return hReporter == 0 ? null : CrashReport_GetHandler((VnCrashReportWrapper*)hReporter); }
    internal static void auon(int hReporter) { auor((VnCrashReportWrapper*)hReporter, 1); }

    internal static AFX_MSGMAP* aulv()
    {
        if (s_appMap == null) s_appMap = AFX_MSGMAP.Create(null);
        return s_appMap;
    }

    // The hidden main window's members: the SDK's notices handed on to the main dialog, the end of the program.

    /// <summary>The shutdown is over: the windows close and the message loop ends (with the result's code).</summary>
    internal static void atkp(CDummyDialog* dummy, e_QS_RESULT eResult)
    {
        CVirtualMatrixWorkstationDlg* dlg = MainDialog(dummy);
        if (dlg != null) CWnd.DestroyWindow((CWnd*)dlg);
        if (eResult != e_QS_RESULT.QS_SUCCESS && Environment.ExitCode == 0) Environment.ExitCode = 2;
        CWnd.DestroyWindow((CWnd*)dummy);
        Application.ExitThread();
    }

    internal static void atkp(CDummyDialog* dummy, MQS_RESULT eResult)
    {
        atkp(dummy, eResult == MQS_RESULT.MQS_OK ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE);
    }

    /// <summary>Reload: the main dialog shows the tab it had.</summary>
    internal static void atke(CDummyDialog* dummy, int nTab, int nTabAgain)
    {
        CVirtualMatrixWorkstationDlg* dlg = MainDialog(dummy);
        if (dlg == null) return;
        dlg->m_eSelectedTab = (CVirtualMatrixWorkstationDlg.eTabPageType)nTab;
        autc(dlg);
    }

    /// <summary>The Nucleus asks for a restart: the shutdown runs.</summary>
    internal static void atkq(CDummyDialog* dummy)
    {
        App_OnExitRequested(s_pApp, null, EventArgs.Empty);
    }

    internal static void atkr(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoCommandFromControl* pMoreInfo) { Notice(dummy, "command from a control", eResult); }

    internal static void atks(CDummyDialog* dummy, s_QS_MoreInfoDisplayMessageBox* pMoreInfo)
    {
        CVirtualMatrixWorkstationDlg* dlg = MainDialog(dummy);
        if (dlg != null) avce(dlg, pMoreInfo);
    }

    internal static void atkt(CDummyDialog* dummy) { Notice(dummy, "the session was closed", e_QS_RESULT.QS_SUCCESS); }

    /// <summary>A restart of the application or the computer that the application does not run itself: the user is told.</summary>
    internal static void atku(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoRestartApplication* pMoreInfo) { QSR_MessageBox((CWnd*)MainDialog(dummy), 43020u, 42001u, 0, 64, 0u, 0u); }
    internal static void atkv(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoRestartComputer* pMoreInfo) { QSR_MessageBox((CWnd*)MainDialog(dummy), 43021u, 42001u, 0, 64, 0u, 0u); }
    internal static void atkw(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoAutoStartControl* pMoreInfo) { Notice(dummy, "a control started by itself", eResult); }

    /// <summary>The user's actions changed: the main dialog's pages follow what the user may do.</summary>
    internal static void atkx(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoActionListChanged* pMoreInfo)
    {
        CVirtualMatrixWorkstationDlg* dlg = MainDialog(dummy);
        if (dlg != null) autc(dlg);
    }

    internal static void atky(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoNucleusStateChanged* pMoreInfo) { Notice(dummy, "the Nucleus's state changed", eResult); }
    internal static void atkz(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoAlarm* pMoreInfo) { Notice(dummy, "an alarm", eResult); }
    internal static void atla(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MoreInfoUserInterfaceSettingsChanged* pMoreInfo) { Notice(dummy, "the user interface settings changed", eResult); }

    internal static void atlb(CDummyDialog* dummy, e_QS_RESULT eResult, s_QS_MsgFPS* pFpsData)
    {
        CVirtualMatrixWorkstationDlg* dlg = MainDialog(dummy);
        if (dlg != null) avcj(dlg, eResult, pFpsData);
    }

    private static void Notice(CDummyDialog* dummy, string what, e_QS_RESULT eResult)
    {
        QsLog.Write(3, "notice: " + what + " (" + eResult + ")", 0, 0, 0, "VirtualMatrixWorkstation");
    }
}
