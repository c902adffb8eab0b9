using System;
using System.Runtime.InteropServices;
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

	/// <summary>The click on an action cell of the group-action grid, and its clean-up.</summary>
	public partial class ActionGridCtrl
	{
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
