using System.Threading;

namespace DalvaTo
{
    public partial class CvnTreeController
    {
        /// <summary>
        /// Creates the SDK's tree controller and the tree of the system under the Nucleus item,
        /// which becomes the root. With postCallbacks, the listener's callbacks are posted to the
        /// synchronization context that is current now.
        /// </summary>
        public unsafe CvnTreeController([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool postCallbacks)
        {
            m_hListener = new TreeControllerListener();
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_hAskerPool = new CvnAskerPool();
            m_treeControllerPtr = (System.IntPtr)CxTreeController.Create(m_hListener.PostTreeItemEventToMainThread);
            m_pRootItem = CxTreeController.BuildRootItem();
        }

        ~CvnTreeController()
        {
            Dispose(false);
        }

        /// <summary>
        /// Makes the given item the root that RootItem and the searches start from.
        /// </summary>
        public virtual unsafe MqsResult SetRootItem(CvnTreeItem rootItem)
        {
            if (rootItem == null || rootItem.GetItemPtr() == null)
                return MqsResult.NotValid;
            m_pRootItem = rootItem.GetItemPtr();
            return MqsResult.OK;
        }
    }
}
