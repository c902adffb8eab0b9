using System;
using System.Collections.Generic;
using System.Windows.Forms;

//for extended list item
using WinFormEx;

using System.Runtime.ExceptionServices;

namespace WinFormEx
{
    /// <summary>
    /// Extended VELVERIO list
    /// </summary>
    public class VelverioListViewEx : VelverioListView
    {
        /// <summary>
        /// Win32 message IDs handled in WndProc so the child controls can follow the rows after
        /// scrolling or key navigation.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;
        /// <summary>
        /// LVM_FIRST (0x1000) plus 0x14, the list view's scroll message.
        /// </summary>
        private const int LVM_SCROLL = 0x1014;

        //Holds the top of the first item, usually header size
        int m_nFirstItemTop = 0;

        /// <summary>
        /// If true, displays only controls that are associated with a selected item,
        /// else displays all of the controls that belong the VelverioListViewItemEx
        /// </summary>
        bool m_bDisplaySelectedItemControlsOnly = false;

        /// <summary>
        /// If true changes the controls color to selected when any item from this 
        /// ListViewEx is selected
        /// </summary>
        bool m_bChangeSelectedControlsColors = true;

        #region Creation, misc

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="hAttributes"></param>
        public VelverioListViewEx( VelverioAttributes hAttributes )
            : base( hAttributes )
        {
        }

        /// <summary>
        /// C'tor
        /// </summary>
        public VelverioListViewEx()
        {
        }        

        /// <summary>
        /// Nothing is held that needs freeing; kept as the hook Dispose calls.
        /// </summary>
        private void ReleaseResources()
        {
        }

        /// <summary>
        /// Called when this instance is destroyed
        /// </summary>
        /// <param name="disposing"></param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose( [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // The finally block makes sure base.Dispose runs even if ReleaseResources throws.
            if ( disposing )
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose( disposing );
                }
            }
            else
            {                
                base.Dispose( disposing );
            }
        }
        #endregion
       
        #region Honor DisplaySelectedItemOnly

        /// <summary>
        /// If true, displays only controls that are associated with a selected item,
        /// else displays all of the controls that belong the VelverioListViewItemEx
        /// </summary>
        public bool DisplaySelectedItemControlsOnly
        {
            get
            {
                return m_bDisplaySelectedItemControlsOnly;
            }
            set
            {
                m_bDisplaySelectedItemControlsOnly = value;
            }
        }
        #endregion

        #region ChangeSelectedControlsColors

        /// <summary>
        /// If true, changes the controls color to selected when any item from this 
        /// ListViewEx is selected
        /// </summary>
        public bool ChangeSelectedControlsColors
        {
            get
            {
                return m_bChangeSelectedControlsColors;
            }
            set
            {
                m_bChangeSelectedControlsColors = value;
            }
        }
        #endregion

        #region Add/remove items

