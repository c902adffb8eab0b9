// Stand-in for the native SDK's e_QS_GetRecordingMode (how a recording range is asked for); values travel unread.
public enum e_QS_GetRecordingMode
{
}
