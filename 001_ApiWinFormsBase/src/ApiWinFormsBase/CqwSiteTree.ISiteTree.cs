/*
 * Keeps a WinForms TreeView in step with a native site tree that reports its changes through the
 * ISiteTree methods at the end of the file. Most of those methods pass their arguments to Post,
 * which boxes pointers as IntPtr and BeginInvokes a stored delegate onto the UI thread. The
 * UI-thread callbacks cast the pointers back and then update nodes, rebuild children or raise
 * events. Each native item and its node point at each other: the item stores the node's window
 * handle (SetTreeItemHandle, read by FindNode), and the node's Tag holds the item pointer.
 * Initialize must come first; Terminate stops the native tree, and ReleaseSiteTree deletes it.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LorraVel.ManagedUtil;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The native site tree's half of CqwSiteTree: creating and releasing the native tree, the
	/// ISiteTree callbacks (raised on the SDK's thread and handed to the UI thread through the
	/// callback delegates) and the tree-node bookkeeping behind them.
	/// </summary>
	public partial class CqwSiteTree
	{
		/// <summary>
		/// Set by OnPreCreation and by any insertion that has no parent node. FreeRoot only nulls
		/// this pointer and does not release the item.
		/// </summary>
		private unsafe CxTreeItem* m_pRootItem;

		/// <summary>
		/// Creates the native tree for the recorder's session and starts loading it; the tree
		/// reports OnSiteTreeInitialized once all its items stand on the control.
		/// </summary>
		public unsafe e_CQ_RESULT Initialize(CqRecorder* pRecorder, [MarshalAs(UnmanagedType.U1)] bool bUseWaitBox, string strTreeDesc)
		{
			// A second call while a native tree exists changes nothing, including the recorder,
			// the wait-box flag and the description.
			if (m_pCqxSiteTree != null)
				return e_CQ_RESULT.eCQ_ALREADY_INITIALIZED;

			m_pRecorder = pRecorder;
			m_bUseWaitBox = bUseWaitBox;
			m_strTreeDesc = strTreeDesc;
			// The handle must exist before the native tree starts. Post and
			// PostTreeItemEventToMainThread drop or refuse callbacks while IsHandleCreated is
			// false.
			if (!IsHandleCreated)
				CreateHandle();

			// This control is the native tree's callback target. The flag is true only for the
			// Groups tree type.
			m_pCqxSiteTree = Module1.CreateSiteTree(this, pRecorder, m_eTreeType == TreeType.Groups);
			// On this failure the recorder, the wait-box flag and the description stay set from
			// above.
			if (m_pCqxSiteTree == null)
				return e_CQ_RESULT.eCQ_UNAVAILABLE;

			if (m_bUseWaitBox)
				StartWaitBox(WinFormEx.VelverioWaitBox.Kind.WB_GETDATA);
			// Loading finishes later; the result arrives through OnInitialized, posted to
			// m_initializeCallback.
			Module1.LoadTree(m_pCqxSiteTree);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>
		/// Only stops the native tree and leaves it allocated; completion comes through
		/// OnTerminated. ReleaseSiteTree frees it.
		/// </summary>
		public unsafe void Terminate()
		{
			if (m_pCqxSiteTree != null)
				Module1.TerminateTree(m_pCqxSiteTree);
		}

		public unsafe void ReleaseSiteTree()
		{
			// The control is emptied first; then the native tree and the lock object are deleted
			// and nulled. A repeated call only clears the already empty control.
			FreeRoot();
			if (m_pCqxSiteTree != null)
			{
				Module1.DeleteSiteTree(m_pCqxSiteTree);
				m_pCqxSiteTree = null;
			}
			if (m_pLockObject != null)
			{
				Module1.delete(m_pLockObject);
				m_pLockObject = null;
			}
		}

		/// <summary>Selects the item's node as the user's click would.</summary>
		public unsafe void Select(CxTreeItem* pItem)
		{
			// An item with no node is ignored, and no selecting event is raised for it.
			TreeNode node = FindNode(pItem);
			if (node == null)
				return;
			// Handlers receive the flag's address and can set it to false to veto; the native
			// selection happens only if it is still true.
			bool bContinue = true;
			raise_OnSiteTreeItemSelecting(this, pItem, &bContinue);
			if (bContinue)
				Module1.SelectItem(m_pCqxSiteTree, pItem);
		}

		public unsafe void EnsureVisible(CxTreeItem* pItem)
		{
			TreeNode node = FindNode(pItem);
			if (node != null)
				node.EnsureVisible();
		}

		public unsafe void UpdateTreeNode(CxTreeItem* pItem)
		{
			TreeNode node = FindNode(pItem);
			if (node == null)
				return;
			// Nucleus items are drawn only by FillNucleusDisplayInfo and skip the text, icon and
			// font below.
			if (pItem->m_eType == CxTreeItem.ItemType.eNUCLEUS)
			{
				FillNucleusDisplayInfo(pItem, node);
				return;
			}
			string strText = ItemText(pItem);
			if (node.Text != strText)
				node.Text = strText;
			// The same index serves as the selected image, so the icon does not change when the
			// node is selected.
			int nIcon = (int)CqxSiteTree.GetItemIcon(pItem);
			node.ImageIndex = nIcon;
			node.SelectedImageIndex = nIcon;
			node.NodeFont = (pItem->m_isActive != 0) ? m_boldFont : m_regularFont;
		}

		private unsafe TreeNode FindNode(CxTreeItem* pItem)
		{
			if (pItem == null)
				return null;
			// A stored handle of zero means the item has no node, for example after
			// DetachAndDeleteAllItemChildren or DeleteTreeItem has reset it.
			int hNode = Module1.GetTreeItemHandle(pItem);
			return (hNode == 0) ? null : TreeNode.FromHandle(Tree, new IntPtr(hNode));
		}

		private unsafe void FreeRoot()
		{
			m_pRootItem = null;
			// The checks let this run while the control is being disposed, or before Tree exists.
			if (Tree != null && !Tree.IsDisposed)
				Tree.Nodes.Clear();
		}

		protected unsafe void RebuildTreeItemChildren(CxTreeItem* pParent)
		{
			// bKeepItems is true here: the old nodes go, but subclasses get no
			// OnItemAboutToBeDeleted, because the native children remain.
			DetachAndDeleteAllItemChildren(pParent, true);
			uint nChildren = CxTreeItem.GetNumberOfChildren(pParent);
			// Depth-first: each child gets its node before its own children are rebuilt, so their
			// FindNode calls find a parent node. For children A (which has A1) and B, the nodes
			// are inserted in the order A, A1, B.
			for (int i = 0; i < nChildren; i++)
			{
				CxTreeItem* pChild = CxTreeItem.GetChildAt(pParent, i);
				OnPostInsertTreeItem(new IntPtr(pChild), new IntPtr(pParent));
				RebuildTreeItemChildren(pChild);
			}
		}

		/// <summary>
		/// Removes the nodes under the item's node; with bKeepItems false the native children are
		/// about to go, so subclasses hear of each.
		/// </summary>
		protected unsafe void DetachAndDeleteAllItemChildren(CxTreeItem* pItem, [MarshalAs(UnmanagedType.U1)] bool bKeepItems)
		{
			TreeNode node = FindNode(pItem);
			if (node == null)
				return;
			// Descendants are handled before each child, so deletion notices go leaves first.
			// Nodes.Clear runs after the loop, which keeps the collection unchanged while it is
			// enumerated.
			foreach (TreeNode child in node.Nodes)
			{
				// Tag holds the IntPtr that OnInsertNewNodeCallback stored.
				CxTreeItem* pChild = (CxTreeItem*)((IntPtr)child.Tag).ToPointer();
				DetachAndDeleteAllItemChildren(pChild, bKeepItems);
				if (!bKeepItems)
					OnItemAboutToBeDeleted(pChild);
				Module1.SetTreeItemHandle(pChild, 0);
			}
			node.Nodes.Clear();
		}

		private unsafe void OnPostInsertTreeItem(IntPtr ptrNewItem, IntPtr ptrParent)
		{
			CxTreeItem* pNewItem = (CxTreeItem*)ptrNewItem.ToPointer();
			CxTreeItem* pParent = (CxTreeItem*)ptrParent.ToPointer();
			if (!IsItemShouldAppearOnTree(pNewItem))
				return;
			// If the parent is null or has no node, parentNode is null and the new node becomes a
			// root.
			TreeNode parentNode = FindNode(pParent);
			OnInsertNewNodeCallback(ptrNewItem, parentNode);
		}

		private unsafe void OnInsertNewNodeCallback(ValueType ptrNewItem, TreeNode pParentNode)
		{
			CxTreeItem* pNewItem = (CxTreeItem*)((IntPtr)ptrNewItem).ToPointer();
			// The node text is copied from the item's null-terminated name; UpdateTreeNode below
			// may replace it.
			TreeNode node = new TreeNode(new string(pNewItem->m_name));
			node.Tag = (IntPtr)ptrNewItem;
			if (pParentNode == null)
			{
				// A root insertion also records the item as m_pRootItem.
				m_pRootItem = pNewItem;
				Tree.Nodes.Add(node);
			}
			else
			{
				pParentNode.Nodes.Add(node);
				if (m_bExpandOnInsert)
					pParentNode.Expand();
			}
			// Reading node.Handle creates the node's handle. Storing it on the item must precede
			// UpdateTreeNode, which finds the node through that handle.
			Module1.SetTreeItemHandle(pNewItem, node.Handle.ToInt32());
			UpdateTreeNode(pNewItem);
		}

		protected void raise_OnSiteTreeInitialized(CqwSiteTree value0, MQS_RESULT value1)
		{
			// Copying the delegate into a local keeps the null check and the call on the same
			// instance, even if a handler is removed in between.
			SiteTreeInitializedEventHandler handler = m_SiteTreeInitialized;
			if (handler != null)
				handler(value0, value1);
		}

		protected void raise_OnSiteTreeTerminated(CqwSiteTree value0, MQS_RESULT value1)
		{
			SiteTreeTerminatedEventHandler handler = m_SiteTreeTerminated;
			if (handler != null)
				handler(value0, value1);
		}

		#region node events
		private unsafe void OnNodeMouseClicked(object sender, TreeNodeMouseClickEventArgs e)
		{
			// While m_bLocked is set, clicks are ignored entirely.
			if (e.Node == null || m_bLocked)
				return;
			CxTreeItem* pItem = (CxTreeItem*)((IntPtr)e.Node.Tag).ToPointer();
			// A right click never selects. It raises the right-button event for every item, but
			// opens the menu only on device items, remembering the node for the menu's use.
			if (e.Button == MouseButtons.Right)
			{
				raise_OnSiteTreeRightButton(this, pItem, e.X, e.Y);
				if (pItem->m_eType == CxTreeItem.ItemType.eDEVICE)
				{
					m_pSelectedNodeForQuickPlayback = e.Node;
					m_pMenu.Show(Tree, e.Location);
				}
				return;
			}
			// Goes through Select, so the selecting event can veto the click.
			Select(pItem);
		}

		private unsafe void OnNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node != null)
				raise_OnItemDoubleClick(this, (CxTreeItem*)((IntPtr)e.Node.Tag).ToPointer());
		}

		private void OnNodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
		{
			if (e.Node != null)
				m_ToolTip.SetToolTip(Tree, e.Node.Text);
		}

		private unsafe void OnSiteTreeItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			if (node != null)
				raise_OnItemBeginDrag(this, (CxTreeItem*)((IntPtr)node.Tag).ToPointer());
		}
		#endregion

		#region callbacks on the UI thread
		private unsafe void OnItemSelectedCallback(ValueType ptrItem, int iRes)
		{
			TreeItemSelectedParams selectedParams = new TreeItemSelectedParams();
			selectedParams.pItem = (CxTreeItem*)((IntPtr)ptrItem).ToPointer();
			selectedParams.eResult = (e_CQ_RESULT)iRes;
			// An unauthorized result raises only OnTreeActionNotAuthorized and skips the selected
			// event.
			if ((e_CQ_RESULT)iRes == e_CQ_RESULT.eCQ_NOTAUTHORIZED)
			{
				raise_OnTreeActionNotAuthorized(this, selectedParams.pItem);
				return;
			}
			// The handlers receive the address of a local struct, which is valid only during this
			// call.
			raise_OnSiteTreeItemSelected(this, &selectedParams);
		}

		private unsafe void OnSiteStatusChangedCallback(ValueType ptr)
		{
			raise_OnSiteTreeSiteStatusChanged(this, (s_QS_MoreInfoSiteStatus*)((IntPtr)ptr).ToPointer());
		}

		private unsafe void OnControlStatusChangedCallback(ValueType ptr)
		{
		}

		private unsafe void OnMaxItemsOpenedCallback(ValueType ptr)
		{
			UpdateTreeNode((CxTreeItem*)((IntPtr)ptr).ToPointer());
		}

		private unsafe void OnChildListFilledCallback(ValueType ptr)
		{
			CxTreeItem* pItem = (CxTreeItem*)((IntPtr)ptr).ToPointer();
			RebuildTreeItemChildren(pItem);
			// When m_bSelectOnReplyDeleteChildren is set, the rebuilt item is then selected as if
			// clicked.
			if (m_bSelectOnReplyDeleteChildren)
				Select(pItem);
		}

		private unsafe void OnItemChangedCallback(ValueType ptr)
		{
			CxTreeItem* pItem = (CxTreeItem*)((IntPtr)ptr).ToPointer();
			UpdateTreeNode(pItem);
			raise_OnSiteTreeItemChanged(this, pItem);
		}

		private unsafe void OnItemSavedCallback(ValueType ptrItem, int iRes)
		{
			SiteTreeItemSaveEventHandler handler = m_SiteTreeItemSave;
			if (handler != null)
				handler(this, (CxTreeItem*)((IntPtr)ptrItem).ToPointer(), (MQS_RESULT)iRes);
		}

		private unsafe void OnDeviceStatusChangedCallback(ValueType ptrDevAddres, ValueType ptrMoreInfo)
		{
			// The native tree resolves the address to an item; a device with no item is ignored.
			CxTreeItem* pItem = Module1.FindDeviceItem(m_pCqxSiteTree, (s_QS_DeviceAddress*)((IntPtr)ptrDevAddres).ToPointer());
			if (pItem != null)
				UpdateTreeNode(pItem);
		}

		private unsafe void OnSwitchTreeItemToMainThreadCallback(ValueType ptrTreeItem, uint nEventData)
		{
			// Runs on the UI thread and hands the event data unchanged back to the native tree.
			Module1.HandleTreeItemEvent(m_pCqxSiteTree, (CxTreeItem*)((IntPtr)ptrTreeItem).ToPointer(), nEventData);
		}

		private unsafe void OnTxDeviceMapChangedCallback(ValueType ptrTreeItem, ValueType ptrMoreInfo)
		{
			raise_OnEventTxDeviceMapChanged((CxTreeItem*)((IntPtr)ptrTreeItem).ToPointer(), (s_QS_MoreInfoTxDeviceMapChanged*)((IntPtr)ptrMoreInfo).ToPointer());
		}
		#endregion

		#region CqxSiteTree.ISiteTree
		/// <summary>
		/// BeginInvoke returns at once. Without a handle, or after disposal, the callback is
		/// silently dropped. The data behind each pointer is read later on the UI thread, so it
		/// must stay valid until then.
		/// </summary>
		private void Post(Delegate callback, params object[] args)
		{
			if (IsHandleCreated && !IsDisposed)
				BeginInvoke(callback, args);
		}

		public unsafe bool OnPreCreation(CxTreeItem* pRootItem, uint nGettingStatus, ESelectionMode eSelectionMode)
		{
			m_pRootItem = pRootItem;
			return true;
		}

		public bool OnCreate()
		{
			return true;
		}

		public bool OnPostCreation()
		{
			return true;
		}

		public void OnInitialized(e_CQ_RESULT eResult)
		{
			Post(m_initializeCallback, (int)eResult);
		}

		public void OnTerminated(e_CQ_RESULT eResult)
		{
			Post(m_terminateCallback, (int)eResult);
		}

		public unsafe void OnItemChanged(CxTreeItem* pItem)
		{
			Post(m_itemChangedCallback, new IntPtr(pItem));
		}

		public void OnStatusChanged(uint nGettingStatus)
		{
			Post(m_statusChangedCallback, nGettingStatus);
		}

		public unsafe void OnDeviceStatusChanged(s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus)
		{
			Post(m_deviceStatusChangedCallback, new IntPtr(pDeviceAddress), new IntPtr(pMoreInfoDeviceStatus));
		}

		public unsafe void OnItemSelected(CxTreeItem* pItem, e_CQ_RESULT eResult)
		{
			Post(m_itemSelectedCallback, new IntPtr(pItem), (int)eResult);
		}

		public unsafe void OnSiteStatusChanged(s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus)
		{
			Post(m_siteStatusChangedCallback, new IntPtr(pMoreInfoSiteStatus));
		}

		public unsafe void OnControlStatus(s_QS_MoreInfoControlStatus* pMoreInfo)
		{
			Post(m_controlStatusChangedCallback, new IntPtr(pMoreInfo));
		}

		public unsafe void OnClusterModified(bool bNewWorkingCollection, s_QS_ClusterID* pClusterID, e_QS_WhatHappened eWhatHappened)
		{
			// Only bNewWorkingCollection is forwarded, through the same callback as
			// OnCollectionStatus.
			Post(m_collectionStatusChangedCallback, bNewWorkingCollection);
		}

		public void OnCollectionStatus(bool bReloadTree)
		{
			Post(m_collectionStatusChangedCallback, bReloadTree);
		}

		public unsafe void OnMaxItemsOpened(CxTreeItem* pItemToBeClosed)
		{
			Post(m_maxItemsOpenedCallback, new IntPtr(pItemToBeClosed));
		}

		public unsafe void ForceRebuildTreeItemChildren(CxTreeItem* pParent)
		{
			// Shares the child-list-filled path, so it rebuilds and may select exactly as a
			// successful fill does.
			Post(m_childListFilledCallback, new IntPtr(pParent));
		}

		public unsafe void AddTreeItem(CxTreeItem* pNewItem, CxTreeItem* pParent)
		{
			InsertTreeItem(pNewItem, pParent);
		}

		public unsafe void DeleteTreeItem(CxTreeItem* pItemToDelete, CxTreeItem* pParent)
		{
			// Runs on the caller's thread, without Post. The children are notified first, then the
			// item; the node is then removed and the handle reset. An item with no node is skipped
			// without any notice.
			TreeNode node = FindNode(pItemToDelete);
			if (node != null)
			{
				DetachAndDeleteAllItemChildren(pItemToDelete, false);
				OnItemAboutToBeDeleted(pItemToDelete);
				node.Remove();
				Module1.SetTreeItemHandle(pItemToDelete, 0);
			}
		}

		public unsafe std.dl* GetItemText(std.dl* p0, CxTreeItem* pItem)
		{
			// Fills the caller's buffer with a NativeArena copy of the item's name and returns the
			// same buffer.
			p0->m_pText = NativeArena.NewString(new string(pItem->m_name));
			return p0;
		}

		public unsafe bool IsItemShouldAppearOnTree(CxTreeItem* pItem)
		{
			// Only a null item is kept off the tree.
			return pItem != null;
		}

		public unsafe void OnReplyFillItemChildList(CxTreeItem* pItem, e_CQ_RESULT result)
		{
			// Failed fills are dropped, and the existing children stay as they are.
			if (result == e_CQ_RESULT.eCQ_SUCCEED)
				Post(m_childListFilledCallback, new IntPtr(pItem));
		}

		public unsafe void OnDeleteAllItemChildren(CxTreeItem* pItem, e_CQ_RESULT result)
		{
			// Raised directly on the calling thread; it is not posted.
			raise_OnSiteTreeDeleteAllItemChildren(this, pItem, result);
		}

		public unsafe void OnEventItemSaved(CxTreeItem* pItem, e_CQ_RESULT eResult)
		{
			Post(m_itemSaveCallback, new IntPtr(pItem), (int)eResult);
		}

		public unsafe bool PostTreeItemEventToMainThread(CxTreeItem* pTreeItem, uint nEventData, bool bSend)
		{
			// Returns false when there is no handle. bSend chooses Invoke, which blocks until the
			// UI thread has run HandleTreeItemEvent, over BeginInvoke, which does not.
			if (!IsHandleCreated || IsDisposed)
				return false;
			if (bSend)
				Invoke(m_SwitchTreeItemCallback, new IntPtr(pTreeItem), nEventData);
			else
				BeginInvoke(m_SwitchTreeItemCallback, new IntPtr(pTreeItem), nEventData);
			return true;
		}

		public unsafe void OnTxDeviceMapChanged(CxTreeItem* pTreeItem, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo)
		{
			Post(m_TxDeviceMapChangedCallback, new IntPtr(pTreeItem), new IntPtr(pMoreInfo));
		}
		#endregion
	}
}
