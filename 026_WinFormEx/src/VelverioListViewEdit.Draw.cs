using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormEx
{
	public partial class VelverioListViewEdit
	{
		/// <summary>
		/// Rows are drawn cell by cell in OnDrawSubItemEvent.
		/// </summary>
		private void OnDrawItemEvent(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = false;
		}

		/// <summary>
		/// The row marked selected is drawn in blue text on silver, the others with their own
		/// colours; a UseSpecialBrush handler may give the background brush of any row.
		/// </summary>
		private void OnDrawSubItemEvent(object sender, DrawListViewSubItemEventArgs e)
		{
			bool bSelected = e.ItemIndex == m_iCurrentSelection;
			SolidBrush brush = bSelected ? new SolidBrush(Color.Silver) : null;

			RaiseUseSpecialBrush(e.ItemIndex, ref brush);

			if (brush != null)
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
				brush.Dispose();
			}
			else
			{
				e.DrawBackground();
			}

			TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.Item.Font, e.Bounds,
				bSelected ? Color.Blue : e.Item.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}
}
