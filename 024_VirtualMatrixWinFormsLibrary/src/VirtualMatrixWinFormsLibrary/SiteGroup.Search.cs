using System;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The short-number entry and the sort-and-display choice of the groups tree.
    /// </summary>
    public partial class SiteGroup
    {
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
