// Stand-in for the native SDK's enum e_QS_ConnectionActionType (the last connect/disconnect action on a monitor stream).
public enum e_QS_ConnectionActionType
{
}
