using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>
/// Stand-in for 001's Module1 glue that the bookmark dialogs call: conversions between the SDK's
/// bookmark structures and their XML, the bookmark settings record of the native settings object,
/// and the release of bookmark replies.
/// </summary>
internal static unsafe partial class Module1
{
	/// <summary>The display name of a bookmark field is its database name with the words split ("ShortLocalTime" is "Short Local Time").</summary>
	internal static string GetBookmarkFieldDisplayName(string sDbName)
	{
		if (string.IsNullOrEmpty(sDbName))
			return "";
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < sDbName.Length; i++)
		{
			char c = sDbName[i];
			if (c == '_')
				c = ' ';
			else if (i > 0 && char.IsUpper(c) && char.IsLower(sDbName[i - 1]))
				sb.Append(' ');
			sb.Append(c);
		}
		return sb.ToString();
	}

	internal static string GetBookmarkFieldDatabaseName(string sDisplayName)
	{
		return sDisplayName == null ? "" : sDisplayName.Replace(" ", "");
	}

	/// <summary>Seconds since 1970 (UTC reading of the stored time), as the bookmarks' ShortLocalTime holds it.</summary>
	internal static long ConvertQSTimeToTimeT(s_QS_Time* pTime)
	{
		DateTime t = (DateTime)api.ConvertQsTimeToDateTime(pTime);
		return (long)(t - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	internal static ValueType ConvertQsTimeToDateTime(s_QS_Time* pTime)
	{
		return api.ConvertQsTimeToDateTime(pTime);
	}

	internal static void ConvertDateTimeToQsTime(ValueType time, s_QS_Time* pTime)
	{
		api.ConvertDateTimeToQsTime(time, pTime);
	}

	/// <summary>Milliseconds since midnight of the time's day.</summary>
	internal static ulong QS_TimeToMillisecs(s_QS_Time* pTime)
	{
		return (ulong)((DateTime)api.ConvertQsTimeToDateTime(pTime)).TimeOfDay.TotalMilliseconds;
	}

	internal static void MillisecsToQS_Time(ulong nMillisecs, s_QS_Time* pTime)
	{
		api.ConvertDateTimeToQsTime(new DateTime(2000, 1, 1).AddMilliseconds(nMillisecs), pTime);
	}

	/// <summary>"siteType.part1.part2.deviceType.deviceId", the form a bookmark's QS_DeviceAddress holds.</summary>
	internal static string DeviceAddressToString(s_QS_DeviceAddress* pAddr)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}", (int)pAddr->site.eSiteType,
			pAddr->site.SiteID.part1, pAddr->site.SiteID.part2, pAddr->eDeviceType, pAddr->nDeviceID);
	}

	internal static bool StringToDeviceAddress(string s, s_QS_DeviceAddress* pAddr)
	{
		string[] a = (s ?? "").Split('.');
		int[] n = new int[5];
		if (a.Length != 5)
			return false;
		for (int i = 0; i < 5; i++)
			if (!int.TryParse(a[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i]))
				return false;
		pAddr->site.eSiteType = (e_QS_SiteType)n[0];
		pAddr->site.SiteID.part1 = n[1];
		pAddr->site.SiteID.part2 = n[2];
		pAddr->eDeviceType = n[3];
		pAddr->nDeviceID = n[4];
		return true;
	}

	/// <summary>The bookmark header is kept natively as the XML text of the bookmark's header fields.</summary>
	internal static string ConvertBookmarkHeaderToXmlNode(s_QS_BookmarkHeader* pHeader)
	{
		return new string((sbyte*)pHeader);
	}

	internal static void ConvertBookmarkNodeToBookmarkHeader(string sBookmarkXml, s_QS_BookmarkHeader* pHeader)
	{
		byte[] a = System.Text.Encoding.UTF8.GetBytes(sBookmarkXml ?? "");
		int n = Math.Min(a.Length, sizeof(s_QS_BookmarkHeader) - 1);
		Marshal.Copy(a, 0, (IntPtr)pHeader, n);
		((byte*)pHeader)[n] = 0;
	}

	internal static XmlNode ConvertColumnHeaderToXmlNode(XmlDocument xDoc, string sText, int nWidth)
	{
		XmlElement x = xDoc.CreateElement("BookmarkListColumn");
		x.SetAttribute("FieldName", GetBookmarkFieldDatabaseName(sText));
		x.SetAttribute("Width", nWidth.ToString(CultureInfo.InvariantCulture));
		return x;
	}

	/// <summary>The bookmark settings. BookmarkNotificationType (a BookmarkReaction) and TimeToDisplayBookmark (milliseconds).</summary>
	internal static void GetNotificationTypeFromSettings(string sSettings, BookmarkReaction* peReaction, uint* pnTime)
	{
		*peReaction = BookmarkReaction.eDoNothing;
		*pnTime = 0;
		if (string.IsNullOrEmpty(sSettings))
			return;
		XmlDocument x = new XmlDocument();
		x.LoadXml(sSettings);
		XmlNode n = x.DocumentElement.SelectSingleNode("BookmarkNotificationType");
		if (n != null)
			*peReaction = (BookmarkReaction)Convert.ToInt32(n.InnerText);
		n = x.DocumentElement.SelectSingleNode("TimeToDisplayBookmark");
		if (n != null)
			*pnTime = Convert.ToUInt32(n.InnerText);
	}

	/// <summary>The site of the bookmark database that the settings name (BookmarkDatabase element: SiteType, Part1, Part2, SiteName, IP).</summary>
	internal static bool GetBookmarkDbFromSettings(string sSettings, e_QS_SiteType* peSiteType, s_QS_SiteID* pSiteID, sbyte* szSiteName, byte* acIP)
	{
		if (string.IsNullOrEmpty(sSettings))
			return false;
		XmlDocument x = new XmlDocument();
		x.LoadXml(sSettings);
		XmlNode n = x.DocumentElement.SelectSingleNode("BookmarkDatabase");
		if (n == null)
			return false;
		*peSiteType = (e_QS_SiteType)Convert.ToInt32(BookmarkDbField.Text(n, "SiteType", "0"));
		pSiteID->part1 = Convert.ToInt32(BookmarkDbField.Text(n, "Part1", "0"));
		pSiteID->part2 = Convert.ToInt32(BookmarkDbField.Text(n, "Part2", "0"));
		if (szSiteName != null)
			CopyAnsi(BookmarkDbField.Text(n, "SiteName", ""), szSiteName, 64);
		if (acIP != null)
		{
			System.Net.IPAddress ip;
			if (System.Net.IPAddress.TryParse(BookmarkDbField.Text(n, "IP", ""), out ip))
				Marshal.Copy(ip.GetAddressBytes(), 0, (IntPtr)acIP, 4);
		}
		return true;
	}

	private static void CopyAnsi(string s, sbyte* p, int nMax)
	{
		int i = 0;
		for (; i < s.Length && i < nMax - 1; i++)
			p[i] = (sbyte)s[i];
		p[i] = 0;
	}
}
