/*
 * Static helpers over CvnTreeItem trees: one wraps a base item in an enumerable TreeItemRange, and
 * the other passes a predicate search on to Module1.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DalvaTo;
using LorraVel.ManagedUtil;

namespace DalvaTo
{
	public abstract class TreeUtil
	{
		/// <summary>
		/// When this delegate crosses into unmanaged code, its bool return is marshaled as a single
		/// byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public delegate bool TreeItemPredicate(CvnTreeItem treeItem);

		public static IEnumerable<CvnTreeItem> GetTreeContentItems(CvnTreeItem baseItem)
		{
			return new TreeItemRange(baseItem);
		}

		public static CvnTreeItem SearchTreeItem(CvnTreeItem baseItem, TreeItemPredicate predicate)
		{
			return Module1.SearchByPredicate(baseItem, predicate);
		}
	}
}
