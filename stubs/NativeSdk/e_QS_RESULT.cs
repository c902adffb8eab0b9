// Stand-in for the native client SDK's result code (e_QS_RESULT): the members that the parts name.
// The success spellings of the different SDK versions share the value 0.
public enum e_QS_RESULT
{
    QS_SUCCESS = 0,
    QS_RESULT_OK = 0,
    e_QS_OK = 0,
    QS_AR_SUCCESS = 0,
    QS_RESULT_FAILURE = 1,
    QS_RESULT_PASSWORD_CHANGE_REQUIRED,
    QS_RESULT_NO_USERNAME_PASSWORD,
}
