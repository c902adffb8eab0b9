/*
 * Holds two lists of bookmark conditions and an operator that joins them, and turns them into XML
 * text or an XPath predicate. ToXml and FromXml round-trip the lists and the operator through a
 * LogicCondition document. Each entry is handed to BookmarkCondition's own ToXml or FromXml.
 * ToXPathQuery joins the AND list with "and" and the OR list with "or", then combines the two
 * groups with the operator.
 */
using System;
using System.Xml;
using System.Xml.XPath;

public class BookmarkLogicCondition
{
	public BookmarkLogicCondition()
	{
	}

	/// <summary>
	/// Builds a fresh XmlDocument on each call and returns its InnerXml as a standalone string.
	/// Empty lists still emit their empty container elements, and the operator is written as its
	/// integer value.
	/// </summary>
	public string ToXml()
	{
		XmlDocument xmlDocument = null;
		XmlNode xmlNode = null;
		XmlNode xmlNode2 = null;
		BookmarkCondition[] array = null;
		XmlNode xmlNode3 = null;
		BookmarkCondition[] array2 = null;
		BookmarkCondition bookmarkCondition = null;
		XmlNode xmlNode4 = null;
		BookmarkCondition bookmarkCondition2 = null;
		int num = 0;
		xmlDocument = new XmlDocument();
		xmlNode = xmlDocument.CreateElement("LogicCondition");
		xmlDocument.AppendChild(xmlNode);
		xmlNode2 = xmlDocument.CreateElement("LogicAndConditions");
		array2 = this.aLogicAndConditions;
		for (num = 0; num < array2.Length; num = num + 1)
		{
			bookmarkCondition = array2[num];
			xmlNode2.AppendChild(bookmarkCondition.ToXml(xmlDocument));
		}
		xmlNode.AppendChild(xmlNode2);
		xmlNode3 = xmlDocument.CreateElement("LogicOrConditions");
		array = this.aLogicOrConditions;
		int i = 0;
		while (i < array.Length)
		{
			bookmarkCondition2 = array[i];
			xmlNode3.AppendChild(bookmarkCondition2.ToXml(xmlDocument));
			i++;
		}
		xmlNode.AppendChild(xmlNode3);
		xmlNode4 = xmlDocument.CreateElement("LogicOperator");
		xmlNode4.InnerText = ((int)this.eLogicOperator).ToString();
		xmlNode.AppendChild(xmlNode4);
		string innerXml = xmlDocument.InnerXml;
		return innerXml;
	}

	/// <summary>
	/// LoadXml throws XmlException on malformed text. A missing LogicAndConditions or
	/// LogicOrConditions element makes the next SelectNodes call throw NullReferenceException. Only
	/// children named BookmarkCondition are read, and both arrays are replaced, not appended to.
	/// LogicOperator is optional, and when it is absent the current operator is kept.
	/// </summary>
	public void FromXml(string sXml)
	{
		XmlNodeList xmlNodeList = null;
		XmlDocument xmlDocument = null;
		XmlNode xmlNode = null;
		XmlNode xmlNode2 = null;
		XmlNode xmlNode3 = null;
		BookmarkCondition bookmarkCondition = null;
		BookmarkCondition bookmarkCondition2 = null;
		int num = 0;
		int num2 = 0;
		XmlNode xmlNode4 = null;
		xmlDocument = new XmlDocument();
		// A null resolver stops LoadXml from fetching external DTDs or entities that the text
		// refers to.
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(sXml);
		xmlNode = xmlDocument.DocumentElement;
		xmlNode2 = xmlNode.SelectSingleNode("LogicAndConditions");
		xmlNodeList = xmlNode2.SelectNodes("BookmarkCondition");
		this.aLogicAndConditions = new BookmarkCondition[xmlNodeList.Count];
		num = 0;
		while (num < xmlNodeList.Count)
		{
			bookmarkCondition2 = new BookmarkCondition();
			bookmarkCondition2.FromXml(xmlNodeList[num]);
			this.aLogicAndConditions[num] = bookmarkCondition2;
			num++;
		}
		xmlNode3 = xmlNode.SelectSingleNode("LogicOrConditions");
		xmlNodeList = xmlNode3.SelectNodes("BookmarkCondition");
		this.aLogicOrConditions = new BookmarkCondition[xmlNodeList.Count];
		num2 = 0;
		while (num2 < xmlNodeList.Count)
		{
			bookmarkCondition = new BookmarkCondition();
			bookmarkCondition.FromXml(xmlNodeList[num2]);
			this.aLogicOrConditions[num2] = bookmarkCondition;
			num2++;
		}
		xmlNode4 = xmlNode.SelectSingleNode("LogicOperator");
		if (xmlNode4 != null)
		{
			this.eLogicOperator = (e_LogicOperator)Convert.ToInt32(xmlNode4.InnerText);
		}
	}

