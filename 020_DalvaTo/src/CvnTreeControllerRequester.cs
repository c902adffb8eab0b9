/*
 * Exposes a CvnTreeController through ICvnTreeController, forwarding the root, pointer and item
 * searches to it directly. Load, unload and unlink each keep one TaskCompletionSource field for
 * the pending call; their reply handlers take the source, clear the field and then complete the
 * task with the reply's result, so each kind has at most one pending task at a time.
 */
using System;
using System.Threading.Tasks;

namespace DalvaTo
{
    public class CvnTreeControllerRequester : ICvnTreeController, IDisposable
    {
        private CvnTreeController m_performer;
        /// <summary>
        /// Null when no load of children is pending; the unload and unlink fields below follow the
        /// same rule.
        /// </summary>
        private TaskCompletionSource<MqsResult> m_loadChildrenTasker;
        private TaskCompletionSource<MqsResult> m_unloadAllChildrenTasker;
        private TaskCompletionSource<MqsResult> m_unlinkItemTasker;

        public CvnTreeControllerRequester()
        {
            m_performer = new CvnTreeController(false);
            m_loadChildrenTasker = null;
            m_unloadAllChildrenTasker = null;
            m_unlinkItemTasker = null;
        }

        ~CvnTreeControllerRequester()
        {
            Dispose(false);
        }

        public virtual IntPtr GetControllerPtr()
        {
            return m_performer.GetControllerPtr();
        }

        public virtual MqsResult SetRootItem(CvnTreeItem rootItem)
        {
            return m_performer.SetRootItem(rootItem);
        }

        public virtual CvnTreeItem RootItem
        {
            get
            {
                return m_performer.RootItem;
            }
        }

        public virtual CvnTreeItem SearchTreeItem(UInt32 uniqueItemID)
        {
            return m_performer.SearchTreeItem(uniqueItemID);
        }

        public virtual CvnTreeItem SearchParentTreeItem(UInt32 uniqueItemID)
        {
            return m_performer.SearchParentTreeItem(uniqueItemID);
        }

        /// <summary>
        /// Clearing the field before SetResult lets a continuation that runs inline start a new
        /// load without its source being wiped afterwards; with no pending source, tasker is null
        /// and SetResult throws NullReferenceException.
        /// </summary>
        private void OnLoadChildrenReply(MqsResult result, CvnTreeItem treeItem, ChildrenKind request)
        {
            TaskCompletionSource<MqsResult> tasker = null;

            tasker = m_loadChildrenTasker;
            m_loadChildrenTasker = null;

            tasker.SetResult(result);
        }

        private void OnUnloadAllChildrenReply(MqsResult result, CvnTreeItem treeItem)
        {
            TaskCompletionSource<MqsResult> tasker = null;

            tasker = m_unloadAllChildrenTasker;
            m_unloadAllChildrenTasker = null;

            tasker.SetResult(result);
        }

        private void OnUnlinkItemReply(MqsResult result, CvnTreeItem treeItem)
        {
            TaskCompletionSource<MqsResult> tasker = null;

            tasker = m_unlinkItemTasker;
            m_unlinkItemTasker = null;

            tasker.SetResult(result);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposes the controller whether or not disposing is true.
            IDisposable performer = m_performer;
            if (performer != null)
                performer.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
