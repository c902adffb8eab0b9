// Stand-in for the native SDK's debug-output error level (e_QS_ERROR).
public enum e_QS_ERROR
{
    QS_ERROR = 1,
}
