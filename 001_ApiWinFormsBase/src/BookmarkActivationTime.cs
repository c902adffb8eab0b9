/*
 * Holds an activation window for a bookmark: start and end times in milliseconds, plus a
 * day-of-week value. It converts this data to and from two forms. FromQsActivationTime and
 * ToQsActivationTime copy it to and from a native s_QS_ActivationTime structure through Module1's
 * time conversions. ToXml and FromXml map the same three fields to an ActivationTime element with
 * StartTime, EndTime and DaysOfWeek children.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;

public class BookmarkActivationTime
{

	public BookmarkActivationTime()
	{
	}

	/// <summary>
	/// Reads three parts at fixed byte offsets: start at 0, end at 8, and the weekday integer at
	/// 16. The pointer must address a whole structure laid out that way, and ToQsActivationTime
	/// writes the same offsets.
	/// </summary>
	public unsafe void FromQsActivationTime(s_QS_ActivationTime* pTime)
	{
		this.uStartTimeMiliSecs = Module1.QS_TimeToMillisecs((s_QS_Time*)pTime);
		this.uEndTimeMiliSecs = Module1.QS_TimeToMillisecs((s_QS_Time*)((byte*)pTime + 8));
		this.uWeekDays = (uint)(*(int*)((byte*)pTime + 16));
	}

	public unsafe void ToQsActivationTime(s_QS_ActivationTime* pTime)
	{
		Module1.MillisecsToQS_Time(this.uStartTimeMiliSecs, (s_QS_Time*)pTime);
		Module1.MillisecsToQS_Time(this.uEndTimeMiliSecs, (s_QS_Time*)((byte*)pTime + 8));
		*(int*)((byte*)pTime + 16) = (int)this.uWeekDays;
	}

	/// <summary>
	/// Returns null when xDoc is null. Otherwise the element is created by xDoc but not appended
	/// anywhere, so the caller must insert it.
	/// </summary>
	public XmlNode ToXml(XmlDocument xDoc)
	{
		XmlNode result = null;
		XmlNode xmlNode = null;
		XmlNode xmlNode2 = null;
		XmlNode xmlNode3 = null;
		XmlNode xmlNode5;
		if (xDoc == null)
		{
			xmlNode5 = null;
		}
		else
		{
			result = xDoc.CreateElement("ActivationTime");
			xmlNode3 = xDoc.CreateElement("StartTime");
			xmlNode3.InnerText = this.uStartTimeMiliSecs.ToString();
			result.AppendChild(xmlNode3);
			xmlNode = xDoc.CreateElement("EndTime");
			xmlNode.InnerText = this.uEndTimeMiliSecs.ToString();
			result.AppendChild(xmlNode);
			xmlNode2 = xDoc.CreateElement("DaysOfWeek");
			xmlNode2.InnerText = this.uWeekDays.ToString();
			result.AppendChild(xmlNode2);
			xmlNode5 = result;
		}
		return xmlNode5;
	}

	/// <summary>
	/// A missing child leaves its field unchanged. Calling MoveToParent after each read returns to
	/// xNode, so the next child is searched among the same siblings. Non-numeric text makes Convert
	/// throw FormatException.
	/// </summary>
	public void FromXml(XmlNode xNode)
	{
		XPathNavigator xpathNavigator = null;
		if (xNode != null)
		{
			xpathNavigator = xNode.CreateNavigator();
			if (xpathNavigator.MoveToChild("StartTime", ""))
			{
				this.uStartTimeMiliSecs = Convert.ToUInt64(xpathNavigator.Value);
				xpathNavigator.MoveToParent();
			}
			if (xpathNavigator.MoveToChild("EndTime", ""))
			{
				this.uEndTimeMiliSecs = Convert.ToUInt64(xpathNavigator.Value);
				xpathNavigator.MoveToParent();
			}
			if (xpathNavigator.MoveToChild("DaysOfWeek", ""))
			{
				this.uWeekDays = Convert.ToUInt32(xpathNavigator.Value);
				xpathNavigator.MoveToParent();
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsEmpty()
	{
		bool result;
		// True only when all three fields are zero, which is the state a new instance starts in.
		if (this.uWeekDays == 0u && this.uStartTimeMiliSecs == 0uL && this.uEndTimeMiliSecs == 0uL)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public ulong uStartTimeMiliSecs;

	public ulong uEndTimeMiliSecs;

	public uint uWeekDays;
}
