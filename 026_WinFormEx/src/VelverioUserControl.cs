/*
 * A base user control that themes itself and its children from a VelverioAttributes instance. The
 * instance is either passed to the constructor or looked up with VelverioUtil.FindAttributes when
 * the handle is created. Child controls are recoloured recursively when added, and check boxes and
 * buttons are recoloured again when their enabled state changes. WndProc sends non-client messages
 * to local handlers and then passes each message to a scroll-bar manager once the handle exists.
 * The control also manages one wait box, centred over it, through StartWaitBox and StopWaitBox,
 * and keeps a list of message boxes that can be looked up by caption and text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace WinFormEx
{
	public partial class VelverioUserControl : UserControl
	{
		/// <summary>
		/// Can stay null until OnHandleCreated finds attributes; ChangeControlColors dereferences
		/// it, so its callers check it first.
		/// </summary>
		protected VelverioAttributes            m_hAttributes;
		protected VelverioScrollBarManager      m_pScrollBarManager;
		/// <summary>
		/// When true, StartWaitBox disables this control and StopWaitBox enables it again.
		/// </summary>
		protected bool                     m_bDisableWindowOnWaitBox;

		/// <summary>
		/// Non-null while a wait box is running, which makes StartWaitBox refuse to start a second
		/// one.
		/// </summary>
		private VelverioWaitBox							   m_hWaitBox;
		private List<VelverioMsgBox>            m_ListOfVelverioMsgBox;
		/// <summary>
		/// The pens are created only when attributes are known, so each one can be null; Dispose
		/// checks them one by one.
		/// </summary>
		private Pen                        m_p1;
		private Pen                        m_p2;
		private Pen                        m_p3;
		private Pen                        m_p4;
		private Pen                        m_p5;

		/// <summary>
		/// With null attributes, the colours and pens are left for OnHandleCreated. If setup
		/// throws, the control is disposed and the exception rethrown.
		/// </summary>
		public VelverioUserControl(VelverioAttributes hAttributes)
		{
			m_hAttributes = hAttributes;
			m_pScrollBarManager = null;
			m_bDisableWindowOnWaitBox = true;

			try
			{
				m_pScrollBarManager = new VelverioScrollBarManager();
				m_pScrollBarManager.Initialize(this, m_hAttributes);

				if(null != m_hAttributes)
				{
					this.BackColor = m_hAttributes.m_backGroundColor;
					this.ForeColor = m_hAttributes.m_textColor;

					m_p1 = new Pen(m_hAttributes.m_borderColorBottomRightBottom);
					m_p2 = new Pen(Color.White);
					m_p3 = new Pen(m_hAttributes.m_borderColorBottomRightCenter);
					m_p4 = new Pen(m_hAttributes.m_borderColorTopLeftCenter);
					m_p5 = new Pen(m_hAttributes.m_borderColorTopLeftTop);
				}

				m_ListOfVelverioMsgBox = new List<VelverioMsgBox>();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// The attributes are resolved later, in OnHandleCreated.
		/// </summary>
		public VelverioUserControl()
		{
			m_hAttributes = null;
			m_pScrollBarManager = null;
			m_bDisableWindowOnWaitBox = true;

			try
			{
				m_pScrollBarManager = new VelverioScrollBarManager();
				m_pScrollBarManager.Initialize(this);

				m_ListOfVelverioMsgBox = new List<VelverioMsgBox>();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		#region Dispose Method

		/// <summary>
		/// Pens are released only on the disposing path. The base Dispose sits in finally so it
		/// runs even if releasing a pen throws.
		/// </summary>
		[ HandleProcessCorruptedStateExceptions ]
		protected override void Dispose([MarshalAs( UnmanagedType.U1 )] bool disposing)
		{
			if( disposing )
			{
				try
				{
					if( null != m_p1 )
					{
						m_p1.Dispose();
					}

					if( null != m_p2 )
					{
						m_p2.Dispose();
					}

					if( null != m_p3 )
					{
						m_p3.Dispose();
					}

					if( null != m_p4 )
					{
						m_p4.Dispose();
					}

					if( null != m_p5 )
					{
						m_p5.Dispose();
					}
				}
				finally
				{
					// Make sure to call the base class' Dispose-method:
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns false if a wait box is already running or this control is hidden. Centring
		/// example: with the client area on screen at left 100 and width 400 and a box width of
		/// 200, X = 100 + (200 - 100) = 200.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool StartWaitBox(VelverioWaitBox.Kind kind)
		{
			bool        bRes = false;
			Rectangle   rWindow;
			Point       p = new Point();
			Rectangle   screen = new Rectangle();

			if(null != m_hWaitBox)
			{
				bRes = false;
			}
			else if(this.Visible == false)
			{
				bRes = false;
			}
			else
			{
				if(true == m_bDisableWindowOnWaitBox)
				{
					this.Enabled = false;
				}

				rWindow = this.ClientRectangle;
				screen = this.RectangleToScreen(rWindow);

				m_hWaitBox = new VelverioWaitBox(this, m_hAttributes, kind);
				p.X = screen.Left + ((screen.Width / 2) - (m_hWaitBox.Width/2));
				p.Y = screen.Top + ((screen.Height / 2) - (m_hWaitBox.Height/2));
				m_hWaitBox.DesktopLocation = p;

				m_hWaitBox.Start();

				bRes = true;
			}

			return bRes;
		}

		/// <summary>
		/// Re-enables the control even when no wait box was running, and clears the reference so a
		/// later StartWaitBox can succeed.
		/// </summary>
		public virtual void StopWaitBox()
		{
			if(true == m_bDisableWindowOnWaitBox)
			{
				this.Enabled = true;
			}

			if(null != m_hWaitBox)
			{
				m_hWaitBox.Stop();
			}

			m_hWaitBox = null;
		}

		public virtual VelverioAttributes GetAttributes()
		{
			VelverioAttributes res = m_hAttributes;
			return res;
		}


		#region MessageBox List Implementation

		/// <summary>
		/// Duplicates are not rejected.
		/// </summary>
		public void AddVelverioMsgBoxItem(VelverioMsgBox hVelverioMsgBox)
		{
			m_ListOfVelverioMsgBox.Add(hVelverioMsgBox);
		}

		/// <summary>
		/// Returns false when the box is not in the list; otherwise only its first occurrence is
		/// removed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveVelverioMsgBoxItem(VelverioMsgBox hVelverioMsgBox)
		{
			bool bRes;

			if(m_ListOfVelverioMsgBox.Contains(hVelverioMsgBox))
			{
				bRes = m_ListOfVelverioMsgBox.Remove(hVelverioMsgBox);
			}
			else
			{
				bRes = false;
			}

			return bRes;
		}


		/// <summary>
		/// Returns the first entry, in insertion order, whose caption and text both equal the
		/// arguments by ordinal comparison, or null if none match.
		/// </summary>
		public VelverioMsgBox FindMessageBox(string strCaption, string strText)
		{
			VelverioMsgBox result = null;
			VelverioMsgBox hItem = null;

			foreach (VelverioMsgBox item in m_ListOfVelverioMsgBox)
			{
				hItem = item;

				if( hItem.Caption == strCaption && hItem.Message == strText )
				{
					result = hItem;
					break;
				}
			}

			return result;
		}

		public uint GetNumberOfItems()
		{
			return (uint)m_ListOfVelverioMsgBox.Count;
		}

		/// <summary>
		/// The index is not range-checked here; an index at or past the count, including a uint
		/// above int.MaxValue that casts to a negative number, makes the list indexer throw.
		/// </summary>
		public VelverioMsgBox GetItemInIndex(uint nIndex)
		{
			VelverioMsgBox hItem;

			hItem = ((VelverioMsgBox)m_ListOfVelverioMsgBox[(int)nIndex]);

			return hItem;
		}

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// The non-client handlers run first, then the scroll bar manager, and base.WndProc runs
		/// last for every message but WM_NCACTIVATE, whose handler answers it and calls the default
		/// procedure itself when the parent form is minimized.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_NCACTIVATE = 0x0086;
			const int WM_NCCALCSIZE = 0x0083;
			const int WM_NCHITTEST  = 0x0084;
			const int WM_NCPAINT    = 0x0085;

			switch(m.Msg)
			{
				case WM_NCCALCSIZE:

					this.WmNCCalcSize(ref m);

					break;
				case WM_NCHITTEST:

					this.WmNCHitTest(ref m);

					break;
				case WM_NCPAINT:

					this.WmNCPaint(ref m);

					break;
				case WM_NCACTIVATE:

					this.WmNCActivate(ref m);

					break;
			}

			// The scroll-bar manager sees each message after any non-client handler has run, and
			// only once the window handle exists.
			if(null != m_pScrollBarManager)
			{
				if(true == this.IsHandleCreated)
				{
					m_pScrollBarManager.ProcessMessage(ref m);
				}
			}

			if(WM_NCACTIVATE != m.Msg)
			{
				base.WndProc (ref m);
			}
		}

		/// <summary>
		/// Colouring work happens here only when no attributes were supplied earlier. It colours
		/// the control, creates the pens, hands the attributes to the scroll-bar manager, and
		/// recolours each direct child, which recurses into that child's own children. The
		/// enumerator is disposed in finally.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			IEnumerator myEnumerator = null;

			try
			{
				base.OnHandleCreated(e);

				if(null == m_hAttributes)
				{
					m_hAttributes = VelverioUtil.FindAttributes(this);

					if(null != m_hAttributes)
					{
						this.BackColor = m_hAttributes.m_backGroundColor;
						this.ForeColor = m_hAttributes.m_textColor;

						m_p1 = new Pen(m_hAttributes.m_borderColorBottomRightBottom);
						m_p2 = new Pen(Color.White);
						m_p3 = new Pen(m_hAttributes.m_borderColorBottomRightCenter);
						m_p4 = new Pen(m_hAttributes.m_borderColorTopLeftCenter);
						m_p5 = new Pen(m_hAttributes.m_borderColorTopLeftTop);

						m_pScrollBarManager.SetAttributes(m_hAttributes);

						this.Invalidate(true);

						myEnumerator = this.Controls.GetEnumerator();

						while (myEnumerator.MoveNext())
						{
							Control child = (Control)myEnumerator.Current;
							AssignControlColors(child);
						}
					}
				}
			}
			finally
			{
				IDisposable disposable = myEnumerator as IDisposable;

				if(null != disposable)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Stops any running wait box after the handle is gone and forgets it.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);

			if(null != m_hWaitBox)
			{
				m_hWaitBox.Stop();
			}

			m_hWaitBox = null;
		}

		/// <summary>
		/// Children added before the attributes are known are coloured later by OnHandleCreated.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);

			if(null != m_hAttributes)
			{
				AssignControlColors(e.Control);
			}
		}

		private void WaitBoxStart()
		{
			// Requires m_hWaitBox to be set; the box is shown modally, owned by this control.
			m_hWaitBox.ShowDialog(this);
		}
				
		/// <summary>
		/// When wParam is FALSE, lParam points to a single RECT. It is passed boxed as a Rectangle
		/// to OnNonClientAreaCalcSize, which may change it, and is then written back in place with
		/// a result of zero.
		/// </summary>
		private void WmNCCalcSize(ref Message msg)
		{
			Win32Util.RECT newtop;
			ValueType rc = null;
			IntPtr lparam;
			Win32Util.NCCALCSIZE_PARAMS rect;

			if((IntPtr)Win32Util.FALSE == msg.WParam)
			{
				newtop = (Win32Util.RECT)msg.GetLParam(typeof(Win32Util.RECT));

				rc = newtop.Rect;
				this.OnNonClientAreaCalcSize(ref rc, true);
				newtop = Win32Util.RECT.FromRectangle((Rectangle)rc);

				lparam = msg.LParam;
				Marshal.StructureToPtr(newtop, lparam, false);
			}
			else if((IntPtr)Win32Util.TRUE == msg.WParam)
			{
				// When wParam is TRUE the default handling is used (WndProc hands the message on to
				// the base once) and msg.Result is left as the base sets it.
				rect = (Win32Util.NCCALCSIZE_PARAMS)msg.GetLParam(typeof(Win32Util.NCCALCSIZE_PARAMS));

				return;
			}

			msg.Result = IntPtr.Zero;
		}

		/// <summary>
		/// The result is TRUE on every path. The default procedure runs only when the parent is a
		/// Form that is minimized, and a parent that is not a Form gets no further handling.
		/// </summary>
		private void WmNCActivate(ref Message msg)
		{
			Form form = null;
			bool activate;

			activate = (IntPtr)Win32Util.TRUE == msg.WParam;
			msg.Result = (IntPtr)Win32Util.TRUE;
			form = this.Parent as Form;

			if(form == null)
			{
				return;
			}
			else if(FormWindowState.Minimized == form.WindowState)
			{
				this.DefWndProc(ref msg);
			}
			else
			{
				msg.Result = (IntPtr)Win32Util.TRUE;
			}
		}

		/// <summary>
		/// Children are coloured before their parent, depth first. The enabled-change hook is
		/// attached only to controls whose exact type is CheckBox or Button, and it is attached
		/// again on every call for the same control.
		/// </summary>
		private void AssignControlColors(Control control)
		{
			IEnumerator myEnumerator = null;

			if(control.HasChildren == true)
			{
				try
				{
					myEnumerator = control.Controls.GetEnumerator();

					while (myEnumerator.MoveNext())
					{
						Control c = (Control)myEnumerator.Current;
						AssignControlColors(c);
					}
				}
				finally
				{
					IDisposable disposable = myEnumerator as IDisposable;

					if(null != disposable)
					{
						disposable.Dispose();
					}
				}
			}

			ChangeControlColors(control);

			if(typeof(CheckBox) == control.GetType() ||
			   typeof(System.Windows.Forms.Button) == control.GetType())
			{
				control.EnabledChanged += new System.EventHandler(OnChildControlEnabledChanged);
			}
		}

		/// <summary>
		/// Inner parts of a NumericUpDown are skipped. Type checks are exact matches, except that
		/// the two ListView checks also accept a direct subclass. Check boxes are recoloured only
		/// when they look like buttons, and any type not listed gets the plain background and text
		/// colours.
		/// </summary>
		private void ChangeControlColors(Control control)
		{
			Type type = null;
			System.Windows.Forms.Button button = null;
			System.Windows.Forms.CheckBox checkbox = null;
			Control parent = null;
			Type parentType = null;
 
			button = null;
			checkbox = null;

			type = control.GetType();

			parent = control.Parent;

			if(null != parent)
			{
				parentType = parent.GetType();

				if(typeof(System.Windows.Forms.NumericUpDown) == parentType)
				{
					return;
				}
			}


			// Editing and list controls, and the Velverio types below, keep their own colours;
			// VelverioListView and ListView also match a direct subclass.
			if(typeof(System.Windows.Forms.TextBox) == type)
			{
				return;
			}
			else if(typeof(System.Windows.Forms.RichTextBox) == type)
			{
				return;
			}
			else if(typeof(System.Windows.Forms.MaskedTextBox) == type)
			{
				return;
			}
			else if(typeof(System.Windows.Forms.NumericUpDown) == type)
			{
				return;
			}
			else if(typeof(VelverioListView) == type ||
 					null != type.BaseType && typeof(VelverioListView) == type.BaseType)
			{
				return;
			}
			else if(typeof(System.Windows.Forms.ListView) == type ||
 					null != type.BaseType && typeof(System.Windows.Forms.ListView) == type.BaseType)
			{
				return;
			}
			else if(typeof(System.Windows.Forms.ComboBox) == type)
			{
				return;
			}
			else if(typeof(VelverioShadeButton) == type)
			{
				return;
			}
			else if(typeof(VelverioRadioButton) == type)
			{
				return;
			}
			else if(typeof(VelverioEditBox) == type)
			{
				return;
			}
			else if(typeof(System.Windows.Forms.ListBox) == type)
			{
				return;
			}
  			else if(typeof(System.Windows.Forms.Button) == type)
			{
				button = (System.Windows.Forms.Button)control;

				if(true == button.Enabled)
				{
					button.BackColor = m_hAttributes.m_backGroundColor;
					button.ForeColor = m_hAttributes.m_buttonTextColor;
				}
				else
				{
					button.BackColor = m_hAttributes.m_controlDisabledColor;
					button.ForeColor = m_hAttributes.m_textDisabledColor;
				}
			}
			else if(typeof(System.Windows.Forms.CheckBox) == type)
			{
				checkbox = (System.Windows.Forms.CheckBox)control;

				if(checkbox.Appearance == Appearance.Button)
				{
					if(true == checkbox.Enabled)
					{
						checkbox.BackColor = m_hAttributes.m_backGroundColor;
						checkbox.ForeColor = m_hAttributes.m_buttonTextColor;
					}
					else
					{
						checkbox.BackColor = m_hAttributes.m_controlDisabledColor;
						checkbox.ForeColor = m_hAttributes.m_textDisabledColor;
					}
				}
			}
			else
			{
				control.BackColor = m_hAttributes.m_backGroundColor;
				control.ForeColor = m_hAttributes.m_textColor;
			}
		}

		/// <summary>
		/// Reapplies the enabled or disabled colours after a button or check box toggles its
		/// Enabled state.
		/// </summary>
		private void OnChildControlEnabledChanged(Object sender, EventArgs e)
		{
			Control control = null;

			control = sender as Control;

			if(null != control)
			{
				ChangeControlColors(control);
			}
		}

		/// <summary>
		/// Clearing the reference lets StartWaitBox open a new box.
		/// </summary>
		private void OnWaitBoxClosed(Object sender, EventArgs e)
		{
			m_hWaitBox = null;
		}

		#endregion
	}
}
