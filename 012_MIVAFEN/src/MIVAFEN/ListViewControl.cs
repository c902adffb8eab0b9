/*
 * Displays a list of resources in a single-select details ListView whose columns and sorting
 * depend on a resource type set through SetResorceType. SetResorceType clears the view and builds
 * either two text columns (original and translated string) or one dialog column. SortResources
 * then picks a comparer from that type and a SortingType and marks the chosen column header with
 * an arrow icon. Clicking a header cycles between ascending and descending, calls SortResources
 * and reports the new order to a registered SortingChangedHandler. Helper methods move, locate and
 * search the single selection, and UpdateItem rewrites the translated text of the row whose type
 * descriptor owns a given StringResource.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;

namespace MIVAFEN
{
    public partial class ListViewControl : System.Windows.Forms.UserControl, IView, ICommandTarget
    {
        #region Member variables

        private System.Windows.Forms.ListView m_listView;
        /// <summary>
        /// Maps each ListViewItem to the descriptor returned by GetStringTypeDescriptor; UpdateItem
        /// walks it to find a row by its StringResource, and both treat a null table as empty.
        /// </summary>
        private Hashtable m_hTypeDescriptors;

        /// <summary>
        /// Chooses the column layout in SetResorceType and the comparers in SortResources;
        /// eNotDefined means no columns and no sorter.
        /// </summary>
        public enum ResourceType
        {
            eNotDefined		= -1,
            eMfcString		= 0,
            eDotNetString	= 1,
            eUnString	    = 2,
            eMfcDialog		= 3,
            eDotNetDialog	= 4,
        };

        private System.ComponentModel.IContainer components;

        private System.EventHandler m_hCallbackOnMfcStringTranlationChanged =null;
        private System.EventHandler m_hCallbackOnManagedStringTranlationChanged = null;
        /// <summary>
        /// Header icons by index: 0 keyed Empty.ico, 1 Up.ico, 2 Down.ico; OnColumnClick reads a
        /// header's ImageIndex as that column's current sort state.
        /// </summary>
        private System.Windows.Forms.ImageList m_ColumnImageList;
        /// <summary>
        /// Single subscriber that OnColumnClick notifies with the clicked column and the new
        /// SortingType; a later SetDelegateForSortingChangedHandler call replaces it.
        /// </summary>
        private SortingChangedHandler m_hCallbackOnSortingOrderChanged = null;

        public int iActivateCount;
        /// <summary>
        /// Current layout; set by SetResorceType and reset to eNotDefined by Clear.
        /// </summary>
        private ResourceType m_eResourceType;

        #endregion //Member variables

        #region Construction/Destruction

        public ListViewControl()
        {
            InitializeComponent();
            // Until SetResorceType runs, SortResources falls through to its default case and
            // installs no comparer.
            m_eResourceType = ResourceType.eNotDefined;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>		
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MIVAFEN.ListViewControl));
            this.m_listView = new System.Windows.Forms.ListView();
            this.m_ColumnImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_listView
            // 
            this.m_listView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listView.FullRowSelect = true;
            this.m_listView.GridLines = true;
            this.m_listView.HideSelection = false;
            this.m_listView.Location = new System.Drawing.Point(0, 0);
            this.m_listView.MultiSelect = false;
            this.m_listView.Name = "m_listView";
            this.m_listView.ShowItemToolTips = true;
            this.m_listView.Size = new System.Drawing.Size(470, 400);
            this.m_listView.SmallImageList = this.m_ColumnImageList;
            this.m_listView.TabIndex = 0;
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            // 
            // m_ColumnImageList
            // 
            this.m_ColumnImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ColumnImageList.ImageStream")));
            this.m_ColumnImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ColumnImageList.Images.SetKeyName(0, "Empty.ico");
            this.m_ColumnImageList.Images.SetKeyName(1, "Up.ico");
            this.m_ColumnImageList.Images.SetKeyName(2, "Down.ico");
            // 
            // ListViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_listView);
            this.Name = "ListViewControl";
            this.Size = new System.Drawing.Size(470, 400);
            this.ResumeLayout(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the view to the state the constructor leaves: no rows, no columns, no type and
        /// no comparer.
        /// </summary>
        public void Clear()
        {
            m_listView.Items.Clear();
            m_listView.Columns.Clear();
            m_eResourceType = ResourceType.eNotDefined;
            m_listView.ListViewItemSorter = null;
        }

        /// <summary>
        /// Installs the comparer for the current resource type and sorting type, which makes the
        /// ListView re-sort. It then updates the header icons and scrolls the selection back into
        /// view. Dialog types react only to ST_ID; for them ASC or DESC leave the current comparer
        /// in place. iColumn must index an existing column, or the Columns indexer throws, for
        /// example after Clear.
        /// </summary>
        public void SortResources(int iColumn, SortingType eSortingType)
        {
            bool bAsc;
            int i;
            ColumnHeader selColHeader = null;
            ListView.SelectedIndexCollection lvSelIndexCol = null;

            bAsc = true;
            switch (m_eResourceType)
            {
                case ResourceType.eMfcString:
                    switch (eSortingType)
                    {
                        // MFC string IDs use ItemComparerByIntID, while .NET string resources
                        // below use ItemComparerByStringID, which compares each item's Tag as a
                        // string.
                        case SortingType.ST_ID:
                            m_listView.ListViewItemSorter = new ItemComparerByIntID();
                            break;
                        case SortingType.ST_ASC:
                        case SortingType.ST_DESC:
                            // ST_DESC becomes bAsc false, which makes ItemComparerByText swap its
                            // arguments so that larger text sorts first.
                            bAsc = (eSortingType == SortingType.ST_ASC ? true : false);
                            m_listView.ListViewItemSorter = new ItemComparerByText(iColumn, bAsc);
                            break;
                    }
                    break;
                case ResourceType.eDotNetString:
                    switch (eSortingType)
                    {
                        case SortingType.ST_ID:
                            m_listView.ListViewItemSorter = new ItemComparerByStringID();
                            break;
                        case SortingType.ST_ASC:
                        case SortingType.ST_DESC:
                            bAsc = (eSortingType == SortingType.ST_ASC ? true : false);
                            m_listView.ListViewItemSorter = new ItemComparerByText(iColumn, bAsc);
                            break;
                    }
                    break;
                case ResourceType.eUnString:
                    switch (eSortingType)
                    {
                        case SortingType.ST_ID:
                            m_listView.ListViewItemSorter = new ItemComparerByIntID();
                            break;
                        case SortingType.ST_ASC:
                        case SortingType.ST_DESC:
                            bAsc = (eSortingType == SortingType.ST_ASC ? true : false);
                            m_listView.ListViewItemSorter = new ItemComparerByText(iColumn, bAsc);
                            break;
                    }
                    break;
                case ResourceType.eMfcDialog:
                    switch (eSortingType)
                    {
                        case SortingType.ST_ID:
                            m_listView.ListViewItemSorter = new ItemComparerByIntID();
                            break;
                    }
                    break;
                case ResourceType.eDotNetDialog:
                    switch (eSortingType)
                    {
                        case SortingType.ST_ID:
                            m_listView.ListViewItemSorter = new ItemComparerByStringID();
                            break;
                    }
                    break;
                default:
                    break;
            }
            
            selColHeader = m_listView.Columns[iColumn];

            // Clearing every header to the empty icon first keeps at most one arrow visible; for
            // ST_ID no arrow is set afterwards.
            for (i = 0; i < m_listView.Columns.Count; ++i)
            {
                m_listView.Columns[i].ImageIndex = 0;
            }
            if (eSortingType == SortingType.ST_ASC)
            {
                selColHeader.ImageIndex = 1;
            }
            else if (eSortingType == SortingType.ST_DESC)
            {
                selColHeader.ImageIndex = 2;
            }

            // Re-sorting moves rows, so the first selected index is scrolled back into view.
            lvSelIndexCol = m_listView.SelectedIndices;
            if (lvSelIndexCol.Count > 0)
            {
                m_listView.EnsureVisible(lvSelIndexCol[0]);
            }
        }

        /// <summary>
        /// Moves the selection one row down and returns true. It returns false when nothing is
        /// selected or the last row is already selected.
        /// </summary>
        public bool SelectNextItem()
        {
            ListView.SelectedIndexCollection lvSelIndexCol = null;
            bool bRet = false;

            lvSelIndexCol = m_listView.SelectedIndices;
            if (lvSelIndexCol.Count > 0)
            {
                if (lvSelIndexCol[0] < m_listView.Items.Count-1)
                {
                    m_listView.Items[lvSelIndexCol[0]+1].Selected = true;
                    m_listView.Items[lvSelIndexCol[0]].Focused = true;
                    m_listView.EnsureVisible(lvSelIndexCol[0]);
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Mirror of SelectNextItem: moves the selection one row up, and returns false with no
        /// selection or when row 0 is selected.
        /// </summary>
        public bool SelectPrevItem()
        {
            ListView.SelectedIndexCollection lvSelIndexCol = null;
            bool bRet = false;

            lvSelIndexCol = m_listView.SelectedIndices;
            if (lvSelIndexCol.Count > 0)
            {
                if (lvSelIndexCol[0] > 0)
                {
                    m_listView.Items[lvSelIndexCol[0]-1].Selected = true;
                    m_listView.Items[lvSelIndexCol[0]].Focused = true;
                    m_listView.EnsureVisible(lvSelIndexCol[0]);
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Classifies where the first selected row lies. ePR_ONLY is tested before ePR_FIRST, so a
        /// one-row list reports ePR_ONLY. With 5 rows, index 0 gives ePR_FIRST, 4 gives ePR_LAST
        /// and 2 gives ePR_IN_SELF.
        /// </summary>
        public PositionResource GetSelectedResourcePosition()
        {
            ListView.SelectedIndexCollection lvSelIndexCol = null;
            int iItemsCount;
            PositionResource ePosition;

            lvSelIndexCol = m_listView.SelectedIndices;
            if (lvSelIndexCol.Count == 0)
            {
                ePosition = PositionResource.ePR_NONE;
            }
            else 
            {
                iItemsCount = m_listView.Items.Count;

                if (iItemsCount == 1)
                {
                    ePosition = PositionResource.ePR_ONLY;
                }
                else if (lvSelIndexCol[0] == 0)
                {
                    ePosition = PositionResource.ePR_FIRST;
                }
                else if (lvSelIndexCol[0] == iItemsCount - 1)
                {
                    ePosition = PositionResource.ePR_LAST;
                }
                else
                {
                    ePosition = PositionResource.ePR_IN_SELF;
                }
            }
            return ePosition;
        }

        /// <summary>
        /// Searches with wrap-around, starting after the selected row. With 10 rows and row 3
        /// selected, GetFitItem is first called with 4 and 10, then, if it returns -1, with 0 and
        /// 4, so the selected row is checked last. With no selection iSelItem is -1 and the calls
        /// use 0 and 10, then 0 and 0.
        /// </summary>
        public unsafe FindResult FindItem(s_FindSpecification* pFindSpec)
        {
            int iSelItem;
            int i;
            FindResult eFindResult = FindResult.eFR_NOT_FOUND;
            ListView.SelectedIndexCollection lvSelIndexCol = null;

            lvSelIndexCol = m_listView.SelectedIndices;
            if (lvSelIndexCol.Count == 0)
            {
                iSelItem = -1;
            }
            else
            {
                iSelItem = lvSelIndexCol[0];
            }

            i = GetFitItem(pFindSpec, iSelItem + 1, m_listView.Items.Count);
            if (i == -1)
            {
                i = GetFitItem(pFindSpec, 0, iSelItem + 1);
            }

            if (i != -1)
            {
                // A match found only on the already selected row yields eFR_FITEM_IS_CURRENT and
                // leaves the selection alone.
                if (i == iSelItem)
                {
                    eFindResult = FindResult.eFR_FITEM_IS_CURRENT;
                }
                else
                {
                    eFindResult = FindResult.eFR_FOUND;
                    m_listView.Items[i].Selected = true;
                    m_listView.EnsureVisible(lvSelIndexCol[0]);
                }
            }
            return eFindResult;
        }
        
        /// <summary>
        /// Adds to the SelectedIndexChanged event, so repeated calls stack handlers; the setters
        /// below instead replace a stored delegate.
        /// </summary>
        public void SetDelegateForItemSelected(EventHandler callback)
        {
            m_listView.SelectedIndexChanged += callback;
        }

        public void SetDelegateForMfcStringChanged(EventHandler callback)
        {
            m_hCallbackOnMfcStringTranlationChanged = callback;
        }

        public void SetDelegateForManagedStringChanged(EventHandler callback)
        {
            m_hCallbackOnManagedStringTranlationChanged = callback;
        }

        public void SetDelegateForSortingChangedHandler(SortingChangedHandler callback)
        {
            m_hCallbackOnSortingOrderChanged = callback;
        }

        public ListView.SelectedListViewItemCollection GetSelectedItems()
        {
            return m_listView.SelectedItems;
        }

        /// <summary>
        /// Hashtable lookup; returns null when the table is null or the item has no entry.
        /// </summary>
        public Object GetStringTypeDescriptor(ListViewItem selItem)
        {
            return m_hTypeDescriptors == null ? null : m_hTypeDescriptors[selItem];        
        }

        /// <summary>
        /// Scans every row-descriptor pair in hash order. For the first descriptor whose property
        /// owner equals strRes under ==, it writes the new translated string into sub item 1, the
        /// Tranlated Text column built by SetResorceType. With no match the view is unchanged.
        /// </summary>
        public void UpdateItem(StringResource strRes)
        {
            IDictionaryEnumerator lvItemsEnum = null;
            StringResource sr;
            StringTypeDescriptor std = null;
            ListViewItem lvi = null;

            sr = null;
            if (m_hTypeDescriptors != null)
            {
                lvItemsEnum = m_hTypeDescriptors.GetEnumerator();

                while(lvItemsEnum.MoveNext())
                {
                    lvi = (ListViewItem)lvItemsEnum.Key;
                    std = (StringTypeDescriptor)lvItemsEnum.Value;

                    // GetPropertyOwner is called with null and its result is cast to
                    // StringResource; an owner of another type makes the cast throw.
                    sr = (StringResource)std.GetPropertyOwner(null);

                    if (sr == strRes)
                    {
                        lvi.SubItems[1].Text = strRes.TranslatedString;
                        break;
                    }
                }
            }
        }
        #endregion

        #region IView

        public virtual void OnInitialUpdate()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnActivateView(bool bActivate)
        {
        }
        #endregion  // IView

        #region ICommandTarget

        public virtual void Initialize(ICommandSource cmdSrc)
        {
            CommandHandler commandHandler = null;
            commandHandler = new CommandHandler(CommandHandler);
        }

        public void CommandHandler(uint cmdUI)
        {
        }
        #endregion  // ICommandTarget

        //////////////////////////////////////////////////////////////////////////
        // Sets
        //////////////////////////////////////////////////////////////////////////
        protected void SetResorceType(ResourceType eType)
        {
            // Rebuilds the columns for eType from an empty view; eNotDefined or any unlisted value
            // leaves the view without columns.
            ColumnHeader chItemName = null;

            // Clear also resets m_eResourceType, so the new type has to be stored after this call.
            Clear();

            m_eResourceType = eType;

            switch (eType)
            {
                case ResourceType.eMfcString:
                case ResourceType.eDotNetString:
                case ResourceType.eUnString:
                    chItemName = new ColumnHeader();
                    chItemName.ImageIndex = 0;
                    chItemName.Text = "Original String";
                    chItemName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                    // Each string column takes half of the client width left beside a vertical
                    // scroll bar, using integer division: a client width of 468 with a 17-pixel
                    // scroll bar gives (468 - 17) / 2 = 225 pixels.
                    chItemName.Width = (m_listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / 2;
                    m_listView.Columns.Add(chItemName);

                    chItemName = new ColumnHeader();
                    chItemName.ImageIndex = 0;
                    chItemName.Text = "Tranlated Text";
                    chItemName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                    chItemName.Width = (m_listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / 2;
                    m_listView.Columns.Add(chItemName);

                    // String lists get clickable headers for column sorting; the dialog layouts
                    // below use Nonclickable headers.
                    m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
                    break;
                case ResourceType.eMfcDialog:
                    chItemName = new ColumnHeader();
                    chItemName.ImageIndex = 0;
                    chItemName.Text = "Dialog ID";
                    chItemName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                    chItemName.Width = m_listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
                    m_listView.Columns.Add(chItemName);

                    m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
                    break;
                case ResourceType.eDotNetDialog:
                    chItemName = new ColumnHeader();
                    chItemName.ImageIndex = 0;
                    chItemName.Text = "Dialog/UserControl Name";
                    chItemName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
                    chItemName.Width = m_listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
                    m_listView.Columns.Add(chItemName);

                    m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;

                    break;
            }
        }

        /// <summary>
        /// Cycles the clicked header: an unsorted header (icon 0) becomes ascending, ascending
        /// becomes descending, and descending returns to ascending. SortResources then resets and
        /// reapplies the header icons from the sorting type. The registered handler, if any, is
        /// told the column and the order.
        /// </summary>
        private void OnColumnClick(Object sender, ColumnClickEventArgs e)
        {
            ColumnHeader ch = null;
            SortingType eSortingType = SortingType.ST_ASC;
            int i;

            ch = m_listView.Columns[e.Column];
            // Only a newly chosen column clears the other headers; a repeated click on the sorted
            // column finds the other headers already at icon 0.
            if (ch.ImageIndex == 0)
            {
                for (i = 0; i < m_listView.Columns.Count; ++i)
                {
                    m_listView.Columns[i].ImageIndex = 0;
                }
                ch.ImageIndex = 1;
            }
            else if (ch.ImageIndex == 1)
            {
                ch.ImageIndex = 2;
                eSortingType = SortingType.ST_DESC;
            }
            else
            {
                ch.ImageIndex = 1;
            }               

            SortResources(e.Column, eSortingType);

            if (m_hCallbackOnSortingOrderChanged != null)
            {
                m_hCallbackOnSortingOrderChanged(e.Column, eSortingType);
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(); the base class is
        /// disposed in a finally block so that it runs even if the container throws.
        /// </summary>
        protected override void
        Dispose(
	    bool	b)
        {
            if (b)
            {
	        try
	        {
	            if (components != null)
	            {
	                components.Dispose();
	            }
	        }
	        finally
	        {
	            base.Dispose(true);
	        }
	    } // if
	    else
	    {
	        base.Dispose(false);
	    } // else
        } // Dispose()

    }   // Class ListViewControl
}
