using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace DalvaTo
{
	// NOTE:
	// Conversions between the SDK's native data (zero-terminated ANSI strings, s_QS_Time, MAC
	// buffers, IP addresses) and managed values.
	internal static unsafe class Converter
	{
		// s_QS_Time holds a FILETIME-like count of 100 ns units since 1601, local time.
		private const long FileTimeEpochTicks = 504911232000000000L;

		public static DateTime GetDateTimeFromQsTime(s_QS_Time* pTime)
		{
			long v = ((long)pTime->u_hi << 32) | pTime->u_lo;
			return new DateTime(v + FileTimeEpochTicks);
		}

		public static DateTime QsTimeToDateTime(s_QS_Time* pTime)
		{
			return GetDateTimeFromQsTime(pTime);
		}

		public static void GetQsTimeFromDateTime(DateTime time, s_QS_Time* pTime)
		{
			long v = time.Ticks - FileTimeEpochTicks;
			pTime->u_lo = (uint)v;
			pTime->u_hi = (uint)(v >> 32);
		}

		/// <summary>
		/// Writes str zero-terminated into a native buffer of bufSize bytes, cut to fit.
		/// </summary>
		public static void GetNativeString(string str, sbyte* pBuf, int bufSize)
		{
			byte[] bytes = Encoding.Default.GetBytes(str ?? "");
			int n = Math.Min(bytes.Length, bufSize - 1);
			Marshal.Copy(bytes, 0, (IntPtr)pBuf, n);
			pBuf[n] = 0;
		}

		public static string GetStringFromIPAddress(IPAddress ip)
		{
			return ip == null ? "" : ip.ToString();
		}

		/// <summary>
		/// The buffer holds the address bytes, then zeros up to bufSize.
		/// </summary>
		public static PhysicalAddress GetMacAddressFromBuf(byte* pBuf, int bufSize)
		{
			int n = bufSize;
			while (n > 0 && pBuf[n - 1] == 0) n--;
			byte[] mac = new byte[n];
			Marshal.Copy((IntPtr)pBuf, mac, 0, n);
			return new PhysicalAddress(mac);
		}

		public static void GetBufFromMacAddress(PhysicalAddress mac, byte* pBuf, int bufSize)
		{
			byte[] bytes = mac == null ? new byte[0] : mac.GetAddressBytes();
			for (int i = 0; i < bufSize; i++)
				pBuf[i] = i < bytes.Length ? bytes[i] : (byte)0;
		}
	}
}
