/*
 * Static wrappers that pass tree items, tree controllers and settings objects to their native
 * release calls, and post a tree item event with its data word to a controller.
 */
using System;

namespace DalvaTo
{
    /// <summary>
    /// The native calls of the tree controller and the settings.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        public static void ReleaseTreeItem(CxTreeItem* pItem)
        {
            CxTreeItem.Release(pItem);
        }

        public static void ReleaseTreeController(CxiTreeController* pController)
        {
            // The interface pointer is cast to the controller type that Release takes.
            CxTreeController.Release((CxTreeController*)pController);
        }

        public static void PostTreeItemEvent(CxTreeController* pController, CxTreeItem* pTreeItem, uint nEventData)
        {
            CxTreeController.PostTreeItemEvent(pController, pTreeItem, nEventData);
        }

        public static void ReleaseSettings(CqxiSettings* pSettings)
        {
            QsApi.Release(pSettings);
        }
    }
}
