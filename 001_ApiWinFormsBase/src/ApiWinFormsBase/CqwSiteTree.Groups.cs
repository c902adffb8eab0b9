using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The groups tree's half of CqwSiteTree (used by 024's SiteGroup): starting the tree on the
	/// recorder's session, whether it holds any item, and the search over the items' texts.
	/// </summary>
	public partial class CqwSiteTree
	{
		private List<IntPtr> m_lstSearchResult;
		private string m_strSearchCriteria;
		private int m_nSearchIndex;

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool InitializeGroupsTree()
		{
			return Initialize(CqwRecorder.GetCqRecorder(), false, "Groups") == e_CQ_RESULT.eCQ_SUCCEED;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEmpty()
		{
			return Tree.Nodes.Count == 0;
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
	}
}
