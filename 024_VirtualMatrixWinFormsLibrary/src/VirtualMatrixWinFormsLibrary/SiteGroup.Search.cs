using System;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The groups tree's start, the short-number entry and the sort-and-display choice of the groups tree.
    /// </summary>
    public partial class SiteGroup
    {
        // The groups tree has loaded: the search and the display choice act on it.
        private void OnTreeGroupsInitialized(CqwSiteTree pSiteTree, LorraVel.ManagedUtil.MQS_RESULT eResult)
        {
            m_bInitialized = eResult == LorraVel.ManagedUtil.MQS_RESULT.MQS_OK;
        }

        // Jumps to the first device whose text holds the typed number and selects it.
        private unsafe void SecondaryIdGo()
        {
            string strId = m_txtSecondaryId.Text.Trim();
            if (!m_bInitialized || strId.Length == 0)
                return;
            CxTreeItem* pItem = GetNextItemInSearch(strId, true);
            if (pItem != null)
                m_treeSiteGroup.Select(pItem);
        }

        // A style picked on the sort-and-display panel relabels the tree's devices in it and closes the panel.
        private void OnChangeSortAndDisplay(CqxClusterCollectionItem.EDeviceDispalyStyle eType)
        {
            m_treeSiteGroup.SetDeviceDisplayStyle(eType);
            if (m_pHideSortAndDisplayTimer != null)
                m_pHideSortAndDisplayTimer.Start();
        }
    }
}
