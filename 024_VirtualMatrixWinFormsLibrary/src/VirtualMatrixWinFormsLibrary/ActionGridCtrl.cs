/*
 * Provides a grid control that works as one of two linked halves: an instance built with the side
 * flag set is the left-hand groups grid, and an instance built without it is the actions grid,
 * whose cells show on/off images. SetNextCtrl joins the two, and keyboard moves, clicks,
 * expand/collapse and the current row index m_nCurSel are then copied into the partner so rows
 * stay aligned. SetNextCtrl has to be called before the grid draws or handles keys, since those
 * paths read the partner without a null check. Action cells keep a boxed IntPtr to an
 * s_ActionState in their Tag and root rows one to an s_ItemAction, read and written through unsafe
 * pointers. Selecting a cell recolours it and raises OnGridModified.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class ActionGridCtrl : VelverioGridCtrl
    {
        /// <summary>
        /// Values are positions in m_ActionsImageList; the constructor reads images 0 to 3 by these
        /// values and copies them into the grid's own image list.
        /// </summary>
        public enum ActionImageId
        {
            ActionOn = 0,
            ActionOff,
            RootAction,
            Action
        }

        /// <summary>
        /// Carries no arguments, so a handler learns only that something changed and must query the
        /// grid for details.
        /// </summary>
        public delegate void GridModifiedEventHandler();

        /// <summary>
        /// WS_HSCROLL is the window style bit for a horizontal scroll bar, and SB_HORZ selects that
        /// bar in ShowScrollBar; both are used only by CheckScrollBar.
        /// </summary>
        private const int WS_HSCROLL = 0x00100000;
        private const int SB_HORZ = 0;

        private GridModifiedEventHandler m_GridModified;

        private IContainer components;

        /// <summary>
        /// Actions returns this same list instance, so the rows callers put in it are the rows that
        /// ClearAllActions, GetListOfDisplayedActionTypes and GetColumnIndex scan.
        /// </summary>
        private List<VelverioGridItem> m_aActions;
        private ImageList m_ActionsImageList;

        /// <summary>
        /// These hold indexes returned by AddImageToList, which are positions in the grid's image
        /// list, not in m_ActionsImageList; cell ImageIndex values are set from them.
        /// </summary>
        private int m_nImageActionOnIdx;
        private int m_nImageActionOffIdx;

        private int m_nImageRootActionIdx;
        private int m_nImageActionIdx;

        /// <summary>
        /// Width of the actions column: 1 pixel on the actions grid (column 0 is kept that narrow),
        /// 240 on the side grid until OnCtrlLoading replaces it.
        /// </summary>
        private int m_nActionsColumnWidth;

        private bool m_bDataModified;
        private unsafe CqRecorder* m_pRecorder;
        /// <summary>
        /// Background for the selected action cell; the cell that loses selection is reset to
        /// white.
        /// </summary>
        private Color m_HighlightColor;
        private int m_nColumnWidth;

        /// <summary>
        /// True for the groups (left) grid, false for the actions grid; most handlers branch on it.
        /// </summary>
        private bool m_bSide;

	    private ActionGridCtrl m_pGridPair;

        /// <summary>
        /// Current row, or -1 for none, in which case OnKeyDown ignores every key. Handlers write
        /// the same value into the partner, and OnGridDrawItem marks the row with this index as
        /// selected.
        /// </summary>
        private int m_nCurSel;

        /// <summary>
        /// Cell in the actions grid that carries the highlight and is the starting point for
        /// arrow-key moves.
        /// </summary>
        private VelverioGridItem.VelverioGridSubItem m_SelectedAction = null;

        public unsafe ActionGridCtrl(CqRecorder* pRecorder, bool __unnamed001)
        {
            int nIdx;
		    // The unnamed flag is the side flag: true makes this the groups grid.
		    m_bSide = __unnamed001;
		    m_nActionsColumnWidth = 1;
		    if(m_bSide == true)
			    {
				    m_nActionsColumnWidth = 240;
			    }
		    m_nCurSel = -1;
		    // InitializeComponent creates m_ActionsImageList, so it must run before the image
		    // lookups below.
		    InitializeComponent();
            
		    this.Load += new EventHandler(OnCtrlLoading);
		    m_pRecorder = pRecorder;
	        m_bDataModified = false;
	        m_aActions = new List<VelverioGridItem>();
	        m_HighlightColor = Color.FromArgb(255, 192, 0);

            // Cell clicks go to OnActionClicked; the Space key in OnKeyDown calls it directly too.
            SubItemClicked += new SubItemClickedHandler(OnActionClicked);

            // set whidth in thw resize events
		    m_listCtrl.ClientSizeChanged += new EventHandler(OnClientSizeChanged);

		    // Each image is copied into the grid's list in enum order, and the index the grid
		    // returns is stored, since it may differ from the enum value.
		    nIdx = (int)ActionImageId.ActionOn;
		    m_nImageActionOnIdx = AddImageToList(m_ActionsImageList.Images[nIdx]);
            
		    nIdx = (int)ActionImageId.ActionOff;
		    m_nImageActionOffIdx = AddImageToList(m_ActionsImageList.Images[nIdx]);
            
		    nIdx = (int)ActionImageId.RootAction;
		    m_nImageRootActionIdx = AddImageToList(m_ActionsImageList.Images[nIdx]);
            
		    nIdx = (int)ActionImageId.Action;
		    m_nImageActionIdx = AddImageToList(m_ActionsImageList.Images[nIdx]);
        }

        public event GridModifiedEventHandler OnGridModified
        {
	        add
		    {
			    // Custom accessors keep subscribers in m_GridModified so raise_OnGridModified can
			    // invoke them all through one delegate.
			    m_GridModified = (GridModifiedEventHandler)Delegate.Combine(m_GridModified, value); 
		    }
            remove
		    {
			    m_GridModified = (GridModifiedEventHandler)Delegate.Remove(m_GridModified, value); 
		    }
        }

        /* !!BEGIN notifications!! */
        protected void raise_OnGridModified()
        {
            // Copying to a local first means a handler removed between the null check and the call
            // can't turn the call into a null invocation.
            GridModifiedEventHandler handler = m_GridModified;
            if(handler != null)
			    handler();
        }
        /* !!END notifications!! */

        public List<VelverioGridItem> Actions
        {
	        get {return m_aActions;}
        }

        public bool DataModified
        {
	        get {return m_bDataModified;}
        }

        public void DropModification()
        {
	        m_bDataModified = false;
        }

        /// <summary>
        /// Returns the width of this control's client area, not that of the inner list.
        /// </summary>
        public int GetListCtrlWidth()
        {
	        return (this.ClientSize.Width);
        }

        /// <summary>
        /// nWidth is the number of columns to share the width. Example: client width 523 and nWidth
        /// 5 gives (523 - 23) / 5 = 100; width 323 gives 60, which becomes 100 only when the flag
        /// is true. A width of 0 sets 0 and also avoids dividing by zero.
        /// </summary>
        public void SetColumnsWidth(int nWidth, bool __unnamed001)
        {
	        // minimum size is 100 pixels

	        if(nWidth == 0)
	        {
		        m_nColumnWidth = 0;
		        return;
	        }

	        Rectangle rect = this.ClientRectangle;
	        m_nColumnWidth = (rect.Width - 23)/nWidth;
            if (__unnamed001)
            {
                if (m_nColumnWidth < 100)
                {
                    m_nColumnWidth = 100;
                }
            }
        }

        /// <summary>
        /// Null is ignored. The old cell is turned white before the new one is highlighted.
        /// OnGridModified is raised on every call, even when the same cell is selected again.
        /// </summary>
        public void SelectAction(VelverioGridItem.VelverioGridSubItem pSubItem)
        {
            // check for action select state
            Rectangle rc = new Rectangle();

            if (pSubItem == null)
            {
                return;
            }

            if (m_SelectedAction != null)
            {
                m_SelectedAction.SubItemBackGroundColor = Color.White; // background color
                rc = m_SelectedAction.Bounds;
                // Growing the rectangle by one pixel on each side makes the cell's edge pixels
                // repaint too.
                rc.Inflate(1, 1);

                Invalidate(rc, true);
            }

            m_SelectedAction = pSubItem;

            // highlight/check action
            m_SelectedAction.SubItemBackGroundColor = m_HighlightColor;

            rc = m_SelectedAction.Bounds;
            rc.Inflate(1, 1);

            Invalidate(rc, true);
            raise_OnGridModified();
        }
        
        /// <summary>
        /// Sets every action cell, from column 1 onward, to inactive in its s_ActionState and shows
        /// the off image; column 0 holds the row label and is skipped.
        /// </summary>
        unsafe public void ClearAllActions()
        {
            int row, colIdx;
            VelverioGridItem.VelverioGridSubItem pSubItem = null;
            VelverioGridItem pRootItem;

            for (row = 0; row < m_aActions.Count; row++)
            {
                pRootItem = m_aActions[row] as VelverioGridItem;
                if (pRootItem == null)
                {
                    continue;
                }
                for (colIdx = 1; colIdx < pRootItem.SubItems.Count; colIdx++)
                {
                    pSubItem = pRootItem.SubItems[colIdx] as VelverioGridItem.VelverioGridSubItem;
                    if (pSubItem != null)
                    {
                        // Tag must be a boxed IntPtr; a null Tag here would throw on the unboxing
                        // cast, while a zero pointer is simply skipped.
                        IntPtr itemTag = (IntPtr)pSubItem.Tag;
                        if (itemTag.ToPointer() == null)
                        {
                            continue;
                        }
                        s_ActionState* pQaItem = (s_ActionState*)itemTag.ToPointer();
                        if (pQaItem == null)
                        {
                            continue;
                        }
                        pQaItem->bIsActive = 0; // action off
                        pSubItem.ImageIndex = m_nImageActionOffIdx;
                    }
                }
            }
        }

        public int GetActionsColumnWidth()
        {
            return m_nActionsColumnWidth;
        }

        /// <summary>
        /// Sets only this grid's link; the other grid needs its own call before its handlers can
        /// reach back here.
        /// </summary>
        public void SetNextCtrl(ActionGridCtrl pNext)
        {
	        m_pGridPair = pNext;
        }

        public void OnCreate()
        {
            // Hands the inner list the side flag and a back reference to this control.
            m_listCtrl.SetParams(m_bSide == true , this);
        }

        public void SetControlRect(Rectangle rect)
        {
	        this.Left = rect.Left;
	        this.Top = rect.Top;
	        this.Width = rect.Width;
	        this.Height = rect.Height;
            // Both branches leave the inner list one pixel narrower than the control.
            if (m_bSide == true) // items left component
            {
                this.m_listCtrl.Width = this.Width - 1;
            }
            else
            {
                this.m_listCtrl.Width = this.Width - 1;
            }
        }

        /// <summary>
        /// Returns iQeType from each root row's s_ItemAction in row order; rows with a null Tag are
        /// skipped, so the list can be shorter than Actions.
        /// </summary>
        unsafe public List<int> GetListOfDisplayedActionTypes()
        {
	        VelverioGridItem pRoot = null;
            List<int> list = null;
	        list = new List<int>();

	        foreach(VelverioGridItem pRoot_loopVariable in m_aActions)
	        {
		        pRoot = pRoot_loopVariable;
		        if (pRoot.Tag != null)
		        {
                    IntPtr itemTag = (IntPtr)pRoot.Tag;
                    s_ItemAction* pItem = (s_ItemAction*)itemTag.ToPointer();
			        if (pItem != null)
			        {
				        list.Add(pItem->iQeType);
			        }
		        }
	        }
	        return list;
        }

        /// <summary>
        /// On the groups grid every column resize is cancelled; on the actions grid only column 0
        /// is locked at 1 pixel, and the action columns can still be resized.
        /// </summary>
        protected override void GridColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
	        if (!m_bSide)
	        {
		        if (e.ColumnIndex == 0)
		        {
			        e.Cancel = true;
			        e.NewWidth = 1;
		        }
	        }
	        if(m_bSide == true)
		    {
			    e.Cancel = true;
		    }
        }

        protected override void OnGridColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
	        // Passing true repaints the child list as well, so every cell is redrawn at the new
	        // column widths.
	        Invalidate(true);
         }

        unsafe protected override void OnKeyDown(KeyEventArgs e)
        {
            VelverioGridItem pRootItem = null;
            VelverioGridItem.VelverioGridSubItem pSubItem;
            VelverioGridItem pActionRoot = null;
            VelverioGridItem pRootAction;

            pSubItem = null;
            pRootAction = null;

	        // With no current row there is nothing to move from or toggle.
	        if (m_nCurSel < 0)
	        {
		        return;
	        }
	        if (m_pGridPair != null && this.ListItems != null)
	        {
		        // Stops when the current row lies past the partner's last row, so the partner's
		        // index is valid in the branches below.
		        if (m_nCurSel >= m_pGridPair.ListItems.Count )
		        {
			        return;
		        }
	        }
            if (m_bSide == true) // groups grid
            {
                // Up and Down below change m_nCurSel in both grids by the same step, so the two
                // selections stay on the same row index.
                pRootItem = this.ListItems[m_nCurSel] as VelverioGridItem;
                int iColCount = m_pGridPair.ListItems.Count;
                if (pRootItem != null)
                {
                    int iPairIndex = pRootItem.Index;
                    if (iPairIndex >= 0 && iPairIndex < iColCount)
                    {
                        pActionRoot = m_pGridPair.ListItems[pRootItem.Index] as VelverioGridItem;
                    }
                }
                Keys pKey = e.KeyData;
                switch (pKey)
                {
                    case Keys.Return:
                        // pRootItem is used without a null check here; the row at m_nCurSel must
                        // be a VelverioGridItem.
                        if (pRootItem.IsExpanded)
                        {
                            this.CollapseItem(pRootItem);
                            // The partner's row at the same index is expanded or collapsed with
                            // this one so row heights in both grids keep matching.
                            m_pGridPair.CollapseItem(pActionRoot);
                        }
                        else
                        {
                            this.ExpandItem(pRootItem);
                            m_pGridPair.ExpandItem(pActionRoot);
                        }
                        break;
                    case Keys.Up:
                        // move up
                        if (m_nCurSel - 1 >= 0)
                        {
                            m_nCurSel--;
                            m_pGridPair.m_nCurSel--;
                            m_pGridPair.Refresh();
                        }
                        break;
                    case Keys.Down:
                        if (m_nCurSel + 1 < this.ListItems.Count)
                        {
                            m_nCurSel++;
                            m_pGridPair.m_nCurSel++;
                            m_pGridPair.Refresh();
                        }
                        break;
                    default:
                        break;
                }
            }
            else // actions grid
            {
                if (m_SelectedAction == null)
                {
                    return;
                }
                int columnIndex = GetColumnIndex(m_SelectedAction);
                // A result below 1 means either column 0 or a cell not found in Actions; neither
                // is a movable action cell.
                if (columnIndex < 1)
                {
                    return;
                }
                pRootAction = m_SelectedAction.OwnerItem;
                // Relies on both grids holding matching rows at the same index; no bounds check is
                // made on this lookup.
                pActionRoot = m_pGridPair.ListItems[pRootAction.Index] as VelverioGridItem;
                switch (e.KeyData)
                {
                case Keys.Return:
                    if (pRootAction.IsExpanded)
                    {
                        this.CollapseItem(pRootAction);
                        m_pGridPair.CollapseItem(pActionRoot);
                    }
                    else
                    {
                        this.ExpandItem(pRootAction);
                        m_pGridPair.ExpandItem(pActionRoot);
                    }
                    break;
                case Keys.Space:
                    pSubItem = pRootAction.SubItems[columnIndex] as VelverioGridItem.VelverioGridSubItem;
                    if (pSubItem != null)
                    {
                        // Space toggles the selected cell the same way a mouse click does.
                        OnActionClicked(pSubItem);
                    }
                    break;
                case Keys.Left:
                    // Stops at column 1: at column 1, 1 - 1 > 0 is false, so the label column is
                    // never selected.
                    if (columnIndex - 1 > 0)
                    {
                        columnIndex--;
                        pSubItem = pRootAction.SubItems[columnIndex] as VelverioGridItem.VelverioGridSubItem;
                        if (pSubItem != null)
                        {
                            SelectAction(pSubItem);
                        }
                    }
                    break;
                case Keys.Up:
                    int index;
                    index = pRootAction.Index;
                    if (index - 1 < this.ListItems.Count && index - 1 >= 0)
                    {
                        index--;
                        pRootAction = this.ListItems[index] as VelverioGridItem;
                        if (pRootAction != null)
                        {
                            pSubItem = pRootAction.SubItems[columnIndex] as VelverioGridItem.VelverioGridSubItem;
                            if (pSubItem != null)
                            {
                                m_nCurSel = index;
                                m_pGridPair.m_nCurSel = index;
                            }

                            // SelectAction returns at once on null, so if the row above has no
                            // cell in this column the highlight stays put, though the partner is
                            // still refreshed.
                            SelectAction(pSubItem);

                            m_pGridPair.Refresh();
                        }
                    }
                    break;
                case Keys.Right: // right
                    // Moves right only while the next column exists; at the last column nothing
                    // changes.
                    if (columnIndex + 1 < this.ListCollumns.Count)
                    {
                        columnIndex++;
                        pSubItem = pRootAction.SubItems[columnIndex] as VelverioGridItem.VelverioGridSubItem;
                        if (pSubItem != null)
                        {
                            SelectAction(pSubItem);
                        }
                    }
                    break;
                case Keys.Down: // down
                    index = pRootAction.Index;
                    // Down moves only when a next row exists and it has a cell in the same column;
                    // only then are both grids' m_nCurSel updated.
                    if (index + 1 < this.ListItems.Count)
                    {
                        index++;
                        pRootAction = this.ListItems[index] as VelverioGridItem;
                        if (pRootAction != null)
                        {
                            pSubItem = pRootAction.SubItems[columnIndex] as VelverioGridItem.VelverioGridSubItem;
                            if (pSubItem != null)
                            {
                                m_nCurSel = index;
                                m_pGridPair.m_nCurSel = index;

                                SelectAction(pSubItem);
                                m_pGridPair.Refresh();
                            }
                        }
                    }
                    break;
                default:
                    break;
                }
            }
        }
        
        /// <summary>
        /// Only the groups grid calls the base drawing. When this is the groups grid, the call is
        /// also passed to the actions grid's override with the same arguments, where the partner's
        /// m_nCurSel can mark the item selected; that nested call goes no further, because its
        /// partner is a groups grid.
        /// </summary>
        protected override void OnGridDrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex == m_nCurSel)
            {
                e.Item.Selected = true;
            }
            if (m_bSide == true)
            {
                base.OnGridDrawItem(sender, e);
            }
            if (!m_pGridPair.m_bSide)
            {
                m_pGridPair.OnGridDrawItem(sender, e);
            }
        }

        /// <summary>
        /// On the actions grid the click is passed to the SubItemClicked handlers; on the groups
        /// grid the clicked row becomes current in both grids, and its expanded state is copied to
        /// the partner's matching row.
        /// </summary>
        protected override void ActionSubItemClicked(VelverioGridItem pItem, VelverioGridItem.VelverioGridSubItem subItem)
        {
	        VelverioGridItem pAction = null;
	        if(m_bSide == false) // sel colapsed sets actions expanded
	        {
		        SubItemClicked(subItem);
	        }
	        else
	        {
		        int nRow = pItem.Index;
		        m_pGridPair.m_nCurSel = nRow;
		        m_nCurSel = nRow;
		        this.Invalidate();
		        m_pGridPair.Refresh();
		        pAction = null;
		        // The partner row is looked up only when the index is inside the partner's row
		        // count; otherwise pAction stays null.
		        int iColCount = m_pGridPair.ListItems.Count;
		        if (pItem != null)
		        {
			        int iPairIndex = pItem.Index;
			        if (iPairIndex >= 0 && iPairIndex < iColCount)
			        {
				        pAction = m_pGridPair.ListItems[pItem.Index] as VelverioGridItem;
			        }
		        }
		        if (pItem.IsExpanded == false)
		        {
			        m_pGridPair.CollapseItem(pAction);
		        }
		        else
		        {
			        m_pGridPair.ExpandItem(pAction);
		        }
	        }
        }

        protected override void ScrollDown1Step()
        {
	        //Do nothing, Scorlls are out of View in this class
        }

        protected override void MouseWheel(int wParam, int lParam)
        {
	        //Do nothing, Scorlls are out of View in this class
        }

        /// <summary>
        /// Runs only on the actions grid, and only once both inner lists have window handles.
        /// Example: this list is 300 high and the partner's is 316, so the partner's list Height
        /// drops by 16. Any difference other than exactly 16 is left alone.
        /// </summary>
        protected void OnClientSizeChanged(Object sender, EventArgs e)
        {
	        if (!m_bSide)
	        {
		        int coll, pair;
		        if (m_listCtrl != null)
		        {
			        if (m_listCtrl.IsHandleCreated)
			        {
                        if (m_pGridPair != null)
				        {
                            if (m_pGridPair.m_listCtrl.IsHandleCreated)
                            {
                                Rectangle rC = m_listCtrl.ClientRectangle;
                                coll = rC.Height;
                                Rectangle rP = m_pGridPair.m_listCtrl.ClientRectangle;
                                pair = rP.Height;

                                if (pair - coll == 16) // if differenece is that scrollbar, dont change items sides
                                {
                                    // shrink
                                    m_pGridPair.m_listCtrl.Height -= 16;
                                }
                                else if (coll - pair == 16)
                                {
                                    // grow
                                    m_pGridPair.m_listCtrl.Height += 16;
                                }
                            }
				        }
			        }
		        }
	        }
        }

        /// <summary>
        /// Runs on Load, when the side grid's real size is known. Example: a 262-pixel client width
        /// gives an actions column width of 240.
        /// </summary>
        protected void OnCtrlLoading(Object sender, EventArgs e)
        {
	        if(m_bSide == true)
	        {
		        // action colls width
		        Rectangle rC = this.ClientRectangle;
		        m_nActionsColumnWidth = rC.Width - 22;
	        }
        }

        /// <summary>
        /// Finds the first column from 1 onward whose Tag points to s_QS_GroupSettings with the
        /// same group number, sub number and site ID. For the site check, pGroupId itself is passed
        /// as an s_QS_SiteID pointer. Returns -1 when no column matches.
        /// </summary>
        unsafe int GetColumnIndex(s_QS_GroupID* pGroupId)
        {
	        int colIdx;
	        s_QS_GroupSettings* pGroupSettings;
	        ColumnHeader pCol = null;
	        IntPtr pColTag;
	        for (colIdx = 1; colIdx < this.ListCollumns.Count; colIdx++)
	        {
		        pCol = this.ListCollumns[colIdx];
		        pColTag = (IntPtr)pCol.Tag;
		        if (pColTag.ToPointer() == null)
		        {
			        continue;
		        }
		        pGroupSettings = (s_QS_GroupSettings*)pColTag.ToPointer();
		        if (pGroupSettings == null)
		        {
			        continue;
		        }
		        if (pGroupSettings->iGroupNr == pGroupId->iGroupNr && 
			        pGroupSettings->iGroupSubNr == pGroupId->iGroupSubNr &&
			        Module1.QSR_IsSiteIDEqual(&(pGroupSettings->rxSiteID), (s_QS_SiteID*)pGroupId) != 0)
		        {
			        return colIdx;
		        }
	        }
	        return -1;
        }

        /// <summary>
        /// Compares references across every row in Actions and every column, so the cost is rows
        /// times columns. Every listed row must have a sub-item for each column; the result can be
        /// 0, which OnKeyDown rejects.
        /// </summary>
        int GetColumnIndex(VelverioGridItem.VelverioGridSubItem subItem)
        {
	        int Col;

	        foreach(VelverioGridItem pItem in m_aActions)
	        {
		        for (Col = 0; Col < this.ListCollumns.Count ; Col++)
		        {
			        if (pItem.SubItems[Col] == subItem)
				        return (Col);
		        }
	        }
	        return -1;
        }

        /// <summary>
        /// Reports whether the parent row's cell in the same column is active. Returns false for a
        /// top-level row, a missing parent cell or a zero state pointer.
        /// </summary>
        unsafe bool IsParentChecked(VelverioGridItem.VelverioGridSubItem pSubItem, int nColIdx)
        {
	        if(pSubItem == null || pSubItem.OwnerItem == null || pSubItem.OwnerItem.Parent == null)
	        {
				return false;
	        }

	        VelverioGridItem.VelverioGridSubItem pParentSubItem = null;

            pParentSubItem = pSubItem.OwnerItem.Parent.SubItems[nColIdx] as VelverioGridItem.VelverioGridSubItem;
			if (pParentSubItem == null) 
			{
				return false;
			}
		    s_ActionState* pAState;
            IntPtr itemTag = (IntPtr)pParentSubItem.Tag;
		    pAState = (s_ActionState*)(itemTag.ToPointer());
            if (pAState != null)
            {
                return pAState->bIsActive != 0;
            }
            return false;

        }

        /// <summary>
        /// Copies the horizontal scroll bar state of this inner list onto the partner's list by
        /// testing the WS_HSCROLL style bit and showing or hiding the partner's bar to match.
        /// </summary>
        void CheckScrollBar()
        {
            int rStyle;
            int window_long = Win32Util.GetWindowLong(m_pGridPair.m_listCtrl.Handle, Win32Util.GWL_STYLE);
	        rStyle = Win32Util.GetWindowLong(m_listCtrl.Handle, Win32Util.GWL_STYLE);
	        if ((rStyle & WS_HSCROLL) == WS_HSCROLL)
	        {
                Win32Util.ShowScrollBar(m_pGridPair.m_listCtrl.Handle, SB_HORZ, 1);
	        }
	        else if ((rStyle & WS_HSCROLL) != WS_HSCROLL)
	        {
                Win32Util.ShowScrollBar(m_pGridPair.m_listCtrl.Handle, SB_HORZ, 0);
	        }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionGridCtrl));
            this.m_ActionsImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_listCtrl
            // 
            this.m_listCtrl.Size = new System.Drawing.Size(728, 395);
            // 
            // m_ActionsImageList
            // 
            this.m_ActionsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ActionsImageList.ImageStream")));
            this.m_ActionsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ActionsImageList.Images.SetKeyName(0, "Yes.bmp");
            this.m_ActionsImageList.Images.SetKeyName(1, "No.bmp");
            this.m_ActionsImageList.Images.SetKeyName(2, "");
            this.m_ActionsImageList.Images.SetKeyName(3, "");
            this.m_ActionsImageList.Images.SetKeyName(4, "");
            this.m_ActionsImageList.Images.SetKeyName(5, "");
            // 
            // ActionGridCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ActionGridCtrl";
            this.Size = new System.Drawing.Size(728, 405);
            this.ResumeLayout(false);

        }
        #endregion
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // finally makes base.Dispose(true) run even when ReleaseManagedResources throws;
                // that exception still propagates afterwards.
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path managed objects may already be gone, so only the base
                // cleanup runs.
                base.Dispose(false);
            }
        }
    }
}
