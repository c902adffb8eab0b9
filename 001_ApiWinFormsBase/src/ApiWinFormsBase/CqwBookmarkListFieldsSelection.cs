/*
 * Dialog that lets the user reorder the bookmark list's columns and saves that order into an XML
 * settings document. The constructor builds the controls, adds one list-view column per field
 * flagged for display, then applies the widths and order stored under the "BookmarkList" element.
 * Clicking a header selects that column; the selected header is painted highlighted, and the arrow
 * buttons move it one display position at a time. OK, or Yes at the cancel prompt, rewrites the
 * "BookmarkList" element from the columns in on-screen order. Changes go only to the in-memory
 * XmlDocument passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

using WinFormEx;

namespace ApiWinFormsBase
{
  /// <summary>Represents the dialog for configuring the fields to show in the bookmark list UI.</summary>
  public class CqwBookmarkListFieldsSelection : VelverioWinForm
  {
    #region components

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox m_grpOrganaize;
    private System.Windows.Forms.ListView m_ListViewFields;
    private WinFormEx.VelverioShadeButton m_btnLeft;
    private WinFormEx.VelverioShadeButton m_btnRight;
    private WinFormEx.VelverioShadeButton m_btnCancel;
    private WinFormEx.VelverioShadeButton m_btnOk;
    private System.Windows.Forms.ColumnHeader m_pSelectedColumn;
    private System.Windows.Forms.ImageList m_ImageList;
    #endregion //COMPONENTS

    /// <summary>Member initialization</summary>
    unsafe CqRecorder* m_pRecorder; // recorder instance
    /// <summary>
    /// Shared with the caller; only entries whose bShowInList is set become columns.
    /// </summary>
    List<BookmarkDbField> m_listDbFields; // to hold information about bookmark fields
    /// <summary>
    /// Read by LoadFromXml and rewritten by WriteToXml; both go through DocumentElement, so the
    /// document needs a root element.
    /// </summary>
    XmlDocument m_xSettingsDoc = null; // bookmark list DOM document

    /// <summary>Keeps track whether the settings were changed since the last time saved.</summary>
    bool m_bModified;
    #region REGION 'PUBLIC METHODS'

    /// <summary>Initializes a new instance of the <see cref="CqwBookmarkListFieldsSelection"/> class.
    /// </summary>
    public unsafe CqwBookmarkListFieldsSelection(
      CqRecorder* pRecorder, VelverioAttributes hAttributes, 
      String sDlgDescription, XmlDocument xBookmarkSettingsDoc,
      List<BookmarkDbField> pListOfBookmarkFields) :
      base(hAttributes)
    {

      m_pRecorder = pRecorder;
      m_listDbFields = pListOfBookmarkFields;
      m_xSettingsDoc = xBookmarkSettingsDoc;

      /////////////////////////////////////////////////////////////
      // init the dialog
      Boolean bSucceeded = false;
      // If any setup step throws, the finally block disposes the half-built form before the
      // exception propagates.
      try
      {
        // Fields must be added before LoadFromXml runs, because it matches saved columns to
        // existing ones by header text and only adds the ones it cannot find.
        InitializeComponent();

        // init the dlg's header
        base.SetDialogHeader(CqwStringTable.LoadString("IDS_EVENTS_LIST_SETUP"), sDlgDescription);

        // disable move buttons
        m_btnLeft.Enabled = false;
        m_btnRight.Enabled = false;

        // add the db fields marked to be shown
        AddDbFields();

        // load settings from the current configuration file
        LoadFromXml();

        // reset the 'modified' flag
        m_bModified = false;
        // Every AddColumnToTheList call sets m_bModified, so it is cleared after loading; only
        // moves the user makes later trigger the save prompt.
        bSucceeded = true;
      }
      finally
      {
        if (!bSucceeded) { base.Dispose(true); }
      }
    }
    #endregion //REGION 'PUBLIC METHODS'

    #region REGION 'PROTECTED METHODS'
    #endregion //REGION 'PROTECTED METHODS'

    #region REGION 'PRIVATE METHODS'

    /// <summary>
    /// Layout, texts and images come from the form's resources. The one list item loaded here is
    /// cleared when the first column is added.
    /// </summary>
    private void InitializeComponent()
    {
      // instantiate components required
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwBookmarkListFieldsSelection));
      this.m_grpOrganaize = new System.Windows.Forms.GroupBox();
      this.m_btnRight = new WinFormEx.VelverioShadeButton();
      this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
      this.m_btnLeft = new WinFormEx.VelverioShadeButton();
      this.m_ListViewFields = new System.Windows.Forms.ListView();
      this.m_btnOk = new WinFormEx.VelverioShadeButton();
      this.m_btnCancel = new WinFormEx.VelverioShadeButton();
      this.m_grpOrganaize.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_grpOrganaize
      // 
      this.m_grpOrganaize.Controls.Add(this.m_btnRight);
      this.m_grpOrganaize.Controls.Add(this.m_btnLeft);
      this.m_grpOrganaize.Controls.Add(this.m_ListViewFields);
      resources.ApplyResources(this.m_grpOrganaize, "m_grpOrganaize");
      this.m_grpOrganaize.Name = "m_grpOrganaize";
      this.m_grpOrganaize.TabStop = false;
      // 
      // m_btnRight
      // 
      resources.ApplyResources(this.m_btnRight, "m_btnRight");
      this.m_btnRight.ImageList = this.m_ImageList;
      this.m_btnRight.Name = "m_btnRight";
      this.m_btnRight.UseVisualStyleBackColor = true;
      this.m_btnRight.Click += new System.EventHandler(this.OnButtonRight);
      // 
      // m_ImageList
      // 
      this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
      this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.m_ImageList.Images.SetKeyName(0, "ArrowLeft.ico");
      this.m_ImageList.Images.SetKeyName(1, "ArrowRight.ico");
      // 
      // m_btnLeft
      // 
      resources.ApplyResources(this.m_btnLeft, "m_btnLeft");
      this.m_btnLeft.ImageList = this.m_ImageList;
      this.m_btnLeft.Name = "m_btnLeft";
      this.m_btnLeft.UseVisualStyleBackColor = true;
      this.m_btnLeft.Click += new System.EventHandler(this.OnButtonLeft);
      // 
      // m_ListViewFields
      // 
      this.m_ListViewFields.FullRowSelect = true;
      this.m_ListViewFields.GridLines = true;
      this.m_ListViewFields.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("m_ListViewFields.Items")))});
      resources.ApplyResources(this.m_ListViewFields, "m_ListViewFields");
      this.m_ListViewFields.Name = "m_ListViewFields";
      this.m_ListViewFields.OwnerDraw = true;
      this.m_ListViewFields.UseCompatibleStateImageBehavior = false;
      this.m_ListViewFields.View = System.Windows.Forms.View.Details;
      this.m_ListViewFields.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.OnListViewDrawColumnHeader);
      this.m_ListViewFields.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnListViewColumnClick);
      // 
      // m_btnOk
      // 
      resources.ApplyResources(this.m_btnOk, "m_btnOk");
      this.m_btnOk.Name = "m_btnOk";
      this.m_btnOk.UseVisualStyleBackColor = true;
      this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
      // 
      // m_btnCancel
      // 
      resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
      this.m_btnCancel.Name = "m_btnCancel";
      this.m_btnCancel.UseVisualStyleBackColor = true;
      this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
      // 
      // VelverioBookmarkListFieldsSelection
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ControlBox = false;
      this.Controls.Add(this.m_btnOk);
      this.Controls.Add(this.m_btnCancel);
      this.Controls.Add(this.m_grpOrganaize);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CqwBookmarkListFieldsSelection";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.m_grpOrganaize.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    /// <summary>Clean up any resources being used.</summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose(System.Boolean disposing)
    {
      if (disposing)
      {
        try
        {
          // The finally block makes sure the base form is still disposed if disposing the
          // component container throws.
          this.DisposeComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

    private void DisposeComponents()
    {
      if (this.components != null)
      {
        this.components.Dispose();
      }
    }

    // Left button handler
    private void OnButtonLeft(object sender, EventArgs e)
    {
      // With nothing selected the button does nothing. Example: a column at DisplayIndex 2 moves
      // to 1, and SetButtonsState then checks the new index, disabling Left once it reaches 0.
      if (m_pSelectedColumn != null)
      {
        if (m_pSelectedColumn.DisplayIndex > 0)
        {
          int nIndex = m_pSelectedColumn.DisplayIndex;
          --nIndex;
          m_pSelectedColumn.DisplayIndex = nIndex;
          SetButtonsState();
          m_ListViewFields.Invalidate(true);
          m_bModified = true;
        }
      }
    }

    // Right button handler
    private void OnButtonRight(object sender, EventArgs e)
    {
      if (m_pSelectedColumn != null)
      {
        // The last valid position is Count-1; with four columns, a column at index 3 cannot move
        // further right.
        if (m_pSelectedColumn.DisplayIndex < m_ListViewFields.Columns.Count-1)
        {
          int nIndex = m_pSelectedColumn.DisplayIndex;
          ++nIndex;
          m_pSelectedColumn.DisplayIndex = nIndex;
          SetButtonsState();
          m_ListViewFields.Invalidate(true);
          m_bModified = true;
        }
      }
    }

    // OK button handler
    private void OnButtonOk(object sender, EventArgs e)
    {
      WriteToXml();
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }

    // Cancel button handler
    private void OnButtonCancel(object sender, EventArgs e)
    {
      // The prompt appears only if the user moved a column since loading.
      if (m_bModified)
      {
        DialogResult dlgResult = VelverioMsgBox.Show(
          VelverioStringTable.LoadString("IDS_SAVE_CHANGES"),
          CqwStringTable.LoadString("IDS_EVENTS_LIST_SETUP"),
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Question,
          this);
        // Yes saves the changes and closes with OK; No drops them and the dialog closes with Cancel.
        if (dlgResult == DialogResult.Yes)
        {
          WriteToXml();
          DialogResult = System.Windows.Forms.DialogResult.OK;
          Close();
          return;
        }
      }

      // Reached when nothing changed or the user answered No, so no changes are written to the
      // document.
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      Close();
    }

    /// <summary>Initiales all db fields in the list view. Each db field represents a bookmark column</summary>
    private void AddDbFields()
    {
      BookmarkDbField pField = null;
      // Each column starts 130 pixels wide and is titled with the field's display name; a name
      // already used as a header is skipped.
      foreach (var pField_ in m_listDbFields)
      {
        pField = pField_;
        if (pField.bShowInList)
        {
          AddColumnToTheList(CqwBookmarkUtil.GetFieldDisplayName(pField.sFieldName), 130);
        }
      }
    }

    /// <summary>Add column to the list view</summary>
    ColumnHeader AddColumnToTheList(String strColumnText, int nWidth)
    {
      // Header text serves as the unique key: if it already exists, null is returned and nothing
      // is added. LoadFromXml calls this only after FindColumnByText found no match, so it gets a
      // real column back.
      ColumnHeader pCol = null;
      foreach (ColumnHeader pCol_ in m_ListViewFields.Columns)
      {
        pCol = pCol_;
        if (pCol.Text == strColumnText)
        {
          return null;
        }
      }

      pCol = new ColumnHeader();
      pCol.Text = strColumnText;
      pCol.Width = nWidth;
      m_ListViewFields.Columns.Add(pCol);

      ////////////////////////////

      // bug fix: if the list view is empty the columns will not get displayed
      if (m_ListViewFields.Items.Count > 0)
      {
        m_ListViewFields.Items.Clear();
      }
      // The single row is rebuilt with one empty cell per column after each addition; after the
      // third column it holds three empty strings.
      String[] strItems = new String[m_ListViewFields.Columns.Count];
      for (int nIt = 0; nIt < strItems.Length; ++nIt)
      {
        strItems[nIt] = "";
      }

      ListViewItem pItem = new ListViewItem(strItems);
      m_ListViewFields.Items.Add(pItem);

      // set flag to indicate the current settings are different from the settings saved in the file
      m_bModified = true;

      return pCol;
    }

    private void SaveData()
    {
      WriteToXml();
    }

    private void LoadFromXml()
    {
      // Without a "BookmarkList" element, the columns keep the order AddDbFields gave them.
      XmlNode xBookmarkListNode = m_xSettingsDoc.DocumentElement.SelectSingleNode("BookmarkList");
      if (xBookmarkListNode == null)
        return;
      XmlNodeList columnNodeList = xBookmarkListNode.SelectNodes("BookmarkListColumn");
      XmlNode pNode = null;
      for (int nIt = 0; nIt < columnNodeList.Count; ++nIt)
      {
        pNode = columnNodeList[nIt];
        ColumnHeader pCol = CqwBookmarkUtil.XmlNodeToBookmarkColumn(pNode);

        // The header from XmlNodeToBookmarkColumn is used only for its text and width; the column
        // changed is the one found in the list view.
        ColumnHeader pExisting = FindColumnByText(pCol.Text);
        if (pExisting == null)
        {
          pExisting = AddColumnToTheList(pCol.Text, pCol.Width);
        }
        pExisting.Width = pCol.Width;
        // A node's position in the XML becomes its display position: the third BookmarkListColumn
        // node gets DisplayIndex 2.
        pExisting.DisplayIndex = nIt;
        pCol.DisplayIndex = nIt;
      }
    }

    private void WriteToXml() {
      XmlNode xBookmarkListNode = null;
      XmlNode xRoot = m_xSettingsDoc.DocumentElement;
      xBookmarkListNode = xRoot.SelectSingleNode("BookmarkList");
      if (xBookmarkListNode != null)
      {
        // Old column nodes are cleared so the rewrite does not append duplicates to entries
        // written earlier.
        xBookmarkListNode.RemoveAll();
      }
      else
      {
        xBookmarkListNode = m_xSettingsDoc.CreateElement("BookmarkList");
        m_xSettingsDoc.DocumentElement.AppendChild(xBookmarkListNode);
      }


      ColumnsToXml(xBookmarkListNode);
    }

    ColumnHeader FindColumnByText(String strColumnText)
    {/////////////////////////////////////////////////////////////
      foreach (ColumnHeader pCol in m_ListViewFields.Columns)
      {
        if (pCol.Text == strColumnText)
        {
          return pCol;
        }
      }

      return null;
    }

    ColumnHeader FindColumnByDisplayIndex(int nDisplayIdx)
    {/////////////////////////////////////////////////////////////
      foreach (ColumnHeader pCol in m_ListViewFields.Columns)
      {
        if (pCol.DisplayIndex == nDisplayIdx)
        {
          return pCol;
        }
      }
      return null;
    }

    void ColumnsToXml(XmlNode xNode)
    {
      int nIdx;
      ColumnHeader pCol = null;
      XmlNode xColNode = null;
      // Walks display positions rather than the Columns collection, so nodes are written in
      // on-screen order. Columns added as A, B, C but shown as C, A, B are written as C, A, B.
      for (nIdx = 0; nIdx < m_ListViewFields.Columns.Count; ++nIdx)
      {
        pCol = FindColumnByDisplayIndex(nIdx);
        xColNode = CqwBookmarkUtil.BookmarkColumnToXmlNode(m_xSettingsDoc, pCol);
        xNode.AppendChild(xColNode);
      }
    }


    private void OnListViewDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
    {
      System.Drawing.Graphics g = e.Graphics;
      // Only the selected header is custom drawn: a light blue fill, with its text shortened to
      // fit the header width. All other headers use default drawing.
      if (e.Header == m_pSelectedColumn)
      {
        e.DrawDefault = false;
        Rectangle rect = e.Bounds;

        Color cBackGround = Color.LightBlue;
        g.FillRectangle(new System.Drawing.SolidBrush(cBackGround), rect);

        String strTextToPrint = e.Header.Text;
        strTextToPrint = VelverioStringTable.MakeShortString(strTextToPrint, e.Graphics, e.Font, e.Bounds.Width);
        SizeF sizeText = g.MeasureString(strTextToPrint, e.Font);
        Point ptl = new Point();
        ptl.X = e.Bounds.X + m_ListViewFields.Margin.Left;
        // Centres the text vertically: with a header 24 pixels high and text 14 pixels high, Y is
        // 12 - 7 = 5 below the top of the header.
        ptl.Y = (int)(e.Bounds.Height / 2 - sizeText.Height / 2) + e.Bounds.Y;
        PointF pos = ptl;
        Color cTextColor = e.ForeColor;
        g.DrawString(strTextToPrint, e.Font, new System.Drawing.SolidBrush(cTextColor), pos);
      }
      else
      {
        e.DrawDefault = true;
      }
    }

    private void OnListViewColumnClick(object sender, ColumnClickEventArgs e)
    {
      // e.Column is the index in the Columns collection, not the display position, so this picks
      // the clicked column even after it has been reordered.
      SetSelectedColumn(m_ListViewFields.Columns[e.Column]);
    }
    private void SetSelectedColumn(ColumnHeader pCol)
    {
      m_pSelectedColumn = pCol;
      SetButtonsState();
      m_ListViewFields.Invalidate(true); // redraw
    }
    /// <summary>
    /// Left is enabled only above position 0 and Right only below Count-1; with a single column,
    /// both stay disabled.
    /// </summary>
    private void SetButtonsState()
    {
      if (m_pSelectedColumn == null)
      {
        m_btnLeft.Enabled = false;
        m_btnRight.Enabled = false;
      }
      else
      {
        if (m_pSelectedColumn.DisplayIndex > 0)
        {
          m_btnLeft.Enabled = true;
        }
        else
        {
          m_btnLeft.Enabled = false;
        }
        if (m_pSelectedColumn.DisplayIndex < m_ListViewFields.Columns.Count-1)
        {
          m_btnRight.Enabled = true;
        }
        else
        {
          m_btnRight.Enabled = false;
        }
      }
    }

    #endregion //REGION 'PRIVATE METHODS'
  } // ~VelverioBookmarkListFieldsSelection
} //namespace ApiWinFormsBase
