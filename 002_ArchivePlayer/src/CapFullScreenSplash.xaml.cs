/*
 * Full-screen splash window that finds the LoadStoryBoard resource when built and stops it before
 * closing, ignoring any error from stopping.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace ArchivePlayer
{
	public partial class CapFullScreenSplash : System.Windows.Window
	{
		private Storyboard m_LoadedStoryBoard;

		public CapFullScreenSplash()
		{
			InitializeComponent();
			m_LoadedStoryBoard = ((Storyboard)(this.FindResource("LoadStoryBoard")));
		}

		public new void Close()
		{
			try
			{
				m_LoadedStoryBoard.Stop();
			}
			catch
			{}

			base.Close();
		}
	}
}
