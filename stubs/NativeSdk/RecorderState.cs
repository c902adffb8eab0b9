/// <summary>
/// Stand-in for the state behind the native recorder (CqRecorder): whether it is initialized,
/// the application, and the user who is logged in.
/// </summary>
public sealed class RecorderState
{
    public bool Initialized;
    public string AppName;
    public string MyIP;
    public QsSystem.User User;
    /// <summary>The RX site this recorder receives for (see QsApi.Rx.cs), and where its messages go.</summary>
    public QsSystem.QsSite RxSite;
    public QsApi.RecorderMessage Listener;
    /// <summary>Whether the session measures frames per second (QSI_StartFps).</summary>
    public bool Fps;
}
