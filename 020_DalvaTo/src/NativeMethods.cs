using System;

namespace DalvaTo
{
    /// <summary>
    /// The native calls of the tree controller and the settings, and the searches of the tree.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        public static void ReleaseTreeItem(CxTreeItem* pItem)
        {
            CxTreeItem.Release(pItem);
        }

        public static void ReleaseTreeController(CxiTreeController* pController)
        {
            CxTreeController.Release((CxTreeController*)pController);
        }

        public static void PostTreeItemEvent(CxTreeController* pController, CxTreeItem* pTreeItem, uint nEventData)
        {
            CxTreeController.PostTreeItemEvent(pController, pTreeItem, nEventData);
        }

        public static CvnTreeItem SearchByUniqueID(CvnTreeItem root, uint uniqueItemID)
        {
            return root == null ? null : Module1.nqj(root, item => item.UniqueID == uniqueItemID);
        }

        public static CvnTreeItem SearchParentByChildUniqueID(CvnTreeItem root, uint uniqueItemID)
        {
            return root == null ? null : Module1.nqj(root, item =>
            {
                foreach (CvnTreeItem child in item.Children)
                    if (child.UniqueID == uniqueItemID)
                        return true;
                return false;
            });
        }

        public static void ReleaseSettings(CqxiSettings* pSettings)
        {
            QsApi.Release(pSettings);
        }

        /// <summary>
        /// The settings object is ready once made, and active once its activation is answered.
        /// </summary>
        public static CqxSettings.eCurrentState GetCurrentState(CqxSettings* pSettings)
        {
            return *(int*)pSettings == QsApi.StatusOn ? CqxSettings.eCurrentState.ready_and_active : CqxSettings.eCurrentState.ready;
        }
    }
}
