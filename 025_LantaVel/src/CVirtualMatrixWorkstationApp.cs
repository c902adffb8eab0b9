using System;
using System.Runtime.InteropServices;
using LorraVel.ManagedUtil;

/// <summary>
/// The workstation's application object (a CqmWinApp, the Cqm kit's CWinApp), laid out as its Module1 functions
/// read it: the main window (the hidden CDummyDialog) at +32, the delegate map of its managed handlers at +204
/// (the proxy's gcroot at +208), the quit event at +220, a value handed to the log at +224, the connected and
/// reloading flags at +236 and +237, the Cqm kit's recorder (the SDK session) at +240, the restart level at
/// +52300, the application state at +52304, the termination timer's gcroot at +52308 and the crash reporter at
/// +52312.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52316)]
internal unsafe struct CVirtualMatrixWorkstationApp
{
    /// <summary>What the shutdown ends in: nothing more, a restart of the application, of the computer, or a shutdown.</summary>
    internal enum RestartLevel
    {
        eNone = 0,
        eRestartApplication = 1,
        eRestartComputer = 2,
        eShutdown = 3,
    }

    /// <summary>The managed handlers of the application (msclr's delegate map): each calls its Module1 function.</summary>
    internal sealed class delegate_proxy_type
    {
        private readonly IntPtr m_pNativeTarget;

        internal delegate_proxy_type(CVirtualMatrixWorkstationApp* pNativeTarget) { m_pNativeTarget = (IntPtr)pNativeTarget; }

        private CVirtualMatrixWorkstationApp* App { get { return (CVirtualMatrixWorkstationApp*)m_pNativeTarget; } }

        internal void OnTerminationTimerTick(object o, EventArgs e) { Module1.aumy(App, o, e); }
        // The VMC's reply comes on a pool thread: the end of the shutdown runs on the UI thread.
        internal void OnVmcTerminated(MQS_RESULT eResult, IntPtr ptrNotUsed) { CVirtualMatrixWorkstationApp* app = App; Module1.Post(app, () => Module1.aumx(app, eResult, ptrNotUsed)); }
        internal void OnRecorderTerminated(e_QS_RESULT eResult, IntPtr ptrNotUsed) { Module1.aumt(App, eResult, ptrNotUsed); }
        internal void OnRecorderInitialized(e_QS_RESULT eResult, IntPtr ptrNotUsed) { Module1.App_OnConnectResult(App, eResult, ptrNotUsed); }
        internal void OnExitRequested(object sender, EventArgs e) { Module1.App_OnExitRequested(App, sender, e); }
        internal void OnRestartRequested(object sender, EventArgs e) { Module1.App_OnRestartRequested(App, sender, e); }
        internal void OnReloadRequested(object sender, EventArgs e) { Module1.App_OnReloadRequested(App, sender, e); }
    }
}

/// <summary>
/// The application's hidden main window (MFC's m_pMainWnd): the SDK's notices to the application end here and
/// are handed on to the main dialog (+148), and the end of the shutdown closes the program.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 152)]
internal struct CDummyDialog
{
}
