// Stand-in for the native SDK's debug-output level (e_QS_LEVEL): the members that the code names.
public enum e_QS_LEVEL
{
    QS_LEVEL_NONE = 0,
    QS_LEVEL_ERROR,
    QS_LEVEL_WARNING,
    QS_LEVEL_INFO,
    QS_LEVEL_DEBUG,
}
