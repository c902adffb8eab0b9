// Stand-in for the native runtime's result code e_QSR_RESULT: the members that the parts name.
public enum e_QSR_RESULT
{
    e_QSRR_SUCCESS = 0,
    e_QSRR_FAILURE = 1,
    QSR_OK = 0,
    e_QSR_NO_ERROR = 0,
    QSR_FAILED = 1,
    QSR_GENERIC_ERROR,
    QSR_UNKNOWN,
    QSR_RES_UNKNOWN = QSR_UNKNOWN,
    QSR_TIMEOUT,
    QSR_NOT_AUTHORIZED,
    QSR_UNAUTHORIZED = QSR_NOT_AUTHORIZED,
    QSR_ERROR_OPERATION_CANCELED,
    QSR_PTZ_PRESET_NOT_FOUND,
    QSR_WPC_ENCODER_SERVER_ERROR,
}
