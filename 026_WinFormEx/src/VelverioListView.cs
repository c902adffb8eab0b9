using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace WinFormEx
{
	/// <summary>
	/// ListView control lets you display a list of items. 
	/// </summary>
    /// <remarks>
    /// New features 
    /// 1. HScroll control support 
    /// 2. selected_item background color support 
    /// 3. Column text shadow support
    /// 4. OwnerDraw mode inplemented for users to easily change display appearence of lists
    /// </remarks>
    public class VelverioListView : ListView
	{
        #region Protected Memebers
        /// <summary>
        /// Encapsulates common attributes among WinFormEx widgets
        /// </summary>
        protected VelverioAttributes m_pAttributes = null;
        /// <summary>
        /// Custom Scroll bar manager
        /// </summary>
        protected VelverioScrollBarManager m_pScrollBarManager = null;
        /// <summary>
        /// If Windows Message is WM_PAINT then set m_bIsInWmPaintMsg is true; otherwise set m_bIsInWmPaintMsg is false.
        /// </summary>
        private bool m_bIsInWmPaintMsg = false;
        //********************************************************************************************************************************	
        private bool m_bIsLabelEdit = false;
        private int m_iLabelEditIndex = -1;
        private TextBox m_LabelEditTextBox = null;
        private int m_nMaxLabelEditLength = 256; //default max length

        /// <summary>
        /// Unicode characters can not be entered into the following array, e.g. kir_char 'ション' cannot be entered. 
        /// </summary>
        private List<sbyte> m_aForbiddenChars = null;

        private const int WM_PAINT = 0x000F;
        private const int WM_REFLECT_NOTIFY = 0x204E;
        private const int NM_CUSTOMDRAW = -12;
        #endregion
        #region Constructor
		/// <summary>
		/// The default constructor of VelverioListView.
		/// </summary>
		public VelverioListView(VelverioAttributes hAttributes)
		{
			m_pAttributes	=	hAttributes;

            m_pScrollBarManager = null;
            m_bIsInWmPaintMsg = false;

            m_bIsLabelEdit = false;
            m_iLabelEditIndex = -1; 

            m_nMaxLabelEditLength = 256; 
            bool initSucceeded = false;
            try
            {
				if(m_pAttributes != null)
				{
					m_pScrollBarManager	=	new VelverioScrollBarManager();
					m_pScrollBarManager.Initialize(this, m_pAttributes);
				}

				//********************************************************************************************************************************    
				m_aForbiddenChars = new List<sbyte>(); 

                m_LabelEditTextBox = new TextBox();
                m_LabelEditTextBox.Leave += new System.EventHandler(OnTextBoxLeave);
                m_LabelEditTextBox.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);
                m_LabelEditTextBox.Visible = false;
                this.Controls.Add(m_LabelEditTextBox);

				// OwnerDraw makes the Draw* overrides below responsible for painting. Details view
				// and FullRowSelect give the row layout they assume.
				this.View			=	View.Details;
				FullRowSelect		=	true;
				OwnerDraw			=	true;
				GridLines			=	true;
				HideSelection		=	false;

				// Double buffering avoids flicker from the repaint that OnMouseMove requests on
				// every move.
				DoubleBuffered		=	true;
                initSucceeded = true;
            }
            finally
            {
                // If any setup step throws, the partly built control is disposed before the
                // exception leaves the constructor.
                if (!initSucceeded)
                {
                    base.Dispose(true);
                }
            }
		}
		/// <summary>
		/// The another constructor of VelverioListView.
		/// </summary>
		public VelverioListView()
		{
            m_pAttributes = null;

            m_pScrollBarManager = null;
            m_bIsInWmPaintMsg = false;

            m_bIsLabelEdit = false;
            m_iLabelEditIndex = -1;
            m_nMaxLabelEditLength = 256; 
            bool initSucceeded = false;
            try
            {
				//********************************************************************************************************************************	
				m_aForbiddenChars = new List<sbyte>(); 	
				m_LabelEditTextBox = new TextBox();
                m_LabelEditTextBox.Leave += new System.EventHandler(OnTextBoxLeave);
                m_LabelEditTextBox.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);
                m_LabelEditTextBox.Visible = false;
                this.Controls.Add(m_LabelEditTextBox);

				this.View			=	View.Details;
				FullRowSelect		=	true;
				OwnerDraw			=	true;
				GridLines			=	true;
				HideSelection		=	false;

				DoubleBuffered		=	true;
                initSucceeded = true;
            }
            finally
            {
                if (!initSucceeded)
                {
                    base.Dispose(true);
                }
            }
		}
        #endregion
        #region C# disposal
        private void DisposeS()
        {
        }
        #endregion
        #region VelverioListView Interfaces
        /// <summary>
        /// This function sets max length of label edit and customized textbox implements max length of editing in the control.
        /// </summary>
        public int MaxLabelEditLength
        {
            get
            {
                return m_nMaxLabelEditLength;
            }
            set
            {
                m_nMaxLabelEditLength = value;
                // The TextBox limit is kept in step with the field, so typing stops at this
                // length.
                m_LabelEditTextBox.MaxLength = value; 
            }
        }

        /// <summary> 
        /// This function sets a char which can not be entered in the textbox control.<p />
        /// You can input str "test\be" into control,if you call function SetForbiddenCharForLabelEdit('\b')
        /// </summary>
		/// <param name="cForbidden">Indicates a Forbidden char you add to textBox control</param>

        public void SetForbiddenCharForLabelEdit(sbyte cForbidden)
        {
            // Duplicates are allowed and harmless. The key test stops at the first match.
            m_aForbiddenChars.Add(cForbidden); 
        }
		/// <summary>
		/// ListView control lets you display a list of items. Gets or sets a value indicating whether the user can edit the labels of items in a ListView control.
		/// </summary>
		public bool LabelEdit
		{
            // The getter reports m_bIsLabelEdit, which is true only while the custom edit box is
            // open. The setter writes base.LabelEdit, which controls whether BeforeLabelEdit is
            // raised.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsLabelEdit;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                base.LabelEdit = value;
            }
		}
		/// <summary>
		/// This function is called when the absolute position of the handle inside its parent changes due to the handle's window being moved, 
		/// or other client window owned by the parent being moved or resized; or in case of a new handle created.
		/// </summary>
		/// <param name="e">Contains the event data.</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Attributes not given to the constructor are looked up once the handle exists. The
			// scroll bar manager is created at most once.
			if(m_pAttributes == null)
			{
				m_pAttributes = VelverioUtil.FindAttributes(this);

				if(m_pAttributes != null)
				{
					if(m_pScrollBarManager == null)
					{
						m_pScrollBarManager	=	new VelverioScrollBarManager();
						m_pScrollBarManager.Initialize(this, m_pAttributes);
					}
				}
			}
		}
		/// <summary>
		/// This function draws the contents of a column header in a VelverioListView control.
		/// </summary>
		/// <param name="e">Contains the event data.</param>
		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			// Without attributes, the header falls back to system drawing.
			if(m_pAttributes == null)
			{
				e.DrawDefault = true;
				return;
			}
			Pen pTopLeftPen = null;
			Pen pBottomRightPen = null;
			SolidBrush pBrushText = null;
			SolidBrush pBrushShadow= null;
			SolidBrush pBrushBack = null;
			
			pBrushShadow = null;
			pBottomRightPen = null;
			pTopLeftPen= null;	

			StringFormat pStringFormat = new StringFormat();

			// Left alignment has no case, so it keeps StringFormat's default Near.
			switch(e.Header.TextAlign)
			{
				case HorizontalAlignment.Right:
					pStringFormat.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					pStringFormat.Alignment = StringAlignment.Center;
					break;
			}

			pBrushBack = new SolidBrush(m_pAttributes.m_backGroundColor);
			pBrushText = new SolidBrush(m_pAttributes.m_listHeaderTextColor);
			pBrushShadow = new SolidBrush(m_pAttributes.m_listHeaderTextShadowColor);

			pTopLeftPen = new Pen(m_pAttributes.m_listHeaderBorderTopLeftColor);
			pBottomRightPen = new Pen(m_pAttributes.m_listHeaderBorderBottomRightColor);
			
			Rectangle bounds = e.Bounds;
			// The fill leaves the bottom two pixels unpainted. The borders below also stop at
			// Bottom - 2.
			bounds.Height -= 2;
			e.Graphics.FillRectangle(pBrushBack, bounds);
			
			e.Graphics.DrawLine(pTopLeftPen, e.Bounds.Left, e.Bounds.Top, e.Bounds.Right-1, e.Bounds.Top);
			e.Graphics.DrawLine(pTopLeftPen, e.Bounds.Left, e.Bounds.Top, e.Bounds.Left, e.Bounds.Bottom - 2);
			e.Graphics.DrawLine(pBottomRightPen, e.Bounds.Right-1, e.Bounds.Top, e.Bounds.Right-1, e.Bounds.Bottom - 2);
			e.Graphics.DrawLine(pBottomRightPen, e.Bounds.Right-1, e.Bounds.Bottom - 2, e.Bounds.Left, e.Bounds.Bottom - 2);

			Rectangle rect = e.Bounds;
			// Example: header bounds (0,0,100,24) inflate to (1,1,98,22). The shadow is drawn at
			// (2,2), and the text is drawn on top at (1,1), so the shadow shows one pixel down and
			// to the right.
			rect.Inflate(-1, -1);
			int nLeft		=rect.X;
			int nTemp		=nLeft;
			nLeft			+=1;
			rect.X			=nLeft;

			int nTop		=rect.Y;
			int nTempTop	=nTop;
			nTop			+=1;
			rect.Y			=nTop;

			RectangleF layoutRectangle = rect;
			e.Graphics.DrawString(e.Header.Text, e.Font, pBrushShadow, layoutRectangle, pStringFormat);

			nLeft=rect.X;
			nLeft-=1;
			rect.X=nLeft;

			nTop=rect.Y;
			nTop-=1;
			rect.Y=nTop;
			
			layoutRectangle=rect;

			e.Graphics.DrawString(e.Header.Text, e.Font, pBrushText, layoutRectangle, pStringFormat);
			// After the last column, the strip up to the client edge is painted with the same
			// background and border, so the area right of the headers matches them. If the columns
			// are wider than the client area, this width is zero or negative.
			if (e.ColumnIndex == this.Columns.Count - 1)
			{
				Rectangle rect2 = e.Bounds;
				rect2.X = e.Bounds.Right;
				rect2.Width = this.ClientRectangle.Right - rect2.X;
				e.Graphics.FillRectangle(pBrushBack, rect2);

				e.Graphics.DrawLine(pTopLeftPen, rect2.Left, rect2.Top, rect2.Right, rect2.Top);
				e.Graphics.DrawLine(pTopLeftPen, rect2.Left, rect2.Top, rect2.Left, rect2.Bottom - 2);
				e.Graphics.DrawLine(pBottomRightPen, rect2.Right, rect2.Top, rect2.Right, rect2.Bottom - 2);
				e.Graphics.DrawLine(pBottomRightPen, rect2.Right, rect2.Bottom - 2, rect2.Left, rect2.Bottom - 2);
			}
			
			if(pBrushBack != null) pBrushBack.Dispose();
			if(pBrushText != null) pBrushText.Dispose();
			if(pBrushShadow != null) pBrushShadow.Dispose();
			if(pTopLeftPen != null) pTopLeftPen.Dispose();
			if(pBottomRightPen != null) pBottomRightPen.Dispose();
			if(pStringFormat != null) pStringFormat.Dispose();
		}
		/// <summary>
		/// This function draws an item in a VelverioListView control.
		/// </summary>
		/// <param name="e">Contains the event data.</param>
		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			Graphics g=null;

			// Only the row background is painted here. Text, check box and image are drawn per
			// cell in OnDrawSubItem.
			g = e.Graphics;
			
			// The highlight is used only while HideSelection is false. The constructors set it
			// false, so the selection stays visible without focus.
			if(e.Item.Selected == true && HideSelection == false)
			{
				Rectangle rect=e.Bounds;
				Color clrOld=System.Drawing.SystemColors.Highlight;

				using(Brush brush = new SolidBrush(clrOld))
					g.FillRectangle(brush, rect);
			}
			else
			{
				Rectangle rect=e.Bounds;
				Color clrOld=e.Item.BackColor;
				using(Brush brush = new SolidBrush(clrOld))
					g.FillRectangle(brush, rect);
			}
		}
		/// <summary>
		/// This function draws an subitem in a VelverioListView control.
		/// </summary>
		/// <param name="e">Contains the event data.</param>
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
            bool bIs3State = true;
			Image pImage = null;
			StringFormat pStringFormat = null;

			Graphics g=null;
			g = e.Graphics;

			Rectangle rc = e.Bounds; 
			pStringFormat = new StringFormat();
			
			if(m_pAttributes == null)
			{
				return;
			}

			if(e.Item.Selected == true && HideSelection == false)
			{
				Rectangle rect=e.Bounds;
				Color clrOld=System.Drawing.SystemColors.Highlight;

				using(Brush brush = new SolidBrush(clrOld))
					g.FillRectangle(brush, rect);
			}
			else
			{
				Rectangle rect=e.Bounds;
				Color clrOld=e.Item.BackColor;
				using(Brush brush = new SolidBrush(clrOld))
					g.FillRectangle(brush, rect);
			}

			switch(e.Header.TextAlign)
			{
				case HorizontalAlignment.Left:
					pStringFormat.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Center:
					pStringFormat.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right:
					pStringFormat.Alignment = StringAlignment.Far;
					break;
			}
			if(e.ColumnIndex == 0)
			{
				if(CheckBoxes == true)
				{
					System.Windows.Forms.ButtonState state = System.Windows.Forms.ButtonState.Normal;

					if(e.Item.Checked)
					{
						state = state | System.Windows.Forms.ButtonState.Checked;
						try
						{
							ListViewItemEx pItem = e.Item as ListViewItemEx;
							if(pItem != null)
							{
                                // An indeterminate three-state item is drawn as checked and
                                // inactive. Any exception from this lookup is ignored, and the box
                                // keeps the plain checked state.
                                if (pItem.ThreeState == bIs3State && pItem.CheckState == System.Windows.Forms.CheckState.Indeterminate)
                                {
                                    state = state | System.Windows.Forms.ButtonState.Inactive;
                                }
							}
						}
						catch (Exception)
						{
						}
					}
                    // The check box is 15x15, drawn one pixel below the cell top. The text and
                    // image then start 16 pixels to the right.
                    System.Windows.Forms.ControlPaint.DrawCheckBox(e.Graphics, rc.Left, rc.Top + 1, 15, 15, state);

					rc.X += 16;
				}

				if(e.Item.ImageIndex >= 0)
				{
					// The control's SmallImageList takes precedence over the item's own ImageList.
					if(SmallImageList != null  && SmallImageList.Images != null &&  SmallImageList.Images.Count != 0)
					{
						pImage = SmallImageList.Images[e.Item.ImageIndex];
					}
					else if(e.Item.ImageList != null && e.Item.ImageList.Images != null && e.Item.ImageList.Images.Count != 0)
					{
						pImage = e.Item.ImageList.Images[e.Item.ImageIndex];
					}
				}
				else if(e.Item.ImageKey != null)
				{
					if(SmallImageList != null && SmallImageList.Images != null && SmallImageList.Images.Count != 0)
					{
						pImage = SmallImageList.Images[e.Item.ImageKey];
					}
					else if(e.Item.ImageList != null && e.Item.ImageList.Images != null && e.Item.ImageList.Images.Count != 0)
					{
						pImage = e.Item.ImageList.Images[e.Item.ImageKey];
					}
				}

				if(pImage != null)
				{
					Point pt = rc.Location;
					
					e.Graphics.DrawImage(pImage, pt);
					// The text starts two pixels after the image.
					rc.X += pImage.Width + 2;
				}
			}

			// The text is fitted to the width left after the check box and image offsets.
			string strText = VelverioStringTable.MakeShortString(e.SubItem.Text, g, e.Item.Font, rc.Width);
			if(e.Item.Selected == true && HideSelection == false)
			{
				RectangleF layoutRectangle = rc; 
				Color clrOld = System.Drawing.SystemColors.HighlightText;

				using(Brush brush = new SolidBrush(clrOld))
					g.DrawString(strText, e.Item.Font, brush, layoutRectangle, pStringFormat);
			}
			else
			{
				RectangleF layoutRectangle = rc; 
				Color clrOld = e.Item.ForeColor;

				using(Brush brush = new SolidBrush(clrOld))
					g.DrawString(strText, e.Item.Font, brush, layoutRectangle, pStringFormat);
			}
		}
		/// <summary>
		/// Messages are the primary means of communication between objects and components in Windows. 
		/// Object can pass and receive messages that indicate when events occur or to request data from another object or component.
		/// This function is overridden and called to process messages.
		/// </summary>
		/// <param name="m">
		/// [in,out] The window message to process.
		/// </param>
		protected override void WndProc(ref Message m)
		{
			int nMsg = m.Msg;
			switch(nMsg)
			{
				case WM_PAINT:
                    // The flag brackets the base call so that custom-draw notifications sent
                    // during this paint are recognised in the WM_REFLECT_NOTIFY branch. It must be
                    // reset after the call, or later stray notifications would be passed through.
                    m_bIsInWmPaintMsg = true;
                    base.WndProc(ref m);
                    m_bIsInWmPaintMsg = false;
					break;
				case WM_REFLECT_NOTIFY:
					{
						Win32Util.NMHDR pMessage = (Win32Util.NMHDR)m.GetLParam(typeof(Win32Util.NMHDR));
                        // A reflected NM_CUSTOMDRAW is forwarded to the base ListView only while a
                        // WM_PAINT is being handled; any custom-draw notification arriving outside
                        // a paint is swallowed. Every other reflected notification always reaches
                        // the base.
                        if (pMessage.code == NM_CUSTOMDRAW)
                        {
                            if (m_bIsInWmPaintMsg == true)
                            {
                                base.WndProc(ref m);
                            }
                        }
                        else
                        {
                            base.WndProc(ref m);
                        }
						break;
					}
				default:
					base.WndProc(ref m);
					break;					
			}

			// The scroll bar manager sees every message, after the base has handled it, and only
			// once a window handle exists.
			if(m_pScrollBarManager != null && this.IsHandleCreated)
			{
				m_pScrollBarManager.ProcessMessage(ref m);
			}
		}
		/// <summary>
		/// This function is invoked when the user moves the mouse.
		/// </summary>
		/// <param name="e">Contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			ListViewItem pItem = null;

			base.OnMouseMove (e);

			pItem = GetItemAt(e.X, e.Y);
			if(pItem != null)
			{
				Rectangle itemRect = pItem.Bounds;
				// Only the row under the cursor is repainted.
				this.Invalidate(itemRect);
			}
		}
		//********************************************************************************************************************************	
        /// <summary>
        /// Raises the BeforeLabelEdit event.
        /// </summary>
        /// <param name="e">A LabelEditEventArgs that contains the event data.</param>
		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{			
			// The item and column 0 are looked up before the base call. The edit box covers the
			// item's first column only, as wide as col.Width.
			ListViewItem item = Items[e.Item];
			ColumnHeader col = Columns[0];

			base.OnBeforeLabelEdit(e);
			if (e.CancelEdit)
			{
				return;
			}

			// The native edit is always cancelled, so the control's own TextBox takes its place.
			// The user handler runs first, and if it cancels, no edit box is shown.
			e.CancelEdit = true;

			m_bIsLabelEdit = true;
			m_iLabelEditIndex = e.Item;
			m_LabelEditTextBox.Text = item.Text;
			Rectangle rect = new Rectangle(
				item.Bounds.Location.X,
				item.Bounds.Location.Y,
				col.Width,
				item.Bounds.Height);
			
			m_LabelEditTextBox.Bounds = rect;
            m_LabelEditTextBox.Visible = true;
            m_LabelEditTextBox.Focus();
            m_LabelEditTextBox.SelectionStart = 0;
            m_LabelEditTextBox.SelectionLength = m_LabelEditTextBox.Text.Length;

		}
        /// <summary>
        /// This customized function is called when leaves the text box. The new label is displayed.
        /// </summary>
        /// <param name="sender">no use.</param>
        /// <param name="e">no use.</param>
        void OnTextBoxLeave(object sender, EventArgs e)
        {
			LabelEditEventArgs leEvent = null;
			string str;

			if (m_bIsLabelEdit)
			{
				// The flag is cleared first, so a second Leave (for example from hiding the box)
				// cannot commit the same edit twice.
				m_bIsLabelEdit = false;
				m_LabelEditTextBox.Visible = false;
				str = m_LabelEditTextBox.Text;

				 leEvent = new LabelEditEventArgs(m_iLabelEditIndex, m_LabelEditTextBox.Text);
				 leEvent.CancelEdit = false;
				 // AfterLabelEdit handlers see the typed text and may cancel. The item text
				 // changes only if they do not.
				 OnAfterLabelEdit(leEvent);
				 if (!leEvent.CancelEdit)
				 {
					 Items[leEvent.Item].Text = str;
				 }
			}
        }
		/// <summary>
		/// This customized function is to project some chars that we don't want to enter in the TextBox.
		/// </summary>
		/// <param name="sender">no use.</param>
		/// <param name="e">no use.</param>
		void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			if (m_bIsLabelEdit)
			{
				// Forbidden characters are checked before Enter. Adding '\r' to the list therefore
				// stops Enter from committing. The comparison widens both sides to int, so a
				// negative sbyte never matches a key.
				foreach (sbyte ch in m_aForbiddenChars)
				{
					if (e.KeyChar == ch)
					{
                        e.Handled = true;
						return;
					}
				}

				if (e.KeyChar == '\r')
				{
                    e.Handled = true;
					// Moving focus to the list raises Leave on the TextBox, which commits the edit
					// through OnTextBoxLeave.
					this.Focus();
				}
			}
		}
        #endregion

        #region C# destructor
        /// <summary>
        /// This customized function performs destructor functions.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The base disposal runs in finally, so it always runs even if DisposeS
                    // throws.
                    DisposeS();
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
	}
}
