using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WinFormEx
{
	/// <summary>
	/// Base form of the skinned dialogs, as VelverioUserControl is the base control: it holds the
	/// attributes, the dialog header, one wait box at a time and the forced close.
	/// </summary>
	public class VelverioWinForm : Form
	{
		protected VelverioAttributes	m_hAttributes;
		protected Control				m_parent;
		protected bool					m_bDisableWindowOnWaitBox;

		private VelverioWaitBox			m_hWaitBox;
		private bool					m_bForceClosing;

		public VelverioWinForm()
			: this( ( VelverioAttributes ) null )
		{
		}

		public VelverioWinForm( VelverioAttributes hAttributes )
			: this( hAttributes, null )
		{
		}

		/// <summary>
		/// The parent is the form or user control the dialog belongs to; the dialog is centred on it,
		/// and a parent form owns it, so that it is among the form's OwnedForms.
		/// </summary>
		public VelverioWinForm( VelverioAttributes hAttributes, Control parent )
		{
			m_parent = parent;
			if( parent is Form )
			{
				this.Owner = ( Form ) parent;
			}
			m_bDisableWindowOnWaitBox = true;
			this.StartPosition = ( parent != null ) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;

			if( hAttributes != null )
			{
				SetAttributes( hAttributes );
			}
		}

		public virtual VelverioAttributes GetAttributes()
		{
			return m_hAttributes;
		}

		public void SetAttributes( VelverioAttributes hAttributes )
		{
			m_hAttributes = hAttributes;
			this.BackColor = hAttributes.m_backGroundColor;
			this.ForeColor = hAttributes.m_textColor;
		}

		/// <summary>
		/// The title goes to the caption, followed by the description when there is one. The client
		/// area keeps its size: a caption that appears (a form without control box and text has none)
		/// grows the window instead of covering what was laid out below it.
		/// </summary>
		public void SetDialogHeader( string strTitle, string strDescription )
		{
			Size client = this.ClientSize;
			this.Text = string.IsNullOrEmpty( strDescription ) ? strTitle : strTitle + " - " + strDescription;
			this.ClientSize = client;
		}

		/// <summary>
		/// Returns false when a wait box is already open or the form is hidden.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool StartWaitBox( VelverioWaitBox.Kind kind )
		{
			if( null != m_hWaitBox || false == this.Visible )
			{
				return false;
			}

			if( true == m_bDisableWindowOnWaitBox )
			{
				this.Enabled = false;
			}

			Rectangle screen = this.RectangleToScreen( this.ClientRectangle );
			m_hWaitBox = new VelverioWaitBox( this, m_hAttributes, kind );
			m_hWaitBox.DesktopLocation = new Point( screen.Left + ( screen.Width - m_hWaitBox.Width ) / 2,
													screen.Top + ( screen.Height - m_hWaitBox.Height ) / 2 );
			m_hWaitBox.Start();
			return true;
		}

		public virtual void StopWaitBox()
		{
			if( true == m_bDisableWindowOnWaitBox )
			{
				this.Enabled = true;
			}

			if( null != m_hWaitBox )
			{
				m_hWaitBox.Stop();
			}

			m_hWaitBox = null;
		}

		/// <summary>
		/// Closes the dialog without asking anything: open message boxes go first and the result is
		/// Cancel. While it runs, IsForceClosingMode is true.
		/// </summary>
		public virtual void ForceCloseDialog()
		{
			m_bForceClosing = true;
			StopWaitBox();
			VelverioMsgBox.DestroyMsgBox( this );
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		public bool IsForceClosingMode()
		{
			return m_bForceClosing;
		}

		/// <summary>A dialog that closes itself in steps (its SDK objects first) says so before it starts.</summary>
		public void SetForceClosingMode( [MarshalAs( UnmanagedType.U1 )] bool bForceClosing )
		{
			m_bForceClosing = bForceClosing;
		}

		protected override void OnHandleDestroyed( EventArgs e )
		{
			base.OnHandleDestroyed( e );

			if( null != m_hWaitBox )
			{
				m_hWaitBox.Stop();
			}

			m_hWaitBox = null;
		}
	}
}
