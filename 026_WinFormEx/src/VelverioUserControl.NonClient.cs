using System;
using System.Windows.Forms;

namespace WinFormEx
{
	public partial class VelverioUserControl
	{
		/// <summary>
		/// Lets a derived control take room from the client rectangle for a frame of its own;
		/// the base control has none, so the rectangle stays as it is.
		/// </summary>
		protected virtual void OnNonClientAreaCalcSize(ref ValueType bounds, bool update)
		{
		}

		/// <summary>
		/// The hit test and the non-client paint are those of the window itself: WndProc hands the
		/// message on to the base procedure after this.
		/// </summary>
		private void WmNCHitTest(ref Message msg)
		{
		}

		private void WmNCPaint(ref Message msg)
		{
		}
	}
}
