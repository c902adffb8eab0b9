using System.Windows.Forms;
using System.ComponentModel;

namespace WinFormEx
{
    /// <summary>
    /// Summary description for VelverioEditBox.
    /// </summary>
    public class VelverioEditBox : TextBox
    {
	    /// <summary>
	    /// When true, right mouse button messages are dropped before the text box sees them.
	    /// </summary>
	    private bool m_bLeftClickOnly = false;

        private System.ComponentModel.Container components = null;

        public VelverioEditBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support 
        /// do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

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

	/// <summary>
	/// Returning without calling base swallows the message, so no right-click handling, context
	/// menu included, is reached through this path.
	/// </summary>
	protected override void WndProc(ref Message m)
	{
		// WM_RBUTTONDOWN or WM_RBUTTONUP
		if ( m_bLeftClickOnly && 
			(m.Msg == 0x204 || m.Msg == 0x205) )
			return;

		// All other messages, including left clicks, go through unchanged.
		base.WndProc(ref m);
	}
    }
}
