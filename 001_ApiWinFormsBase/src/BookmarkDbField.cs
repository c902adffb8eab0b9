using System;
using System.Windows.Forms;
using System.Xml;

/// <summary>Type of a bookmark database field's value. The code names each under several spellings.</summary>
public enum BookmarkDbFieldType
{
	eBookmarkDbFieldTypeAlphanumeric = 0,
	Text = 0,
	e_QS_BookmarkDbField_Type_AlphaNumeric = 0,
	eBookmarkDbFieldTypeNumeric = 1,
	BookmarkDbFieldTypeNumeric = 1,
	BOOKMARK_TYPE_NUMERIC = 1,
	Numeric = 1
}

/// <summary>
/// What the client does when a bookmark arrives (the bookmark settings' notification type).
/// </summary>
public enum BookmarkReaction
{
	eDoNothing = 0,
	eDisplayFadingDialog = 1,
	eDisplayList = 2,
	eDisplayPopupDialog = 3
}

/// <summary>
/// One field of the bookmark database: its name, value type and flags. It is kept in the database
/// configuration as a BookmarksDatabaseField element with one child element a member.
/// </summary>
public class BookmarkDbField
{
	public string sFieldName = "";
	public BookmarkDbFieldType eFieldType;
	public bool bSearchable;
	public bool bShowInList;
	public bool bShowInPopup;
	public bool bEditable;
	public bool bMustEnterData;
	public bool bManuallyEntered;
	public bool bShowInCaseReport;

	public XmlNode ToXml(XmlDocument xDoc)
	{
		XmlElement xField = xDoc.CreateElement("BookmarksDatabaseField");
		Add(xField, "FieldName", sFieldName);
		Add(xField, "FieldType", ((int)eFieldType).ToString());
		Add(xField, "Searchable", bSearchable.ToString());
		Add(xField, "ShowInList", bShowInList.ToString());
		Add(xField, "ShowInPopup", bShowInPopup.ToString());
		Add(xField, "Editable", bEditable.ToString());
		Add(xField, "MustEnterData", bMustEnterData.ToString());
		Add(xField, "ManuallyEntered", bManuallyEntered.ToString());
		Add(xField, "ShowInCaseReport", bShowInCaseReport.ToString());
		return xField;
	}

	public void FromXml(XmlNode xField)
	{
		sFieldName = Text(xField, "FieldName", "");
		eFieldType = (BookmarkDbFieldType)Convert.ToInt32(Text(xField, "FieldType", "0"));
		bSearchable = Convert.ToBoolean(Text(xField, "Searchable", "False"));
		bShowInList = Convert.ToBoolean(Text(xField, "ShowInList", "False"));
		bShowInPopup = Convert.ToBoolean(Text(xField, "ShowInPopup", "False"));
		bEditable = Convert.ToBoolean(Text(xField, "Editable", "False"));
		bMustEnterData = Convert.ToBoolean(Text(xField, "MustEnterData", "False"));
		bManuallyEntered = Convert.ToBoolean(Text(xField, "ManuallyEntered", "False"));
		bShowInCaseReport = Convert.ToBoolean(Text(xField, "ShowInCaseReport", "False"));
	}

	internal static void Add(XmlNode xParent, string sName, string sValue)
	{
		XmlElement x = xParent.OwnerDocument.CreateElement(sName);
		x.InnerText = sValue;
		xParent.AppendChild(x);
	}

	internal static string Text(XmlNode xParent, string sName, string sDefault)
	{
		XmlNode x = xParent.SelectSingleNode(sName);
		return x == null ? sDefault : x.InnerText;
	}
}

/// <summary>
/// One condition on a bookmark field, kept as a BookmarkCondition element; ToString gives its XPath
/// predicate on the bookmark's field element.
/// </summary>
public class BookmarkCondition
{
	public string sFieldName = "";
	public e_BookmarkOperator eOperator;
	public string sValue = "";
	public string sSecondValue = "";

