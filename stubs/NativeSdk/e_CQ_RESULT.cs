// Stand-in for the native SDK's result code e_CQ_RESULT. The stand-in numbers its error codes as the
// managed MqsResult does; isS_OK is success.
public enum e_CQ_RESULT
{
    isS_OK = 0,
    eCQ_UNSUPPORTED = 1,
    eCQ_NOT_VALID = 6,
    eCQ_NOTAUTHORIZED = 7,
    eCQ_PARAMERROR = 16,
    eCQ_INVALID_USER = 19,
    eCQ_INVALID_PASSWORD = 20,
    eCQ_NOT_READY = 35,
    eCQ_NOT_FOUND = 48,
    eCQ_ALREADY_PENDING = 50,
    eCQ_ERROR = 255,
}
