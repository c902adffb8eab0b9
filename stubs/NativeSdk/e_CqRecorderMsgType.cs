// Stand-in for the native SDK's e_CqRecorderMsgType: what a call to the recorder asks for, with only the members that the code names.
public enum e_CqRecorderMsgType : uint
{
    // Gives back the block of a get-list-of-sites reply (225, as 024's ManualRecord.cs frees it).
    CQ_REC_FREE_GET_LIST_OF_SITES = 225
}