	/// <summary>
	/// Conditions whose ToString is null or empty are skipped. For example, AND entries A and B, OR
	/// entry C and operator Or give Bookmark[(A and B) or (C)]. With only A and B, the result is
	/// Bookmark[A and B] and the operator is ignored. With no usable entries, an empty string is
	/// returned.
	/// </summary>
	public string ToXPathQuery()
	{
		string text = null;
		string sAndConditions = "";
		string sOrConditions = "";
		string sOperator = "";
		object[] array = null;
		BookmarkCondition[] array2;
		BookmarkCondition bookmarkCondition;
		BookmarkCondition[] array3;
		BookmarkCondition bookmarkCondition2;
		string result;
		array2 = this.aLogicAndConditions;
		for (int i = 0; i < array2.Length; i++)
		{
			bookmarkCondition = array2[i];
			text = bookmarkCondition.ToString();
			if (!string.IsNullOrEmpty(text))
			{
				if (sAndConditions == "")
				{
					sAndConditions = text;
				}
				else
				{
					sAndConditions = sAndConditions + " and " + text;
				}
			}
		}
		array3 = this.aLogicOrConditions;
		int j = 0;
		while (j < array3.Length)
		{
			bookmarkCondition2 = array3[j];
			text = bookmarkCondition2.ToString();
			if (!string.IsNullOrEmpty(text))
			{
				if (sOrConditions == "")
				{
					sOrConditions = text;
				}
				else
				{
					sOrConditions = sOrConditions + " or " + text;
				}
			}
			j++;
		}
		// Any other operator value leaves sOperator empty.
		switch (this.eLogicOperator)
		{
		case e_LogicOperator.e_LogicOperator_And:
			sOperator = "and";
			break;
		case e_LogicOperator.e_LogicOperator_Or:
			sOperator = "or";
			break;
		}
		if (string.IsNullOrEmpty(sAndConditions) && string.IsNullOrEmpty(sOrConditions))
		{
			result = "";
		}
		else
		{
			if (string.IsNullOrEmpty(sAndConditions) && !string.IsNullOrEmpty(sOrConditions))
			{
				text = string.Format("{0}[{1}]", "Bookmark", sOrConditions);
			}
			else if (!string.IsNullOrEmpty(sAndConditions) && string.IsNullOrEmpty(sOrConditions))
			{
				text = string.Format("{0}[{1}]", "Bookmark", sAndConditions);
			}
			else
			{
				array = new object[4];
				array[0] = "Bookmark";
				array[1] = sAndConditions;
				array[2] = sOperator;
				array[3] = sOrConditions;
				text = string.Format("{0}[({1}) {2} ({3})]", array);
			}
			result = text;
		}
		return result;
	}

	public BookmarkCondition[] aLogicAndConditions = new BookmarkCondition[0];

	/// <summary>
	/// Starts at the enum's zero value. FromXml overwrites it only when a LogicOperator element is
	/// present.
	/// </summary>
	public e_LogicOperator eLogicOperator = (e_LogicOperator)0;

	public BookmarkCondition[] aLogicOrConditions = new BookmarkCondition[0];
}
