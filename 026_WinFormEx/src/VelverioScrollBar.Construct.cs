using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WinFormEx
{
	public partial class VelverioScrollBar
	{
		/// <summary>
		/// A bar drawn over the native scroll bar of pParent in the given direction. Holding an arrow
		/// or the track repeats the scroll every 50 ms.
		/// </summary>
		public VelverioScrollBar(VelverioAttributes hAttributes, Control pParent, ScrollType eType)
		{
			m_hAttributes = hAttributes;
			m_pParent = pParent;
			m_eScrollType = eType;

			m_ScrollInfo = new Win32Util.SCROLLINFO();
			m_ScrollInfo.cbSize = (uint)Marshal.SizeOf(m_ScrollInfo);
			m_ScrollBarInfo = new Win32Util.SCROLLBARINFO();
			m_ScrollBarInfo.cbSize = (uint)Marshal.SizeOf(m_ScrollBarInfo);

			m_ScrollTimer = new System.Windows.Forms.Timer();
			m_ScrollTimer.Interval = 50;
			m_ScrollTimer.Tick += new EventHandler(OnTimerTick);

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
