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
}
