// Stand-in for the native SDK's enum e_QS_ConnectionActionType: the members that the code names.
public enum e_QS_ConnectionActionType
{
}
