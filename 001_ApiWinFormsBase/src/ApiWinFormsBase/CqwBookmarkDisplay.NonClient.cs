using System;

namespace ApiWinFormsBase
{
	public partial class CqwBookmarkDisplay
	{
		/// <summary>Repaints the window's frame while it fades in.</summary>
		private void PaintNonClientArea(IntPtr hDC, IntPtr hRegion)
		{
			Invalidate(true);
			Update();
		}
	}
}
