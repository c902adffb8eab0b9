using System.Runtime.InteropServices;

// Stand-in for the native SDK's bookmark record set and its listener contract.
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CqxiBookmarksRecordSet
{
    public unsafe interface IListener
    {
        void OnActivateBookmarksRecordSetReply(e_CQ_RESULT cqResult);
        void OnDeactivateBookmarksRecordSetReply(e_CQ_RESULT cqResult);
        void OnNewBookmarkRecordEvent(sbyte* pszBookmarkXml);
    }
}
