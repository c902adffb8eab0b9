/*
 * Wraps an owner-drawn, details-mode list view so it shows a tree as a flat grid of
 * VelverioGridItem rows. Clicking the first cell of a row that has children expands or collapses
 * it: child rows are inserted directly below the parent or removed again. Handlers wired in
 * InitializeComponent draw the headers, rows and cells. Header colors come from attributes looked
 * up once the list's handle exists, and images 0 and 1 of the image list act as the collapsed and
 * expanded glyphs. Clicks on other cells go out through SubItemClicked, and the static On...
 * wrappers forward to virtual hooks that derived classes override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;


namespace WinFormEx
{
	public partial class VelverioGridCtrl : UserControl
	{
		public delegate void InvokeDelegate();
        /// <summary>
        /// Receives the clicked cell. Subscribers are only reached for cells that are not the row's
        /// first cell.
        /// </summary>
        public delegate void SubItemClickedHandler(VelverioGridItem.VelverioGridSubItem subItem);
		
        /// <summary>
        /// Public delegate field, invoked from OnVelverioGridItemMouseClicked with a cell that is
        /// never null.
        /// </summary>
        public SubItemClickedHandler SubItemClicked;
        #region Private 

        private IContainer components;
        protected CValnebexListView m_listCtrl;
        ImageList m_GridImageList;
        /// <summary>
        /// Row last found under the mouse, so OnGridMouseMove invalidates a row only when the
        /// hovered row changes.
        /// </summary>
        ListViewItem pItemDrawn;
        /// <summary>
        /// Filled once, when the inner list's handle is created. While it is null,
        /// OnGridDrawColumnHeader paints nothing.
        /// </summary>
        VelverioAttributes m_pAttributes = null;
        /// <summary>
        /// RelayToSDManager forwards messages only once this has been set.
        /// </summary>
        VelverioScrollBarManager m_pScrollBarManager = null;

        #endregion

        #region constructors

        public VelverioGridCtrl()
        {
            // Stays false if InitializeComponent throws, so the finally block can release the base
            // control before the exception propagates.
            Boolean init = false;
            try
            {
                InitializeComponent();
                pItemDrawn = null;
                m_pAttributes = null;
                m_pScrollBarManager = null;
                init = true;
            }
            finally
            {
                if (!init)
                {
                    base.Dispose(true);
                }
            }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// A null item is ignored. Otherwise the row is appended at the end of the list, so it
        /// shows as a top-level row.
        /// </summary>
        public void AddItem(VelverioGridItem hItem)
        {
            if (hItem == null)
            {
                return;
            }
            m_listCtrl.Items.Add(hItem);
        }
        /// <summary>
        /// Returns the index the new image received, or -1 for null. For example, with two images
        /// already in the list the added one gets index 2. Rows and cells use that index as their
        /// ImageIndex.
        /// </summary>
        public int AddImageToList(Image hImage)
        {
            int retValue;

            if (hImage == null)
            {
                retValue = -1;
            }
            else
            {
                m_GridImageList.Images.Add(hImage);
                retValue = m_GridImageList.Images.Count - 1;
            }
            return retValue;
        }
        /// <summary>
        /// Returns the list's live item collection, so changes made through it show in the grid at
        /// once and bypass the expand and collapse bookkeeping.
        /// </summary>
        public ListView.ListViewItemCollection ListItems
        {
            get
            {
                ListView.ListViewItemCollection retValue = m_listCtrl.Items;
                return retValue;
            }
        }
        /// <summary>
        /// Returns the list's live column collection. OnGridDrawColumnHeader checks its count to
        /// find the last column.
        /// </summary>
        public ListView.ColumnHeaderCollection ListCollumns
        {
            get
            {
                ListView.ColumnHeaderCollection retValue = m_listCtrl.Columns;
                return retValue;
            }
        }

        public ListView GetListView()
        {
            ListView mLVCT = m_listCtrl;
            return mLVCT;
        }

        #endregion
        #region Static wrappers
        #endregion
        #region Protected and Private

        #region operations
        /// <summary>
        /// Each static wrapper does nothing for a null control; otherwise it calls the matching
        /// virtual hook.
        /// </summary>
        public static void OnDividerDblClick(VelverioGridCtrl pObj, int Divider)
        {
            if (pObj != null)
            {
                int pDue = Divider;
                pObj.DividerDbClick(pDue);
            }
        }

        public static void OnScrollDown1Step(VelverioGridCtrl pObj)
        {
            if (pObj != null)
            {
                pObj.ScrollDown1Step();
            }
        }
        public void ScrollUp1Step()
        {

        }
        public static void OnScrollUp1Step(VelverioGridCtrl pObj)
        {
            if (pObj != null)
            {
                pObj.ScrollUp1Step();
            }
        }

        public static void OnVScroll(VelverioGridCtrl pObj, int iType, int iPos)
        {
            if (pObj != null)
            {
                pObj.VScroll(iType, iPos);
            }
        }
        public static void OnMouseWheel(VelverioGridCtrl pObj, int zDelta, int nPgLines)
        {
            if (pObj != null)
            {
                pObj.MouseWheel(zDelta, nPgLines);
            }
        }

        /// <summary>
        /// Messages are dropped unless a scroll bar manager exists and this control's handle has
        /// been created.
        /// </summary>
        public void RelayToSDManager(ref Message m)
        {
            if ((m_pScrollBarManager != null) && IsHandleCreated)
            {
                m_pScrollBarManager.ProcessMessage(ref m);
            }
        }
        #endregion

        #region manipulators
        /// <summary>
        /// The hooks from here down are empty in this class. Derived classes override them to get
        /// the behaviour behind OnVScroll, OnMouseWheel, OnScrollDown1Step and OnDividerDblClick.
        /// </summary>
        protected virtual void VScroll(int iType, int iPos)
        {
        }
        protected virtual void MouseWheel(int zDelta, int nPageLines)
        {
        }
        protected virtual void ScrollDown1Step()
        {

        }
        protected virtual void DividerDbClick(int nDivider)
        {
        }

        #endregion

        #region member data


        /// <summary>
        /// Disposing the container also disposes the image list, which was created with it. Nulling
        /// the field makes a second call do nothing.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                IDisposable component = components;
                if (component != null)
                {
                    component.Dispose();
                }
                components = null;
            }
        }
        #endregion

        #region processing response/request

        #region process request
        /// <summary>
        /// Returns early unless the item is an expanded parent. Expanded children are collapsed
        /// first, so their own child rows are removed too and the child comes back collapsed on the
        /// next expand.
        /// </summary>
        protected void CollapseItem(VelverioGridItem pItem)
        {
            if (pItem == null || !pItem.HasChildren || !pItem.IsExpanded)
            {
                return;
            }

            // Hiding the list during the removals keeps it from repainting after every single row
            // change.
            m_listCtrl.Visible = false;

            VelverioGridItem pChildItem = null;
            for (int i = 0; i < pItem.Nodes.Count; i++)
            {
                pChildItem = pItem.Nodes[i] as VelverioGridItem;

                // Nodes that are not VelverioGridItem were never added as rows, so they are
                // skipped.
                if (pChildItem == null)
                {
                    continue;
                }

                if (pChildItem.HasChildren && pChildItem.IsExpanded)
                {
                    CollapseItem(pChildItem);
                }
                m_listCtrl.Items.Remove(pChildItem);
            }
            pItem.IsExpanded = false;
            m_listCtrl.Visible = true;
        }

        /// <summary>
        /// Inserts the item's direct children right after its row. All later rows are removed, the
        /// children appended, then the removed rows appended again. For example, rows A,B,C with A
        /// expanded to A1,A2 end up as A,A1,A2,B,C. Children are shown collapsed.
        /// </summary>
        protected void ExpandItem(VelverioGridItem pItem)
        {
            if (pItem == null || !pItem.HasChildren || pItem.IsExpanded)
            {
                return;
            }
            m_listCtrl.Visible = false;

            int iItemIdx = pItem.Index;
            ArrayList mForRecv = new ArrayList();
            // There is no increment because RemoveAt moves the next row into index i. The loop
            // ends when nothing follows the item.
            for (int i = iItemIdx + 1; i < m_listCtrl.Items.Count; )
            {
                mForRecv.Add(m_listCtrl.Items[i]);
                m_listCtrl.Items.RemoveAt(i);
            }
            VelverioGridItem pChildItem = null;
            for (int i = 0; i < pItem.Nodes.Count; i++)
            {
                pChildItem = pItem.Nodes[i] as VelverioGridItem;

                if (pChildItem == null)
                {
                    continue;
                }

                m_listCtrl.Items.Add(pChildItem);

            }
            // The foreach casts each saved row, so every row after the expanded item must be a
            // VelverioGridItem.
            foreach (VelverioGridItem item in mForRecv)
            {
                m_listCtrl.Items.Add(item);
            }
            pItem.IsExpanded = true;
            m_listCtrl.Visible = true;
        }

        /// <summary>
        /// The list is anchored only top, left and right, so its height is set here: it follows the
        /// control's width and is 10 pixels shorter than its height.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            m_listCtrl.Width = Width;
            m_listCtrl.Height = Height - 10;
            base.OnSizeChanged(e);
        }
        #endregion

        #region process UIEvents
        /// <summary>
        /// Runs when the inner list's handle is created. It also runs this control's own
        /// OnHandleCreated, then looks up the attributes used for header colors, only if none are
        /// held yet.
        /// </summary>
        protected virtual void OnGridListCreated(object sender, EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_pAttributes == null)
            {
                m_pAttributes = VelverioUtil.FindAttributes(this);
            }
        }
        /// <summary>
        /// Paints a header cell as a bevelled box in the attribute colors. Left-aligned headers
        /// keep the default near alignment of StringFormat. Nothing is painted while no attributes
        /// are held.
        /// </summary>
        protected virtual void OnGridDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            Pen pLeftHighLight = null;
            Pen pRightShadow = null;
            StringFormat pStringFormat = null;
            pStringFormat = new StringFormat();
            switch (e.Header.TextAlign)
            {
                case HorizontalAlignment.Center:
                    pStringFormat.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Right:
                    pStringFormat.Alignment = StringAlignment.Far;
                    break;
            }

            if (m_pAttributes != null)
            {
                SolidBrush pBgColor = new SolidBrush(m_pAttributes.m_backGroundColor);
                SolidBrush pTextColor = new SolidBrush(m_pAttributes.m_listHeaderTextColor);
                SolidBrush pTextShadowBrush = new SolidBrush(m_pAttributes.m_listHeaderTextShadowColor);
                pLeftHighLight = new Pen(m_pAttributes.m_listHeaderBorderTopLeftColor);
                pRightShadow = new Pen(m_pAttributes.m_listHeaderBorderBottomRightColor);

                #region main graphic operation
                Rectangle rect = e.Bounds;
                // The fill stops two pixels short of the bottom, where the bottom shadow line is
                // drawn.
                rect.Height = rect.Height - 2;
                e.Graphics.FillRectangle(pBgColor, rect);

                // Top and left edges use the highlight pen, right and bottom edges the shadow pen,
                // which gives a raised look.
                e.Graphics.DrawLine(pLeftHighLight, e.Bounds.Left, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Top);
                e.Graphics.DrawLine(pLeftHighLight, e.Bounds.Left, e.Bounds.Top, e.Bounds.Left, e.Bounds.Bottom - 2);
                e.Graphics.DrawLine(pRightShadow, e.Bounds.Right - 1, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Bottom - 2);
                e.Graphics.DrawLine(pRightShadow, e.Bounds.Right - 1, e.Bounds.Bottom - 2, e.Bounds.Left, e.Bounds.Bottom - 2);

                RectangleF rtf;
                Rectangle rcText;

                rcText = e.Bounds;
                // Text gets a one-pixel shadow. For bounds (0,0,100,20), the inset gives
                // (1,1,98,18): the shadow is drawn at (2,2) and the text over it at (1,1).
                rcText.Inflate(-1, -1);
                rcText.X += 1; rcText.Y += 1;
                rtf = rcText;
                e.Graphics.DrawString(e.Header.Text, e.Font, pTextShadowBrush, rtf, pStringFormat);


                rcText.X -= 1; rcText.Y -= 1;
                rtf = rcText;
                e.Graphics.DrawString(e.Header.Text, e.Font, pTextColor, rtf, pStringFormat);


                // After the last column, the strip from that column's right edge to the list's
                // client right edge is painted as an empty header cell, so the header band reaches
                // the full width.
                if (e.ColumnIndex == m_listCtrl.Columns.Count - 1)
                {
                    Rectangle rcLast = e.Bounds;
                    rcLast.X = e.Bounds.Right;
                    rcLast.Width = m_listCtrl.ClientRectangle.Right - rcLast.X;

                    e.Graphics.FillRectangle(pBgColor, rcLast);
                    e.Graphics.DrawLine(pLeftHighLight, rcLast.Left, rcLast.Top, rcLast.Right, rcLast.Top);
                    e.Graphics.DrawLine(pLeftHighLight, rcLast.Left, rcLast.Top, rcLast.Left, rcLast.Bottom - 2);
                    e.Graphics.DrawLine(pRightShadow, rcLast.Right, rcLast.Top, rcLast.Right, rcLast.Bottom - 2);
                    e.Graphics.DrawLine(pRightShadow, rcLast.Right, rcLast.Bottom - 2, rcLast.Left, rcLast.Bottom - 2);
                }
                #endregion


                #region clean up
                if (pBgColor != null)
                {
                    SolidBrush pBrush7 = pBgColor;
                    if (pBrush7 != null)
                    {
                        pBrush7.Dispose();
                    }
                }
                if (pTextColor != null)
                {
                    SolidBrush pBrush6 = pTextColor;
                    if (pBrush6 != null)
                    {
                        pBrush6.Dispose();
                    }
                }
                if (pTextShadowBrush != null)
                {
                    SolidBrush pBrush5 = pTextShadowBrush;
                    if (pBrush5 != null)
                    {
                        pBrush5.Dispose();
                    }
                }
                if (pLeftHighLight != null)
                {
                    Pen pPen2 = pLeftHighLight;
                    if (pPen2 != null)
                    {
                        pPen2.Dispose();
                    }
                }
                if (pRightShadow != null)
                {
                    Pen pPen = pRightShadow;
                    if (pPen != null)
                    {
                        pPen.Dispose();
                    }
                }
                if (pStringFormat != null)
                {
                    StringFormat format = pStringFormat;
                    if (format != null)
                    {
                        format.Dispose();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Paints the row background and the first cell. The other cells come from
        /// OnGridDrawSubItem, which skips column 0. Rows that are not VelverioGridItem are not
        /// painted at all.
        /// </summary>
        protected virtual void OnGridDrawItem(object sender, DrawListViewItemEventArgs e)
        {
            Graphics graphics = null;
            VelverioGridItem pItem = null;
            graphics = e.Graphics;

            #region main graphic operation

            Point drawpoint = e.Bounds.Location;
            pItem = e.Item as VelverioGridItem;
            if (pItem == null)
            {
                return;
            }

            if (pItem.Selected)
            {
                // Selection uses a fixed blue rather than the system highlight color.
                // OnGridDrawSubItem uses the same value so the highlight runs across the row.
                using (SolidBrush pSelBrush = new SolidBrush(Color.FromArgb(49, 106, 197)))
                {
                    graphics.FillRectangle(pSelBrush,
                        pItem.Bounds);
                }
            }
            else
            {
                using (SolidBrush pWhiteBrush = new SolidBrush(Color.White))
                {
                    graphics.FillRectangle(pWhiteBrush,
                        pItem.Bounds);
                }
            }
            // IndentCount is added as pixels, so deeper rows move right by whatever indent each
            // item carries.
            drawpoint.X = drawpoint.X + pItem.IndentCount;

            if (pItem.HasChildren)
            {
                // Image 1 is drawn for an expanded parent and image 0 for a collapsed one, so the
                // image list must hold at least these two.
                if (pItem.IsExpanded)
                {
                    graphics.DrawImage(m_GridImageList.Images[1], drawpoint);
                }
                else
                {
                    graphics.DrawImage(m_GridImageList.Images[0], drawpoint);
                }
            }
            // The glyph width is skipped even for rows without children, so texts at the same
            // indent line up. With 16-pixel images, indent 20 and a valid row image, the glyph is
            // at X+20, the image at X+36 and the text at X+52.
            drawpoint.X = drawpoint.X + m_GridImageList.ImageSize.Width;

            // Only indices inside the image list draw an image. Otherwise the text moves left into
            // the image's place.
            if ((pItem.ImageIndex > -1) && (pItem.ImageIndex < m_GridImageList.Images.Count))
            {
                graphics.DrawImage(m_GridImageList.Images[pItem.ImageIndex], drawpoint);
                drawpoint.X = drawpoint.X + m_GridImageList.ImageSize.Width;
            }
            if (pItem.Selected)
            {
                using (SolidBrush pTextBrush = new SolidBrush(Color.WhiteSmoke))
                {
                    graphics.DrawString(pItem.Text, pItem.Font, pTextBrush, (PointF)drawpoint);
                }
            }
            else
            {
                using (SolidBrush pTextBrush = new SolidBrush(pItem.ForeColor))
                {
                    graphics.DrawString(pItem.Text, pItem.Font, pTextBrush, (PointF)drawpoint);
                }
            }
            #endregion
        }

        /// <summary>
        /// Paints every cell except column 0, which OnGridDrawItem already covered.
        /// </summary>
        protected virtual void OnGridDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            Graphics graphics = null;
            VelverioGridItem.VelverioGridSubItem pSubItem = null;
            SolidBrush pBackGroundColorBrush;
            graphics = e.Graphics;
            pBackGroundColorBrush = null;

            #region main graphic operation
            Point drawpoint = e.Bounds.Location;
            pSubItem = e.SubItem as VelverioGridItem.VelverioGridSubItem;
            if (pSubItem == null)
            {
                return;
            }
            if (e.ColumnIndex == 0)
            {
                return;
            }
            else
            {
                if (pSubItem.OwnerItem.Selected)
                {
                    // A selected row shows the selection blue only in cells whose background is
                    // white. Cells with their own color keep it while selected.
                    if (pSubItem.SubItemBackGroundColor == Color.White)
                    {
                        pBackGroundColorBrush = new SolidBrush(Color.FromArgb(49, 106, 197));
                    }
                    else
                    {
                        pBackGroundColorBrush = new SolidBrush(pSubItem.SubItemBackGroundColor);
                    }
                }
                else
                {
                    pBackGroundColorBrush = new SolidBrush(pSubItem.SubItemBackGroundColor);
                }
               graphics.FillRectangle(pBackGroundColorBrush,
                    pSubItem.Bounds);
                pBackGroundColorBrush.Dispose();
                // An ImageIndex of -1 means a text cell. Any other index centres the image instead
                // of drawing text.
                if (pSubItem.ImageIndex == -1)
                {
                    using (SolidBrush pTextBrush = new SolidBrush(pSubItem.ForeColor))
                    {
                        graphics.DrawString(pSubItem.Text, pSubItem.Font, pTextBrush
                            , (PointF)drawpoint);
                    }
                }
                else
                {
                    // Centres the image horizontally. For a 100-pixel cell and 16-pixel images,
                    // the offset is 50 - 8 = 42.
                    drawpoint.X = drawpoint.X +
                            (pSubItem.Bounds.Width / 2 - m_GridImageList.ImageSize.Width / 2);
                    // Indices at or past the image count draw nothing, and the cell stays blank
                    // apart from its background.
                    if (pSubItem.ImageIndex < m_GridImageList.Images.Count)
                    {
                        graphics.DrawImage(m_GridImageList.Images[pSubItem.ImageIndex], drawpoint);
                    }
                }

            }
            #endregion
        }

        protected virtual void OnGridColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            GridColumnWidthChanging(sender, e);
        }
        protected virtual void OnGridColumnClick(object sender, ColumnClickEventArgs e)
        {

        }
        protected virtual void OnGridColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {

        }

        /// <summary>
        /// A click on the first cell of a row toggles that row's expansion when it has children,
        /// then calls ActionSubItemClicked. The cell passed there may be null if it is not a
        /// VelverioGridSubItem. A click on any other cell goes to SubItemClicked.
        /// </summary>
        protected virtual void OnVelverioGridItemMouseClicked(object sender, MouseEventArgs e)
        {
            VelverioGridItem pItem = null;
            VelverioGridItem.VelverioGridSubItem pSubItem = null;
            
            ListViewHitTestInfo pTestInfo = null;
            Point clickpoint = e.Location;
            pTestInfo = m_listCtrl.HitTest(clickpoint);
            if (pTestInfo.Item == null)
            {
                return;
            }
            pItem = pTestInfo.Item as VelverioGridItem;
            if (pItem == null)
            {
                return;
            }
            ListViewItem.ListViewSubItem pListViewSubItem = pItem.GetSubItemAt(clickpoint.X, clickpoint.Y);
            pSubItem = pListViewSubItem as VelverioGridItem.VelverioGridSubItem;
            // A cell whose left edge equals the row's left edge is the first cell. This is how the
            // expander column is told apart from the rest.
            if (pItem.GetSubItemAt(clickpoint.X, clickpoint.Y).Bounds.Left == pItem.Bounds.Left)
            {
                if (pItem.HasChildren)
                {
                    if (pItem.IsExpanded)
                    {
                        CollapseItem(pItem);
                    }
                    else
                    {
                        ExpandItem(pItem);
                    }
                }

                ActionSubItemClicked(pItem, pSubItem);
            }
            else
            {
                // Cells not built as VelverioGridSubItem are ignored, so subscribers only ever receive
                // a non-null VelverioGridSubItem.
                if( pSubItem != null  )
                {
                    if (SubItemClicked != null)
                        SubItemClicked(pSubItem);
                }
            }
            // Repaints the whole control, so a toggled glyph and the moved rows show at once.
            Refresh();
        }

        /// <summary>
        /// Passes key presses from the inner list to this control's own OnKeyDown, so handlers
        /// attached to this control receive them.
        /// </summary>
        protected virtual void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected virtual void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo pTestInfo = null;
            Point pos = e.Location;

            pTestInfo = m_listCtrl.HitTest(pos);
            if (pTestInfo.Item != null)
            {
                if (pTestInfo.Item != pItemDrawn)
                {
                    pItemDrawn = pTestInfo.Item as ListViewItem;
                    Rectangle rc = pTestInfo.Item.Bounds;
                    m_listCtrl.Invalidate(rc, true);
                }
            }
        }

        protected virtual void OnVelverioGridItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {

        }
        #endregion


        /// <summary>
        /// Moves focus straight on to the inner list, which takes keyboard input.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            m_listCtrl.Focus();
        }

        protected virtual void ActionSubItemClicked(VelverioGridItem Item, VelverioGridItem.VelverioGridSubItem subItem)
        {
        }
        /// <summary>
        /// Refuses a column resize while the list reports itself locked, or when the new width is
        /// under 100 pixels. Dragging a column to 80 pixels is cancelled, while 100 is allowed.
        /// </summary>
        protected virtual void GridColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (m_listCtrl.IsLocked() || e.NewWidth < 100)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Builds the inner list and its image list. OwnerDraw must stay true, otherwise the Draw
        /// handlers wired below are not called. The image list is created with the components
        /// container so DisposeComponents releases it. Its images are loaded from this control's
        /// resources and must supply the two expander glyphs at indices 0 and 1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = null;

            components = new Container();
            manager = new ComponentResourceManager(typeof(VelverioGridCtrl));

            m_listCtrl = new CValnebexListView();
            m_GridImageList = new ImageList(components);

            SuspendLayout();

            m_listCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_listCtrl.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0xb1);
            m_listCtrl.FullRowSelect = true;
            m_listCtrl.GridLines = true;
            m_listCtrl.Location = new Point(4, 3);
            m_listCtrl.MultiSelect = false;
            m_listCtrl.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            m_listCtrl.Name = "m_listCtrl";
            m_listCtrl.OwnerDraw = true;
            m_listCtrl.Size = new Size(473, 198);
            m_listCtrl.TabIndex = 0;
            m_listCtrl.UseCompatibleStateImageBehavior = false;
            m_listCtrl.View = View.Details;
            
            m_listCtrl.HandleCreated += new EventHandler(OnGridListCreated);
            m_listCtrl.ColumnClick += new ColumnClickEventHandler(OnGridColumnClick);
            m_listCtrl.ColumnWidthChanged += new ColumnWidthChangedEventHandler(OnGridColumnWidthChanged);
            m_listCtrl.MouseClick += new MouseEventHandler(OnVelverioGridItemMouseClicked);
            m_listCtrl.DrawItem += new DrawListViewItemEventHandler(OnGridDrawItem);
            m_listCtrl.ItemMouseHover += new ListViewItemMouseHoverEventHandler(OnVelverioGridItemMouseHover);
            m_listCtrl.DrawSubItem += new DrawListViewSubItemEventHandler(OnGridDrawSubItem);
            m_listCtrl.KeyDown += new KeyEventHandler(OnGridKeyDown);
            m_listCtrl.MouseMove += new MouseEventHandler(OnGridMouseMove);
            m_listCtrl.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(OnGridDrawColumnHeader);
            m_listCtrl.ColumnWidthChanging += new ColumnWidthChangingEventHandler(OnGridColumnWidthChanging);
            
            m_GridImageList.ImageStream = (ImageListStreamer)manager.GetObject("m_GridImageList.ImageStream");
            m_GridImageList.TransparentColor = Color.Transparent;
            m_GridImageList.Images.SetKeyName(0, "");
            m_GridImageList.Images.SetKeyName(1, "");
            
            SizeF ef = new SizeF(6f, 13f);
            AutoScaleDimensions = ef;
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            
            Controls.Add(m_listCtrl);
            Name = "VelverioGridCtrl";
            Size = new Size(480, 218);
            
            ResumeLayout(false);
        }

        /// <summary>
        /// When disposing, the base dispose runs in a finally block, so it still happens if
        /// releasing the components throws. The finalizer path only reaches the base dispose.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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

    }
}//namespace
