/*
 * Wraps a native site-tree object, held in m_pCqxSiteTree, in a WinForms user control that shows
 * it through the tree view field Tree. Most public methods pass that pointer to a matching Module1
 * function and return its result. The constructor wires tree view events, builds a context menu
 * and gives each private callback field one handler. Those callbacks raise public events, or drive
 * Module1 to clear and reload the tree. Each public event keeps its handlers in a private delegate
 * field with synchronized add and remove, and Dispose releases the site tree before the base class
 * runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using LorraVel;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using LorraVel.ManagedUtil;

namespace ApiWinFormsBase
{
	public partial class CqwSiteTree: WinFormEx.VelverioUserControl, CqxSiteTree.ISiteTree
	{
		

		

		#region public STATICS methods 
		#endregion

		#region other constructors/destructor methods 
		/// <summary>
		/// Passes a null attributes object to the base constructor. From then on every setup step
		/// runs inside the try, so a failure in any of them is handled by the finally block below.
		/// </summary>
		public unsafe CqwSiteTree():base((WinFormEx.VelverioAttributes)null)
		{
			m_pCqxSiteTree = null;		 
		   
			//
			// Required for Windows Form Designer support   
			//
			components = null;
			m_pLockObject = null;
			m_pRecordingSiteID = null;

			// bFailure is set only in the catch. The finally block uses it to tear down the
			// half-built control, while throw still sends the original exception to the caller.
			bool bFailure = false;

			try
			{
				// InitializeComponent creates Tree, TreeImageList and m_ToolTip, so it must run
				// before any line below touches Tree.
				InitializeComponent();

				// Both fonts are kept in fields. Only the bold one is applied to the whole tree
				// here; the regular one is only stored.
				m_boldFont = new Font("MS san serif", 8.25f, FontStyle.Bold);
				m_regularFont = new Font("MS san serif", 8.25f, FontStyle.Regular);
				Tree.Font = m_boldFont;
				// Hooks the control's own HandleDestroyed and the tree's double-click here. Every
				// other tree event is wired inside InitializeComponent.
				this.HandleDestroyed += new EventHandler(OnTreeHandleDestroyed);
				Tree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(OnNodeMouseDoubleClick);

				// Each callback field is still null at this point. Delegate.Combine(null, d)
				// returns d, so each of these lines leaves its field holding exactly one handler.
				m_initializeCallback = (InitializeCallback)Delegate.Combine(m_initializeCallback, new InitializeCallback(OnInitializedCallback));
				m_terminateCallback = (TerminateCallback)Delegate.Combine(m_terminateCallback, new TerminateCallback(OnTerminateCallback));
				m_itemSelectedCallback = (ItemSelectedCallback)Delegate.Combine(m_itemSelectedCallback, new ItemSelectedCallback(OnItemSelectedCallback));
				m_statusChangedCallback = (StatusChangedCallback)Delegate.Combine(m_statusChangedCallback, new StatusChangedCallback(OnStatusChangedCallback));
				m_siteStatusChangedCallback = (SiteStatusChangedCallback)Delegate.Combine(m_siteStatusChangedCallback, new SiteStatusChangedCallback(OnSiteStatusChangedCallback));
				m_controlStatusChangedCallback = (ControlStatusChangedCallback)Delegate.Combine(m_controlStatusChangedCallback, new ControlStatusChangedCallback(OnControlStatusChangedCallback));
				m_maxItemsOpenedCallback = (MaxItemsOpenedCallback)Delegate.Combine(m_maxItemsOpenedCallback, new MaxItemsOpenedCallback(OnMaxItemsOpenedCallback));
				m_mapStatusChangedCallback = (MapStatusChangedCallback)Delegate.Combine(m_mapStatusChangedCallback, new MapStatusChangedCallback(OnMapStatusChangedCallback));
				m_collectionStatusChangedCallback = (CollectionStatusChangedCallback)Delegate.Combine(m_collectionStatusChangedCallback, new CollectionStatusChangedCallback(OnCollectionStatusChangedCallback));
				m_childListFilledCallback = (ChildListFilledCallback)Delegate.Combine(m_childListFilledCallback, new ChildListFilledCallback(OnChildListFilledCallback));
				m_itemChangedCallback = (ItemChangedCallback)Delegate.Combine(m_itemChangedCallback, new ItemChangedCallback(OnItemChangedCallback));
				m_itemSaveCallback = (ItemSaveCallback)Delegate.Combine(m_itemSaveCallback, new ItemSaveCallback(OnItemSavedCallback));
				m_deviceStatusChangedCallback = (DeviceStatusChangedCallback)Delegate.Combine(m_deviceStatusChangedCallback, new DeviceStatusChangedCallback(OnDeviceStatusChangedCallback));
				m_InsertNewNodeCallback = (InsertNewNodeCallback)Delegate.Combine(m_InsertNewNodeCallback, new InsertNewNodeCallback(OnInsertNewNodeCallback));
				m_SwitchTreeItemCallback = (SwitchTreeItemToMainThreadCallback)Delegate.Combine(m_SwitchTreeItemCallback, new SwitchTreeItemToMainThreadCallback(OnSwitchTreeItemToMainThreadCallback));
				m_TxDeviceMapChangedCallback = (TxDeviceMapChangedCallback)Delegate.Combine(m_TxDeviceMapChangedCallback, new TxDeviceMapChangedCallback(OnTxDeviceMapChangedCallback));

				// Attaching the image list makes node ImageIndex values, such as the one set in
				// FillNucleusDisplayInfo, select icons from TreeImageList.
				Tree.ImageList = TreeImageList;
				// Allocates 4 bytes through Module1.@new and writes 1 into them only if the
				// allocation succeeded. m_pLockObject keeps whatever pointer came back, null
				// included.
				int* pLock = (int*)Module1.@new(4u);
				if(pLock != null)
					*pLock = 1;
				m_pLockObject = pLock;
				m_bLocked = false;
				m_bDisableWindowOnWaitBox = false;

				// Builds m_pMenu. Its items load their text from the string table, so that table
				// must be usable while the control is constructed.
				BuildContextMenu();

				m_eTreeType = TreeType.Other;
				m_bExpandOnInsert = true;
				m_bInitialized = false;
				m_bSelectOnReplyDeleteChildren = false;
				m_pRecordingSiteID = null;
				// int.MaxValue leaves label edits with no practical length limit until
				// SetLabelEditMaxLength changes it. OnTreeBeforeLabelEdit sends this value to the
				// edit box.
				m_nLabelEditMaxLength = int.MaxValue;
			}
			catch
			{
				bFailure = true;
				throw;
			}
			finally
			{
				// Calls base.Dispose(true) directly, not through this class, so the override below
				// and its ReleaseSiteTree call are skipped when construction fails.
				if (bFailure)
					base.Dispose(true);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// On the disposing path, ReleaseSiteTree runs first and base.Dispose(true) follows in
			// a finally, so the WinForms parts are freed even if releasing the site tree throws.
			// On the finalizer path only the base runs and nothing touches the site tree.
			if(bDisposing)
			{
				try
				{
					ReleaseSiteTree();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Hands m_pCqxSiteTree to Module1 exactly as it is, whether or not a site tree is
		/// attached.
		/// </summary>
		public unsafe s_DebugEntity* GetDebugEntity()
		{
			return Module1.GetDebugEntity(m_pCqxSiteTree);
		}

		/// <summary>
		/// Returns null without calling Module1 when no site tree is attached.
		/// </summary>
		public unsafe CxTreeItem* GetSelectedItem()
		{	
			if(m_pCqxSiteTree == null)
				return null;

			return Module1.GetSelectedItem(m_pCqxSiteTree);
		}

		/// <summary>
		/// When no site tree is attached, pList is left exactly as the caller passed it.
		/// </summary>
		public unsafe void GetTreeSelectedItems(CxTreeItem.ItemType eRequestedItem, std.TreeItemList* pList)
		{
			if(m_pCqxSiteTree != null)
				Module1.GetTreeSelectedItems(m_pCqxSiteTree, eRequestedItem, pList);
		}

		public unsafe void ResetSelection()
		{
			Module1.ResetSelection(m_pCqxSiteTree);
		}
		/// <summary>
		/// Stores the flag in m_bExpandOnInsert, which the constructor sets to true by default.
		/// </summary>
		public void EnableExpandOnInsert(bool bEnable)
		{
			m_bExpandOnInsert = bEnable;
		}

		/// <summary>
		/// When the search yields an item, the tree scrolls to it and refreshes its node before
		/// returning it. A null result leaves the view unchanged.
		/// </summary>
		public unsafe CxTreeItem* GetPrevItemInSearch()
		{
			CxTreeItem* pItem = Module1.GetPrevItemInSearch(m_pCqxSiteTree);

			// SCR100604: Make sure we scroll so the 'found' item is visible to the user.
			if(pItem != null)
			{
				this.EnsureVisible(pItem);
				this.UpdateTreeNode(pItem);
			}
			return pItem;
		}

		public unsafe CxTreeItem* GetTreeRootItem()
		{
			return Module1.GetTreeRootItem(m_pCqxSiteTree);
		}

		/// <summary>
		/// Removes the item's children through DetachAndDeleteAllItemChildren, passing false,
		/// before Module1 deletes the branch itself. The branch is therefore already empty when it
		/// is deleted.
		/// </summary>
		public virtual unsafe void DeleteItemBranch(CxTreeItem* pItemToDelete)
		{
			DetachAndDeleteAllItemChildren(pItemToDelete, false);
			Module1.DeleteItemBranch(m_pCqxSiteTree, pItemToDelete);
		}

		/// <summary>
		/// m_bLocked turns true before the base class shows the box, so it already reads locked
		/// while the box is starting. StopWaitBox clears it again before the base hides the box.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool StartWaitBox(WinFormEx.VelverioWaitBox.Kind kind)
		{
			m_bLocked = true;

			bool bRet = base.StartWaitBox(kind);
			return bRet;
		}

		public override void StopWaitBox()
		{
			m_bLocked = false;
			base.StopWaitBox();
		}
		public unsafe e_CQ_RESULT AddChild(CxTreeItem* pNewItem, CxTreeItem* pParent)
		{
			e_CQ_RESULT eRes = Module1.AddChild(m_pCqxSiteTree, pNewItem, pParent);
			return eRes;
		}

		/// <summary>
		/// Takes effect at the next label edit, because OnTreeBeforeLabelEdit reads the field each
		/// time an edit begins.
		/// </summary>
		public void SetLabelEditMaxLength(int nMaxLength)
		{
			m_nLabelEditMaxLength = nMaxLength;
		}
		/// <summary>
		/// Each call adds one more handler to Tree.AfterLabelEdit. Nothing in this class removes
		/// it, so calling twice with the same handler makes it fire twice.
		/// </summary>
		public void SetAfterLableEditEvent(NodeLabelEditEventHandler hEvent)
		{
			Tree.AfterLabelEdit += hEvent;
		}
		public unsafe void DeleteAllItemChildren(CxTreeItem* pItemToDelete)
		{
			Module1.DeleteAllItemChildren(m_pCqxSiteTree, pItemToDelete);
		}

		/// <summary>
		/// bDeleteFromParent goes to Module1 unchanged and is marshalled as a single byte.
		/// </summary>
		public unsafe void DeleteItemAndAllItsChildern(CxTreeItem* pItemToDelete, [MarshalAs(UnmanagedType.U1)] bool bDeleteFromParent)
		{
			Module1.DeleteItemAndAllItsChildern(m_pCqxSiteTree, pItemToDelete, bDeleteFromParent);
		}
		public unsafe CxTreeController* GetController()
		{
			// Returns the address 12 bytes past the site tree pointer, or null when none is
			// attached. For example, a site tree at 0x1000 gives a controller pointer of 0x100C.
			CxTreeController* pCtrl = (m_pCqxSiteTree != null) ? ((CxTreeController*)((byte*)(m_pCqxSiteTree) + 12)) : (null);
			return pCtrl;
		}

		public unsafe e_CQ_RESULT DeleteChild(CxTreeItem* pItemToDelete, CxTreeItem* pParent)
		{
			e_CQ_RESULT eRes = Module1.DeleteChild(m_pCqxSiteTree, pItemToDelete, pParent);
			return eRes;
		}

		public void ExpandTree()
		{
			Tree.ExpandAll();
		}
		public unsafe CxTreeController* GetTreeController()
		{
			// Computes the same offset pointer as GetController, so the two methods always return
			// the same value.
			CxTreeController* pCtrl = (m_pCqxSiteTree != null) ? ((CxTreeController*)((byte*)(m_pCqxSiteTree) + 12)) : (null);
			return pCtrl;
		}

		public string GetDescription()
		{
			// Returns the stored string as is, which is null until something assigns
			// m_strTreeDesc.
			return(m_strTreeDesc);
		}

		// end public methods
		#endregion

		#region protected methods 
		public Cursor CameraCursor
		{
			get { return m_pCameraDragCursor; }
			set { m_pCameraDragCursor = value; }
		}

		/// <summary>
		/// Rebuilds the item's children first, so the node has its child nodes before it is
		/// expanded. The native handle from Module1 is cast through int into an IntPtr.
		/// TreeNode.FromHandle returns null when no node matches, and then nothing is expanded.
		/// </summary>
		protected unsafe void ExpandSubTree(CxTreeItem* pTreeItem)
		{
			TreeNode pNode = null;

			RebuildTreeItemChildren(pTreeItem);

			pNode = TreeNode.FromHandle(Tree, new IntPtr((int)Module1.GetTreeItemHandle(pTreeItem)));					
			if(pNode != null)
				pNode.Expand();
		}
		/// <summary>
		/// Empty hook that derived classes may override; this class does nothing here.
		/// </summary>
		protected virtual unsafe void OnItemAboutToBeDeleted(CxTreeItem* pItem)
		{
		}

		/// <summary>
		/// Runs after each resize: it pins Tree to the top-left corner and gives it the control's
		/// full size, so the tree always fills the control.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			Point pt  = new Point(0,0);
			Tree.Location = pt;
			Tree.Size = this.Size;
		}

		/// <summary>
		/// Asks the tree view for its label edit box with TVM_GETEDITCONTROL, then caps that box
		/// with EM_SETLIMITTEXT. For example, after SetLabelEditMaxLength(32), typing stops at 32
		/// characters. If no edit box is returned (handle 0), no limit is sent.
		/// </summary>
		private void OnTreeBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			const int TVM_GETEDITCONTROL = 0x110F;
			const int EM_SETLIMITTEXT = 0x00C5;

			if(e.Node == null)
				return;
			int hEdit = 0;
			IntPtr wParam = new IntPtr(0);
			IntPtr lParam = new IntPtr(0);

			hEdit = (int)WinFormEx.Win32Util.SendMessage(Tree.Handle, TVM_GETEDITCONTROL, wParam, lParam);
			if(hEdit != 0)
			{
				IntPtr limitParam = new IntPtr(m_nLabelEditMaxLength);
				IntPtr EditHandle = new IntPtr(hEdit);
				WinFormEx.Win32Util.SendMessage(EditHandle, EM_SETLIMITTEXT, limitParam, new IntPtr(0));
			}
		}

		/// <summary>
		/// Clears the tree view's selected node right after any selection, so the view never keeps
		/// a selected node of its own.
		/// </summary>
		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			Tree.SelectedNode = null;
		}

		/// <summary>
		/// Copies the background colour to both the control and the tree, and the text colour to
		/// both the tree's text and its connecting lines.
		/// </summary>
		private void PaintTree(WinFormEx.VelverioAttributes hAttributes)
		{
			this.BackColor = hAttributes.m_backGroundColor;
			Tree.BackColor = hAttributes.m_backGroundColor;
			Tree.ForeColor = hAttributes.m_textColor;
			Tree.LineColor = hAttributes.m_textColor;
		}

		/// <summary>
		/// Re-raises the tree's mouse moves as this control's own MouseMove, so handlers on the
		/// control also see movement over the tree.
		/// </summary>
		private void OnTreeMouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}

		private void OnTreeHandleDestroyed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// When the tree's cursor is the camera drag cursor, turning off the default cursors keeps
		/// that cursor shown during drag feedback instead of the system drag cursors.
		/// </summary>
		private void OnTreeGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			if(Tree.Cursor == m_pCameraDragCursor)
				e.UseDefaultCursors = false;
		}
		/// <summary>
		/// Resets both cursors whenever the mouse enters the tree, which drops any drag cursor left
		/// over. It then raises the control's own MouseEnter.
		/// </summary>
		private void OnTreeMouseEnter(object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
			Tree.Cursor = Cursors.Default;

			this.OnMouseEnter(e);
		}

		/// <summary>
		/// Builds the menu in this order: a preview item tagged "PREVIEW", a separator, an edge
		/// item tagged "EDGE", and a quick-playback submenu. Each clickable item routes to
		/// OnMenuItemSelected, which picks the action from the item's Tag.
		/// </summary>
		private void BuildContextMenu()
		{
			m_pMenu = new ContextMenuStrip();

			ToolStripMenuItem item = new ToolStripMenuItem();

			string strPreview = WinFormEx.VelverioStringTable.LoadString("IDS_PREVIEW_CAMERA");
			item.Text = strPreview;
			item.Tag = "PREVIEW";
			item.Click += new EventHandler(OnMenuItemSelected);
			m_pMenu.Items.Add(item);

			ToolStripSeparator separator = new ToolStripSeparator();
			m_pMenu.Items.Add(separator);

			item = new ToolStripMenuItem();
			string strEdge = WinFormEx.VelverioStringTable.LoadString("IDS_EDGE_PLAYBACK");
			item.Enabled = true;
			item.Text = strEdge;
			item.Tag = "EDGE";
			item.Click += new EventHandler(OnMenuItemSelected);
			m_pMenu.Items.Add(item);

			// The submenu parent has no Tag and no Click handler; only its seven children act.
			ToolStripMenuItem pQuickPlaybackItem = new ToolStripMenuItem();
			string str = WinFormEx.VelverioStringTable.LoadString("IDS_START_QUICK_PLAYBACK");
			pQuickPlaybackItem.Text = str;

			// fill the cascading item!
			str = WinFormEx.VelverioStringTable.LoadString("IDS_10_SECONDS");
			item = new ToolStripMenuItem(str);
			// Each child's Tag is an int that matches its string's duration in seconds. For
			// example, IDS_1_MINUTE carries 60 and IDS_30_MINUTES carries 1800.
			item.Tag = 10;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			str = WinFormEx.VelverioStringTable.LoadString("IDS_30_SECONDS");
			item = new ToolStripMenuItem(str);
			item.Tag = 30;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			str = WinFormEx.VelverioStringTable.LoadString("IDS_1_MINUTE");
			item = new ToolStripMenuItem(str);
			item.Tag = 60;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			str = WinFormEx.VelverioStringTable.LoadString("IDS_2_MINUTES");
			item = new ToolStripMenuItem(str);
			item.Tag = 120;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			str = WinFormEx.VelverioStringTable.LoadString("IDS_5_MINUTES");
			item = new ToolStripMenuItem(str);
			item.Tag = 300;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			str = WinFormEx.VelverioStringTable.LoadString("IDS_10_MINUTES");
			item = new ToolStripMenuItem(str);
			item.Tag = 600;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			str = WinFormEx.VelverioStringTable.LoadString("IDS_30_MINUTES");
			item = new ToolStripMenuItem(str);
			item.Tag = 1800;
			item.Click += new EventHandler(OnMenuItemSelected);
			pQuickPlaybackItem.DropDownItems.Add(item);

			m_pMenu.Items.Add(pQuickPlaybackItem);
		}

		/// <summary>
		/// Takes the tree item from m_pSelectedNodeForQuickPlayback, whose Tag must hold an IntPtr
		/// to a CxTreeItem. It then dispatches on the clicked item's Tag: the two string tags match
		/// with Equals, and any other tag is cast to int. For example, the 30-second item raises
		/// OnQuickPlaybackRequest(pItem, 30).
		/// </summary>
		private unsafe void OnMenuItemSelected(object sender, EventArgs e)
		{
			TreeNode node = m_pSelectedNodeForQuickPlayback;
			IntPtr ptrItem = (IntPtr)node.Tag;
			CxTreeItem* pItem = (CxTreeItem*)ptrItem.ToPointer();

			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if(item == null || item.Tag == null)
				return;

			if("PREVIEW".Equals(item.Tag))
			{
				// Sends a zero IntPtr as the second argument.
				raise_OnCameraPreviewRequest(pItem, new IntPtr(0));
			}
			else if("EDGE".Equals(item.Tag))
			{
				raise_OnEdgePlaybackRequest(this, pItem);
			}
			else
			{
				raise_OnQuickPlaybackRequest(pItem, (int)item.Tag);
			}
		}

		/// <summary>
		/// Sets the fixed title and the nucleus icon. Each property is written only when it
		/// differs, so a node already showing these values is left untouched.
		/// </summary>
		private unsafe void FillNucleusDisplayInfo(CxTreeItem* pTreeItem, TreeNode node)
		{
			string strTitle = null;

			if(node == null)
				return;
			strTitle = "LorraVel ";
			if(node.Text.Equals(strTitle) == false)
				node.Text = strTitle;

			if(node.ImageIndex != (int)CqxSiteTree.ImageTreeIcons.eTreeIcon_Nucleus)
				node.ImageIndex = (int)CqxSiteTree.ImageTreeIcons.eTreeIcon_Nucleus;
			if(node.SelectedImageIndex != (int)CqxSiteTree.ImageTreeIcons.eTreeIcon_Nucleus)
				node.SelectedImageIndex = (int)CqxSiteTree.ImageTreeIcons.eTreeIcon_Nucleus;
		}

		/// <summary>
		/// Pointers cannot be stored in an object[], so both are wrapped in IntPtr before crossing
		/// threads. Invoke is synchronous, so a caller off the UI thread waits until
		/// OnPostInsertTreeItem has finished. On the UI thread the call is made directly.
		/// </summary>
		private unsafe void InsertTreeItem(CxTreeItem* pNewItem, CxTreeItem* pParent)
		{
			object[] args = null;
			if(this.InvokeRequired)
			{
				args = new object[2];
				{
					IntPtr arg0 = new IntPtr(pNewItem);
					args[0] = arg0;
					IntPtr arg1 = new IntPtr(pParent);
					args[1] = arg1;
				}
				this.Invoke(new IntPtrDelegate(OnPostInsertTreeItem), args);
			}
			else
			{
				OnPostInsertTreeItem(new IntPtr(pNewItem), new IntPtr(pParent));
			}
		}

		#endregion

		#region callbacks 
		/// <summary>
		/// Marks the tree initialized and expands every node before raising OnSiteTreeInitialized.
		/// The raw int result is cast to MQS_RESULT.
		/// </summary>
		private void OnInitializedCallback(int eResult)
		{
			m_bInitialized = true;
			ExpandTree();

			MQS_RESULT hRes = (MQS_RESULT)eResult;
			raise_OnSiteTreeInitialized(this, hRes);
		}

		/// <summary>
		/// Stops the wait box, which also clears m_bLocked, before telling listeners that the tree
		/// terminated.
		/// </summary>
		private void OnTerminateCallback(int eResult)
		{
			MQS_RESULT hRes = (MQS_RESULT)eResult;

			StopWaitBox();
			raise_OnSiteTreeTerminated(this, hRes);
		}

		/// <summary>
		/// Frees the root first. If the tree is still active, loading restarts with the new status.
		/// Otherwise OnTerminateCallback is queued with result 0 through BeginInvoke, so it runs
		/// later on the UI thread instead of inside this call.
		/// </summary>
		private unsafe void OnStatusChangedCallback(uint nGettingStatus)
		{
			object[] args = null;

			// delete the root
			FreeRoot();
			if (Module1.IsTreeActive(m_pCqxSiteTree))
			{
				Module1.RestartLoad(m_pCqxSiteTree, nGettingStatus);
			}
			else
			{
				int result = 0;
				args = new object[1];
				{
					args[0] = result;
				}
				this.BeginInvoke(m_terminateCallback, args);
			}
		}
		
		/// <summary>
		/// Acts only when a reload is requested and the tree is not active. The tree is cleared,
		/// listeners get OnSiteTreeReloading, and then it loads again, so handlers see the event on
		/// an empty tree before the new load starts.
		/// </summary>
		private unsafe void OnMapStatusChangedCallback([MarshalAs(UnmanagedType.U1)] bool bReloadTree)
		{
			if(bReloadTree)
			{
				if(Module1.IsTreeActive(m_pCqxSiteTree)== false)
				{
					Module1.ClearTree(m_pCqxSiteTree);
					raise_OnSiteTreeReloading(this);
					Module1.LoadTree(m_pCqxSiteTree);
				}
			}
		}

		/// <summary>
		/// Follows the same clear, notify, load sequence as OnMapStatusChangedCallback, with the
		/// same two conditions.
		/// </summary>
		private unsafe void OnCollectionStatusChangedCallback([MarshalAs(UnmanagedType.U1)] bool bReloadTree)
		{
			if(bReloadTree)
			{
				if(Module1.IsTreeActive(m_pCqxSiteTree)== false)
				{
					Module1.ClearTree(m_pCqxSiteTree);
					raise_OnSiteTreeReloading(this);
					Module1.LoadTree(m_pCqxSiteTree);
				}
			}
		}

		/// <summary>
		/// Turns the IntPtr back into a tree item pointer and selects that item.
		/// </summary>
		private unsafe void OnSwitchToSelectItem(IntPtr ptrItem)
		{
			CxTreeItem* pTreeItem = (CxTreeItem*)ptrItem.ToPointer();
			this.Select(pTreeItem);
		}       
		#endregion

		#region protected member variables 
		/// <summary>
		/// Every event below follows one pattern: a private delegate field plus add and remove
		/// accessors marked Synchronized. Those accessors lock on the instance, so concurrent
		/// subscribers cannot lose each other's handlers.
		/// </summary>
		private SiteTreeInitializedEventHandler m_SiteTreeInitialized;
		public event SiteTreeInitializedEventHandler OnSiteTreeInitialized
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeInitialized = (SiteTreeInitializedEventHandler)Delegate.Combine(m_SiteTreeInitialized, value);

			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeInitialized = (SiteTreeInitializedEventHandler)Delegate.Remove(m_SiteTreeInitialized, value);

			}
		}

		private SiteTreeTerminatedEventHandler m_SiteTreeTerminated;
		public event SiteTreeTerminatedEventHandler OnSiteTreeTerminated
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeTerminated = (SiteTreeTerminatedEventHandler)Delegate.Combine(m_SiteTreeTerminated, value);

			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeTerminated = (SiteTreeTerminatedEventHandler)Delegate.Remove(m_SiteTreeTerminated, value);
			}
		}

		private SiteTreeItemSelectedEventHandler m_SiteTreeItemSelected;
		public event SiteTreeItemSelectedEventHandler OnSiteTreeItemSelected
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeItemSelected = (SiteTreeItemSelectedEventHandler)Delegate.Combine(m_SiteTreeItemSelected, value);

			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeItemSelected = (SiteTreeItemSelectedEventHandler)Delegate.Remove(m_SiteTreeItemSelected, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnSiteTreeItemSelected(CqwSiteTree value0 , TreeItemSelectedParams* value1 )
		{
			SiteTreeItemSelectedEventHandler siteTreeItemSelected;
			// Copies the field into a local before the null test, so a remove running at the same
			// time cannot null it between the check and the call.
			siteTreeItemSelected = m_SiteTreeItemSelected;
			
			if (siteTreeItemSelected != null)
			{
				siteTreeItemSelected(value0, value1);
			}
		}

		private SiteTreeReloadingEventHandler m_SiteTreeReloading;
		public event SiteTreeReloadingEventHandler OnSiteTreeReloading
		{			
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeReloading = (SiteTreeReloadingEventHandler)Delegate.Combine(m_SiteTreeReloading, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeReloading = (SiteTreeReloadingEventHandler)Delegate.Remove(m_SiteTreeReloading, value);
			}
		}
		[SpecialName]
		protected void raise_OnSiteTreeReloading(CqwSiteTree value0 )
		{
			SiteTreeReloadingEventHandler siteTreeReloading;
			siteTreeReloading = m_SiteTreeReloading;
			
			if (siteTreeReloading != null)
			{
				siteTreeReloading(value0);
			}
		}

		private SiteTreeRightButtonEventHandler m_SiteTreeRightButton;
		public event SiteTreeRightButtonEventHandler OnSiteTreeRightButton
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeRightButton = (SiteTreeRightButtonEventHandler)Delegate.Combine(m_SiteTreeRightButton, value);

			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeRightButton = (SiteTreeRightButtonEventHandler)Delegate.Remove(m_SiteTreeRightButton, value);

			}
		}
		[SpecialName]
		protected unsafe void raise_OnSiteTreeRightButton(CqwSiteTree value0 , CxTreeItem* value1 , int value2 , int value3 )
		{
			SiteTreeRightButtonEventHandler siteTreeRightButton;
			siteTreeRightButton = m_SiteTreeRightButton;
			
			if (siteTreeRightButton != null)
			{
				siteTreeRightButton(value0, value1, value2, value3);
			}
		}

		private SiteTreeItemSaveEventHandler m_SiteTreeItemSave;
		public event SiteTreeItemSaveEventHandler OnSiteTreeItemSave
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeItemSave = (SiteTreeItemSaveEventHandler)Delegate.Combine(m_SiteTreeItemSave, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeItemSave = (SiteTreeItemSaveEventHandler)Delegate.Remove(m_SiteTreeItemSave, value);
			}
		}
		private SiteTreeItemChangedEventHandler m_SiteTreeItemChanged;
		public event SiteTreeItemChangedEventHandler OnSiteTreeItemChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeItemChanged = (SiteTreeItemChangedEventHandler)Delegate.Combine(m_SiteTreeItemChanged, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeItemChanged = (SiteTreeItemChangedEventHandler)Delegate.Remove(m_SiteTreeItemChanged, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnSiteTreeItemChanged(CqwSiteTree value0 , CxTreeItem* value1 )
		{
			SiteTreeItemChangedEventHandler siteTreeItemChanged;
			siteTreeItemChanged = m_SiteTreeItemChanged;
			
			if (siteTreeItemChanged != null)
			{
				siteTreeItemChanged(value0, value1);
			}
		}

		private SiteTreeDeleteAllItemChildrenEventHandler m_SiteTreeDeleteAllItemChildren;
		public event SiteTreeDeleteAllItemChildrenEventHandler OnSiteTreeDeleteAllItemChildren
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeDeleteAllItemChildren = (SiteTreeDeleteAllItemChildrenEventHandler)Delegate.Combine(m_SiteTreeDeleteAllItemChildren, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeDeleteAllItemChildren = (SiteTreeDeleteAllItemChildrenEventHandler)Delegate.Remove(m_SiteTreeDeleteAllItemChildren, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnSiteTreeDeleteAllItemChildren(CqwSiteTree value0 , CxTreeItem* value1 , e_CQ_RESULT value2 )
		{
			SiteTreeDeleteAllItemChildrenEventHandler siteTreeDeleteAllItemChildren;
			siteTreeDeleteAllItemChildren = m_SiteTreeDeleteAllItemChildren;
			
			if (siteTreeDeleteAllItemChildren != null)
			{
				siteTreeDeleteAllItemChildren(value0, value1, value2);
			}
		}

		private SiteTreeItemSelectingEventHanlder m_SiteTreeItemSelecting;
		public event SiteTreeItemSelectingEventHanlder OnSiteTreeItemSelecting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeItemSelecting = (SiteTreeItemSelectingEventHanlder)Delegate.Combine(m_SiteTreeItemSelecting, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeItemSelecting = (SiteTreeItemSelectingEventHanlder)Delegate.Remove(m_SiteTreeItemSelecting, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnSiteTreeItemSelecting(CqwSiteTree value0 , CxTreeItem* value1 , bool* value2 )
		{
			SiteTreeItemSelectingEventHanlder siteTreeItemSelecting;
			siteTreeItemSelecting = m_SiteTreeItemSelecting;
			
			if (siteTreeItemSelecting != null)
			{
				siteTreeItemSelecting(value0, value1, value2);
			}
		}

		private SiteTreeSiteStatusChangedEventHandler m_SiteTreeSiteStatusChanged;
		public event SiteTreeSiteStatusChangedEventHandler OnSiteTreeSiteStatusChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_SiteTreeSiteStatusChanged = (SiteTreeSiteStatusChangedEventHandler)Delegate.Combine(m_SiteTreeSiteStatusChanged, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_SiteTreeSiteStatusChanged = (SiteTreeSiteStatusChangedEventHandler)Delegate.Remove(m_SiteTreeSiteStatusChanged, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnSiteTreeSiteStatusChanged(CqwSiteTree value0 , s_QS_MoreInfoSiteStatus* value1 )
		{
			SiteTreeSiteStatusChangedEventHandler siteTreeSiteStatusChanged;
			siteTreeSiteStatusChanged = m_SiteTreeSiteStatusChanged;
			
			if (siteTreeSiteStatusChanged != null)
			{
				siteTreeSiteStatusChanged(value0, value1);
			}
		}

		private TreeActionNotAuthorizedEventHandler m_TreeActionNotAuthorized;
		public event TreeActionNotAuthorizedEventHandler OnTreeActionNotAuthorized
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_TreeActionNotAuthorized = (TreeActionNotAuthorizedEventHandler)Delegate.Combine(m_TreeActionNotAuthorized, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_TreeActionNotAuthorized = (TreeActionNotAuthorizedEventHandler)Delegate.Remove(m_TreeActionNotAuthorized, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnTreeActionNotAuthorized(CqwSiteTree value0 , CxTreeItem* value1 )
		{
			TreeActionNotAuthorizedEventHandler treeActionNotAuthorized;
			treeActionNotAuthorized = m_TreeActionNotAuthorized;
			
			if (treeActionNotAuthorized != null)
			{
				treeActionNotAuthorized(value0, value1);
			}
		}

		private QuickPlaybackRequestEventHandler m_QuickPlaybackRequest;
		public event QuickPlaybackRequestEventHandler OnQuickPlaybackRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_QuickPlaybackRequest = (QuickPlaybackRequestEventHandler)Delegate.Combine(m_QuickPlaybackRequest, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_QuickPlaybackRequest = (QuickPlaybackRequestEventHandler)Delegate.Remove(m_QuickPlaybackRequest, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnQuickPlaybackRequest(CxTreeItem* value0 , int value1 )
		{
			QuickPlaybackRequestEventHandler quickPlaybackRequest;
			quickPlaybackRequest = m_QuickPlaybackRequest;
			
			if (quickPlaybackRequest != null)
			{
				quickPlaybackRequest(value0, value1);
			}
		}

		

		private EdgePlaybackRequestEventHandler m_EdgePlaybackRequest;
		public event EdgePlaybackRequestEventHandler OnEdgePlaybackRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_EdgePlaybackRequest = (EdgePlaybackRequestEventHandler)Delegate.Combine(m_EdgePlaybackRequest, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_EdgePlaybackRequest = (EdgePlaybackRequestEventHandler)Delegate.Remove(m_EdgePlaybackRequest, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnEdgePlaybackRequest(CqwSiteTree value0 , CxTreeItem* value1 )
		{
			EdgePlaybackRequestEventHandler edgePlaybackRequest;
			edgePlaybackRequest = m_EdgePlaybackRequest;
			
			if (edgePlaybackRequest != null)
			{
				edgePlaybackRequest(value0, value1);
			}
		}

		

		private CameraPreviewRequestEventHandler m_CameraPreviewRequest;
		public event CameraPreviewRequestEventHandler OnCameraPreviewRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_CameraPreviewRequest = (CameraPreviewRequestEventHandler)Delegate.Combine(m_CameraPreviewRequest, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_CameraPreviewRequest = (CameraPreviewRequestEventHandler)Delegate.Remove(m_CameraPreviewRequest, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnCameraPreviewRequest(CxTreeItem* value0 , IntPtr value1 )
		{
			CameraPreviewRequestEventHandler cameraPreviewRequest;
			cameraPreviewRequest = m_CameraPreviewRequest;
			
			if (cameraPreviewRequest != null)
			{
				cameraPreviewRequest(value0, value1);
			}
		}
		
		private TxDeviceMapChangedEventHandler m_TxDeviceMapChanged;
		public event TxDeviceMapChangedEventHandler OnEventTxDeviceMapChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_TxDeviceMapChanged = (TxDeviceMapChangedEventHandler)Delegate.Combine(m_TxDeviceMapChanged, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_TxDeviceMapChanged = (TxDeviceMapChangedEventHandler)Delegate.Remove(m_TxDeviceMapChanged, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnEventTxDeviceMapChanged(CxTreeItem* value0 , s_QS_MoreInfoTxDeviceMapChanged* value1 )
		{
			TxDeviceMapChangedEventHandler txDeviceMapChanged;
			txDeviceMapChanged = m_TxDeviceMapChanged;
			
			if (txDeviceMapChanged != null)
			{
				txDeviceMapChanged(value0, value1);
			}
		}

		private ItemDoubleClickEventHandler m_ItemDoubleClick;
		public event ItemDoubleClickEventHandler OnItemDoubleClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ItemDoubleClick = (ItemDoubleClickEventHandler)Delegate.Combine(m_ItemDoubleClick, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ItemDoubleClick = (ItemDoubleClickEventHandler)Delegate.Remove(m_ItemDoubleClick, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnItemDoubleClick(CqwSiteTree value0 , CxTreeItem* value1 )
		{
			ItemDoubleClickEventHandler itemDoubleClick;
			itemDoubleClick = m_ItemDoubleClick;
			
			if (itemDoubleClick != null)
			{
				itemDoubleClick(value0, value1);
			}
		}

		private ItemBeginDragEventHandler m_ItemBeginDrag;
		public event ItemBeginDragEventHandler OnItemBeginDrag
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_ItemBeginDrag = (ItemBeginDragEventHandler)Delegate.Combine(m_ItemBeginDrag, value);
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_ItemBeginDrag = (ItemBeginDragEventHandler)Delegate.Remove(m_ItemBeginDrag, value);
			}
		}
		[SpecialName]
		protected unsafe void raise_OnItemBeginDrag(CqwSiteTree value0 , CxTreeItem* value1 )
		{
			ItemBeginDragEventHandler itemBeginDrag;
			itemBeginDrag = m_ItemBeginDrag;
			
			if (itemBeginDrag != null)
			{
				itemBeginDrag(value0, value1);
			}
		}

		/// <summary>
		/// Null means no site tree is attached. GetSelectedItem, GetTreeSelectedItems,
		/// GetController and GetTreeController test for null before use.
		/// </summary>
		protected unsafe CqxSiteTree* m_pCqxSiteTree;
		#endregion    

		#region protected MFC generated methods 

		// required Windows forms Designer Code 
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager treeData = new ComponentResourceManager(typeof(CqwSiteTree));
			this.Tree = new WinFormEx.VelverioTreeView(m_hAttributes);
			this.TreeImageList = new ImageList(this.components);
			this.m_ToolTip = new ToolTip(this.components);
			this.SuspendLayout();
			// 
			// Tree
			//             
			Tree.AllowDrop = true;
			Tree.BorderStyle = BorderStyle.None;
			treeData.ApplyResources(Tree, "Tree");
			Tree.Name = "Tree";
			Tree.MouseEnter += new EventHandler(OnTreeMouseEnter);
			Tree.NodeMouseHover += new TreeNodeMouseHoverEventHandler(OnNodeMouseHover);
			Tree.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			Tree.MouseMove += new MouseEventHandler(OnTreeMouseMove);
			Tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnNodeMouseClicked);
			Tree.GiveFeedback += new GiveFeedbackEventHandler(OnTreeGiveFeedback);
			Tree.BeforeLabelEdit += new NodeLabelEditEventHandler(OnTreeBeforeLabelEdit);
			Tree.ItemDrag += new ItemDragEventHandler(OnSiteTreeItemDrag);
			// 
			// TreeImageList
			// 
			TreeImageList.ImageStream = ((ImageListStreamer)(treeData.GetObject("TreeImageList.ImageStream")));
			TreeImageList.TransparentColor = Color.Transparent;
			TreeImageList.Images.SetKeyName(0, "Recorder.ico");
			TreeImageList.Images.SetKeyName(1, "RecorderActive.ico");
			TreeImageList.Images.SetKeyName(2, "RecorderOffline.ico");
			TreeImageList.Images.SetKeyName(3, "WS.ico");
			TreeImageList.Images.SetKeyName(4, "WorkstationOffline.ico");
			TreeImageList.Images.SetKeyName(5, "Camera.ico");
			TreeImageList.Images.SetKeyName(6, "CameraActive.ico");
			TreeImageList.Images.SetKeyName(7, "CameraActiveSelected.ico");
			TreeImageList.Images.SetKeyName(8, "CameraOffline.ico");
			TreeImageList.Images.SetKeyName(9, "CameraPtz.ico");
			TreeImageList.Images.SetKeyName(10, "CameraPtzSelected.ico");
			TreeImageList.Images.SetKeyName(11, "CameraPtzActiveSelected.ico");
			TreeImageList.Images.SetKeyName(12, "CameraPtzOffline.ico");
			TreeImageList.Images.SetKeyName(13, "Microphone.ico");
			TreeImageList.Images.SetKeyName(14, "MicrophoneActive.ico");
			TreeImageList.Images.SetKeyName(15, "MicrophoneOffline.ico");
			TreeImageList.Images.SetKeyName(16, "Relay.ico");
			TreeImageList.Images.SetKeyName(17, "ReleySelected.ico");
			TreeImageList.Images.SetKeyName(18, "RelayOffline.ico");
			TreeImageList.Images.SetKeyName(19, "sensor.ico");
			TreeImageList.Images.SetKeyName(20, "SensorSelected.ico");
			TreeImageList.Images.SetKeyName(21, "SensorOffline.ico");
			TreeImageList.Images.SetKeyName(22, "Speaker.ico");
			TreeImageList.Images.SetKeyName(23, "SpeakerActive.ico");
			TreeImageList.Images.SetKeyName(24, "SpeakerOffline.ico");
			TreeImageList.Images.SetKeyName(25, "Database.ico");
			TreeImageList.Images.SetKeyName(26, "DatabaseOffline.ico");
			TreeImageList.Images.SetKeyName(27, "Archive.ico");
			TreeImageList.Images.SetKeyName(28, "ArchiveOffline.ico");
			TreeImageList.Images.SetKeyName(29, "map.ico");
			TreeImageList.Images.SetKeyName(30, "map_offline.ico");
			TreeImageList.Images.SetKeyName(31, "map_delete.ico");
			TreeImageList.Images.SetKeyName(32, "GroupCluster.ico");
			TreeImageList.Images.SetKeyName(33, "Macro.ico");
			TreeImageList.Images.SetKeyName(34, "MacroSelected.ico");
			TreeImageList.Images.SetKeyName(35, "Nucleus.ico");
			TreeImageList.Images.SetKeyName(36, "NucleusOffline.ico");
			TreeImageList.Images.SetKeyName(37, "Collection.ico");
			TreeImageList.Images.SetKeyName(38, "Removable Disk.ico");
			TreeImageList.Images.SetKeyName(39, "Hard Disk.ico");
			TreeImageList.Images.SetKeyName(40, "Unavailable.ico");
			TreeImageList.Images.SetKeyName(41, "Remote Disk.ico");
			TreeImageList.Images.SetKeyName(42, "CD.ico");
			TreeImageList.Images.SetKeyName(43, "CD-RW.ico");
			TreeImageList.Images.SetKeyName(44, "DriveTypeDvd.ico");
			TreeImageList.Images.SetKeyName(45, "DVD-RW.ico");
			TreeImageList.Images.SetKeyName(46, "Database.ico");
			TreeImageList.Images.SetKeyName(47, "GroupClusterWarning.ico");
			TreeImageList.Images.SetKeyName(48, "Database Offline.ico");
			// 
			// m_ToolTip
			// 
			m_ToolTip.AutoPopDelay = 5000;
			m_ToolTip.InitialDelay = 200;
			m_ToolTip.ReshowDelay = 200;
			// 
			// CqwSiteTree
			// 
			this.AllowDrop = true;
			treeData.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Tree);
			this.Name = "CqwSiteTree";
			this.ResumeLayout(false);
		}
		#endregion

		#region private member variables 

		private WinFormEx.VelverioTreeView Tree;
		private System.Windows.Forms.ImageList TreeImageList;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip m_ToolTip;

		/// <summary>
		/// Read by OnMenuItemSelected; its Tag must hold an IntPtr to a CxTreeItem.
		/// </summary>
		private TreeNode m_pSelectedNodeForQuickPlayback;
		private unsafe s_DebugEntity* m_pDebugEntity;

		private bool m_bUseWaitBox;
		private bool m_bExpandOnInsert;
		private bool m_bInitialized;
		private bool m_bSelectOnReplyDeleteChildren;
		/// <summary>
		/// Points to the 4-byte block allocated in the constructor, which holds 1 whenever the
		/// allocation succeeded.
		/// </summary>
		private unsafe void* m_pLockObject;
		private Font m_boldFont;
		private Font m_regularFont;
		private Icon m_pCameraDragIcon;
		private Cursor m_pCameraDragCursor;
		private unsafe CqRecorder* m_pRecorder;
		private string m_strTreeDesc;

		private TreeType m_eTreeType;
		private ContextMenuStrip m_pMenu;
		/// <summary>
		/// Characters allowed in a label edit; int.MaxValue until SetLabelEditMaxLength is called.
		/// </summary>
		private int m_nLabelEditMaxLength;
		private unsafe s_QS_SiteID* m_pRecordingSiteID;
		/// <summary>
		/// True from StartWaitBox until StopWaitBox.
		/// </summary>
		private bool m_bLocked;
		private string m_strSearch;
		/// <summary>
		/// Each callback field is set once in the constructor. Holding the delegate in a field
		/// keeps it reachable for the control's lifetime. m_terminateCallback is also passed to
		/// BeginInvoke by OnStatusChangedCallback.
		/// </summary>
		private InitializeCallback m_initializeCallback;
		private TerminateCallback m_terminateCallback;
		private ItemSelectedCallback m_itemSelectedCallback;
		private StatusChangedCallback m_statusChangedCallback;
		private SiteStatusChangedCallback m_siteStatusChangedCallback;
		private ControlStatusChangedCallback m_controlStatusChangedCallback;
		private MaxItemsOpenedCallback m_maxItemsOpenedCallback;
		private MapStatusChangedCallback m_mapStatusChangedCallback;
		private CollectionStatusChangedCallback m_collectionStatusChangedCallback;
		private ChildListFilledCallback m_childListFilledCallback;
		private DeviceStatusChangedCallback m_deviceStatusChangedCallback;
		private ItemChangedCallback m_itemChangedCallback;
		private ItemSaveCallback m_itemSaveCallback;
		private InsertNewNodeCallback m_InsertNewNodeCallback;
		private SwitchTreeItemToMainThreadCallback m_SwitchTreeItemCallback;
		private TxDeviceMapChangedCallback m_TxDeviceMapChangedCallback;
		#endregion

		#region delegates and enums 
		public delegate void SiteTreeInitializedEventHandler(CqwSiteTree pSiteTree, MQS_RESULT eResult);
		public delegate void SiteTreeTerminatedEventHandler(CqwSiteTree pSiteTree, MQS_RESULT eResult);
		public unsafe delegate void SiteTreeItemSelectedEventHandler(CqwSiteTree pSiteTree,	TreeItemSelectedParams* pItemSelectedParams);
		public delegate void SiteTreeReloadingEventHandler(CqwSiteTree pSiteTree);
		public unsafe delegate void SiteTreeRightButtonEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pTreeItem,	int xPos,int yPos);
		public unsafe delegate void SiteTreeItemSaveEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pTreeItem, MQS_RESULT eResult);
		public unsafe delegate void SiteTreeItemChangedEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pTreeItem);
		public unsafe delegate void SiteTreeDeleteAllItemChildrenEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pItem, e_CQ_RESULT result);
		/// <summary>
		/// bContinue is a pointer so the handler writes its decision into the caller's variable.
		/// </summary>
		public unsafe delegate void SiteTreeItemSelectingEventHanlder(CqwSiteTree pSiteTree, CxTreeItem* pItem, bool* bContinue);
		public unsafe delegate void SiteTreeSiteStatusChangedEventHandler(CqwSiteTree pSiteTree, s_QS_MoreInfoSiteStatus* pMoreInfo);
		public unsafe delegate void TreeActionNotAuthorizedEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pItem);
		public unsafe delegate void QuickPlaybackRequestEventHandler(CxTreeItem* pDeviceItem, int nTime);
		public unsafe delegate void TxDeviceMapChangedEventHandler(CxTreeItem* pItem, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo);
		public unsafe delegate void EdgePlaybackRequestEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pItem);
		public unsafe delegate void CameraPreviewRequestEventHandler(CxTreeItem* pDeviceItem, IntPtr ptrNotUsed);
		public unsafe delegate void ItemDoubleClickEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pItem);
		public unsafe delegate void ItemBeginDragEventHandler(CqwSiteTree pSiteTree, CxTreeItem* pTreeItem);
		/// <summary>
		/// The bool return is marshalled as one byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe delegate bool ScannerProcDelegate(CxTreeItem* pTreeItem, int nItemDepth,ref object hContent,	ref object hData);

		/// <summary>
		/// The constructor starts every control as Other.
		/// </summary>
		private enum TreeType
		{
			Live,
			Playback,
			Groups,
			Other
		}

		private delegate void StatusChangedCallback(uint nGettingStatus);
		/// <summary>
		/// ValueType parameters accept any boxed struct, so pointer-sized values such as IntPtr can
		/// be passed through them.
		/// </summary>
		private delegate void SiteStatusChangedCallback(ValueType ptr);
		private delegate void ControlStatusChangedCallback(ValueType ptr);
		private delegate void MaxItemsOpenedCallback(ValueType ptr);
		private delegate void MapStatusChangedCallback([MarshalAs(UnmanagedType.U1)] bool bReloadTree);
		private delegate void CollectionStatusChangedCallback([MarshalAs(UnmanagedType.U1)] bool bRealoadTree);
		private delegate void ChildListFilledCallback(ValueType ptr);
		private delegate void DeviceStatusChangedCallback(ValueType ptrDevAddres, ValueType ptrMoreInfo);
		private delegate void ItemChangedCallback(ValueType ptr);
		private delegate void ItemSaveCallback(ValueType ptrItem, int iRes);
		private delegate void ItemSelectedCallback(ValueType ptrItem, int iRes);
		private delegate void InitializeCallback(int result);
		private delegate void TerminateCallback(int result);
		private delegate void InsertNewNodeCallback(ValueType ptrNewItem, TreeNode pParentNode);
		private delegate void SwitchTreeItemToMainThreadCallback(ValueType ptrTreeItem, uint nEventData);
		private delegate void TxDeviceMapChangedCallback(ValueType ptrTreeItem , ValueType ptrMoreInfo);
		private delegate void OnSwitchToSelectItemDelegate(IntPtr ptrItem);
		/// <summary>
		/// InsertTreeItem uses this type to marshal two wrapped pointers to the UI thread with
		/// Invoke.
		/// </summary>
		private delegate void IntPtrDelegate(IntPtr ptr1, IntPtr ptr2);
		#endregion
	}
}
