using System;

namespace WinFormEx
{
	public partial class VelverioActivityTime
	{
		/// <summary>
		/// An activation time is a time of day: the s_QS_Time value counts 100-ns steps from
		/// midnight, as a FILETIME counts them from its epoch. It is shown on today's date.
		/// </summary>
		private unsafe static DateTime ConvertFromQS_Time(s_QS_Time* pTime)
		{
			long nTicks = (long)(((ulong)pTime->u_hi << 32) | pTime->u_lo);
			return DateTime.Today.AddTicks(nTicks % TimeSpan.TicksPerDay);
		}

		private unsafe static void ConvertToQS_Time(DateTime time, s_QS_Time* pTime)
		{
			ulong nTicks = (ulong)time.TimeOfDay.Ticks;
			pTime->u_lo = (uint)nTicks;
			pTime->u_hi = (uint)(nTicks >> 32);
		}
	}
}
