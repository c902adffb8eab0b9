using System;
using System.Collections.Generic;
using System.Xml;                                //for XmlNode
using System.Xml.XPath;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;                      //for ColumnHeader
using System.Runtime.InteropServices;            //need for MarshalAs
using WinFormEx;

namespace ApiWinFormsBase {

  public partial class CqwBookmarkUtil {
    /// <summary>
    /// Returns an empty list, never null, when the pointer or its m_sDbConfig text is null, so
    /// callers can always enumerate the result. Otherwise the native text is turned into a string
    /// and parsed by ReadDbFieldsFromDbConfigXml, which can throw XmlException on malformed markup.
    /// </summary>
    public static unsafe System.Collections.Generic.List<BookmarkDbField> ReadDbFieldsFromMoreInfo(s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo) {
      System.Collections.Generic.List<BookmarkDbField> listBookmarkDbFields=new System.Collections.Generic.List<BookmarkDbField>();
      if(pMoreInfo==null || pMoreInfo->m_sDbConfig == null) {
        return listBookmarkDbFields;
      }
      // The string constructor reads the native text up to its terminating null character, so the
      // configuration must be null-terminated.
      string sXml=new string(pMoreInfo->m_sDbConfig);
      return ReadDbFieldsFromDbConfigXml(sXml);
    }//ReadDbFieldsFromMoreInfo

    /// <summary>
    /// Parses a configuration document whose root element holds BookmarksDatabaseField children.
    /// Each direct child is turned into a BookmarkDbField through its own FromXml, in document
    /// order. Deeper descendants with that name are not picked up. A null or empty string gives an
    /// empty list, but any other text must be well-formed XML or LoadXml throws.
    /// </summary>
    public static System.Collections.Generic.List<BookmarkDbField> ReadDbFieldsFromDbConfigXml(string sXml)
    {
      System.Collections.Generic.List<BookmarkDbField> listBookmarkDbFields = new System.Collections.Generic.List<BookmarkDbField>();
      if(string.IsNullOrEmpty(sXml)) {
        return listBookmarkDbFields;
      }
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sXml);
      // The relative XPath only matches direct children of the root element, not nested ones.
      XmlNodeList xDbFields = xDoc.DocumentElement.SelectNodes("BookmarksDatabaseField");
      XmlNode xDbField = null;
      BookmarkDbField pDbField = null;
      foreach (XmlNode xTempDbField in xDbFields) {
        xDbField = xTempDbField;
        pDbField = new BookmarkDbField();
        pDbField.FromXml(xDbField);
        listBookmarkDbFields.Add(pDbField);
      }//foreach
      return listBookmarkDbFields;
    }//ReadDbFieldsFromDbConfigXml

    /// <summary>
    /// Keeps only the fields whose bSearchable flag is set, in the same order
    /// ReadDbFieldsFromMoreInfo returned them. A null pointer or empty configuration yields an
    /// empty list, because the inner call already returns one.
    /// </summary>
    public static unsafe System.Collections.Generic.List<BookmarkDbField> ReadIndexedFieldsFromMoreInfo(s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
    {
      System.Collections.Generic.List<BookmarkDbField> listIndexedDbFields = new System.Collections.Generic.List<BookmarkDbField>();
      System.Collections.Generic.List<BookmarkDbField> listDbFields = null;
      BookmarkDbField pBookmarkDbField = null;
      listDbFields = ReadDbFieldsFromMoreInfo(pMoreInfo);
      foreach(BookmarkDbField tmp_pBookmarkDbField in listDbFields) {
        pBookmarkDbField = tmp_pBookmarkDbField;
        if (pBookmarkDbField.bSearchable == true) {
          listIndexedDbFields.Add(pBookmarkDbField);
        }
      }//foreach
      return listIndexedDbFields;
    }//ReadIndexedFieldsFromMoreInfo

    /// <summary>
    /// These are database names, not display names: IsFieldNamePartToBookmarkHeader and
    /// AddPredefinedFields map them through GetBookmarkFieldDisplayName first, while
    /// EmitBookmarkHeaderFields compares them directly with sFieldName. It differs from the two
    /// lists further down, which hide BookmarkSnapshot and RelatedDevices as well.
    /// </summary>
    static string[] m_aBookmarkHeaderFields = new string[]
    	{"BookmarkType",
      "BookmarkFlags",
      "StartMacroName",
      "StartMacroUniqueID",
      "StopMacroName",
      "StopMacroUniqueID",
      "MaxEditDialogs",
      "BookmarkColor",
      "AlarmType",
      "AlarmValue",
      "QS_DeviceAddress",
      "DeviceName",
      "SiteName",
      "ShortLocalTime",
      "LocalTime",
      "GMTime",
      "TimeZoneID"};

    /// <summary>
    /// Hands the settings string and both output pointers straight to Module1; this method does no
    /// checks of its own.
    /// </summary>
    public static unsafe void ReadNotificationTypeFromSettings(string strBookmarkSettings, BookmarkReaction* eBookmarkReaction, uint* nTimeToDisplayBookmark)
    {
      Module1.GetNotificationTypeFromSettings(strBookmarkSettings, eBookmarkReaction, nTimeToDisplayBookmark);
    }//ReadNotificationTypeFromSettings

    /// <summary>
    /// Passes the caller's output buffers straight to Module1 and returns its result. The MarshalAs
    /// attribute makes the bool cross to native callers as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool ReadBookmarkDbFromSettings(string strBookmarkSettings, e_QS_SiteType* eSiteType, s_QS_SiteID* pSiteID, sbyte* szSiteName, byte* acIP)
    {
      return Module1.GetBookmarkDbFromSettings(strBookmarkSettings, eSiteType, pSiteID, szSiteName, acIP);
    }//ReadBookmarkDbFromSettings

    /// <summary>
    /// Looks up the first TextOnVideo child of the settings root whose TextAlignment attribute
    /// equals the numeric value of eAlign. It returns that element's FieldName attribute, or ""
    /// when either the element or the attribute is missing.
    /// </summary>
    public static string GetFieldNameForTextOnVideo(string sBookmarkSettings, ContentAlignment eAlign)
    {
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkSettings);
      XmlNode xNode = null;
      // The enum is cast to int so its numeric value goes into the predicate. For example,
      // ContentAlignment.MiddleCenter (32) gives the query TextOnVideo[@TextAlignment = 32].
      string sQuery = String.Format("{0}[@{1} = {2}]", "TextOnVideo", "TextAlignment", (int)eAlign);
      xNode = xDoc.DocumentElement.SelectSingleNode(sQuery);
      if(xNode == null) {
        return "";
      }
      XPathNavigator xNavigator = xNode.CreateNavigator();
      // MoveToAttribute with an empty namespace only finds an unprefixed FieldName attribute. On
      // failure the navigator stays on the element, so the method falls through to the empty
      // result.
      if(xNavigator.MoveToAttribute("FieldName","")) {
        return xNavigator.InnerXml;
      }
      return "";
    }//GetFieldNameForTextOnVideo

