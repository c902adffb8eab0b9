// Stand-in for the native SDK's enum e_QS_SetRequest: the members that the code names.
public enum e_QS_SetRequest
{
    eQS_SetRequest_Add = 1,
    eQS_SetRequest_Modify = 2,
    DELETE_MONITOR = 3,
}