	public XmlNode ToXml(XmlDocument xDoc)
	{
		XmlElement x = xDoc.CreateElement("BookmarkCondition");
		BookmarkDbField.Add(x, "FieldName", sFieldName);
		BookmarkDbField.Add(x, "Operator", ((int)eOperator).ToString());
		BookmarkDbField.Add(x, "Value", sValue);
		BookmarkDbField.Add(x, "SecondValue", sSecondValue);
		return x;
	}

	public void FromXml(XmlNode x)
	{
		sFieldName = BookmarkDbField.Text(x, "FieldName", "");
		eOperator = (e_BookmarkOperator)Convert.ToInt32(BookmarkDbField.Text(x, "Operator", "0"));
		sValue = BookmarkDbField.Text(x, "Value", "");
		sSecondValue = BookmarkDbField.Text(x, "SecondValue", "");
	}

	public override string ToString()
	{
		if (string.IsNullOrEmpty(sValue) || string.IsNullOrEmpty(sFieldName))
		{
			return "";
		}
		switch (eOperator)
		{
			case e_BookmarkOperator.neq: return sFieldName + " != " + Literal(sValue);
			case e_BookmarkOperator.contains: return "contains(" + sFieldName + ", " + Literal(sValue) + ")";
			case e_BookmarkOperator.higherThan: return "number(" + sFieldName + ") > " + Number(sValue);
			case e_BookmarkOperator.lowerThan: return "number(" + sFieldName + ") < " + Number(sValue);
			case e_BookmarkOperator.between: return "number(" + sFieldName + ") > " + Number(sValue) + " and number(" + sFieldName + ") < " + Number(sSecondValue);
			default: return sFieldName + " = " + Literal(sValue);
		}
	}

	private static string Literal(string s)
	{
		return s.IndexOf('\'') < 0 ? "'" + s + "'" : "concat('" + s.Replace("'", "', \"'\", '") + "')";
	}

	private static string Number(string s)
	{
		double d;
		return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d.ToString(System.Globalization.CultureInfo.InvariantCulture) : "0";
	}
}

/// <summary>
/// A picture kept in a bookmark: a BookmarkSnapshot element holding the image as base64 and the
/// device that took it. SnapshotDevice is a native device address (null when the XML names none).
/// </summary>
public unsafe class BookmarkSnapshot
{
	public byte[] ImageBytes = new byte[0];
	public s_QS_DeviceAddress* SnapshotDevice;
	public object Tag;

	public static BookmarkSnapshot CreateBookmarkSnapshot()
	{
		return new BookmarkSnapshot();
	}

	public void FromXml(XmlNode xSnapshot)
	{
		ImageBytes = Convert.FromBase64String(BookmarkDbField.Text(xSnapshot, "Image", ""));
		XmlNode xDevice = xSnapshot.SelectSingleNode("QS_DeviceAddress");
		if (xDevice != null && xDevice.InnerText.Length != 0)
		{
			// The native snapshot device holds the address, then the device's name at byte 20 and
			// the site's name at byte 276 (256 bytes each), which the displays read.
			byte* p = (byte*)Module1.@new(532);
			for (int i = 0; i < 532; i++)
				p[i] = 0;
			SnapshotDevice = (s_QS_DeviceAddress*)p;
			Module1.StringToDeviceAddress(xDevice.InnerText, SnapshotDevice);
			CopyName(BookmarkDbField.Text(xSnapshot, "DeviceName", ""), p + 20);
			CopyName(BookmarkDbField.Text(xSnapshot, "SiteName", ""), p + 276);
		}
	}

	private static void CopyName(string s, byte* p)
	{
		for (int i = 0; i < s.Length && i < 255; i++)
			p[i] = (byte)s[i];
	}

	public void DestroyBookmarkSnapshot()
	{
		if (SnapshotDevice != null)
		{
			Module1.delete(SnapshotDevice);
			SnapshotDevice = null;
		}
		ImageBytes = new byte[0];
	}
}
