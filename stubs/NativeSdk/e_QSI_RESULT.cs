// Stand-in for the native SDK's e_QSI_RESULT (the result of the QSI_* session functions).
public enum e_QSI_RESULT
{
    QSI_SUCCESS = 0,
    QSI_FAILURE = 1
}
