using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The groups tree's half of CqwSiteTree (used by 024's SiteGroup): starting the tree on the
	/// recorder's session, whether it holds any item, the search over the items' texts, and the
	/// style the devices are shown in (name, secondary ID, or both in either order).
	/// </summary>
	public partial class CqwSiteTree
	{
		private CqxClusterCollectionItem.EDeviceDispalyStyle m_eDeviceDisplayStyle;
		private List<IntPtr> m_lstSearchResult;
		private string m_strSearchCriteria;
		private int m_nSearchIndex;

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool InitializeGroupsTree()
		{
			// The session's recorder: the one the host started the library with, else this library's own.
			CqRecorder* pRecorder = CqwLoader.GetInstance((sbyte*)null).Recorder;
			if (pRecorder == null)
				pRecorder = CqwRecorder.GetCqRecorder();
			// A groups tree: the native tree serves it the system's device groups with their devices.
			m_eTreeType = TreeType.Groups;
			return Initialize(pRecorder, false, "Groups") == e_CQ_RESULT.eCQ_SUCCEED;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEmpty()
		{
			return Tree.Nodes.Count == 0;
		}

		// Shows every device of the tree in the style, from its name and secondary ID.
		public void SetDeviceDisplayStyle(CqxClusterCollectionItem.EDeviceDispalyStyle eStyle)
		{
			m_eDeviceDisplayStyle = eStyle;
			RelabelNodes(Tree.Nodes);
		}

		private unsafe void RelabelNodes(System.Windows.Forms.TreeNodeCollection nodes)
		{
			foreach (System.Windows.Forms.TreeNode node in nodes)
			{
				if (node.Tag is IntPtr)
					node.Text = ItemText((CxTreeItem*)((IntPtr)node.Tag).ToPointer());
				RelabelNodes(node.Nodes);
			}
		}

		// An item's text: its name, or for a device the name and/or secondary ID in the display style.
		private unsafe string ItemText(CxTreeItem* pItem)
		{
			string strName = new string(pItem->m_name);
			if (pItem->m_eType != CxTreeItem.ItemType.eDEVICE)
				return strName;
			string strID = new string(pItem->m_secondaryID);
			switch (m_eDeviceDisplayStyle)
			{
				case CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_ID:
					return strID;
				case CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_NAME_ID:
					return strName + " - " + strID;
				case CqxClusterCollectionItem.EDeviceDispalyStyle.INIT_DEVICE_ID_NAME:
					return strID + " - " + strName;
				default:
					return strName;
			}
		}

		// The items whose text holds the criteria (case aside), in the tree's order.
		public List<IntPtr> Search(string sSearchCriteria)
		{
			List<IntPtr> vtFoundItems = new List<IntPtr>();
			SearchNodes(Tree.Nodes, sSearchCriteria, vtFoundItems);
			return vtFoundItems;
		}

		private static void SearchNodes(System.Windows.Forms.TreeNodeCollection nodes, string sSearchCriteria, List<IntPtr> vtFoundItems)
		{
			foreach (System.Windows.Forms.TreeNode node in nodes)
			{
				if (node.Tag is IntPtr && node.Text.IndexOf(sSearchCriteria, StringComparison.OrdinalIgnoreCase) >= 0)
					vtFoundItems.Add((IntPtr)node.Tag);
				SearchNodes(node.Nodes, sSearchCriteria, vtFoundItems);
			}
		}

		// The next match of the criteria, starting over when they change or on bForceReset; null
		// after the last one. The found item is scrolled into view.
		public unsafe CxTreeItem* GetNextItemInSearch(string sSearchCriteria, [MarshalAs(UnmanagedType.U1)] bool bForceReset)
		{
			if (bForceReset || m_lstSearchResult == null || m_strSearchCriteria != sSearchCriteria)
			{
				m_lstSearchResult = Search(sSearchCriteria);
				m_strSearchCriteria = sSearchCriteria;
				m_nSearchIndex = -1;
			}
			if (m_nSearchIndex + 1 >= m_lstSearchResult.Count)
				return null;
			m_nSearchIndex++;
			CxTreeItem* pItem = (CxTreeItem*)m_lstSearchResult[m_nSearchIndex].ToPointer();
			this.EnsureVisible(pItem);
			this.UpdateTreeNode(pItem);
			return pItem;
		}

		// The match before the current one of the last search (the native tree's step back); null before the first.
		internal unsafe CxTreeItem* StepBackInSearch()
		{
			if (m_lstSearchResult == null || m_nSearchIndex <= 0)
				return null;
			return (CxTreeItem*)m_lstSearchResult[--m_nSearchIndex].ToPointer();
		}
	}
}
