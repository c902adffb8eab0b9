/*
 * Replies here are keyed by reply kind and the tree item's unique ID, so requests of one kind for
 * different items can wait at the same time. Events are registered per kind and carry the item
 * rebuilt as a CvnTreeItem.
 */
using System;

namespace DalvaTo
{
    /// <summary>
    /// The tree controller's listener: replies to fill, delete and unlink requests, and the tree
    /// item events that the controller posts to the main thread, go to the registered callbacks.
    /// </summary>
    internal unsafe class TreeControllerListener : ReplyManager, CxiTreeController.ITreeControllerListener
    {
        public enum ReplyKind
        {
            FillItemChildList = 1,
            DeleteAllItemChildren = 2,
            UnlinkItem = 3,
        }

        public enum EventKind
        {
            TreeItemEvent = 1,
            ItemAboutToBeDeleted = 2,
        }

        public void PrepareEvent(EventKind kind, Delegate eventCallback)
        {
            RegisterEvent((int)kind, eventCallback);
        }

        /// <summary>
        /// Returns false when the same kind is already pending for this item ID; the earlier
        /// callback stays registered.
        /// </summary>
        public bool PrepareReply(ReplyKind kind, uint uniqueItemID, Delegate replyCallback)
        {
            return RegisterNewReply((int)kind, uniqueItemID, replyCallback);
        }

        /// <summary>
        /// The event is performed at once through PerformEvent with the item and its event data,
        /// and true is returned in every case.
        /// </summary>
        public virtual bool PostTreeItemEventToMainThread(CxTreeItem* pTreeItem, uint nEventData, bool bSend)
        {
            PerformEvent((int)EventKind.TreeItemEvent, new object[] { CvnTreeItem.BuildCvnTreeItemFromPtr(pTreeItem), nEventData });
            return true;
        }

        public virtual void OnFillItemChildListReply(CxTreeItem* pItem, CxTreeItem.Request eRequest, e_CQ_RESULT result)
        {
            // The reply's context is the item's own unique ID, which must match the uniqueItemID
            // given to PrepareReply; the children kind sent is always TxSites.
            PerformReply((int)ReplyKind.FillItemChildList, pItem->m_uniqueID,
                new object[] { ResultBuilder.ToManaged(result), CvnTreeItem.BuildCvnTreeItemFromPtr(pItem), ChildrenKind.TxSites });
        }

        public virtual void OnDeleteAllItemChildrenReply(CxTreeItem* pItem, e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.DeleteAllItemChildren, pItem->m_uniqueID, new object[] { ResultBuilder.ToManaged(result), CvnTreeItem.BuildCvnTreeItemFromPtr(pItem) });
        }

        public virtual void OnUnlinkItemReply(CxTreeItem* pItem, e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.UnlinkItem, pItem->m_uniqueID, new object[] { ResultBuilder.ToManaged(result), CvnTreeItem.BuildCvnTreeItemFromPtr(pItem) });
        }

        public virtual void OnItemAboutToBeDeletedEvent(CxTreeItem* pItem)
        {
            PerformEvent((int)EventKind.ItemAboutToBeDeleted, new object[] { CvnTreeItem.BuildCvnTreeItemFromPtr(pItem) });
        }
    }
}
