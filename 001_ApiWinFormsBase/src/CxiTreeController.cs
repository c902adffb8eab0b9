/*
 * Declares the tree controller listener inside a struct fixed at 20 bytes; its callbacks take
 * CxTreeItem pointers.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 20)]
public unsafe struct CxiTreeController
{
	unsafe public interface ITreeControllerListener
	{
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe bool PostTreeItemEventToMainThread(CxTreeItem* pTreeItem, uint nEventData, [MarshalAs(UnmanagedType.U1)] bool bSend);
		/// <summary>
		/// Unlike the delete and unlink replies, the fill reply also passes the CxTreeItem.Request
		/// it answers.
		/// </summary>
		unsafe void OnFillItemChildListReply(CxTreeItem* pItem, CxTreeItem.Request eRequest, e_CQ_RESULT result);
		unsafe void OnDeleteAllItemChildrenReply(CxTreeItem* pItem, e_CQ_RESULT result);
		unsafe void OnUnlinkItemReply(CxTreeItem* pItem, e_CQ_RESULT result);
		unsafe void OnItemAboutToBeDeletedEvent(CxTreeItem* pItem);
	} // ITreeControllerListener
}; // CxiTreeController
