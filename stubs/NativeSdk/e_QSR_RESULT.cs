// Stand-in for the native runtime's result code e_QSR_RESULT: the members that the parts name.
public enum e_QSR_RESULT
{
    e_QSRR_SUCCESS = 0,
    e_QSRR_FAILURE = 1,
    QSR_RESULT_OK = 0,
    QSR_OK = 0,
    QSR_RESULT_SOCKET_ERROR = 2,
    QSR_NOT_SUPPORTED = 3,
    QSR_NOT_IMPLEMENTED = 4,
}