    public static string GetFieldDisplayName(string sBookmarkFieldDbName)
    {
      return Module1.GetBookmarkFieldDisplayName(sBookmarkFieldDbName);
    }//GetFieldDisplayName

    public static string GetFieldDatabaseName(string sBookmarkFieldDisplayName)
    {
      return Module1.GetBookmarkFieldDatabaseName(sBookmarkFieldDisplayName);
    }//GetFieldDatabaseName

    /// <summary>
    /// Builds a predicate for Bookmark elements that fall in a time window on one device, or
    /// returns "" if any pointer is null. Traced: if the start converts to 1000, the end to 2000
    /// and the address string is X, the result is Bookmark[ShortLocalTime &gt;= 1000 and
    /// ShortLocalTime &lt;= 2000 and QS_DeviceAddress= 'X'].
    /// </summary>
    public static unsafe string GenerateXPathQuery(s_QS_Time* pStartTime, s_QS_Time* pEndTime, s_QS_DeviceAddress* pDevAddr)
    {
      string sQuery = null;
      uint nShortLocalTime;
      if (pStartTime == null || pEndTime == null || pDevAddr == null) {
        return "";
      }
      sQuery = "Bookmark";
      // Both bounds are compared as unsigned numbers of the converted time, which is why the
      // conversion result is cast to uint.
      nShortLocalTime = (uint)Module1.ConvertQSTimeToTimeT(pStartTime);
      sQuery += "[";
      sQuery += "ShortLocalTime" + " >= " + nShortLocalTime;
      sQuery += " and ";
      nShortLocalTime = (uint)Module1.ConvertQSTimeToTimeT(pEndTime);
      sQuery += "ShortLocalTime" + " <= " + nShortLocalTime;
      sQuery += " and ";
      sQuery += "QS_DeviceAddress" + "= '" + Module1.DeviceAddressToString(pDevAddr) + "'";
      sQuery += "]";
      return sQuery;
    }

