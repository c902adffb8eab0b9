/*
 * Extends the tree view so that, once a scroll bar manager exists, each window message is first
 * handled by the tree view and then passed on to that manager. The manager is built from
 * attributes in the constructor or later in SetAttributes, and it receives messages only while the
 * window handle exists.
 */
using System.Windows.Forms;
using System.Resources;

namespace WinFormEx
{
	/// <summary>
	/// Tree view that, when attributes are given, passes its window messages to a
	/// VelverioScrollBarManager for custom scroll bars.
	/// </summary>
	public class VelverioTreeView : TreeView
	{
        protected VelverioScrollBarManager m_pScrollBarManager;
        protected VelverioAttributes m_hAttributes;

        // constructor/destructor
        public VelverioTreeView(VelverioAttributes hAttributes)
        {
            m_pScrollBarManager = null;
            m_hAttributes = hAttributes;

            try
            {
                if(m_hAttributes != null)
                {
                    m_pScrollBarManager = new VelverioScrollBarManager();
                    m_pScrollBarManager.Initialize(this, m_hAttributes);
                }
            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        // public
        public void SetAttributes(VelverioAttributes hAttributes)
        {
            m_hAttributes = hAttributes;

            if(m_hAttributes != null)
            {
                // Each non-null call builds a new manager; passing null leaves the previous
                // manager in place.
                m_pScrollBarManager = new VelverioScrollBarManager();
                m_pScrollBarManager.Initialize(this, m_hAttributes);
            }
        }

        // override main message handling function
        protected override void WndProc(ref Message m)
        {
            base.WndProc (ref m);

            if(m_pScrollBarManager != null && this.IsHandleCreated)
                m_pScrollBarManager.ProcessMessage(ref m);
        }
	}
}