/// <summary>
/// Add an extended list item into the extended list view
/// </summary>
/// <param name="pListViewItemEx">Extended list item instance</param>
        public void AddItem( ListViewItemEx pListViewItemEx )
        {
            ListViewItemControl pControl = null;
            bool bFirstInList = false;

            // A null item is ignored instead of added.
            if (pListViewItemEx == null)
    		{
                return;
            }
            // The first row's top is recorded as the top edge of the row area, usually just below
            // the header. MatchControlsTop hides any control placed above it.
            if (Items.Count == 0)
            {
                bFirstInList = true;
            }

            //Add the item
            Items.Add( pListViewItemEx );

            // Bounds is read after Items.Add because the item has no position until it is in the
            // list.
            if (bFirstInList == true)
            {
                System.Drawing.Rectangle  rBounds = pListViewItemEx.Bounds;            
                m_nFirstItemTop = rBounds.Top;
            }

            // And it's controls ...            
            foreach (ListViewItemControl iterControl in pListViewItemEx.AttachedControls)
            {
                pControl = iterControl;
			
                //Checks if the column this control wants to use exists
                if (IsColumnLegal(pControl.ColumnIndex) == true)
                {
                    //Need to update the X location of the control, since it's respective to the new added item
                    CalcAttachedControlLocation(pListViewItemEx);

                    //Match the Control size to the item size
                    System.Drawing.Rectangle rBounds = pListViewItemEx.Bounds;                
                    // The control is placed 1 pixel inside the row on top and bottom. For example,
                    // a row with Top 40 and Height 17 gives a control with Top 41 and Height 15.
                    pControl.AssociatedControl.Top = rBounds.Top + 1;

                    System.Drawing.Rectangle rBounds2 = pListViewItemEx.Bounds;
                    pControl.AssociatedControl.Height = rBounds2.Height - 2;

                    //Actually add that control to our control's list
                    Controls.Add( pControl.AssociatedControl );
                    // A click on the control selects its row.
                    pControl.AssociatedControl.MouseClick += new MouseEventHandler( OnControlMouseClick );
                    
                    // Only set here when that mode is on; otherwise the control keeps whatever
                    // Visible value it was given.
                    if ( m_bDisplaySelectedItemControlsOnly == true )
                        pControl.AssociatedControl.Visible = IsItemSelected( pListViewItemEx );                    
                }
            }
        }        

        /// <summary>
        /// Removes the specified extended list item from this extended list view
        /// </summary>
        /// <param name="pListViewItemEx">Extended list item to remove</param>
        public void RemoveItem( ListViewItemEx pListViewItemEx )
        {
			// Removes the item's controls first, then the item, then moves the remaining controls
			// to their new row positions.
			ListViewItemControl pControl = null;
			System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
			ListViewItem tmpItem = null;
            ListViewItemControl tmpControl = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);
            if (pListViewItemEx == null)
			{                
                return;
            }

            // First remove it's attached controls..                          
            foreach (ListViewItemControl iterControl in pListViewItemEx.AttachedControls)
            {
                pControl = iterControl;
                // Controls are only taken out of this view, not disposed; the caller still owns
                // them.
                Controls.Remove( pControl.AssociatedControl );
            }
            // And then the item
            Items.Remove( pListViewItemEx );

            //Removed item, need to update all items Control location
            myEnumerator = Items.GetEnumerator();
            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    tmpItem = (ListViewItem)myEnumerator.Current;
                    pListViewItemEx = tmpItem as ListViewItemEx;
                    if ( pListViewItemEx == null )
                    {
                        continue;
                    }

                    //Update all controls location according to their item location
                    foreach (ListViewItemControl iterControl in pListViewItemEx.AttachedControls)
                    {
                        tmpControl = iterControl;

                        if ( tmpControl.AssociatedControl != null )
                        {
                            System.Drawing.Rectangle rBounds = tmpItem.Bounds;
                        
                            // Don't update controls left when everything moves up/down
                            tmpControl.AssociatedControl.Top = rBounds.Top;                        
                        }
                    }
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();
                }
			}            
            // HandleItemRemoved runs again through MatchControlsTop, which reapplies the tops and
            // visibility and redraws the scroll bars.
            HandleItemRemoved();
        }
		        
        /// <summary>
        /// Removes the specified extended list item from this extended list view
        /// </summary>
        /// <param name="nIdx">index of the item to remove</param>
        public void RemoveItem( int nIdx )
        {
            ListViewItemEx pListViewItemEx = null;
            // A plain ListViewItem has no attached controls, so it is removed directly.
            pListViewItemEx = Items[ nIdx ] as ListViewItemEx;
            if ( pListViewItemEx != null )
			{
                RemoveItem( pListViewItemEx );
            }
            else
            {
                Items.RemoveAt( nIdx );
            }
            // For an extended item this runs a second time, after the one inside RemoveItem(item).
            HandleItemRemoved();
        }
        #endregion

        #region Sort

        /// <summary>
        /// Overrides the original Sort method
        /// </summary>
        public new void Sort()
        {
            // Sorting changes row order, so control tops must be recalculated afterwards.
            base.Sort();
            MatchControlsTop();
        }
        #endregion
        
        #region OnSelectedIndexChanged - Takes care of the color change of selected controls
        /// <summary>
        /// OnSelectedIndexChanged - Takes care of the color change of selected controls
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The colour update is posted to run after this message is handled, because
            // SelectedItems may not yet show the new selection here. BeginInvoke needs a window
            // handle.
            base.OnSelectedIndexChanged( e );

            //Make sure the item is really selected before trying to change the controls color
            BeginInvoke( new PostDelegate( OnPostSelectedIndexChanged));           
        }
        #endregion        

        #region OnColumnWidthChanging

        /// <summary>
        /// OnColumnWidthChanging
        /// </summary>
        /// <param name="e"></param>
        protected override void OnColumnWidthChanging( ColumnWidthChangingEventArgs e )
        {
            // Cancelling the resize stops a column from becoming narrower than the
            // MinimumSize.Width of any control in it.
            if ( IsNewColumnWidthLegal( e.ColumnIndex, e.NewWidth ) == false )
            {
                e.Cancel = true;
            }

            base.OnColumnWidthChanging( e );

            // Controls are repositioned on each drag step, even when the change was cancelled.
            RecalcControlsSizes();

            //Needed for cursor change at column-change times
            Invalidate();
        }

        /// <summary>
        /// OnColumnWidthChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnColumnWidthChanged( ColumnWidthChangedEventArgs e )
        {
            base.OnColumnWidthChanged( e );
            // After the change this is the new width, despite its name.
            int iOldWidth = Columns[ e.ColumnIndex ].Width;

            // If the width breaks a control's minimum, for example when it was set in code without
            // the Changing event, the column is set to the widest control's current width. That
            // assignment raises this event again.
            if ( IsNewColumnWidthLegal( e.ColumnIndex, iOldWidth  ) == false )
            {
                iOldWidth = GetLongestControlInColumn( e.ColumnIndex );
                Columns[ e.ColumnIndex ].Width = iOldWidth;
            }
            else
            {
                RecalcControlsSizes();

                //Needed for cursor change at column-change times
                Invalidate();
            }
        }        
        #endregion        

        #region WndProc

        /// <summary>
        /// Handles and intercepts certain messages
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc( ref Message m )
        {            
            //Crucial call, don't remove
            base.WndProc( ref m );
            
            switch (m.Msg)
            {
                case WM_VSCROLL:
                    MatchControlsTop();
                    break;

                case WM_HSCROLL:
                case LVM_SCROLL:
                    MatchControlsLeft();
                    break;

                // Keys and the mouse wheel can scroll either way, so both axes are matched.
                case WM_KEYDOWN:
                case WM_MOUSEWHEEL:
                    MatchControlsTop();
                    MatchControlsLeft();
                    break;                                                                                                           
            }
        }
        #endregion

        #region Voids

        /// <summary>
        /// Specifies this list view's selected items color (associated controls)
        /// </summary>
        private void OnPostSelectedIndexChanged()
        {
            ListViewItemEx pItem = null;
            ListViewItemControl pControl = null;
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
            System.Drawing.Color cColor;
            // Selected controls use system highlight colours. Unselected ones copy the item's own
            // colours, so the selection colour is cleared again when selection moves.
            cColor = System.Drawing.Color.Black;
            ListViewItem tmpItem = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);

            // Update Scrolls after changes (due to sorting, etc.)
            m_pScrollBarManager.RedrawScrolls();
            
            //Just in case ...
            MatchControlsTop();

            if (ChangeSelectedControlsColors == true)
            {
                myEnumerator = Items.GetEnumerator();
                try
                {
                    while ( myEnumerator.MoveNext() )
                    {
                        tmpItem = (ListViewItem)myEnumerator.Current;
                        pItem = tmpItem as ListViewItemEx;
                        if ( pItem != null )
                        {
                            foreach (ListViewItemControl iterControl in pItem.AttachedControls)
                            {
                                pControl = iterControl;

                                if (pItem.Selected == true)
                                {
                                    pControl.AssociatedControl.BackColor = System.Drawing.SystemColors.Highlight;
                                    pControl.AssociatedControl.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;                                    
                                }
                                else
                                {
                                    cColor = pItem.BackColor;
                                    pControl.AssociatedControl.BackColor = cColor;
                                    cColor = pItem.ForeColor;
                                    pControl.AssociatedControl.ForeColor = cColor;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    tmpDisposable = myEnumerator as System.IDisposable;
                    if ( ! ( tmpDisposable == null ) )
                    {
                        tmpDisposable.Dispose();                        
                    }
                }
            }            
        }
        #endregion

        #region Helpers
        #region GetLongestControlInColumn(int)

        /// <summary>
        /// Gets the longest control in the specified column
        /// </summary>
        /// <param name="iColumn">Column index</param>
        /// <returns>Longest control's width</returns>
        private int GetLongestControlInColumn(int iColumn)
        {
            ListViewItemControl pControl = null;
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
            int nControlWidth;
            nControlWidth = 0;
            ListViewItemEx pItem = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);

            myEnumerator = Items.GetEnumerator();
            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    // Plain ListViewItem entries have no attached controls and are skipped here
                    // and in the other helpers.
                    pItem = myEnumerator.Current as ListViewItemEx;
                    if ( pItem == null )
                    {
                        continue;
                    }
                    foreach (ListViewItemControl iterControl in pItem.AttachedControls)
                    {
                        pControl = iterControl;

                        if ( pControl.ColumnIndex != iColumn )
                        {
                            continue;
                        }
                    
                        if ( pControl.AssociatedControl.Width > nControlWidth)
                        {
                            nControlWidth = pControl.AssociatedControl.Width;
                        }
                    }
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();
                }
            }
            // Returns 0 when no control is in the column, so the column would be set to zero
            // width.
            return nControlWidth;
        }
        #endregion

        #region IsNewColumnWidthLegal

        /// <summary>
        /// Checks if the specified width is legal for the specified column
        /// </summary>
        /// <param name="iColumn">Column index</param>
        /// <param name="nNewWidth">The new width for the column</param>
        /// <returns></returns>
        private bool IsNewColumnWidthLegal(int iColumn, int nNewWidth)
        {
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
            ListViewItemControl pControl = null;
            ListViewItemEx pItem = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);
            myEnumerator = Items.GetEnumerator();
            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    pItem = myEnumerator.Current as ListViewItemEx;
                    if ( pItem == null )
                    {
                        continue;
                    }
                    foreach (ListViewItemControl iterControl in pItem.AttachedControls)
                    {
                        pControl = iterControl;

                        if ( pControl.ColumnIndex != iColumn )
                        {
                            continue;
                        }
                    
                        // Compares against the control's MinimumSize, not its current width; a
                        // control with no minimum never blocks a resize.
                        if ( pControl.AssociatedControl.MinimumSize.Width > nNewWidth )
                        {
                            return false;
                        }
                    }
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();
                }
            }
            return true;
        }
        #endregion

        #region MatchControlsTop, MatchControlsLeft, RecalcControlsSizes

        /// <summary>
        /// Handles XY matching of all controls
        /// </summary>
        private void MatchControlsTop()
        {
            ListViewItemControl pControl = null;
            ListViewItemEx pItem = null;
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
            pItem = null;
            pControl = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);

            myEnumerator = Items.GetEnumerator();
            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    pItem = myEnumerator.Current as ListViewItemEx;
                    if ( pItem == null )
                    {
                        continue;
                    }
                    foreach (ListViewItemControl iterControl in pItem.AttachedControls)
                    {
                        pControl = iterControl;

                        System.Drawing.Rectangle rBounds = pItem.Bounds;
                        // Uses the raw row top; controls above the first row's top, meaning rows
                        // scrolled under the header, are hidden.
                        pControl.AssociatedControl.Top = rBounds.Top;
                        
                        // Make sure we never scroll above the ListView location
                        if ( pControl.AssociatedControl.Top < m_nFirstItemTop )                        
                        {
                            pControl.AssociatedControl.Visible = false;
                            continue;
                        }
                        
                        // In selected-only mode a visible row's control is shown only if its item
                        // is selected.
                        if ( m_bDisplaySelectedItemControlsOnly == true )
                            pControl.AssociatedControl.Visible = IsItemSelected( pItem );
                        else
                            pControl.AssociatedControl.Visible = true;                        
                    }
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();                    
                }
            }
        }

        /// <summary>
        /// Handles XY matching of all controls
        /// </summary>
        private void MatchControlsLeft()
        {
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
            ListViewItemEx pItem = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);
            myEnumerator = Items.GetEnumerator();
            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    pItem = myEnumerator.Current as ListViewItemEx;
                    if ( pItem == null )
                    {
                        continue;
                    }
                    // Same work as RecalcControlsSizes; both reposition horizontally and apply
                    // stretch widths.
                    CalcAttachedControlLocation( pItem );
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Recalculate's all items' controls size (after column resize)
        /// </summary>
        private void RecalcControlsSizes()
        {
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);
            ListViewItemEx pItem = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);
            myEnumerator = Items.GetEnumerator();
            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    pItem = myEnumerator.Current as ListViewItemEx;
                    if ( pItem == null )
                    {
                        continue;
                    }
                    CalcAttachedControlLocation( pItem );
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();
                }
            }
        }
        #endregion                      

        #region CalcAttachedControlLocation

        /// <summary>
        /// Deals with stretching for controls in an extended list item
        /// </summary>
        /// <param name="pListViewItemEx">Extended list item from which to grab the controls</param>
        private void CalcAttachedControlLocation( ListViewItemEx pListViewItemEx )
        {            
            ListViewItemControl pControl = null;
			int nExeptedLeft = 0;
            int nColumnWidth = 0;
			            
            // Set all moving controls' positions
            foreach (ListViewItemControl iterControl in pListViewItemEx.AttachedControls)
            {
                pControl = iterControl;

                if ( IsColumnLegal( pControl.ColumnIndex ) == false)
                {    
                    continue;
                }                
                // Offset from the row's left edge, which follows horizontal scrolling, adding the
                // widths of the columns before this one in index order.
                nExeptedLeft = pListViewItemEx.Bounds.Left + GetColumnLeft( pControl.ColumnIndex );
                nColumnWidth = Columns[ pControl.ColumnIndex ].Width;
                            
                if (pControl.Stretch != 0)
                {                    
                    // A stretched control fills the whole column, whatever its alignment.
                    pControl.AssociatedControl.Left = nExeptedLeft;
                    pControl.AssociatedControl.Width = nColumnWidth;
                }
                else
                {
                    switch (pControl.Alignment)
                    {  
                        case System.Drawing.ContentAlignment.MiddleCenter:
                            // The offset already includes the row's Bounds.Left, which follows
                            // horizontal scrolling. Example: a column at offset 100 with width 80
                            // and a control of width 40 gives 100 + 40 - 20 = 120, plus
                            // Bounds.Left.
                            nExeptedLeft = nExeptedLeft + ((nColumnWidth / 2) - (pControl.AssociatedControl.Width / 2));
                            break;
                        // Right and left alignment use the same offset, including
                        // Bounds.Left. Example: offset 100, column width 80 and control width 30
                        // give Left 150.
                        case System.Drawing.ContentAlignment.MiddleRight:
                            nExeptedLeft = nExeptedLeft + nColumnWidth - pControl.AssociatedControl.Width;
                            break;
                    }
                    // MiddleLeft keeps the column's left offset as it is.
                    pControl.AssociatedControl.Left = nExeptedLeft;
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles mouse clicks occured from the attached control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnControlMouseClick(object sender, MouseEventArgs e)
        {
            ListViewItemEx pItem = null;
            System.Collections.IEnumerator myEnumerator = default(System.Collections.IEnumerator);

            ListViewItemControl pControl = null;
            System.IDisposable tmpDisposable = default(System.IDisposable);
            ListViewItem tmpItem = null;
            myEnumerator = Items.GetEnumerator();

            try
            {
                while ( myEnumerator.MoveNext() )
                {
                    tmpItem = (ListViewItem)myEnumerator.Current;
                    pItem = tmpItem as ListViewItemEx;
                    if ( pItem == null )
                    {
                        continue;
                    }
            
                    foreach (ListViewItemControl iterControl in pItem.AttachedControls)
                    {
                        pControl = iterControl;

                        if ( pControl == null)
                        {
                            continue;                        
                        }
                        if ( pControl.AssociatedControl != sender )
                        {
                            continue;                        
                        }
                        pItem.Selected = true;
                        Focus();
                        return;
                    }
                }
            }
            finally
            {
                tmpDisposable = myEnumerator as System.IDisposable;
                if ( ! ( tmpDisposable == null ) )
                {
                    tmpDisposable.Dispose();
                }
            }
        }
        #endregion

        #region Some helpful routines  ...
        #region GetColumnLeft

        /// <summary>
        /// Calculates the specified column's left position from the ListView's left position
        /// </summary>
        /// <param name="nColumn">Column index</param>
        /// <returns></returns>
        private int GetColumnLeft(int nColumn)
        {
            int i;
            System.Windows.Forms.ColumnHeader pColumn = null;
            int nOffset;
            nOffset = 0;

            if ( IsColumnLegal( nColumn ) == false )
            {
                return 0;
            }

            i = 0;
            // Sums widths in index order, which assumes the columns have not been reordered on
            // screen.
            while ( i < nColumn )
            {
                pColumn = Columns[ i ];
                nOffset = nOffset + pColumn.Width;
                i = i + 1;
            }

            return nOffset;
        }
        #endregion    

        #region GetLastColumnIndex

        /// <summary>
        /// Gets the last column index from the list
        /// </summary>
        /// <returns></returns>
        private int GetLastColumnIndex()
        {
            return Columns.Count - 1;
        }
        #endregion

        #region IsColumnLegal

        /// <summary>
        /// Checks if the specified column is legal (exists in current column count )
        /// </summary>
        /// <param name="nColumn">columns to check</param>
        /// <returns></returns>
        private bool IsColumnLegal(int nColumn)
        {
            // Valid indexes run from 0 to Columns.Count - 1; with no columns, every index is
            // invalid.
            if ( ( ( nColumn < 0 ) || ( nColumn >= Columns.Count ) ) == true )
            {
                return false;
            }
            return true;
        }
        #endregion

        #region HandleItemRemoved

        /// <summary>
        /// Sets items controls up/down+left/right and redraws scroll bars
        /// </summary>
        private void HandleItemRemoved()
        {            
            // Set items controls up/down+left/right and redraw scroll bars
            MatchControlsTop();

            // Only tops are rematched here; horizontal positions are left as they were.
            if ( m_pScrollBarManager != null )
            {
                m_pScrollBarManager.RedrawScrolls();
            }
        }
        #endregion

        #region IsItemSelected

        /// <summary>
        /// Checks if the specified item is selected
        /// </summary>
        /// <param name="pListViewItemEx"></param>
        /// <returns></returns>
        private bool IsItemSelected( ListViewItemEx pListViewItemEx )
        {
            // Reads SelectedItems, so it is only correct after the list has applied the selection.
            return SelectedItems.Contains( pListViewItemEx );
        }
        #endregion
        #endregion
        
        #region Delegates
        /// <summary>
        /// Parameterless delegate used to post OnPostSelectedIndexChanged through BeginInvoke.
        /// </summary>
        private delegate void PostDelegate();
        #endregion    
    }
}
