using System;
using System.Globalization;

namespace ApiWinFormsBase {

  public partial class CqwBookmarkUtil {
    /// <summary>A bookmark time kept as milliseconds since 1970 becomes the local date and time text; other text stays as it is.</summary>
    private static string ParseTimeFromMiliseconds(string sMilliseconds)
    {
      long nMilliseconds;
      if (!long.TryParse(sMilliseconds, NumberStyles.Integer, CultureInfo.InvariantCulture, out nMilliseconds)) {
        return sMilliseconds;
      }
      return new DateTime(1970, 1, 1).AddMilliseconds(nMilliseconds).ToString("G", CultureInfo.CurrentCulture);
    }
  }
}

namespace ApiWinFormsBase {

  public partial class CqwBookmarkUtil {
    /// <summary>The list column that BookmarkColumnToXmlNode wrote: its field's display name and width.</summary>
    public static System.Windows.Forms.ColumnHeader XmlNodeToBookmarkColumn(System.Xml.XmlNode xColumnNode)
    {
      System.Windows.Forms.ColumnHeader pColumn = new System.Windows.Forms.ColumnHeader();
      System.Xml.XmlAttribute xName = xColumnNode.Attributes["FieldName"];
      System.Xml.XmlAttribute xWidth = xColumnNode.Attributes["Width"];
      pColumn.Text = GetFieldDisplayName(xName == null ? "" : xName.Value);
      pColumn.Width = xWidth == null ? 100 : Convert.ToInt32(xWidth.Value, CultureInfo.InvariantCulture);
      return pColumn;
    }

    /// <summary>The first snapshot of the bookmark, or null when it has none.</summary>
    public static BookmarkSnapshot GetBookmarkSnapshot(string sBookmarkXml)
    {
      System.Collections.Generic.List<BookmarkSnapshot> listSnapshots = GetBookmarkSnapshots(sBookmarkXml);
      return listSnapshots.Count == 0 ? null : listSnapshots[0];
    }

    /// <summary>What a field's input control accepts: numbers for a numeric field, anything else for the rest.</summary>
    public static WinFormEx.VelverioInputControl.InputType GetAllowedInputForDbField(string sFieldName, System.Collections.Generic.List<BookmarkDbField> listDbFields)
    {
      if (listDbFields != null) {
        foreach (BookmarkDbField pDbField in listDbFields) {
          if (pDbField.sFieldName == sFieldName && pDbField.eFieldType == BookmarkDbFieldType.Numeric) {
            return WinFormEx.VelverioInputControl.InputType.eNumeric;
          }
        }
      }
      return WinFormEx.VelverioInputControl.InputType.eAll;
    }
  }
}

namespace ApiWinFormsBase {

  public partial class CqwBookmarkUtil {
    /// <summary>The condition that an input control holds: the inverse of BookmarkConditionToInputControl.</summary>
    public static BookmarkCondition InputControlToBookmarkCondition(WinFormEx.VelverioInputControl pInputControl)
    {
      BookmarkCondition pBookmarkCondition = new BookmarkCondition();
      pBookmarkCondition.sFieldName = GetFieldDatabaseName(pInputControl.FieldName);
      pBookmarkCondition.sValue = pInputControl.FieldValue;
      switch (pInputControl.Operator) {
        case WinFormEx.VelverioInputControl.OperatorType.eNotEquals:
          pBookmarkCondition.eOperator = e_BookmarkOperator.neq;
          break;
        case WinFormEx.VelverioInputControl.OperatorType.eContains:
          pBookmarkCondition.eOperator = e_BookmarkOperator.contains;
          break;
        case WinFormEx.VelverioInputControl.OperatorType.eSmallerThan:
          pBookmarkCondition.eOperator = e_BookmarkOperator.lowerThan;
          break;
        case WinFormEx.VelverioInputControl.OperatorType.eBiggerThan:
          pBookmarkCondition.eOperator = e_BookmarkOperator.higherThan;
          break;
        case WinFormEx.VelverioInputControl.OperatorType.eWithinRange:
          pBookmarkCondition.eOperator = e_BookmarkOperator.between;
          pBookmarkCondition.sSecondValue = pInputControl.FieldSecondValue;
          break;
        default:
          pBookmarkCondition.eOperator = e_BookmarkOperator.eq;
          break;
      }
      return pBookmarkCondition;
    }
  }
}

namespace ApiWinFormsBase {

  public partial class CqwBookmarkUtil {
    /// <summary>
    /// The XPath query of a search: the bookmarks whose time field lies between the start and end
    /// times (DateTime, or null for no bound) and that meet every input control's condition, at
    /// most nMaxResults of them.
    /// </summary>
    public static string GenerateXQuery(ValueType startTime, ValueType endTime, System.Collections.Generic.List<WinFormEx.VelverioInputControl> listInputControls, int nMaxResults, string sTimeField)
    {
      System.Collections.Generic.List<string> listConditions = new System.Collections.Generic.List<string>();
      DateTime epoch = new DateTime(1970, 1, 1);
      if (startTime != null) {
        listConditions.Add(string.Format(CultureInfo.InvariantCulture, "number({0}) >= {1}", sTimeField, (long)((DateTime)startTime - epoch).TotalMilliseconds));
      }
      if (endTime != null) {
        listConditions.Add(string.Format(CultureInfo.InvariantCulture, "number({0}) <= {1}", sTimeField, (long)((DateTime)endTime - epoch).TotalMilliseconds));
      }
      if (listInputControls != null) {
        foreach (WinFormEx.VelverioInputControl pInputControl in listInputControls) {
          string sCondition = InputControlToBookmarkCondition(pInputControl).ToString();
          if (!string.IsNullOrEmpty(sCondition)) {
            listConditions.Add(sCondition);
          }
        }
      }
      string sQuery = listConditions.Count == 0 ? "Bookmark" : "Bookmark[" + string.Join(" and ", listConditions.ToArray()) + "]";
      return string.Format(CultureInfo.InvariantCulture, "({0})[position() <= {1}]", sQuery, nMaxResults);
    }
  }
}
