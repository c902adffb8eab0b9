// Stand-in for the Cmx control library's enum MsgBoxGroup: the members that the code names.
public enum MsgBoxGroup
{
}
