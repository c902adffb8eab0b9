// Stand-in for the native SDK's enum e_CQ_RESULT: the members that the code names.
public enum e_CQ_RESULT
{
}