    /// <summary>
    /// Reads the ID attribute of the root element, which is what CreateBookmarkItem writes. It
    /// returns "" when the attribute is absent. Malformed text throws from LoadXml.
    /// </summary>
    public static string GetItemId(string sBookmarkItemXml)
    {
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkItemXml);
      XPathNavigator xNavigator = xDoc.DocumentElement.CreateNavigator();
      if (xNavigator.MoveToAttribute("ID", "")) {
        return xNavigator.Value;
      }
      return "";
    }//GetItemId

    /// <summary>
    /// Returns the markup of the Bookmark element, whether it is the root itself or a direct child
    /// of the root. It returns "" when neither exists.
    /// </summary>
    public static string GetItemXml(string sBookmarkItemXml)
    {
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkItemXml);
      XmlDocument xBookmarkDoc = FindBookmarkInXml(xDoc);
      if (xBookmarkDoc != null) {
        return xBookmarkDoc.InnerXml;
      }
      return "";
    }//GetItemXml

    /// <summary>
    /// Wraps a bookmark in an Item element, giving markup of the form &lt;Item
    /// ID="..."&gt;...bookmark...&lt;/Item&gt;. GetItemId and GetItemXml can later take that markup
    /// apart again.
    /// </summary>
    public static string CreateBookmarkItem(string sBookmarkId, string sBookmarkXml)
    {
      XmlDocument xDoc = new XmlDocument();
      XmlNode xMainNode = xDoc.CreateElement("Item");
      XmlAttribute xIdAttribute = xDoc.CreateAttribute("ID");
      // InnerText is used here, so characters such as & or quotes in the id are escaped when the
      // document is serialised.
      xIdAttribute.InnerText = sBookmarkId;
      xMainNode.Attributes.Append(xIdAttribute);
      xDoc.AppendChild(xMainNode);
      XmlDocument xBookmarkDoc = new XmlDocument();
      xBookmarkDoc.LoadXml(sBookmarkXml);
      // The bookmark root belongs to another document, so it must be imported, deeply with all its
      // children, before AppendChild. Appending it directly would throw ArgumentException.
      xMainNode.AppendChild(xDoc.ImportNode(xBookmarkDoc.DocumentElement, true));
      string sResult = xDoc.InnerXml;
      return sResult;
    }//CreateBookmarkItem

    /// <summary>
    /// Null or empty input is returned unchanged. Otherwise quotes are doubled and &amp; is
    /// encoded. Traced: a'b&amp;c becomes a''b&amp;amp;c. Text that already contains &amp;amp; is
    /// encoded again into &amp;amp;amp;.
    /// </summary>
    public static string GetValidQueryValue(string sValue)
    {
      string sResult = null;
      if (string.IsNullOrEmpty(sValue)) {
        return sValue;
      }
      //when setting criteria for a command string, single quote must be replaced with two single quotes,
      //and double quote must be replaced with two double quotes
      sResult = sValue.Replace("'", "''");
      // The ampersand step runs last, so the quote doubling cannot introduce any & that would then
      // be encoded a second time.
      sResult = sResult.Replace("\"", "\"\"");
      //the XML encoding of the ampersand '&' is '&amp;'
      sResult = sResult.Replace("&", "&amp;");
      return sResult;
    }//GetValidQueryValue

    /// <summary>
    /// Removes header fields from the caller's list in place. For each name in
    /// m_aBookmarkHeaderFields, only the first field with that exact, case-sensitive name is
    /// removed, so duplicates of a name stay in the list.
    /// </summary>
    public static void EmitBookmarkHeaderFields(List<BookmarkDbField> listDbFields)
    {
      foreach(string sFieldName in m_aBookmarkHeaderFields) {
        foreach(BookmarkDbField pDbField in listDbFields) {
          if (pDbField.sFieldName == sFieldName) {
            // The break is required: removing from a List while its foreach is running invalidates
            // the enumerator, and the next MoveNext would throw InvalidOperationException.
            listDbFields.Remove(pDbField);
            break;
          }
        }//foreach
      }//foreach
    }//EmitBookmarkHeaderFields
    /// <summary>
    /// Works like EmitBookmarkHeaderFields, but uses the list from GetUserUnvisibleFields. It
    /// likewise removes only the first match per name and relies on the break after Remove.
    /// </summary>
    public static void EmitUserUnvisibleFields(List<BookmarkDbField> listDbFields)
    {
      string[] aUserUnvisibleFields = GetUserUnvisibleFields();
      foreach(string sFieldName in aUserUnvisibleFields) {
        foreach(BookmarkDbField pDbField in listDbFields) {
          if (pDbField.sFieldName == sFieldName) {
            listDbFields.Remove(pDbField);
            break;
          }
        }//foreach
      }//foreach
    }//EmitUserUnvisibleFields

    /// <summary>
    /// A fresh array is built on each call, so a caller may change the result without affecting
    /// later calls. Compared with m_aBookmarkHeaderFields, it leaves DeviceName, SiteName,
    /// LocalTime and GMTime visible, and it also hides BookmarkSnapshot and RelatedDevices.
    /// </summary>
    public static string[] GetUserUnvisibleFields()
    {
      string[] aUnvisibleFields = new string[]
                                      {"BookmarkType",
                                        "BookmarkFlags",
                                        "StartMacroName",
                                        "StartMacroUniqueID",
                                        "StopMacroName",
                                        "StopMacroUniqueID",
                                        "MaxEditDialogs",
                                        "BookmarkColor",
                                        "AlarmType",
                                        "AlarmValue",
                                        "QS_DeviceAddress",
                                        "TimeZoneID",
                                        "ShortLocalTime",
                                        "BookmarkSnapshot",
                                        "RelatedDevices"};
      return aUnvisibleFields;
    }//GetUserUnvisibleFields

    public static void EmitUnQueryFields(List<BookmarkDbField> listDbFields)
    {
      // This is the header list without DeviceName and SiteName, plus BookmarkSnapshot and
      // RelatedDevices, so those two header fields stay available for queries. As in the other
      // Emit methods, only the first match per name is removed.
      string[] aBookmarkUnQueryHeaderFields = {"BookmarkType",
                                                "BookmarkFlags",
                                                "StartMacroName",
                                                "StartMacroUniqueID",
                                                "StopMacroName",
                                                "StopMacroUniqueID",
                                                "MaxEditDialogs",
                                                "BookmarkColor",
                                                "AlarmType",
                                                "AlarmValue",
                                                "QS_DeviceAddress",
                                                "ShortLocalTime",
                                                "LocalTime",
                                                "GMTime",
                                                "TimeZoneID",
                                                "BookmarkSnapshot",
                                                "RelatedDevices"};
      foreach(string sFieldName in aBookmarkUnQueryHeaderFields) {
        foreach(BookmarkDbField pDbField in listDbFields)
        {
          if (pDbField.sFieldName == sFieldName) {
            listDbFields.Remove(pDbField);
            break;
          }
        }//foreach
      }//foreach
    }//EmitUnQueryFields

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsFieldNamePartToBookmarkHeader(string strFieldName)
    {
      // The argument is compared with the display name of each header field, not the database
      // name, so callers must pass a display name. The comparison is ordinal and case-sensitive.
      foreach(string sFieldName in m_aBookmarkHeaderFields) {
        if (strFieldName == Module1.GetBookmarkFieldDisplayName(sFieldName)) {
          return true;
         }//if
      }//foreach
      return false;
    }//IsFieldNamePartToBookmarkHeader

    /// <summary>
    /// Locates the Bookmark element, either as the root or as a direct child, and lets Module1 fill
    /// the native header from it. If no bookmark is found, the header memory is left untouched, so
    /// callers should initialise it beforehand.
    /// </summary>
    public static unsafe void BookmarkXmlToBookmarkHeader(string strBookmarkXml, s_QS_BookmarkHeader* pBookmarkHeader)
    {
      XmlDocument xBookmarkDoc = new XmlDocument();
      xBookmarkDoc.LoadXml(strBookmarkXml);
      xBookmarkDoc = FindBookmarkInXml(xBookmarkDoc);
      if (xBookmarkDoc == null) {
        return;
      }
      BookmarkNodeToBookmarkHeader(xBookmarkDoc.InnerXml, pBookmarkHeader);
    }

    /// <summary>
    /// Returns a new document whose root has the same name as the input's root and holds copies of
    /// the root's children in reverse order. Children A, B, C become C, B, A. Attributes on the
    /// root itself are not copied, and the input document is not modified.
    /// </summary>
    public static XmlDocument FlipBookmarkDocument(XmlDocument xBookmarkDoc)
    {
      XmlDocument newBookmarkDoc = new XmlDocument();
      XmlNode newNode;
      XmlNode docElement = newBookmarkDoc.CreateElement(xBookmarkDoc.DocumentElement.Name);
      newBookmarkDoc.AppendChild(docElement);
      XmlNode oldNode;
      IEnumerator oldAttrEnumerator;
      XmlAttribute oldAttr;
      XmlAttribute newAttr;
      XmlNode newBookmarkDocElement = newBookmarkDoc.DocumentElement;
      for (int i = xBookmarkDoc.DocumentElement.ChildNodes.Count - 1; i >= 0; i--)
      {
        oldNode = xBookmarkDoc.DocumentElement.ChildNodes[i];
        newNode = newBookmarkDoc.CreateElement(oldNode.Name);
        oldAttrEnumerator = oldNode.Attributes.GetEnumerator();
        while(oldAttrEnumerator.MoveNext())
        {
          oldAttr = (XmlAttribute)oldAttrEnumerator.Current;
          newAttr = newBookmarkDoc.CreateAttribute(oldAttr.Name);
          // Attribute values are copied as markup through InnerXml, so entity references survive
          // the copy into the new document.
          newAttr.InnerXml = oldAttr.InnerXml;
          newNode.Attributes.Append(newAttr);
        }//while
        // Setting InnerXml parses the old node's content again inside the new document. This
        // avoids importing nodes that belong to a different document.
        newNode.InnerXml = oldNode.InnerXml;
        newBookmarkDocElement.AppendChild(newNode);
      }//for
      return newBookmarkDoc;
    }//FlipBookmarkDocument

    /// <summary>
    /// Returns null for a null node or one without a Bookmark element. Otherwise it converts the
    /// bookmark's time fields in a private copy. The returned element belongs to a new document, so
    /// the caller's node is unchanged and must be imported before it can be inserted elsewhere.
    /// </summary>
    public static XmlNode ParseBookmark(XmlNode xBookmarkItemNode)
    {
      if (xBookmarkItemNode == null) {
        return null;
      }
      XmlNode xBookmarkNode = FindBookmarkInXml(xBookmarkItemNode);
      if (xBookmarkNode == null) {
        return null;
      }
      //non-xml-effecting way of setting the inner xml of the node because it contains hex chars
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(xBookmarkNode.OuterXml);
      XmlDocument xParsedDoc = ParseBookmark(xDoc);
      return xParsedDoc.DocumentElement;
    }//ParseBookmark

    /// <summary>
    /// Changes the given document in place and returns the same instance. Only the first LocalTime
    /// child and the first GMTime child of the root are rewritten, each with the text that
    /// ParseTimeFromMiliseconds produces from the element's current value.
    /// </summary>
    public static XmlDocument ParseBookmark(XmlDocument xBookmarkDoc)
    {
      XPathNavigator xBookmarkNavigator;
      //Parse the LocalTime
      xBookmarkNavigator = xBookmarkDoc.DocumentElement.CreateNavigator();
      if (xBookmarkNavigator.MoveToChild("LocalTime","")) {
        // The InnerXml setter parses the returned text as markup, so the converted time replaces
        // the element's whole content.
        xBookmarkNavigator.InnerXml = ParseTimeFromMiliseconds(xBookmarkNavigator.Value);
        // Returning to the root is required so the GMTime lookup searches among the root's
        // children and not under LocalTime. If LocalTime was not found, the navigator never left
        // the root.
        xBookmarkNavigator.MoveToParent();
      }//if
      //Parse the GMTime
      if (xBookmarkNavigator.MoveToChild("GMTime", "")) {
        xBookmarkNavigator.InnerXml = ParseTimeFromMiliseconds(xBookmarkNavigator.Value);
        xBookmarkNavigator.MoveToParent();
      }//if

      return xBookmarkDoc;
    }//ParseBookmark

    /// <summary>
    /// Loads the string, converts the time fields with the document overload, and returns the
    /// markup of the whole document.
    /// </summary>
    public static string ParseBookmark(string sXml)
    {
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sXml);
      string sResult = ParseBookmark(xDoc).InnerXml;
      return sResult;
    }//ParseBookmark

    /// <summary>
    /// Returns the text of the first direct child of the bookmark whose unprefixed name is
    /// strFieldName. It returns null, not "", when there is no bookmark or no such child. Value
    /// joins all descendant text of that child.
    /// </summary>
    public static string GetFieldValueFromXml(string strBookmarkXml, string strFieldName)
    {
      XmlDocument xBookmarkDoc = new XmlDocument();
      xBookmarkDoc.LoadXml(strBookmarkXml);
      xBookmarkDoc = FindBookmarkInXml(xBookmarkDoc);
      if (xBookmarkDoc == null) {
        return null;
      }
      XPathNavigator xBookmarkNavigator = xBookmarkDoc.DocumentElement.CreateNavigator();
      if (!xBookmarkNavigator.MoveToChild(strFieldName, "")) {
        return null;
      }

      return xBookmarkNavigator.Value;
    }//GetFieldValueFromXml

    public static System.Collections.Generic.List<XmlNode> FindItemsByFieldValue(XmlDocument xDoc, string sFieldName, string sFieldValue)
    {
      System.Collections.Generic.List<XmlNode> listResult = new System.Collections.Generic.List<XmlNode>();
      foreach(XmlNode xNode in xDoc.DocumentElement.ChildNodes) {
        // Each child is serialised and parsed again for every check, so the cost grows with the
        // size of the items. When sFieldValue is null, items that lack the field match, because
        // GetFieldValueFromXml returns null for them.
        if (GetFieldValueFromXml(xNode.OuterXml, sFieldName) == sFieldValue) {
          listResult.Add(xNode);
        }
      }//foreach
      return listResult;
    }//FindItemsByFieldValue

    /// <summary>
    /// Builds one BookmarkSnapshot per BookmarkSnapshot element directly under the bookmark, in
    /// document order. It returns an empty list when the markup has no Bookmark element.
    /// </summary>
    public static System.Collections.Generic.List<BookmarkSnapshot> GetBookmarkSnapshots(string sBookmarkXml)
    {
      System.Collections.Generic.List<BookmarkSnapshot> listResult = new System.Collections.Generic.List<BookmarkSnapshot>();
      XmlNode ndBookmarkSnapshot = null;
      BookmarkSnapshot pBookmarkSnapshot = null;
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkXml);
      XmlDocument xBookmarkDoc = FindBookmarkInXml(xDoc);
      if (xBookmarkDoc == null) {
        return listResult;
      }

      XmlNodeList ndSnapshots=xBookmarkDoc.DocumentElement.SelectNodes("BookmarkSnapshot");
      foreach(XmlNode tmpNdBookmarkSnapshot in ndSnapshots) {
        ndBookmarkSnapshot = tmpNdBookmarkSnapshot;
        pBookmarkSnapshot = BookmarkSnapshot.CreateBookmarkSnapshot();
        pBookmarkSnapshot.FromXml(ndBookmarkSnapshot);
        listResult.Add(pBookmarkSnapshot);
      }//foreach
      return listResult;
    }//GetBookmarkSnapshots

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool DoesBookmarkContainSnapshots(string sBookmarkXml)
    {
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkXml);
      XmlDocument xBookmarkDoc = FindBookmarkInXml(xDoc);
      if (xBookmarkDoc == null) {
        return false;
      }
      // True as soon as at least one BookmarkSnapshot element exists directly under the bookmark.
      // The snapshots themselves are not parsed.
      return xBookmarkDoc.DocumentElement.SelectSingleNode("BookmarkSnapshot") != null ? true : false;
    }//DoesBookmarkContainSnapshots

    /// <summary>
    /// A missing DisplayBookmarkTextOnVideo element means false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsDisplayTextDefinedInSettings(string sBookmarkSettings)
    {
      XmlNode xNode;
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkSettings);
      xNode = xDoc.DocumentElement.SelectSingleNode("DisplayBookmarkTextOnVideo");
      if (xNode == null) {
        return false;
      }
      // Convert.ToBoolean on a string accepts only True or False, ignoring case, so text such as 1
      // throws FormatException.
      return Convert.ToBoolean(xNode.InnerText);
    }//IsDisplayTextDefinedInSettings

    /// <summary>
    /// Same rules as IsDisplayTextDefinedInSettings, applied to the DisplayBorderAroundText
    /// element.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsBorderAroundTextDefinedInSettings(string sBookmarkSettings)
    {
      XmlNode xNode;
      XmlDocument xDoc = new XmlDocument();
      xDoc.LoadXml(sBookmarkSettings);
      xNode = xDoc.DocumentElement.SelectSingleNode("DisplayBorderAroundText");
      if(xNode==null) {
        return false;
      }
      return Convert.ToBoolean(xNode.InnerText);
    }

    /// <summary>
    /// Returns the given node itself, not a copy, when it is named Bookmark. Otherwise it returns
    /// its first direct Bookmark child, or null if there is none. Name includes any prefix, so a
    /// prefixed bookmark element does not match.
    /// </summary>
    public static XmlNode FindBookmarkInXml(XmlNode xItemNode)
    {
      if (xItemNode.Name == "Bookmark") {
        return xItemNode;
      }
      XmlNode xBookmarkNode = xItemNode.SelectSingleNode("Bookmark");
      return xBookmarkNode;
    }//FindBookmarkInXml

    /// <summary>
    /// Always returns a new, separate document or null, never the input. Callers may therefore
    /// change the result freely, and the item document stays as it was.
    /// </summary>
    public static XmlDocument FindBookmarkInXml(XmlDocument xItemDocument)
    {
      XmlDocument xBookmarkDoc = new XmlDocument();
      XmlNode xNode = null;
      if (xItemDocument.DocumentElement.Name == "Bookmark")
      {
        // InnerXml of a document is its complete markup, so the copy holds the whole bookmark
        // element.
        xBookmarkDoc.LoadXml(xItemDocument.InnerXml);
        return xBookmarkDoc;
      }
      xNode = xItemDocument.DocumentElement.SelectSingleNode("Bookmark");
      if (xNode == null) {
        return null;
      }
      //non-xml-effecting way of setting the inner xml of the node because it contains hex chars
      xBookmarkDoc.LoadXml(xNode.OuterXml);
      
      return xBookmarkDoc;
    }//FindBookmarkInXml

    /// <summary>
    /// Returns false for every input; the settings string is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsEditDialogExistsInBookmarkSettings(string strBookmarkSettings)
    {
      return false;
    }//IsEditDialogExistsInBookmarkSettings

    /// <summary>
    /// Returns "" for null or empty node lists. Otherwise each node is parsed into a
    /// BookmarkCondition, and the array keeps the node order.
    /// </summary>
    public static string ConditionNodesToString(XmlNodeList xConditions, e_LogicOperator eOperatorBetweenConditions)
    {
      if (xConditions == null || xConditions.Count == 0) {
        return "";
      }
      //Convert the conditions to BookmarkCondition structure
      BookmarkCondition[] aConditions = new BookmarkCondition[xConditions.Count];
      BookmarkCondition pBookmarkFilter = null;
      XmlNode xpCondition = null;
      for (int i = 0; i < xConditions.Count; ++i) {
        xpCondition = xConditions[i];
        pBookmarkFilter = new BookmarkCondition();
        pBookmarkFilter.FromXml(xpCondition);
        aConditions[i] = pBookmarkFilter;
      }//for
      return ConditionsToString(aConditions, eOperatorBetweenConditions);
    }//ConditionNodesToString

    /// <summary>
    /// Joins the conditions with And when the operator is and, and with Or for any other value.
    /// Conditions with an empty sValue are skipped entirely. Traced: values a, empty and c with the
    /// and operator give the first and third condition strings separated by And.
    /// </summary>
    public static string ConditionsToString(BookmarkCondition[] aConditions, e_LogicOperator eOperatorBetweenConditions)
    {
      string sResult = null, sConditionsOperator = null;
      BookmarkCondition pBookmarkCondition = null;
      sResult = "";
      sConditionsOperator = "";
      if (aConditions == null || aConditions.Length == 0) {
        return "";
      }
      if (eOperatorBetweenConditions == e_LogicOperator.and) {
        sConditionsOperator = " And ";
      } else {
        sConditionsOperator = " Or ";
      }
      for (int i = 0; i < aConditions.Length; ++i) {
        pBookmarkCondition = aConditions[i];
        if (string.IsNullOrEmpty(pBookmarkCondition.sValue)) {
          continue;                                                    //Condition is empty, don't bother writting it into the query
        }
        // Checking the text built so far, rather than the loop index, keeps a skipped first
        // condition from leaving a leading operator.
        if (sResult.Length != 0) {                                     //Needed the operator on the 2nd written condition onwards
          sResult += sConditionsOperator;//" Or " or " And "
        }
        sResult += ConditionToString(pBookmarkCondition);
      }//for
      return sResult;
    }//ConditionsToString

    /// <summary>
    /// Renders one condition with the field's display name in single quotes. Equality, inequality
    /// and contains also quote the value, while the greater-than and less-than forms leave it bare,
    /// as for numbers. A value outside the handled operators yields only the quoted field name.
    /// </summary>
    public static string ConditionToString(BookmarkCondition pBookmarkCondition)
    {
      string sResult = null;
      sResult = "'" + Module1.GetBookmarkFieldDisplayName(pBookmarkCondition.sFieldName) + "'";
      switch (pBookmarkCondition.eOperator)
      {
        case e_BookmarkOperator.eq:
          sResult += " = " + "'" + pBookmarkCondition.sValue + "'";
          break;
        case e_BookmarkOperator.neq:
          sResult += " != " + "'" + pBookmarkCondition.sValue + "'";
          break;
        case e_BookmarkOperator.contains:
          sResult += " contains " + "'" + pBookmarkCondition.sValue + "'";
          break;
        case e_BookmarkOperator.higherThan:
          sResult += " > " + pBookmarkCondition.sValue;
          break;
        case e_BookmarkOperator.lowerThan:
          sResult += " < " + pBookmarkCondition.sValue;
          break;
        case e_BookmarkOperator.between:
          // The between form replaces the whole result and puts the field in the middle. Traced:
          // values 10 and 20 give 10 < 'Field' < 20.
          sResult = pBookmarkCondition.sValue + " < " + sResult + " < " + pBookmarkCondition.sSecondValue;
          break;
      }//switch

      return sResult;
    }

    public static unsafe string BookmarkHeaderToXmlNode(s_QS_BookmarkHeader* pBookmarkHeader)
    {
      string strBookmarkHeaderNode = Module1.ConvertBookmarkHeaderToXmlNode(pBookmarkHeader);
      return strBookmarkHeaderNode;
    }//BookmarkHeaderToXmlNode

    /// <summary>
    /// A null string returns at once and leaves the header untouched, as does a document without a
    /// Bookmark element.
    /// </summary>
    public static unsafe void BookmarkNodeToBookmarkHeader(string sBookmarkXmlDoc, s_QS_BookmarkHeader* pBookmarkHeader)
    {
      XmlDocument xBookmarkDoc = null;
      XmlNode xBookmarkNode = null;
      if (sBookmarkXmlDoc == null)
      {
        return;
      }
      xBookmarkDoc = new XmlDocument();
      xBookmarkDoc.LoadXml(sBookmarkXmlDoc);
      // If the root is not a bookmark, only its first direct Bookmark child is converted. If the
      // root is a bookmark, the whole document markup is passed on.
      if(xBookmarkDoc.DocumentElement.Name != "Bookmark") {
        xBookmarkNode = xBookmarkDoc.DocumentElement.SelectSingleNode("Bookmark");
        if(xBookmarkNode != null) {
          Module1.ConvertBookmarkNodeToBookmarkHeader(xBookmarkNode.OuterXml, pBookmarkHeader);
        }
      } else {
        Module1.ConvertBookmarkNodeToBookmarkHeader(xBookmarkDoc.InnerXml, pBookmarkHeader);
      }
    }

    /// <summary>
    /// Only the column's Text and Width are passed to the conversion; the node is created for xDoc.
    /// </summary>
    public static XmlNode BookmarkColumnToXmlNode(XmlDocument xDoc, ColumnHeader pColumn)
    {
       XmlNode xColumnNode = Module1.ConvertColumnHeaderToXmlNode(xDoc, pColumn.Text, pColumn.Width);
       return xColumnNode;
    }//BookmarkColumnToXmlNode

    /// <summary>
    /// The date is boxed as a ValueType and handed to Module1 together with the native time
    /// pointer.
    /// </summary>
    public static unsafe void DateTimeToQsTime(ValueType dt, s_QS_Time* pTime)
    {
      Module1.ConvertDateTimeToQsTime(dt, pTime);
    }//DateTimeToQsTime

    public static unsafe ValueType DateTimeFromQsTime(s_QS_Time* pTime)
    {
      ValueType dt = Module1.ConvertQsTimeToDateTime(pTime);
      return dt;
    }//DateTimeFromQsTime

    /// <summary>
    /// Copies the display name and the first value into a new control and maps the operator one to
    /// one. Only the between operator also sets FieldSecondValue. Any other operator leaves
    /// Operator at whatever the control's constructor set.
    /// </summary>
    public static VelverioInputControl BookmarkConditionToInputControl(VelverioAttributes pAttributes, BookmarkCondition pBookmarkCondition)
    {
      VelverioInputControl pInputControl = null;
      pInputControl = new VelverioInputControl(pAttributes);
      pInputControl.FieldName = Module1.GetBookmarkFieldDisplayName(pBookmarkCondition.sFieldName); ;
      pInputControl.FieldValue = pBookmarkCondition.sValue;
      switch (pBookmarkCondition.eOperator)
      {
        case e_BookmarkOperator.eq:
          pInputControl.Operator = VelverioInputControl.OperatorType.eEquals;
          break;
        case e_BookmarkOperator.neq:
          pInputControl.Operator = VelverioInputControl.OperatorType.eNotEquals;
          break;
        case e_BookmarkOperator.contains:
          pInputControl.Operator = VelverioInputControl.OperatorType.eContains;
          break;
        case e_BookmarkOperator.higherThan:
          pInputControl.Operator = VelverioInputControl.OperatorType.eBiggerThan;
          break;
        case e_BookmarkOperator.lowerThan:
          pInputControl.Operator = VelverioInputControl.OperatorType.eSmallerThan;
          break;
        case e_BookmarkOperator.between:
          pInputControl.Operator = VelverioInputControl.OperatorType.eWithinRange;
          pInputControl.FieldSecondValue = pBookmarkCondition.sSecondValue;
          break;
      }//switch
      return pInputControl;
    }//BookmarkConditionToInputControl

    /// <summary>
    /// Builds a WHERE fragment by joining, with and, the from condition, the to condition, and an
    /// id in (...) clause. That clause intersects the given query strings and a union of free-text
    /// matches. Traced with from A, to B, queries x and y, phrase o'k and searchable text fields F1
    /// and F2: A and B and id in ((select id from Bookmarks where x intersect select id from
    /// Bookmarks where y) intersect (select id from Bookmarks where F1 like '%o''k%' union select
    /// id from Bookmarks where F2 like '%o''k%')).
    /// </summary>
    private static unsafe string GetSqlString(string sFromCondition, string sToCondition, List<string> listOfQueryStrings, string sFreeTextPhrase, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfoGetBookmarkDatabaseConfiguration)
    {
      string sResult = null;
      sResult = "";
      bool bFirstQueried = true;
      System.Collections.Generic.List<BookmarkDbField> listFields = null;//Used by the free text
      if (pMoreInfoGetBookmarkDatabaseConfiguration != null)
      {
        listFields = ReadDbFieldsFromMoreInfo(pMoreInfoGetBookmarkDatabaseConfiguration);
      }
      if (!string.IsNullOrEmpty(sFromCondition)) {
        sResult += sFromCondition;
        // An and is appended only if some later part will actually be written, so the fragment
        // never ends with a dangling and.
        if (!string.IsNullOrEmpty(sToCondition) || (listOfQueryStrings!=null && listOfQueryStrings.Count>0) || !string.IsNullOrEmpty(sFreeTextPhrase)) {
          sResult += " and ";
        }
      }//if
      if (!string.IsNullOrEmpty(sToCondition)) {
        sResult += sToCondition;
        if ((listOfQueryStrings != null && listOfQueryStrings.Count > 0) || !string.IsNullOrEmpty(sFreeTextPhrase)) {
          sResult += " and ";
        }
      }//if
      if((listOfQueryStrings != null && listOfQueryStrings.Count > 0) || !string.IsNullOrEmpty(sFreeTextPhrase)) {
        sResult += "id in (";
        //Add all the rest of the query_strings
        if(listOfQueryStrings!=null && listOfQueryStrings.Count>0) {
          sResult += "(";
          for(int i=0;i<listOfQueryStrings.Count; ++i) {
	          // Each query string becomes its own select. Intersecting them requires a bookmark id
	          // to satisfy every string.
	          if (i != 0) {
              sResult += " intersect ";
            }
            sResult += string.Format("select id from Bookmarks where {0}", listOfQueryStrings[i]);
          }//for
          sResult += ")";
          // The free-text group is joined only when it will be written, which needs both a phrase
          // and the field list read from the configuration.
          if (!string.IsNullOrEmpty(sFreeTextPhrase) && listFields != null) {
            sResult += " intersect ";
          }
        }//if
        if (!string.IsNullOrEmpty(sFreeTextPhrase) && listFields != null) {
          sResult += "(";
          foreach(BookmarkDbField pBookmarkDbField in listFields) {
            // Only fields that are searchable and of type Text take part in the free-text search.
            if (!pBookmarkDbField.bSearchable) {
              continue;
            }
            if (pBookmarkDbField.eFieldType != BookmarkDbFieldType.Text) {
              continue;
            }
            // bFirstQueried puts union only between the selects that were actually written, so
            // skipped fields leave no stray operator.
            if (!bFirstQueried) {
              sResult += " union ";//instead of or
            }
            bFirstQueried = false;
            // Single quotes in the phrase are doubled so the phrase stays inside its like literal.
            sResult += string.Format("select id from Bookmarks where {0} like '%{1}%'", pBookmarkDbField.sFieldName, sFreeTextPhrase.Replace("'", "''"));
          }//foreach
          sResult += ")";
        }
        sResult += ")";
      }//if

      return sResult;
    }//GetSqlString

    /// <summary>
    /// Appends the display names of all header fields to the caller's list, in the order of
    /// m_aBookmarkHeaderFields. Names already in the list are not checked, so calling this twice
    /// adds each name twice.
    /// </summary>
    private static void AddPredefinedFields(List<string> listToAddTo)
    {
      foreach(string sFieldName in m_aBookmarkHeaderFields) {
        listToAddTo.Add(Module1.GetBookmarkFieldDisplayName(sFieldName));
      }//foreach
    }//AddPredefinedFields
  }//CqwBookmarkUtil

}//ApiWinFormsBase
