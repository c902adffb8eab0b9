/*
 * A search-condition row that shows a field label, an operator drop-down and one or two value
 * boxes, and that can be moved and resized with the mouse while it is selected. AllowedInput fills
 * the drop-down with five numeric operators or three text operators, and Operator converts the
 * selected index to an OperatorType according to that choice. Picking index 4 switches to range
 * mode, where a separator and a second box share the value area. Mouse down picks one of three
 * drag modes, mouse move applies it, and mouse up snaps the control to nearby siblings and clears
 * the mode. ToXml and FromXml save and restore the child controls through VelverioUtil, and
 * FromXml then re-aligns the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

namespace WinFormEx
{
	public class VelverioInputControl : WinFormEx.VelverioUserControl
	{
		private System.ComponentModel.Container components;
		/// <summary>
		/// Gates both painting and all mouse handling; while false the control draws no frame and
		/// ignores drags.
		/// </summary>
		private bool m_bIsSelected = false;
		/// <summary>
		/// The three drag flags are set by OnMouseDown through an else-if chain, so at most one is
		/// set per press; OnMouseUp clears all of them at the end.
		/// </summary>
		private bool m_bIsDraggedVertical;
		private bool m_bIsDraggedHorizontal;
		private bool m_bIsDragged;
		/// <summary>
		/// Grip rectangles in client coordinates, rebuilt by CalcRectangles whenever the size
		/// changes.
		/// </summary>
		private Rectangle m_rcMiddelBottom;
		private Rectangle m_rcMiddelRight;
		private Rectangle m_rcTopLeft;
		private TextBox m_TextBox;
		private TextBox m_TextBox2;
		private ComboBox m_comboOperator;
		private Label m_SeperatorLabel;
		private Label m_FieldLabel;
		private Point m_ptLastMousePos;
		private Size m_InitialTextBoxSize = new Size(298, 20);
		/// <summary>
		/// Chooses the operator list, how Operator reads the selected index, and the key filter in
		/// OnTextBoxKeyPress.
		/// </summary>
		private InputType m_eAllowedInputType = InputType.eAll;

		public enum InputType
		{
			eAll,
			eAlpha,
			eNumeric
		};

		public enum OperatorType
		{
			eEquals,
			eNotEquals,
			eContains,
			eSmallerThan,
			eBiggerThan,
			eWithinRange
		};

		/// <summary>
		/// Restores first and re-aligns second: MatchLocations moves the combo and the text box to
		/// the label's right edge, so their saved horizontal positions are overridden.
		/// </summary>
		public void FromXml( System.Xml.XmlNode xNode )
		{
			ControlFromXml( xNode );

			MatchLocations();
		}

		/// <summary>
		/// Children are appended as label, combo, first box and second box; ControlFromXml finds
		/// them by element name and restores the boxes only when exactly two TextBox elements are
		/// present.
		/// </summary>
		public System.Xml.XmlNode ToXml( System.Xml.XmlDocument xDoc )
		{
			XmlNode node = null;
			XmlNode nodeChild = null;
			nodeChild = null;
			node = null;

			node = VelverioUtil.ControlToXml( xDoc, this );

			nodeChild = VelverioUtil.ControlToXml( xDoc, m_FieldLabel );
			node.AppendChild( nodeChild );

			nodeChild = VelverioUtil.ControlToXml( xDoc, m_comboOperator );
			// Written as a string; it is -1 when nothing is selected.
			nodeChild.Attributes.Append( VelverioUtil.ValueToAttribute( m_comboOperator.SelectedIndex.ToString(), 
				"SelectedIndex", xDoc ) );
			node.AppendChild( nodeChild );

			nodeChild = VelverioUtil.ControlToXml( xDoc, m_TextBox );
			nodeChild.Attributes.Append( VelverioUtil.ValueToAttribute( m_TextBox.Multiline.ToString(), 
				"MultiLine", xDoc ) );
			// Both box elements carry the same value because one field holds the input type for
			// the whole row.
			nodeChild.Attributes.Append( VelverioUtil.ValueToAttribute( (int)m_eAllowedInputType,
				"AllowedInput", xDoc ) );
			node.AppendChild( nodeChild );

			nodeChild = VelverioUtil.ControlToXml( xDoc, m_TextBox2 );
			nodeChild.Attributes.Append( VelverioUtil.ValueToAttribute( m_TextBox2.Multiline.ToString(), 
				"MultiLine", xDoc ) );
			nodeChild.Attributes.Append( VelverioUtil.ValueToAttribute( (int)m_eAllowedInputType,
				"AllowedInput", xDoc ) );
			node.AppendChild( nodeChild );

			return ( node );
		}

		public event EventHandler OperatorChanged;		
		public event EventHandler FieldValueChanged;

		/// <summary>
		/// The top-left grip is a fixed 10x10 square at the origin; pressing inside it starts a
		/// move drag.
		/// </summary>
		public VelverioInputControl()
		{
			InitializeComponent();

			m_rcTopLeft = new Rectangle( 0, 0, 10, 10 );
			m_ptLastMousePos = new Point( 0, 0 );
		}

		public VelverioInputControl( VelverioAttributes hAttributes )
			: base( hAttributes )
		{
			InitializeComponent();
			m_rcTopLeft = new Rectangle( 0, 0, 10, 10 );
			m_ptLastMousePos = new Point( 0, 0 );
		}

		/// <summary>
		/// The setter invalidates so that OnPaint adds or removes the selection frame.
		/// </summary>
		public bool IsSelected
		{
			set
			{
				m_bIsSelected = value;
				Invalidate();
			}
			get
			{
				return m_bIsSelected;
			}
		}

		/// <summary>
		/// The setter appends " : " and re-lays out the row; the getter strips the last three
		/// characters, so "Name : " gives "Name", and label text shorter than three characters
		/// makes Remove throw ArgumentOutOfRangeException.
		/// </summary>
		public string FieldName
		{
			set
			{
				m_FieldLabel.Text = value + " : ";
				MatchLocations();
				CalcRectangles();				
				Invalidate();
			}
			get
			{
				String strLabelText = null;
				strLabelText = m_FieldLabel.Text.Remove( m_FieldLabel.Text.Length - 3,
					3 );

				return strLabelText;
			}
		}

		public string FieldValue
		{
			set
			{
				m_TextBox.Text = value;
			}
			get
			{
				return m_TextBox.Text;
			}
		}

		public string FieldSecondValue
		{
			set
			{
				m_TextBox2.Text = value;
			}
			get
			{
				return m_TextBox2.Text;
			}
		}

		public bool EnableTextBox
		{
			set
			{
				m_TextBox.Enabled = value;
			}
			get
			{
				return m_TextBox.Enabled;
			}
		}

		public bool EnableOperator
		{
			set
			{
				m_comboOperator.Enabled = value;
			}
			get
			{
				return m_comboOperator.Enabled;
			}
		}
		/// <summary>
		/// Hiding the combo moves the value box up to the label's right edge.
		/// </summary>
		public bool ShowOperator
		{
			set

			{
				m_comboOperator.Visible = value;
				MatchLocations();
			}
			get
			{
				return m_comboOperator.Visible;
			}
		}

		/// <summary>
		/// The same index means different operators: with eNumeric index 2 gives eSmallerThan, with
		/// any other type it gives eContains; an index with no case, including -1, gives eEquals.
		/// </summary>
		public OperatorType Operator
		{
			get
			{
				switch( m_eAllowedInputType )
				{
					case InputType.eNumeric:
						switch( m_comboOperator.SelectedIndex )
						{
							case 0:
								return OperatorType.eEquals;
							case 1:
								return OperatorType.eNotEquals;
							case 2:
								return OperatorType.eSmallerThan;
							case 3:
								return OperatorType.eBiggerThan;
							case 4:
								return OperatorType.eWithinRange;
						}
						break;
					default:
						switch( m_comboOperator.SelectedIndex )
						{
							case 0:
								return OperatorType.eEquals;
							case 1:
								return OperatorType.eNotEquals;
							case 2:
								return OperatorType.eContains;
						}
						break;
				}

				return OperatorType.eEquals;
			}
			set
			{
				// Assigning SelectedIndex raises SelectedIndexChanged, so choosing eWithinRange
				// (index 4) also switches the row into range mode.
				switch( value )
				{
					case OperatorType.eEquals:
						m_comboOperator.SelectedIndex = 0;
						break;
					case OperatorType.eNotEquals:
						m_comboOperator.SelectedIndex = 1;
						break;
					case OperatorType.eContains:
						m_comboOperator.SelectedIndex = 2;
						break;
					case OperatorType.eSmallerThan:
						m_comboOperator.SelectedIndex = 2;
						break;
					case OperatorType.eBiggerThan:
						m_comboOperator.SelectedIndex = 3;
						break;
					case OperatorType.eWithinRange:
						m_comboOperator.SelectedIndex = 4;
						break;
				}
			}
		}

		public InputType AllowedInput
		{
			get
			{
				return m_eAllowedInputType;
			}
			set
			{
				// The list is rebuilt only when its count differs from the target (5 or 3), and
				// the old index is kept only if it still fits: index 4 when switching to text
				// input gives 3 items, so selection falls back to 0 and range mode ends.
				int nOldSelected = m_comboOperator.SelectedIndex;
				m_eAllowedInputType = value;
				switch( m_eAllowedInputType )
				{
					case InputType.eNumeric:
						if( m_comboOperator.Items.Count != 5 )
						{
							m_comboOperator.Items.Clear();
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_EQUALS" ) );
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_NOT_EQUALS" ) );
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_SMALLER_THAN" ) );
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_BIGGER_THAN" ) );
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_IS_WITHIN_RANGE" ) );

							if( nOldSelected != -1 &&
								nOldSelected < m_comboOperator.Items.Count )
							{
								m_comboOperator.SelectedIndex = nOldSelected;
							}
							else
							{
								m_comboOperator.SelectedIndex = 0;
							}
						}
						break;
					default:
						if( m_comboOperator.Items.Count != 3 )
						{
							m_comboOperator.Items.Clear();
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_EQUALS" ) );
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_NOT_EQUALS" ) );
							m_comboOperator.Items.Add( VelverioStringTable.LoadString( "IDS_CONTAINS" ) );

							if( nOldSelected != -1 &&
								nOldSelected < m_comboOperator.Items.Count )
							{
								m_comboOperator.SelectedIndex = nOldSelected;
							}
							else
							{
								m_comboOperator.SelectedIndex = 0;
							}
						}
						break;
				}
			}
		}
		/// <summary>
		/// The base dispose runs in finally, so it happens even if disposing the container throws.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try
				{
					if( components != null )
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}

		protected override void WndProc( ref Message m )
		{
			base.WndProc( ref m );
		}
		/// <summary>
		/// Grip rectangles depend on ClientRectangle, so they are computed once the control is
		/// loaded.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			CalcRectangles();
		}
		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged( e );
			CalcRectangles();
			Invalidate();
		}
		/// <summary>
		/// Draws a frame 3 px inside the edges and fills the bottom and right grips; the top-left
		/// grip has no drawing.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics gph = null;
			gph = e.Graphics;

			base.OnPaint( e );

			if( !m_bIsSelected )
			{
				return;
			}

			Rectangle rcClient = ClientRectangle;
			rcClient.Inflate( -3, -3 );
			Pen penBlack = new Pen( Color.Black );
			gph.DrawRectangle( penBlack, rcClient );
			SolidBrush m_BlackBrush = new SolidBrush( Color.Black );
			gph.FillRectangle( m_BlackBrush, m_rcMiddelBottom );
			SolidBrush pMagentaBrush = new SolidBrush( Color.Black );
			gph.FillRectangle( pMagentaBrush, m_rcMiddelRight );
		}
		/// <summary>
		/// Raises the control above its siblings before the drag starts; when grips overlap, the
		/// top-left grip wins, then the right one, then the bottom one.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );

			if( !m_bIsSelected )
			{
				return;
			}

			BringToFront();

			if( IsPointOnTopLeftRect( e.Location ) )
			{
				m_bIsDragged = true;
			}
			else if( IsPointOnMiddelRightRect( e.Location ) )
			{
				m_bIsDraggedHorizontal = true;
			}
			else if( IsPointOnMiddelBottomRect( e.Location ) )
			{
				m_bIsDraggedVertical = true;
			}
		}
		/// <summary>
		/// bCancel true means the current step is allowed; it becomes false only when a move would
		/// put the control left of or above the parent's display area, which leaves Location
		/// unchanged and shows the No cursor.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			bool bCancel = false;
			Point ControlLocated = new Point();

			bCancel = true;

			base.OnMouseMove( e );

			if( !m_bIsSelected )
			{
				return;
			}

			if( m_bIsDraggedHorizontal )
			{
				// The mouse X is relative to the control's left edge, so the right edge follows
				// the pointer; at X=500 with the box at Left 124 the box becomes 500-5-124=371 px
				// wide.
				Width = e.Location.X;
				if( Width > MinimumSize.Width )
				{
					if( !IsInRangeMode() )
					{
						m_TextBox.Width = e.Location.X - 5 - m_TextBox.Left;
					}
					else
					{
						OrganaizeRangeControls();
					}
				}
			}
			else if( m_bIsDraggedVertical )
			{
				// Above the minimum height the first box becomes multiline and fills down to 5 px
				// above the bottom; at or below it, the box goes back to a single line.
				Height = e.Location.Y;
				if( Height > MinimumSize.Height )
				{
					m_TextBox.Multiline = true;
					m_TextBox.Height = e.Location.Y - 5 - m_TextBox.Top;
				}
				else
				{
					m_TextBox.Multiline = false;
				}

				//IF In Range Mode, Update The Second Control Also
				if( IsInRangeMode() )
				{
					m_TextBox2.Multiline = m_TextBox.Multiline;
					m_TextBox2.Height = m_TextBox.Height;
				}
			}
			else if( m_bIsDragged )
			{
				// Converts the pointer to parent coordinates and puts the control's top-left
				// corner there; Parent must not be null.
				ControlLocated = PointToScreen( e.Location );
				ControlLocated = Parent.PointToClient( ControlLocated );

				if( ControlLocated.X < Parent.DisplayRectangle.X ||
					ControlLocated.Y < Parent.DisplayRectangle.Y )
				{
					bCancel = false;
				}
				else
				{
					Location = ControlLocated;
				}
			}

			CalcRectangles();

			if( !bCancel )
			{
				Cursor = Cursors.No;
				return;
			}

			if( IsPointOnTopLeftRect( e.Location ) )
			{				
				Cursor = Cursors.SizeAll;
			}
			else if( IsPointOnMiddelBottomRect( e.Location ) )
			{				
				Cursor = Cursors.SizeNS;
			}
			else if( IsPointOnMiddelRightRect( e.Location ) )
			{				
				Cursor = Cursors.SizeWE;
			}
			else
			{			
				Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// A move ends with two separate snaps: the first sibling in Parent.Controls whose Top is
		/// less than 20 px away supplies Top (113 against 100 snaps to 100), then the first whose
		/// Left is that close supplies Left.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			System.Windows.Forms.Control wndContainer = null;
			System.Collections.IEnumerator enumerator = null;
			System.Windows.Forms.Control wndCtrl = null;
			System.Collections.IEnumerator enumeratorParent = null;
			wndCtrl = null;
			enumerator = null;
			wndContainer = null;

			base.OnMouseUp( e );

			if( !m_bIsSelected )
			{
				return;
			}

			if( m_bIsDragged )
			{
				enumeratorParent = Parent.Controls.GetEnumerator();

				try
				{
					while( enumeratorParent.MoveNext() )
					{
						wndCtrl = (Control)enumeratorParent.Current;

						if( wndCtrl == this )
						{
							continue;
						}

						if( Math.Abs( wndCtrl.Top - Top ) < 20 )
						{
							Top = wndCtrl.Top;
							break;
						}
					}
				}
				finally
				{
					// Disposes the enumerator in the same way a foreach loop would.
					IDisposable disposable = enumeratorParent as IDisposable;
					if( disposable != null )
					{
						disposable.Dispose();
					}
				}
				enumerator = Parent.Controls.GetEnumerator();

				try
				{
					while( enumerator.MoveNext() )
					{
						wndContainer = (Control)enumerator.Current;
						if( wndContainer == this )
						{
							continue;
						}

						if( Math.Abs( wndContainer.Left - Left ) < 20 )
						{
							Left = wndContainer.Left;
							break;
						}
					}
				}
				finally
				{
					IDisposable disposable2 = enumerator as IDisposable;
					if( disposable2 != null )
					{
						disposable2.Dispose();
					}
				}
			}
			else if( m_bIsDraggedHorizontal )
			{
				// A resize is laid out again from the final size, because the last move event may
				// not match where the button was released.
				if( !IsInRangeMode() )
				{
					m_TextBox.Width = Width - 5 - m_TextBox.Left;
				}
				else
				{
					OrganaizeRangeControls();
				}
			}
			else if( m_bIsDraggedVertical )
			{
				m_TextBox.Height = Height - 5 - m_TextBox.Top;

				//IF In Range Mode, Update The Second Control Also
				if( IsInRangeMode() )
				{
					m_TextBox2.Multiline = m_TextBox.Multiline;
					m_TextBox2.Height = m_TextBox.Height;
				}
			}

			CalcRectangles();

			m_bIsDraggedHorizontal = false;
			m_bIsDraggedVertical = false;
			m_bIsDragged = false;
		}
		/// <summary>
		/// Does nothing when the row is already in range mode, so the two boxes are not split a
		/// second time.
		/// </summary>
		private void SwitchToRange()
		{
			if( IsInRangeMode() )
			{
				return;
			}

			OrganaizeRangeControls();
		}

		/// <summary>
		/// Splits the span from the first box's left edge to 5 px before the right edge: Width 425
		/// with Left 240 gives 240..420, and the 16 px separator from the designer sits at
		/// 322..338, leaving both boxes 80 px wide.
		/// </summary>
		private void OrganaizeRangeControls()
		{
			Rectangle rcWhole = new Rectangle();

			rcWhole.Location = new Point( m_TextBox.Left, m_TextBox.Top );
			rcWhole.Height = m_TextBox.Height;
			rcWhole.Width = Width - 5 - rcWhole.Left;

			m_SeperatorLabel.Left = ( rcWhole.Left + rcWhole.Right ) / 2 -
				m_SeperatorLabel.Width / 2;
			m_SeperatorLabel.Top = rcWhole.Top;

			m_TextBox2.Left = m_SeperatorLabel.Right + 2;
			m_TextBox2.Width = rcWhole.Right - m_TextBox2.Left;
			m_TextBox2.Height = rcWhole.Height;
			m_TextBox2.Multiline = m_TextBox.Multiline;

			//Size Down For 1/2 The Width
			m_TextBox.Width = m_SeperatorLabel.Left - 2 - m_TextBox.Left;

			//Make This Visible
			m_TextBox2.Visible = true;
			m_SeperatorLabel.Visible = true;
		}
		/// <summary>
		/// Both controls must report Visible; in WinForms Visible also reads false while a parent
		/// is not shown.
		/// </summary>
		private bool IsInRangeMode()
		{
			if( m_SeperatorLabel.Visible &&
				m_TextBox2.Visible )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns only when both controls are hidden; otherwise the first box widens to the second
		/// box's right edge, taking back the whole span.
		/// </summary>
		private void SwitchFromRange()
		{
			if( !m_SeperatorLabel.Visible &&
				!m_TextBox2.Visible )
			{
				return;
			}

			m_TextBox.Width = m_TextBox2.Right - m_TextBox.Left;

			//Make This Invisible
			m_TextBox2.Visible = false;
			m_SeperatorLabel.Visible = false;
		}

		/// <summary>
		/// The bottom and right grips are 5x5 squares on the edges of the frame inset by 3 px: a
		/// 425x32 client gives the bottom grip at (209,27) and the right grip at (420,12).
		/// </summary>
		private void CalcRectangles()
		{
			Rectangle rcClient = ClientRectangle;
			rcClient.Inflate( -3, -3 );

			m_rcMiddelBottom.X = ( rcClient.Left + rcClient.Width ) / 2 - 2;
			m_rcMiddelBottom.Y = rcClient.Bottom - 2;
			m_rcMiddelBottom.Width = 5;
			m_rcMiddelBottom.Height = 5;

			m_rcMiddelRight.X = rcClient.Right - 2;
			m_rcMiddelRight.Y = ( rcClient.Top + rcClient.Height ) / 2 - 2;
			m_rcMiddelRight.Width = 5;
			m_rcMiddelRight.Height = 5;

			Rectangle rcNew = new Rectangle( 0, 0, 10, 10 );
			m_rcTopLeft = rcNew;
		}

		/// <summary>
		/// Keeps the vertical positions and places the combo 5 px after the label, then the value
		/// box 5 px after the combo, or after the label when the combo is hidden.
		/// </summary>
		private void MatchLocations()
		{
			Point ptTextBoxNew;
			Point ptTextBoxNew2;
			Point ptNewCombo = new Point( m_FieldLabel.Right + 5, m_comboOperator.Top );
			m_comboOperator.Location = ptNewCombo;

			if( m_comboOperator.Visible )
			{
				ptTextBoxNew2 = new Point( m_comboOperator.Right + 5, m_TextBox.Top );
				m_TextBox.Location = ptTextBoxNew2;
			}
			else
			{
				ptTextBoxNew = new Point( m_FieldLabel.Right + 5, m_TextBox.Top );
				m_TextBox.Location = ptTextBoxNew;
			}

			// Stretches the single box to 5 px before the right edge, or re-splits the span when
			// the row is in range mode.
			if( !IsInRangeMode() )
			{
				m_TextBox.Width = Width - 5 - m_TextBox.Left;
			}
			else
			{
				OrganaizeRangeControls();
			}

			if( m_comboOperator.Visible )
			{
				Size MinSize = MinimumSize;
				MinSize.Width = m_comboOperator.Right + 5 +
					m_InitialTextBoxSize.Width + 5;
			}
			else
			{
				Size MinSize = MinimumSize;
				MinSize.Width = m_FieldLabel.Right + 5 +
					m_InitialTextBoxSize.Width + 5;
			}
		}

		/// <summary>
		/// Raises this control's MouseClick with the label's event args, whose coordinates are
		/// relative to the label.
		/// </summary>
		private void OnLabelMouseClick( object sender, MouseEventArgs e )
		{
			OnMouseClick( e );
		}

		/// <summary>
		/// Only the first box's TextChanged is wired here, so edits in the second box do not raise
		/// FieldValueChanged.
		/// </summary>
		private void OnTextBoxTextChanged( object sender, EventArgs e )
		{
			EventArgs eventArgs = null;
			eventArgs = new EventArgs();

			EventHandler handler = FieldValueChanged;
			if( handler != null )
			{
				handler( this, eventArgs );
			}
		}

		/// <summary>
		/// Shared by both boxes; the four listed character codes always pass, and setting Handled
		/// discards the character.
		/// </summary>
		private void OnTextBoxKeyPress( object sender, KeyPressEventArgs e )
		{
			switch( (int)e.KeyChar )
			{
				case 8:					
				case 37:
				case 39:
				case 46:
					return;
			}

			switch( m_eAllowedInputType )
			{
				case InputType.eAlpha:
					// With eAlpha only characters that count as numbers are rejected; eAll has no
					// case and accepts everything.
					if( Char.IsLetterOrDigit( e.KeyChar ) && Char.IsNumber( e.KeyChar ) )
					{
						e.Handled = true;
					}
					break;
				case InputType.eNumeric:
					if( !Char.IsNumber( e.KeyChar ) )
					{
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Raises this control's KeyUp from KeyCode only, so modifier state is not passed on; only
		/// the first box is wired to this handler.
		/// </summary>
		private void OnTextBoxKeyUp( object sender, KeyEventArgs e )
		{
			KeyEventArgs keyArgs = null;
			keyArgs = new KeyEventArgs( e.KeyCode );
			OnKeyUp( keyArgs );
		}

		private void OnOperatorSelectedIndexChanged( object sender, EventArgs e )
		{
			// Any index other than 4, including -1, leaves range mode; the layout changes before
			// OperatorChanged is raised.
			if( m_comboOperator.SelectedIndex == 4 )
			{
				SwitchToRange();
			}
			else
			{
				SwitchFromRange();
			}

			EventHandler handler = OperatorChanged;
			if( handler != null )
			{
				handler( this, e );
			}
		}

		/// <summary>
		/// Child elements are looked up by the control type names (Label, TextBox, ComboBox);
		/// AllowedInput is read from both box elements, the second wins, and it is set on the field
		/// directly, so the operator list is not rebuilt here.
		/// </summary>
		private void ControlFromXml( System.Xml.XmlNode xNode )
		{
			System.Xml.XmlNode mChildNode = null;
			System.Xml.XmlNodeList nodeList = null;
			System.Xml.XPath.XPathNavigator mXMLNav = null;
			nodeList = null;
			mXMLNav = null;

			VelverioUtil.ControlFromXml( xNode, this );

			mChildNode = xNode.SelectSingleNode( m_FieldLabel.GetType().Name );
			if( mChildNode != null )
			{
				VelverioUtil.ControlFromXml( mChildNode, m_FieldLabel );
			}

			nodeList = xNode.SelectNodes( m_TextBox.GetType().Name );
			if( nodeList != null &&
				nodeList.Count == 2 )
			{
				System.Xml.XmlNode mNode;
				mNode = nodeList[0] as System.Xml.XmlNode;
				VelverioUtil.ControlFromXml( mNode, m_TextBox );

				// After each attribute the navigator moves back to the element so the next
				// MoveToAttribute can find its sibling attribute.
				mXMLNav = mNode.CreateNavigator();
				if( mXMLNav.MoveToAttribute( "MultiLine", "" ) )
				{
					m_TextBox.Multiline = Convert.ToBoolean( mXMLNav.Value );
					mXMLNav.MoveToParent();
				}
				if( mXMLNav.MoveToAttribute( "AllowedInput", "" ) )
				{
					m_eAllowedInputType = (InputType)Convert.ToInt32( mXMLNav.Value );
					mXMLNav.MoveToParent();
				}

				System.Xml.XmlNode mNode2;
				mNode2 = nodeList[1] as System.Xml.XmlNode;
				VelverioUtil.ControlFromXml( mNode2, m_TextBox2 );

				mXMLNav = mNode2.CreateNavigator();
				if( mXMLNav.MoveToAttribute( "MultiLine", "" ) )
				{
					m_TextBox2.Multiline = Convert.ToBoolean( mXMLNav.Value );
					mXMLNav.MoveToParent();
				}
				if( mXMLNav.MoveToAttribute( "AllowedInput", "" ) )
				{
					m_eAllowedInputType = (InputType)Convert.ToInt32( mXMLNav.Value );
					mXMLNav.MoveToParent();
				}
			}

			// Restored last; setting SelectedIndex raises SelectedIndexChanged and can switch
			// range mode, and an index outside the current list throws
			// ArgumentOutOfRangeException.
			mChildNode = xNode.SelectSingleNode( m_comboOperator.GetType().Name );
			if( mChildNode != null )
			{
				VelverioUtil.ControlFromXml( mChildNode, m_comboOperator );

				mXMLNav = mChildNode.CreateNavigator();
				if( mXMLNav.MoveToAttribute( "SelectedIndex", "" ) )
				{
					m_comboOperator.SelectedIndex = Convert.ToInt32( mXMLNav.Value );
				}
			}
		}

		/// <summary>
		/// Rectangle.Contains includes the left and top edges but excludes the right and bottom
		/// ones.
		/// </summary>
		private bool IsPointOnTopLeftRect( Point pt )
		{
			bool bRes = m_rcTopLeft.Contains( pt );
			return bRes;
		}

		private bool IsPointOnMiddelBottomRect( Point pt )
		{
			bool bRes = m_rcMiddelBottom.Contains( pt );
			return bRes;
		}

		private bool IsPointOnMiddelRightRect( Point pt )
		{
			bool bRes = m_rcMiddelRight.Contains( pt );
			return bRes;
		}

		/// <summary>
		/// Sets up the starting layout: a 425x32 minimum size, a five-item operator list, and a
		/// hidden separator and second box; both boxes share the key filter, while only the first
		/// is wired to KeyUp and TextChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_FieldLabel = new System.Windows.Forms.Label();
			this.m_TextBox = new System.Windows.Forms.TextBox();
			this.m_comboOperator = new System.Windows.Forms.ComboBox();
			this.m_SeperatorLabel = new System.Windows.Forms.Label();
			this.m_TextBox2 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_FieldLabel
			// 
			this.m_FieldLabel.AutoEllipsis = true;
			this.m_FieldLabel.Location = new System.Drawing.Point( 5, 8 );
			this.m_FieldLabel.Name = "m_FieldLabel";
			this.m_FieldLabel.Size = new System.Drawing.Size( 112, 13 );
			this.m_FieldLabel.TabIndex = 0;
			this.m_FieldLabel.MouseClick += new System.Windows.Forms.MouseEventHandler( this.OnLabelMouseClick );
			// 
			// m_TextBox
			// 
			this.m_TextBox.Location = new System.Drawing.Point( 124, 5 );
			this.m_TextBox.Name = "m_TextBox";
			this.m_TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.m_TextBox.Size = new System.Drawing.Size( 298, 20 );
			this.m_TextBox.TabIndex = 2;
			this.m_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.OnTextBoxKeyPress );
			this.m_TextBox.KeyUp += new System.Windows.Forms.KeyEventHandler( this.OnTextBoxKeyUp );
			this.m_TextBox.TextChanged += new System.EventHandler( this.OnTextBoxTextChanged );
			// 
			// m_comboOperator
			// 
			this.m_comboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboOperator.FormattingEnabled = true;
			this.m_comboOperator.Items.AddRange( new object[] {
            "Equals",
            "Not Equals",
            "Is Smaller Than",
            "Is Bigger Than",
            "Is Within Range"} );
			this.m_comboOperator.Location = new System.Drawing.Point( 124, 4 );
			this.m_comboOperator.Name = "m_comboOperator";
			this.m_comboOperator.Size = new System.Drawing.Size( 106, 21 );
			this.m_comboOperator.TabIndex = 1;			
			this.m_comboOperator.SelectedIndexChanged += new System.EventHandler( this.OnOperatorSelectedIndexChanged );
			// 
			// m_SeperatorLabel
			// 
			this.m_SeperatorLabel.AutoSize = true;
			this.m_SeperatorLabel.Location = new System.Drawing.Point( 321, 8 );
			this.m_SeperatorLabel.Name = "m_SeperatorLabel";
			this.m_SeperatorLabel.Size = new System.Drawing.Size( 16, 13 );
			this.m_SeperatorLabel.TabIndex = 3;
			this.m_SeperatorLabel.Text = " - ";
			this.m_SeperatorLabel.Visible = false;
			// 
			// m_TextBox2
			// 
			this.m_TextBox2.Location = new System.Drawing.Point( 344, 5 );
			this.m_TextBox2.Name = "m_TextBox2";
			this.m_TextBox2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.m_TextBox2.Size = new System.Drawing.Size( 78, 20 );
			this.m_TextBox2.TabIndex = 3;
			this.m_TextBox2.Visible = false;
			this.m_TextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.OnTextBoxKeyPress );
			// 
			// VelverioInputControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.m_TextBox2 );
			this.Controls.Add( this.m_SeperatorLabel );
			this.Controls.Add( this.m_comboOperator );
			this.Controls.Add( this.m_TextBox );
			this.Controls.Add( this.m_FieldLabel );
			this.MinimumSize = new System.Drawing.Size( 425, 32 );
			this.Name = "VelverioInputControl";
			this.Size = new System.Drawing.Size( 425, 32 );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}
}
