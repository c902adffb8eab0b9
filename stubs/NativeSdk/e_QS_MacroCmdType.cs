// Stand-in for the native SDK's enum e_QS_MacroCmdType (the kind of a macro command): the members that the code names.
public enum e_QS_MacroCmdType
{
    QS_CMD_MACRO_PAUSE
}
