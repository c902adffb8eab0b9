/*
 * A panel that hosts bookmark thumbnails and, when given attributes, passes its window messages to
 * a scroll bar manager.
 */
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	public class CqwBookmarkThumbnailsContainer : Panel
	{
		VelverioAttributes m_hAttributes;
		VelverioScrollBarManager m_pScrollBarManager;
		
		/// <summary>
		/// With null attributes no manager is made and the panel acts as a plain Panel. If
		/// Initialize throws, the panel is disposed.
		/// </summary>
		public CqwBookmarkThumbnailsContainer(VelverioAttributes hAttributes)
		{
			m_hAttributes = hAttributes;
			m_pScrollBarManager = null;

			bool bLive = false;
			try
			{
				if (m_hAttributes == null)
				{
					bLive = true;
					return;
				}

				m_pScrollBarManager = new VelverioScrollBarManager();
				m_pScrollBarManager.Initialize(this, m_hAttributes);
				

				bLive = true;
			}
			finally
			{
				if (!bLive)
				{
					Dispose(true);
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The base panel handles each message first, and the manager sees it only after a
			// handle exists.
			base.WndProc(ref m);

			if (m_pScrollBarManager != null &&
				IsHandleCreated == true)
			{
				m_pScrollBarManager.ProcessMessage(ref m);
			}
		}
	}
}
