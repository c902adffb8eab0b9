/*
 * A text box that shows a gray "Search" placeholder on white while it holds no user text, and can
 * be set to ignore two mouse messages. A gray ForeColor is the only marker of the placeholder
 * state. OnEnter clears the box only when it is gray, and OnLeave restores the placeholder when
 * the box is left empty. OnTextChanged puts the placeholder back if the text is cleared while
 * still gray, and OnCreateControl and OnParentVisibleChanged always force the placeholder state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace WinFormEx
{
	public class VelverioSearchEditBox : TextBox
	{
		/// <summary>
		/// When true, WndProc drops messages 0x0204 and 0x0205 instead of passing them to the base
		/// text box; it starts out false.
		/// </summary>
		private bool m_bLeftClickOnly;
		private Container components;

		#region Construction and Destruction
		public VelverioSearchEditBox()
        {
            // If InitializeComponent throws, bFailed stays true, so Dispose(true) runs in finally
            // before the exception propagates.
            bool bFailed = true;
            try
            {
                InitializeComponent();
                m_bLeftClickOnly = false;
                bFailed = false;
            }
            finally
            {
                if(bFailed)
                    // if a program needs to be secured against exceptions, then they should be in the finally block
                    Dispose(true);
            }
        }
		#endregion

		#region Implementation

		#region Properties
		public bool LeftClickOnly
		{
			get
			{
				return m_bLeftClickOnly;
			}
			set
			{
				m_bLeftClickOnly = value;
			}
		}
		#endregion

        private void Destroy()
        {
            if(components != null)
                components.Dispose();
        }
		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case 0x0204:
				case 0x0205:
					// Breaking without calling base swallows the message, so the underlying text
					// box never sees it.
					if(m_bLeftClickOnly == true)
						break;
					base.WndProc (ref m);
					break;
				default:
					base.WndProc (ref m);
					break;
			}
		}

		#region Event Handling
		//override MFC event handlers
		//OnKillfocus => OnLeave
		protected override void OnCreateControl()
		{
            this.Text = "Search";
			System.Drawing.Color b = System.Drawing.Color.White;
			this.BackColor	=	b;
			b = System.Drawing.Color.Gray;
			this.ForeColor	=	b;
		}
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave (e);
			if( this.Text == "" )
			{
                this.Text = "Search";
				System.Drawing.Color b = System.Drawing.Color.White;
				this.BackColor	=	b;
				b = System.Drawing.Color.Gray;
				this.ForeColor	=	b;
			}
		}
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			//change colors only if present text is placeholder text
			if(this.ForeColor == System.Drawing.Color.Gray)
			{
				System.Drawing.Color b = System.Drawing.Color.White;
				this.BackColor	=	b;
				// ForeColor must turn black before Text is cleared, because clearing raises
				// OnTextChanged, which would put "Search" back while the color was still gray.
				b = System.Drawing.Color.Black;
				this.ForeColor	=	b;
				this.Text = "";
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
            // Typed text is black, so only an empty gray box is refilled here and user text is
            // never replaced.
            if (this.Text == "" && this.ForeColor == Color.Gray )
			{
                this.Text = "Search";
			}
		}
		protected override void OnParentVisibleChanged(EventArgs e)
		{
			base.OnParentVisibleChanged (e);
            // Runs on every show or hide of the parent and discards whatever the user typed.
            this.Text = "Search";
			System.Drawing.Color b  = System.Drawing.Color.White;
			this.BackColor	=	b;
			b = System.Drawing.Color.Gray;
			this.ForeColor	=	b;
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
        {

        }

		protected override void Dispose( bool disposing )
		{
            if (disposing) 
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
		}
		#endregion
		#endregion
	}
}
