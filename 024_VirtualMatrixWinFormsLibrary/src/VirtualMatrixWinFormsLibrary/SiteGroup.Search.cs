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

        // A style picked on the sort-and-display panel closes the panel; the tree stand-in shows
        // each device by its text and takes no display style.
        private void OnChangeSortAndDisplay(CqxClusterCollectionItem.EDeviceDispalyStyle eType)
        {
            if (m_pHideSortAndDisplayTimer != null)
                m_pHideSortAndDisplayTimer.Start();
        }
    }
}
