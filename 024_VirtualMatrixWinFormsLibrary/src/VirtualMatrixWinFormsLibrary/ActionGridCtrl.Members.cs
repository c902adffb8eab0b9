using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>The state of one action of a group: on or off.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct s_ActionState
	{
		public int bIsActive;
	}

	/// <summary>A root row's action kind.</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct s_ItemAction
	{
		public int iQeType;
	}

	/// <summary>The click on an action cell of the group-action grid, filling the grid, and its clean-up.</summary>
	public partial class ActionGridCtrl
	{
		private readonly List<IntPtr> m_aRowActions = new List<IntPtr>();

		/// <summary>
		/// Shows the groups' actions, one row per action type in the order of the first group's block: the actions grid
		/// names them; the groups grid has a column per group (tagged with its s_QS_GroupSettings) whose cells show
		/// and turn the group's action on or off in place (aGroupActions holds a s_QS_MoreInfoGetGroupAuthorization
		/// per group, in the groups' order).
		/// </summary>
		public unsafe void ShowGroupsActions(s_QS_MoreInfoGetListOfGroups* pGroups, List<IntPtr> aGroupActions)
		{
			m_listCtrl.Items.Clear();
			m_listCtrl.Columns.Clear();
			m_aActions.Clear();
			foreach (IntPtr p in m_aRowActions)
				NativeArena.Free(p.ToPointer());
			m_aRowActions.Clear();
			if (aGroupActions.Count == 0)
				return;
			m_listCtrl.Columns.Add("", m_bSide ? m_nActionsColumnWidth : 1);
			if (!m_bSide)
			{
				SetColumnsWidth((int)pGroups->nGroups, true);
				for (int g = 0; g < pGroups->nGroups; g++)
					m_listCtrl.Columns.Add(new ColumnHeader { Text = new string(pGroups->pGroups[g].GroupName1.szName), Width = m_nColumnWidth, Tag = (IntPtr)(pGroups->pGroups + g) });
			}
			s_QS_MoreInfoGetGroupAuthorization* pFirst = (s_QS_MoreInfoGetGroupAuthorization*)aGroupActions[0].ToPointer();
			for (int a = 0; a < pFirst->nActions; a++)
			{
				int eAction = pFirst->pActions[a].eActionType;
				VelverioGridItem pRow = new VelverioGridItem(m_bSide ? new string(pFirst->pActions[a].szName) : "", null);
				s_ItemAction* pItem = (s_ItemAction*)NativeArena.Alloc(sizeof(s_ItemAction));
				pItem->iQeType = eAction;
				m_aRowActions.Add((IntPtr)pItem);
				pRow.Tag = (IntPtr)pItem;
				if (!m_bSide)
				{
					foreach (IntPtr pBlock in aGroupActions)
					{
						s_QS_MoreInfoGetGroupAuthorization* pGroup = (s_QS_MoreInfoGetGroupAuthorization*)pBlock.ToPointer();
						VelverioGridItem.VelverioGridSubItem pCell = new VelverioGridItem.VelverioGridSubItem(pRow, "");
						for (int i = 0; i < pGroup->nActions; i++)
						{
							if (pGroup->pActions[i].eActionType == eAction)
							{
								pCell.Tag = (IntPtr)(&pGroup->pActions[i].bIsActive);
								pCell.ImageIndex = pGroup->pActions[i].bIsActive != 0 ? m_nImageActionOnIdx : m_nImageActionOffIdx;
							}
						}
						pRow.SubItems.Add(pCell);
					}
				}
				m_aActions.Add(pRow);
				AddItem(pRow);
			}
			m_bDataModified = false;
		}

		/// <summary>A click on an action cell turns the action on or off, shows it, and tells the grid changed.</summary>
		private unsafe void OnActionClicked(VelverioGridItem.VelverioGridSubItem pSubItem)
		{
			if (pSubItem == null || pSubItem.Tag == null)
				return;
			s_ActionState* pAState = (s_ActionState*)((IntPtr)pSubItem.Tag).ToPointer();
			if (pAState == null)
				return;
			pAState->bIsActive = pAState->bIsActive != 0 ? 0 : 1;
			pSubItem.ImageIndex = pAState->bIsActive != 0 ? m_nImageActionOnIdx : m_nImageActionOffIdx;
			m_bDataModified = true;
			raise_OnGridModified();
		}

		private void ReleaseManagedResources()
		{
			m_aActions.Clear();
			if (components != null)
				components.Dispose();
		}
	}
}
