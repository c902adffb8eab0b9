using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace WinFormEx
{
	/// <summary>
	/// Summary description for VelverioListView.
	/// </summary>	
	public partial class VelverioListViewEdit : ListView
	{
		/// <summary>
		/// Constructur, takes the attributes structure, that is used in particular for customizing
		/// the scrollbar control.
		/// </summary>
		/// <param name="hAttributes">attributes structure</param>
		public VelverioListViewEdit(VelverioAttributes hAttributes)
		{
			// Stays false until the constructor body finishes; if anything throws first, the
			// finally block disposes the base control so a half-built instance does not keep its
			// window resources.
			Boolean bRet = false;
			try
			{
				m_pScrollBarManager = null;
				m_hAttributes		= hAttributes;
				m_bDisplayEditOnSelect = true;
				m_bIsLableEdit = false;
				m_nMaxLength = Int32.MaxValue;
				m_aDisbabledEditChars = new List<Keys>();

				InitializeComponent();

				m_TextBox.Leave	+= new EventHandler(TextBoxLeave);
				m_TextBox.KeyDown	+= new KeyEventHandler(TextBoxKeyDown);

				m_iCurrentSelection = -1;

				// With no attributes the control works without a scrollbar manager.
				// OnDrawColumnHeaderEvent reads the colours from m_hAttributes, so owner-drawn
				// headers need attributes to be supplied.
				if( m_hAttributes == null)
				{
					bRet = true;
					return;
				}

				m_pScrollBarManager = new VelverioScrollBarManager();

				m_pScrollBarManager.Initialize (this, m_hAttributes);

				bRet = true;
			}
			finally
			{
				// Reached only when an exception left bRet false; the exception still propagates
				// to the caller after the dispose.
				if( !bRet)
					base.Dispose(true);
			}

		}
		/// <summary>
		/// The parameters 0, 7, 2000, 30 are default parameters for the edit case. You could
		/// also change them during the construction phase, but sometimes this returns an error
		/// if you use an inproper parameter for the 0, 7, etc.
		/// </summary>
		/// <param name="iColumnEdit">column, where edit is permitted</param>
		/// <param name="sMask">edit mask</param>
		/// <param name="cPromptChar">prompt character</param>
		/// <param name="iXPos">x position in pixel where textfield is created</param>
		/// <param name="iWidth">with in pixel</param>
		public void InitListViewEdit(Int32 iColumnEdit, String sMask, SByte cPromptChar,
									Int32 iXPos, Int32 iWidth)
		{
			// The edit box is a child of the list, so its Location is in list client coordinates.
			// That is why the row offset can be taken straight from subItem.Bounds.
			Controls.Add( m_TextBox);

			Point pt		= new Point();
			Size size		= new Size();

			pt.X			= iXPos;
			pt.Y			= 0;
			m_TextBox.Location	= pt;

			// One extra pixel lets the box border overlap the column edge. Example: iWidth 120
			// gives a box 121 pixels wide.
			size.Width		= iWidth+1;
			// Placeholder height only; CreateTextBoxSelection resets it to the row height each
			// time a row is opened.
			size.Height		= 20;
			m_TextBox.Size		= size;

			m_TextBox.Mask	= sMask;
			// The prompt is passed as a signed byte, so only character codes 0 to 127 survive the
			// cast; negative values turn into large char codes.
			m_TextBox.PromptChar	= (char) cPromptChar;

			m_nColumnEdit	= iColumnEdit;
			SmallImageList	= m_imageList;

			// These handlers are added on every call, so calling InitListViewEdit twice makes each
			// event fire twice.
			ColumnWidthChanging += new ColumnWidthChangingEventHandler(OnColumnWidthChangingEvent);
		

			DrawItem			+= new DrawListViewItemEventHandler(OnDrawItemEvent);
			DrawSubItem			+= new DrawListViewSubItemEventHandler(OnDrawSubItemEvent);

			DrawColumnHeader	+= new DrawListViewColumnHeaderEventHandler(OnDrawColumnHeaderEvent);

			MouseDown			+= new MouseEventHandler(OnMouseDownEvent);
		}


		/// <summary>
		/// default is true. If true, demand of createing textbox edit textfield and selecting
		/// new item is handled together. If false, demand is handled separately.
		/// you can then use the function SelectItem() to simulate textbox-edit selection. --> draw
		/// eventually a special color.
		/// </summary>
		public Boolean DisplayEditOnItemSelect	{ get{return m_bDisplayEditOnSelect;} set{m_bDisplayEditOnSelect = value;}}

		/// <summary>
		/// if true, a texbox opens for editing the item in the editCoulmne
		///default is false
		/// </summary>
		public new Boolean LabelEdit	{ get{return m_bIsLableEdit;} set{base.LabelEdit = value;}}

		/// <summary>
		/// see TextBox.MaxLength. This value is considered also for MasketTextBox-Control,
		/// but not exactly. This value means that the the textbox truncates event added text.
		/// </summary>
		public Int32 MaxLength		{ get{return m_nMaxLength;} set{m_nMaxLength = value;}}
		

		/// <summary>
		/// Select an item via itemindex, the indexnumber of the item.
		/// This function provides more flexibility since you can modify the array and
		/// leav the item you want and unselect the others.
		/// Use the parameter DisplayEditOnItemSelect for matching your needs. If false,
		/// than no texbox edit is created. If true, the texbox edit is used.
		/// </summary>
		/// <param name="iItemInd"></param>
		public void SelectItem( Int32 iItemInd)
		{
			ListViewItem item = null ;
			
			// Out-of-range indices, including -1 and any index on an empty list, are ignored
			// silently.
			if( iItemInd < 0 || iItemInd >= Items.Count)
				return;

			// Only the first selected item is cleared, so this single-row logic expects
			// MultiSelect to be off.
			if( SelectedItems.Count > 0 )
				SelectedItems[0].Selected = false;

			if( m_bDisplayEditOnSelect)
				CreateSelection( iItemInd);
			else //without textbox display
			{
				item = Items[ iItemInd];
				SetItemSelection( item, true, true);
			}

			Refresh();
		}

		/// <summary>
		/// Edit an item, usually the sub item of the ListView; open a textbox and select
		/// all of the content of the string.
		/// </summary>
		/// <param name="iItemInd"></param>
		public void EditItem(Int32 iItemInd)
		{
			CreateSelection( iItemInd);

			m_TextBox.SelectionStart = 0;
			m_TextBox.SelectionLength = m_TextBox.Text.Length;

			Refresh();
		}

		/// <summary>
		/// returns the handle of the item, that is marked as selected.
		///will return NULL if no item is selected
		/// </summary>
		/// <returns>ListViewItem*, NULL if no selection</returns>
		public ListViewItem	GetSelectedItem()
		{
			if( -1 == m_iCurrentSelection || m_iCurrentSelection >= Items.Count)
				return null;

			// m_iCurrentSelection is not reset when items are removed, so a stale index past the
			// end returns null here.
			return Items[ m_iCurrentSelection];
		}

		/// <summary>
		/// remove selection on currently selected item.
		/// </summary>
		public void Unselect()
		{
			ListViewItem item = null;

			item = null;
			if( m_iCurrentSelection >= 0 && m_iCurrentSelection < Items.Count)
				item = Items[ m_iCurrentSelection];

			SetItemSelection( item, false, false);
		}

		/// <summary>
		/// call back, invoked if text has changed; informs through the item-ID of the
		/// changed item.
		/// </summary>
		public event OnItemTextChanged_Delegate	OnItemTextChanged;


		/// <summary>
		/// used for special selection brush.<br></br>
		/// Already done special brush:
		/// if item is selected, the item text and a short outline of the item is drawn blue; if item is not selected
		/// that means by changing the mouse position (default event) but otherwise still selected all
		/// items are displayed in silver containing black text
		/// </summary>
		public event UseSpecialBrush_Delegate UseSpecialBrush;

		/// <summary>
		/// useful to catch if an item is selected or deselected
		/// </summary>
		public event OnItemSelectionChanged_Delegate OnItemSelectionChanged;


		/// <summary>
		/// disables the keys used for edititing for example return key and text keys.
		/// ATTENTION: the previous cleared edit-keys cannot be added via this function again.
		/// </summary>
		/// <param name="key"> key that should be pressed for editing is disbaled </param>
		public void SetDisabledKey(Keys key)
		{
			m_aDisbabledEditChars.Add(key);
		}

		protected void RaiseOnItemTextChanged(Int32 iItemInd)
		{
			OnItemTextChanged_Delegate handler = OnItemTextChanged;
			if( handler != null)
				handler( iItemInd);
		}

		protected void RaiseUseSpecialBrush(Int32 iItemInd, ref SolidBrush brush)
		{
			UseSpecialBrush_Delegate handler = UseSpecialBrush;
			if( handler != null)
				handler( iItemInd, ref brush);
		}

		protected void RaiseOnItemSelectionChanged(Int32 iItemInd)
		{
			OnItemSelectionChanged_Delegate handler = OnItemSelectionChanged;
			if( handler != null)
				handler( iItemInd);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			// The base window procedure runs first, so the scrollbar manager sees each message
			// after the list view has already acted on it.
			if( m_pScrollBarManager != null && IsHandleCreated)
				m_pScrollBarManager.ProcessMessage(ref m);
		}

		/// <summary>
		/// Moves focus to the open edit box with the caret at the start. base.OnGotFocus is not
		/// called, so GotFocus listeners on the list are not raised.
		/// </summary>
		protected override void OnGotFocus( EventArgs e)
		{ 						
			if( m_TextBox.Visible)
			{
				m_TextBox.Focus();	
				m_TextBox.SelectionStart = 0;
				m_TextBox.SelectionLength = 0;
			}
		}

		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{
			// The native label editor is cancelled and the masked box opens over the edit column
			// instead. m_bIsLableEdit lets TextBoxLeave and Return end it through
			// OnAfterLabelEdit.
			e.CancelEdit		= true;
			m_bIsLableEdit		= true;
			CreateSelection( e.Item);	
			m_TextBox.SelectionLength = m_TextBox.Text.Length;
			base.OnBeforeLabelEdit (e);
		}
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			Int32 iPos = 0;

			base.OnKeyDown (e);

			if( e.KeyCode == Keys.Down)
			{
				iPos = m_iCurrentSelection + 1;
				// At the last row (Down) or the first row (Up) the key does nothing to the
				// selection.
				if( iPos < 0 || iPos >= Items.Count)
					return;

				if( m_bDisplayEditOnSelect)
				{
					// Unselect raises OnItemSelectionChanged with -1 before the new row is
					// selected, so listeners see two notifications per move.
					Unselect();
					CreateSelection( iPos);
				}
			}
			else if( e.KeyCode == Keys.Up)
			{
				iPos = m_iCurrentSelection - 1;
				if( iPos < 0 || iPos >= Items.Count)
					return;

				if( m_bDisplayEditOnSelect)
				{
					Unselect();
					CreateSelection( iPos);
				}
			}
		}


		private Int32						m_nColumnEdit;

		private Int32						m_nMaxLength;

		private Int32						m_iCurrentSelection;
			
		private Boolean						m_bDisplayEditOnSelect;

		private Boolean						m_bIsLableEdit;
		
		private MaskedTextBox				m_TextBox = null;

		private ImageList					m_imageList;

		/// <summary>
		/// hold a list of disabled edit keys
		/// </summary>
		private List<Keys> m_aDisbabledEditChars; 

		private System.ComponentModel.IContainer components;

		private VelverioAttributes				m_hAttributes;

		private VelverioScrollBarManager			m_pScrollBarManager;


		/// <summary>
		/// Opens the edit box on the row, then marks the row selected and focused. iItemInd must be
		/// a valid index; it is not range-checked here.
		/// </summary>
		private void CreateSelection(Int32 iItemInd)
		{
			ListViewItem item = null;

			item = Items[iItemInd];

			CreateTextBoxSelection(iItemInd);

			SetItemSelection( item, true, true);
		}

		private void CreateTextBoxSelection(Int32 iItemInd)
		{
			ListViewItem.ListViewSubItem subItem = null;
			ListViewItem item = null;
			Point pt = new Point();
			Size size = new Size();

			subItem = null;
			item = Items[ iItemInd];
			// m_nColumnEdit must be less than the row's SubItems count, or this throws.
			subItem = item.SubItems[ m_nColumnEdit];
			m_TextBox.Text = subItem.Text;

			pt = m_TextBox.Location;
			// One pixel above and one taller than the cell, so the box border covers the row's
			// grid lines.
			pt.Y = subItem.Bounds.Y-1;
			m_TextBox.Location = pt;

			size = m_TextBox.Size;
			size.Height = subItem.Bounds.Height+1;
			m_TextBox.Size = size;

			m_TextBox.Visible	= true;
			Win32Util.SetWindowPos(m_TextBox.Handle, Win32Util.HWND_TOP, 0, 0, 0, 0, Win32Util.SWP_NOMOVE | Win32Util.SWP_NOSIZE);
			m_TextBox.Focus();
			m_TextBox.SelectionStart = 0;
			m_TextBox.SelectionLength = 0;
		}

		void SetItemSelection(ListViewItem item, Boolean bSelect, Boolean bFocusItem)
		{
			// Selecting a null item is treated as a deselect, which leaves m_iCurrentSelection at
			// -1.
			if(	item == null && bSelect)
				bSelect = false;

			if(	bSelect)
				m_iCurrentSelection = item.Index;
			else
				m_iCurrentSelection = -1;

			if( null != item)
			{
				Rectangle rc = item.Bounds;
				Invalidate( rc); 

				if( bFocusItem)
					item.Focused = true;

				if( bSelect)
				  item.Selected = true;
			}

			// Raised on every call, even when nothing changed, with -1 meaning no selection.
			RaiseOnItemSelectionChanged( m_iCurrentSelection);
		}

		
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			m_imageList = new ImageList( components);

			m_TextBox = new MaskedTextBox();
			m_TextBox.Visible = false;
			m_TextBox.AutoSize = false;
			m_TextBox.BorderStyle = BorderStyle.FixedSingle;

			m_imageList.ColorDepth = ColorDepth.Depth8Bit;
			m_imageList.ImageSize = new Size( 16,16);
			m_imageList.TransparentColor = Color.Transparent;
		}


		private void OnDrawColumnHeaderEvent(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			Pen penBottomRight = null;
			Pen penTopLeft = null;
			StringFormat strFormat = null;
			SolidBrush brush = null, brushShadow = null, brushText = null;

			brushText = null;
			brushShadow = null;
			penTopLeft = null;
			penBottomRight = null;
			try
			{
				strFormat = new StringFormat();

				switch( e.Header.TextAlign)
				{
				case HorizontalAlignment.Right:
					strFormat.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					strFormat.Alignment = StringAlignment.Center;
					break;
				}

				brush			= new SolidBrush( m_hAttributes.m_backGroundColor);
				brushText		= new SolidBrush( m_hAttributes.m_listHeaderTextColor);
				brushShadow		= new SolidBrush( m_hAttributes.m_listHeaderTextShadowColor);
				penTopLeft		= new Pen( m_hAttributes.m_listHeaderBorderTopLeftColor);
				penBottomRight	= new Pen( m_hAttributes.m_listHeaderBorderBottomRightColor);
				Rectangle rc = e.Bounds;

				// The bottom two pixels stay unpainted; the border lines below stop at Bottom-2 to
				// match.
				rc.Height = rc.Height-2;
				e.Graphics.FillRectangle( brush, rc);
				//lines
				e.Graphics.DrawLine( penTopLeft, e.Bounds.Left, e.Bounds.Top, e.Bounds.Right-1, e.Bounds.Top);
				e.Graphics.DrawLine( penTopLeft, e.Bounds.Left, e.Bounds.Top, e.Bounds.Left, e.Bounds.Bottom-2);
				e.Graphics.DrawLine( penBottomRight, e.Bounds.Right-1, e.Bounds.Top, e.Bounds.Right-1, e.Bounds.Bottom-2);
				e.Graphics.DrawLine( penBottomRight, e.Bounds.Right-1, e.Bounds.Bottom-2, e.Bounds.Left, e.Bounds.Bottom-2);

				//text
				Rectangle bounds = e.Bounds;
				bounds.Inflate( -1, -1);
				// The shadow is drawn one pixel right and down, then the text one pixel back.
				// Example: shrunk bounds X=11 gives the shadow at 12 and the text at 11.
				bounds.X = bounds.X+1;
				bounds.Y = bounds.Y+1;

				RectangleF layout = bounds;
				e.Graphics.DrawString( e.Header.Text, e.Font, brushShadow, layout, strFormat);

				bounds.X = bounds.X-1;
				bounds.Y = bounds.Y-1;

				layout = bounds;
				e.Graphics.DrawString( e.Header.Text, e.Font, brushText, layout, strFormat);

				//if last dummy header is displayed, draw background
				if( e.ColumnIndex == Columns.Count-1)
				{
					Rectangle rcTmp = e.Bounds;
					rcTmp.X = e.Bounds.Right;
					rcTmp.Width = this.ClientRectangle.Right - rcTmp.X;
					e.Graphics.FillRectangle( brush, rcTmp);

					e.Graphics.DrawLine( penTopLeft, rcTmp.Left, rcTmp.Top, rcTmp.Right, rcTmp.Top);
					e.Graphics.DrawLine( penTopLeft, rcTmp.Left, rcTmp.Top, rcTmp.Left, rcTmp.Bottom-2);
					e.Graphics.DrawLine( penBottomRight, rcTmp.Right, rcTmp.Top, rcTmp.Right, rcTmp.Bottom-2);
					e.Graphics.DrawLine( penBottomRight, rcTmp.Right, rcTmp.Bottom-2, rcTmp.Left, rcTmp.Bottom-2);

				}
			}
			finally
			{
				if( brush != null)
					brush.Dispose();

				if( brushText != null)
					brushText.Dispose();

				if( brushShadow != null)
					brushShadow.Dispose();

				if( penTopLeft != null)
					penTopLeft.Dispose();

				if( penBottomRight != null)
					penBottomRight.Dispose();

				if (strFormat != null)
					strFormat.Dispose();
			}

		}

		/// <summary>
		/// to avoid selection losses, when the window loses focus
		/// </summary>
		private void OnMouseDownEvent(object sender, MouseEventArgs e)
		{
			ListViewItem item = null;
			item = GetItemAt( e.X, e.Y);

			if( item != null)
			{
				if( m_bDisplayEditOnSelect)
					CreateSelection( item.Index);
				else
				{
					if( m_TextBox.Visible)
					{
						m_TextBox.Visible = false;
						// With separate edit and select, a mouse click hides the box and raises a
						// text-changed event without copying the box text into the item.
						RaiseOnItemTextChanged( m_iCurrentSelection);
					}
					SetItemSelection( item, true, true);
				}
			}
			else
			{
				m_TextBox.Visible = false;
				item = GetSelectedItem();
				if( item != null)
				{
					SetItemSelection( item, false, false);
				}
			}
		}

		/// <summary>
		/// to move textbox during column width change.
		/// </summary>
		private void  OnColumnWidthChangingEvent(Object sender, ColumnWidthChangingEventArgs e)
		{
			if(e.ColumnIndex == m_nColumnEdit)
			{
				Point pt = m_TextBox.Location;
				Point pt1 = m_TextBox.Location;
				pt1 = new Point(pt1.X, pt.Y);
				m_TextBox.Location = pt1;

				Size sz		= m_TextBox.Size;
				// The box follows the new column width exactly, without the one extra pixel added
				// in InitListViewEdit.
				Size size	= new Size(e.NewWidth, sz.Height);
				m_TextBox.Size		= size;
			}
			else if(e.ColumnIndex < m_nColumnEdit)
			{
				// Columns[].Width still holds the old width while this event runs, so the
				// difference moves the box by the same amount the edit column shifts.
				Int32 oldWidth		= Columns[e.ColumnIndex].Width;
				Int32 moveDistance	= ( e.NewWidth - oldWidth);

				Point pt	= m_TextBox.Location;
				Point pt1	= m_TextBox.Location;
				pt			= new Point(pt1.X + moveDistance, pt.Y);
				m_TextBox.Location = pt;

				Size sz = m_TextBox.Size;// original size;
				Size size = m_TextBox.Size; ;
				size		= new Size(size.Width, sz.Height);
				m_TextBox.Size = size;
			}
		}


		/// <summary>
		/// transfers edited value from textbox1 to listviewitem. deselects listviewitem.
		/// </summary>
		private void TextBoxLeave(object sender, EventArgs e)
		{
			ListViewItem.ListViewSubItem subItem = null;
			subItem = null;

			LabelEditEventArgs args = null;
			args = null;

			if( m_iCurrentSelection == -1)
				return;
		
			// Items may have been removed while the box was open; the edit is dropped instead of
			// indexing past the end.
			if( m_iCurrentSelection  >= Items.Count)
			{
				Trace.Write("VelverioListViewEdit::TextBoxLeave: invalid selection\n");
				return;
			}

			ListViewItem item = null;
			item = Items[ m_iCurrentSelection];
			subItem = item.SubItems[ m_nColumnEdit];

			//listview selection is lost, if you change the text
			if( m_TextBox.Text != subItem.Text)
			{
				subItem.Text = m_TextBox.Text;
				RaiseOnItemTextChanged( m_iCurrentSelection);
			}

			if( m_bIsLableEdit)
			{
				m_bIsLableEdit		= false;
				m_TextBox.Visible	= false;
				args		= new LabelEditEventArgs( m_iCurrentSelection, m_TextBox.Text);
				OnAfterLabelEdit( args);
				RaiseOnItemSelectionChanged( m_iCurrentSelection);

			}

			// The box stays visible when focus went back to the list itself; otherwise it is
			// hidden.
			if( Focused == false)
				m_TextBox.Visible = false;
		}

		/// <summary>
		/// TextBox KEYDOWN event handling. Transfer edited value to listviewitem when TAB or RETURN
		/// key is pressed.
		/// The up and down keys navigate through the items
		/// </summary>
		private void TextBoxKeyDown(object sender, KeyEventArgs e)
		{
			ListViewItem item = null, subItemSelectionUp = null;
			Int32 iPos;
			ListViewItem.ListViewSubItem subItemText, subItemText2, subItemSelection = null;
			subItemText2 = null;
			subItemSelectionUp = null;
			subItemText = null;

			// KeyData includes modifiers, so a disabled Keys.A does not block Shift+A.
			foreach (Keys key in m_aDisbabledEditChars)
			{
				if (e.KeyData == key)
				{
					e.SuppressKeyPress = true;
					return;
				}
			}

			if( m_bIsLableEdit == false)
			{
				// When no row is selected, non-label-edit keys return here before the length limit
				// below is applied.
				if (m_iCurrentSelection == -1)
					return;

				//return key is pressed
				if( e.KeyCode == Keys.Return)
				{
					m_TextBox.Visible = false;
					item = GetSelectedItem();
					if(item != null)
					{
						subItemSelection = item.SubItems[ m_nColumnEdit];
						if( m_TextBox.Text != subItemSelection.Text)
						{
							subItemSelection.Text = m_TextBox.Text;
							RaiseOnItemTextChanged( m_iCurrentSelection);
						}
					}
					Focus();
					Invalidate();
				}
				else if( e.KeyCode == Keys.Down)
				{
					iPos = m_iCurrentSelection+1;

					if( iPos < 0 || iPos >= Items.Count)
						return;

					// Suppressing the key stops the box from beeping; the current text is written
					// to the old row before the move.
					e.SuppressKeyPress = true;
					//saver: stop beep if arrow down pressed

					item = GetSelectedItem();
					//save current selection
					if( item != null)
					{
						subItemSelectionUp = Items[ m_iCurrentSelection];
						subItemText = subItemSelectionUp.SubItems[ m_nColumnEdit];
						if( m_TextBox.Text != subItemText.Text)
						{
							subItemText.Text = m_TextBox.Text;
							RaiseOnItemTextChanged( m_iCurrentSelection);
						}
					}

					
					Unselect();

					item = Items[ iPos];

					CreateTextBoxSelection( iPos);

					SetItemSelection( item, true, false);
				}
				//up arrow key is pressed, set for the moment focus to first item
				else if( e.KeyCode == Keys.Up)
				{
					iPos = m_iCurrentSelection-1;

					if( iPos < 0 || iPos >= Items.Count)
						return;

					e.SuppressKeyPress = true;
					//saver: stop beep if arrow up pressed

					item = GetSelectedItem();
					//save current selection
					if(item != null)
					{
						subItemSelectionUp = Items[ m_iCurrentSelection];
						subItemSelection = subItemSelectionUp.SubItems[ m_nColumnEdit];
						if( m_TextBox.Text != subItemSelection.Text)
						{
							subItemSelection.Text = m_TextBox.Text;
							RaiseOnItemTextChanged( m_iCurrentSelection);
						}
					}


					Unselect();

					item = Items[ iPos];

					CreateTextBoxSelection( iPos);

					SetItemSelection( item, true, false);

				}
			}

			//limit text length
			String ch = Char.ConvertFromUtf32( (int)e.KeyValue);
			

			//ensure that ENTER key is not limited
			if (Char.IsLetterOrDigit((char)e.KeyValue)
				&& m_TextBox.Text.Length+1 > m_nMaxLength)
			{
				e.SuppressKeyPress = true;
				return;
			}
			

			// Return ends a label edit here. The text was not written to the sub-item before this,
			// so only OnAfterLabelEdit receives it.
			if( m_bIsLableEdit && e.KeyData == Keys.Return)
			{
				m_bIsLableEdit		= false;
				m_TextBox.Visible	= false;
				LabelEditEventArgs args = new LabelEditEventArgs( m_iCurrentSelection, m_TextBox.Text);
				OnAfterLabelEdit( args);
			}
		}

		public delegate void OnItemTextChanged_Delegate(Int32 iItemInd);
		public delegate void UseSpecialBrush_Delegate(Int32 iItemInd, ref SolidBrush brush);
		public delegate void OnItemSelectionChanged_Delegate(Int32 iItemInd);
	}
}
