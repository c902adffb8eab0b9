// Stand-in for the native SDK's QS_INFO_TYPE: the kinds of reply buffers, with only the members that the code names.
public enum QS_INFO_TYPE : uint
{
    QS_MORE_INFO_GET_ALARM_MACRO_LIST = 8070
}
