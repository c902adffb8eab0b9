/*
 * Keeps each native settings object and site tree as a pointer-sized block whose managed state
 * NativeObject.State finds again; most requests check that state at once, then post the work to
 * QsSystem's thread and answer through the object's listener. A settings object becomes Active
 * only when its posted activation finds a logged-in user and the site. LoadTree builds the root
 * from CxTreeController, adds each site's maps unless it is a groups tree, and then calls
 * OnPreCreation, OnCreate, AddTreeItem for every item (a parent before its children, the root with
 * a null parent), OnPostCreation and OnInitialized. Node handles live in one locked static map
 * keyed by item pointer, and clearing or deleting items drops their entries before the items are
 * released. A selection is stored only when the posted select succeeds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Stand-in for 001's Module1 glue to the native client SDK: the C++ heap, the SDK's debug output
/// and tick count, and the native site tree (CqxSiteTree) behind CqwSiteTree. The native tree
/// loads the tree of the system (a groups tree: its device groups) from the SDK's tree controller on the SDK's worker thread and
/// hands each item, the selection and the end of loading to its ISiteTree listener, as the
/// native object did.
/// </summary>
internal static unsafe partial class Module1
{
	private sealed class SiteTreeState
	{
		public CqxSiteTree.ISiteTree Listener;
		public QsApi.RecorderCheck Recorder;
		public CxTreeItem* Root;
		public CxTreeItem* Selected;
		public bool Active;
		public bool Groups;
	}

	private static readonly Dictionary<IntPtr, int> s_itemHandles = new Dictionary<IntPtr, int>();
	private static s_DebugEntity* s_pDebugEntity;

	internal static void* @new(uint size)
	{
		return NativeArena.Alloc((int)size);
	}

	internal static void delete(void* p)
	{
		NativeArena.Free(p);
	}

	internal static ulong QSR_GetTickCount()
	{
		return (ulong)(uint)Environment.TickCount;
	}

	internal static void ODS_BASIC(uint nLevel, string sMessage, int nTimeStamp, uint nSequence, int nContext, sbyte* pszComponent)
	{
		QsLog.Write(nLevel, sMessage, nSequence, (uint)nContext, nTimeStamp, pszComponent == null ? null : new string(pszComponent));
	}

	internal static void DeleteSettings(CqxSettings* pSettings)
	{
		NativeObject.Delete(pSettings);
	}

	private sealed class SettingsState : QsSettingsSession
	{
		public CqxSettings.ISettings Listener;
	}

	internal static CqxSettings* CreateSettings(CqRecorder* pRecorder, CqxSettings.ISettings listener)
	{
		return (CqxSettings*)NativeObject.New(sizeof(CqxSettings), new SettingsState { Listener = listener, Recorder = new QsApi.RecorderCheck(pRecorder) });
	}

	/// <summary>Opens the settings of a site: a logged-in user is needed (else eCQ_NOTAUTHORIZED), and the site must exist (else eCQ_NOT_FOUND).</summary>
	internal static bool ActivateSettings(CqxSettings* p, int eSiteType, int nPart1, int nPart2)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null)
			return false;
		QsSystem.Post(() =>
		{
			e_CQ_RESULT eResult = !state.Recorder.LoggedIn ? e_CQ_RESULT.eCQ_NOTAUTHORIZED
				: (state.Site = QsSystem.FindSite(eSiteType, nPart1, nPart2)) == null ? e_CQ_RESULT.eCQ_NOT_FOUND : e_CQ_RESULT.eCQ_SUCCEED;
			state.Active = eResult == e_CQ_RESULT.eCQ_SUCCEED;
			state.Listener.OnActivate(eResult);
		});
		return true;
	}

	internal static bool DeactivateSettings(CqxSettings* p)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null)
			return false;
		QsSystem.Post(() =>
		{
			e_CQ_RESULT eResult = state.Active ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
			state.Active = false;
			state.Listener.OnDeactivate(eResult);
		});
		return true;
	}

	#region site tree
	private static SiteTreeState State(CqxSiteTree* p)
	{
		return NativeObject.State<SiteTreeState>(p);
	}

	/// <summary>A native tree for the listener on the recorder's session; bGroups makes it a groups tree.</summary>
	internal static CqxSiteTree* CreateSiteTree(CqxSiteTree.ISiteTree listener, CqRecorder* pRecorder, bool bGroups)
	{
		return (CqxSiteTree*)NativeObject.New(sizeof(CqxSiteTree), new SiteTreeState { Listener = listener, Recorder = new QsApi.RecorderCheck(pRecorder), Groups = bGroups });
	}

	internal static void DeleteSiteTree(CqxSiteTree* p)
	{
		ClearTree(p);
		NativeObject.Delete(p);
	}

	/// <summary>
	/// Loads the tree: without a logged-in user the tree answers eCQ_NOTAUTHORIZED; else each item
	/// goes to the listener under its parent, and then the end of loading.
	/// </summary>
	internal static void LoadTree(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		if (state == null)
			return;
		QsSystem.Post(() =>
		{
			if (!state.Recorder.LoggedIn)
			{
				state.Listener.OnInitialized(e_CQ_RESULT.eCQ_NOTAUTHORIZED);
				return;
			}
			state.Root = CxTreeController.BuildRootItem(state.Groups);
			if (!state.Groups)
				AddMaps(state.Root);
			state.Active = true;
			state.Listener.OnPreCreation(state.Root, 0, ESelectionMode.eSingleSelection);
			state.Listener.OnCreate();
			AddItems(state.Listener, state.Root, null);
			state.Listener.OnPostCreation();
			state.Listener.OnInitialized(e_CQ_RESULT.eCQ_SUCCEED);
		});
	}

	/// <summary>The sites' maps go under each site, after the items the tree controller gives.</summary>
	private static void AddMaps(CxTreeItem* pRoot)
	{
		for (int i = 0; i < pRoot->m_numChildren; i++)
		{
			CxTreeItem* pSite = pRoot->m_pChildren[i];
			foreach (string name in QsMaps.ForSite(new string(pSite->m_secondaryID)))
			{
				CxTreeItem* pMap = (CxTreeItem*)NativeArena.Alloc(sizeof(CxTreeItem));
				pMap->m_eType = CxTreeItem.ItemType.eMAP;
				pMap->m_uniqueID = (uint)(1000000 + pSite->m_uniqueID * 100 + pSite->m_numChildren);
				NativeArena.PutString(pMap->m_name, name, 256);
				Append(pSite, pMap);
			}
		}
	}

	private static void Append(CxTreeItem* pParent, CxTreeItem* pNewItem)
	{
		CxTreeItem** pChildren = (CxTreeItem**)NativeArena.Alloc(8 * (pParent->m_numChildren + 1));
		for (int i = 0; i < pParent->m_numChildren; i++)
			pChildren[i] = pParent->m_pChildren[i];
		pChildren[pParent->m_numChildren] = pNewItem;
		NativeArena.Free(pParent->m_pChildren);
		pParent->m_pChildren = pChildren;
		pParent->m_numChildren++;
		pNewItem->m_pParent = pParent;
	}

	private static void AddItems(CqxSiteTree.ISiteTree listener, CxTreeItem* pItem, CxTreeItem* pParent)
	{
		listener.AddTreeItem(pItem, pParent);
		for (int i = 0; i < pItem->m_numChildren; i++)
			AddItems(listener, pItem->m_pChildren[i], pItem);
	}

	internal static bool IsTreeActive(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		return state != null && state.Active;
	}

	internal static void ClearTree(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		if (state == null || state.Root == null)
			return;
		CxTreeItem* root = state.Root;
		state.Root = null;
		state.Selected = null;
		ForgetHandles(root);
		CxTreeItem.Release(root);
	}

	private static void ForgetHandles(CxTreeItem* pItem)
	{
		lock (s_itemHandles) s_itemHandles.Remove((IntPtr)pItem);
		for (int i = 0; i < pItem->m_numChildren; i++)
			ForgetHandles(pItem->m_pChildren[i]);
	}

	internal static void RestartLoad(CqxSiteTree* p, uint nGettingStatus)
	{
		ClearTree(p);
		LoadTree(p);
	}

	internal static void TerminateTree(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		if (state == null)
			return;
		QsSystem.Post(() =>
		{
			state.Active = false;
			state.Listener.OnTerminated(e_CQ_RESULT.eCQ_SUCCEED);
		});
	}

	internal static int GetTreeItemHandle(CxTreeItem* pItem)
	{
		int h;
		lock (s_itemHandles) return s_itemHandles.TryGetValue((IntPtr)pItem, out h) ? h : 0;
	}

	internal static void SetTreeItemHandle(CxTreeItem* pItem, int hNode)
	{
		lock (s_itemHandles)
		{
			if (hNode == 0) s_itemHandles.Remove((IntPtr)pItem);
			else s_itemHandles[(IntPtr)pItem] = hNode;
		}
	}

	/// <summary>
	/// Selects an item: a device must still exist in the system (else eCQ_NOT_FOUND) and a user
	/// must be logged in (else eCQ_NOTAUTHORIZED).
	/// </summary>
	internal static void SelectItem(CqxSiteTree* p, CxTreeItem* pItem)
	{
		SiteTreeState state = State(p);
		if (state == null)
			return;
		QsSystem.Post(() =>
		{
			e_CQ_RESULT eResult = e_CQ_RESULT.eCQ_SUCCEED;
			if (!state.Recorder.LoggedIn)
				eResult = e_CQ_RESULT.eCQ_NOTAUTHORIZED;
			else if (pItem->m_eType == CxTreeItem.ItemType.eDEVICE)
			{
				s_QS_DeviceAddress* a = &pItem->m_deviceAddress;
				if (QsSystem.FindDevice((int)a->site.eSiteType, a->site.SiteID.part1, a->site.SiteID.part2, a->eDeviceType, a->nDeviceID) == null)
					eResult = e_CQ_RESULT.eCQ_NOT_FOUND;
			}
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				state.Selected = pItem;
			state.Listener.OnItemSelected(pItem, eResult);
		});
	}

	internal static CxTreeItem* GetSelectedItem(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		return state == null ? null : state.Selected;
	}

	internal static void GetTreeSelectedItems(CqxSiteTree* p, CxTreeItem.ItemType eRequestedItem, std.TreeItemList* pList)
	{
		CxTreeItem* pSelected = GetSelectedItem(p);
		if (pSelected == null || pSelected->m_eType != eRequestedItem)
			return;
		if (pList->m_nCount == pList->m_nCapacity)
		{
			int nCapacity = pList->m_nCapacity == 0 ? 4 : pList->m_nCapacity * 2;
			CxTreeItem** pItems = (CxTreeItem**)NativeArena.Alloc(8 * nCapacity);
			for (int i = 0; i < pList->m_nCount; i++)
				pItems[i] = pList->m_pItems[i];
			NativeArena.Free(pList->m_pItems);
			pList->m_pItems = pItems;
			pList->m_nCapacity = nCapacity;
		}
		pList->m_pItems[pList->m_nCount++] = pSelected;
	}

	internal static void ResetSelection(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		if (state != null)
			state.Selected = null;
	}

	// The search's step back: the match before the current one of the tree's last search, selected; null before the first.
	internal static CxTreeItem* GetPrevItemInSearch(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		ApiWinFormsBase.CqwSiteTree tree = state == null ? null : state.Listener as ApiWinFormsBase.CqwSiteTree;
		CxTreeItem* pItem = tree == null ? null : tree.StepBackInSearch();
		if (pItem != null)
			SelectItem(p, pItem);
		return pItem;
	}

	internal static CxTreeItem* GetTreeRootItem(CqxSiteTree* p)
	{
		SiteTreeState state = State(p);
		return state == null ? null : state.Root;
	}

	internal static s_DebugEntity* GetDebugEntity(CqxSiteTree* p)
	{
		if (s_pDebugEntity == null)
			s_pDebugEntity = (s_DebugEntity*)NativeArena.Alloc(sizeof(s_DebugEntity));
		return s_pDebugEntity;
	}

	internal static CxTreeItem* FindDeviceItem(CqxSiteTree* p, s_QS_DeviceAddress* pAddr)
	{
		SiteTreeState state = State(p);
		return state == null || state.Root == null ? null : FindDevice(state.Root, pAddr);
	}

	private static CxTreeItem* FindDevice(CxTreeItem* pItem, s_QS_DeviceAddress* pAddr)
	{
		if (pItem->m_eType == CxTreeItem.ItemType.eDEVICE && pItem->m_deviceAddress.eDeviceType == pAddr->eDeviceType
			&& pItem->m_deviceAddress.nDeviceID == pAddr->nDeviceID && pItem->m_deviceAddress.site.SiteID.part1 == pAddr->site.SiteID.part1
			&& pItem->m_deviceAddress.site.SiteID.part2 == pAddr->site.SiteID.part2)
			return pItem;
		for (int i = 0; i < pItem->m_numChildren; i++)
		{
			CxTreeItem* pFound = FindDevice(pItem->m_pChildren[i], pAddr);
			if (pFound != null)
				return pFound;
		}
		return null;
	}

	/// <summary>A tree-item event handed to the main thread: a load-children request answers with the item's children.</summary>
	internal static void HandleTreeItemEvent(CqxSiteTree* p, CxTreeItem* pItem, uint nEventData)
	{
		SiteTreeState state = State(p);
		if (state != null && nEventData == (uint)CxTreeItem.Request.eLOAD_CHILDREN)
			state.Listener.OnReplyFillItemChildList(pItem, e_CQ_RESULT.eCQ_SUCCEED);
	}

	internal static e_CQ_RESULT AddChild(CqxSiteTree* p, CxTreeItem* pNewItem, CxTreeItem* pParent)
	{
		SiteTreeState state = State(p);
		if (state == null || pParent == null)
			return e_CQ_RESULT.eCQ_PARAMERROR;
		Append(pParent, pNewItem);
		state.Listener.AddTreeItem(pNewItem, pParent);
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	internal static e_CQ_RESULT DeleteChild(CqxSiteTree* p, CxTreeItem* pItemToDelete, CxTreeItem* pParent)
	{
		SiteTreeState state = State(p);
		if (state == null || pParent == null || !Unlink(pItemToDelete, pParent))
			return e_CQ_RESULT.eCQ_NOT_FOUND;
		state.Listener.DeleteTreeItem(pItemToDelete, pParent);
		ForgetHandles(pItemToDelete);
		CxTreeItem.Release(pItemToDelete);
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	private static bool Unlink(CxTreeItem* pItem, CxTreeItem* pParent)
	{
		for (int i = 0; i < pParent->m_numChildren; i++)
		{
			if (pParent->m_pChildren[i] != pItem)
				continue;
			for (int j = i + 1; j < pParent->m_numChildren; j++)
				pParent->m_pChildren[j - 1] = pParent->m_pChildren[j];
			pParent->m_numChildren--;
			return true;
		}
		return false;
	}

	internal static void DeleteAllItemChildren(CqxSiteTree* p, CxTreeItem* pItem)
	{
		SiteTreeState state = State(p);
		if (state == null)
			return;
		for (int i = 0; i < pItem->m_numChildren; i++)
		{
			ForgetHandles(pItem->m_pChildren[i]);
			CxTreeItem.Release(pItem->m_pChildren[i]);
		}
		pItem->m_numChildren = 0;
		QsSystem.Post(() => state.Listener.OnDeleteAllItemChildren(pItem, e_CQ_RESULT.eCQ_SUCCEED));
	}

	internal static void DeleteItemAndAllItsChildern(CqxSiteTree* p, CxTreeItem* pItem, bool bDeleteFromParent)
	{
		if (bDeleteFromParent && pItem->m_pParent != null)
			Unlink(pItem, pItem->m_pParent);
		ForgetHandles(pItem);
		CxTreeItem.Release(pItem);
	}

	internal static void DeleteItemBranch(CqxSiteTree* p, CxTreeItem* pItem)
	{
		DeleteItemAndAllItsChildern(p, pItem, true);
	}
	#endregion
}
