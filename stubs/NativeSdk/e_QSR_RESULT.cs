// Stand-in for the native runtime's result code e_QSR_RESULT: the members that the parts name.
public enum e_QSR_RESULT
{
    e_QSRR_SUCCESS = 0,
    e_QSRR_FAILURE = 1,
}
