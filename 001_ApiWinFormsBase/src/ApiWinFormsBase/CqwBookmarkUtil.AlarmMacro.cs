/*
 * Converts an alarm and macro trigger between its XML element and a BookmarkAlarmAndMacroCondition
 * object, in both directions. The reader tolerates missing child elements and keeps the defaults
 * for them. The writer always emits the trigger name, the alarm flag and the logic condition, but
 * writes MacroName only when it is set, so a null macro name survives a round trip.
 */
using System.Collections.Generic;
using System.Xml;

namespace ApiWinFormsBase
{
  public partial class CqwBookmarkUtil
  {
    /// <summary>
    /// An alarm and macro trigger of the bookmark settings (AlarmAndMacroCondition: TriggerName,
    /// MarkAsAlarm, MacroName, LogicCondition, ActivationTime...); null when the node is none.
    /// </summary>
    public static BookmarkAlarmAndMacroCondition ConvertXmlNodeToBookmarkAlarmAndMacroCondition(XmlNode xNode)
    {
      if (xNode == null)
        return null;
      BookmarkAlarmAndMacroCondition pCondition = new BookmarkAlarmAndMacroCondition();
      XmlNode xValue = xNode.SelectSingleNode("TriggerName");
      if (xValue != null)
        pCondition.sTriggerName = xValue.InnerText;
      xValue = xNode.SelectSingleNode("MarkAsAlarm");
      // MarkAsAlarm is true only for the exact text True, which is what the writer produces; a
      // missing element or any other text gives false.
      pCondition.bMarkAsAlarm = xValue != null && xValue.InnerText == "True";
      xValue = xNode.SelectSingleNode("MacroName");
      // A missing MacroName becomes null rather than empty, and null tells the writer to omit the
      // element.
      pCondition.sMacroName = xValue == null ? null : xValue.InnerText;
      xValue = xNode.SelectSingleNode("LogicCondition");
      if (xValue != null)
        pCondition.pLogicCondition.FromXml(xValue.OuterXml);
      // Every ActivationTime child is read in document order; a node with none gives an empty
      // array, not null.
      List<BookmarkActivationTime> aTimes = new List<BookmarkActivationTime>();
      foreach (XmlNode xTime in xNode.SelectNodes("ActivationTime"))
      {
        BookmarkActivationTime pTime = new BookmarkActivationTime();
        pTime.FromXml(xTime);
        aTimes.Add(pTime);
      }
      pCondition.aActivationTimes = aTimes.ToArray();
      return pCondition;
    }

    /// <summary>The AlarmAndMacroCondition element of a trigger, the inverse of ConvertXmlNodeToBookmarkAlarmAndMacroCondition.</summary>
    public static XmlNode ConvertBookmarkAlarmAndMacroConditionToXmlNode(XmlDocument xDoc, BookmarkAlarmAndMacroCondition pCondition)
    {
      XmlNode xNode = xDoc.CreateElement("AlarmAndMacroCondition");
      xNode.AppendChild(xDoc.CreateElement("TriggerName")).InnerText = pCondition.sTriggerName;
      xNode.AppendChild(xDoc.CreateElement("MarkAsAlarm")).InnerText = pCondition.bMarkAsAlarm ? "True" : "False";
      if (pCondition.sMacroName != null)
        xNode.AppendChild(xDoc.CreateElement("MacroName")).InnerText = pCondition.sMacroName;
      XmlDocument xLogic = new XmlDocument();
      // The logic condition is serialized into its own document and then imported, because a node
      // from another document cannot be appended to xDoc directly.
      xLogic.LoadXml(pCondition.pLogicCondition.ToXml());
      xNode.AppendChild(xDoc.ImportNode(xLogic.DocumentElement, true));
      foreach (BookmarkActivationTime pTime in pCondition.aActivationTimes)
        xNode.AppendChild(pTime.ToXml(xDoc));
      return xNode;
    }
  }
}
