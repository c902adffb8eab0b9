using System.ComponentModel;
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using WinFormEx;
using CqwContainerAddIn;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace ApiWinFormsBase
{
	public partial class CqwBookmarkQueriesSetup : CqwBookmarkSettingsDialog
	{
		private Container components = null;

		private GroupBox m_grpQueries = null;

		private List<BookmarkDbField> m_listDbFields = null;

		private GroupBox m_grpQueryDesigner = null;

		private VelverioReportCtrl m_QueriesList = null;

		private VelverioShadeButton m_btnUndo = null;

		private VelverioShadeButton m_btnSave = null;

		private CqwBookmarkDialogDesigner m_DialogDesigner = null;

		private VelverioShadeButton m_btnDelete = null;

		private VelverioShadeButton m_btnDeleteAll = null;

		private VelverioShadeButton m_btnClose = null;

		private ColumnHeader m_ColQueryName = null;

		private VelverioCheckBox m_chkAdd = null;

		private VelverioCheckBox m_chkEdit = null;

		private Label m_lblQueryName = null;

		private TextBox m_txtQueryName = null;

		private DialogState m_eDialogState;

		public unsafe CqwBookmarkQueriesSetup(CqRecorder* pRecorder, VelverioAttributes hAttributes)
		: base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_EVENTS_QUERIES_SETUP"))
		{
			bool flag = false;
			try
			{
				InitializeComponent();
				m_DialogDesigner.Enabled = false;
				m_btnSave.Enabled = false;
				m_QueriesList.BackColor = Color.White;
				m_QueriesList.ForeColor = Color.Black;
				m_DialogDesigner.EnableInputText = true;
				m_DialogDesigner.ShowInputOperator = true;
				m_DialogDesigner.AllowControlsSelection = false;
				m_DialogDesigner.OperatorBetweenInputControls = "And";
				m_bGetBookmarkDbConfig = true;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		public override void ForceCloseDialog()
		{
			base.ForceCloseDialog();
		}

		private void DisposeComponents()
		{
			if (components != null)
			{
				IDisposable disposable = components;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		protected override unsafe void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
		{
			XmlNodeList xmlNodeList = null;
			IEnumerator enumerator = null;
			XmlNode xmlNode = null;
			if (eResult != default(e_CQ_RESULT))
			{
				if (DeactivateEx() != default(e_CQ_RESULT))
				{
					Close();
				}
				return;
			}
			m_listDbFields = CqwBookmarkUtil.ReadIndexedFieldsFromMoreInfo(m_pMoreInfoGetBookmarkDatabaseConfiguration);
			CqwBookmarkUtil.EmitUserUnvisibleFields(m_listDbFields);
			CqwBookmarkUtil.EmitUnQueryFields(m_listDbFields);
			m_DialogDesigner.SetDbFields(m_listDbFields);
			xmlNodeList = m_xDocument.DocumentElement.SelectNodes("QueryDialog");
			try
			{
				enumerator = xmlNodeList.GetEnumerator();
				while (enumerator.MoveNext())
				{
					xmlNode = (XmlNode)enumerator.Current;
					AddQueryToList(xmlNode);
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			SetReadyMode();
			SetDesignerState();
			SetButtonsState();
			DropModification();
		}

		protected override void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
		{
			StopWaitBox();
			Close();
		}

		protected override e_CQ_RESULT RequestSetRecord([MarshalAs(UnmanagedType.U1)] bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			e_CQ_RESULT eResult = base.RequestSetRecord(bPreviousRecord, eSetRequest);
			return eResult;
		}

		protected override void OnModifyCurrentRecord(e_CQ_RESULT eResult)
		{
			object[] args = new object[1] { (int)eResult };
			BeginInvoke(new ResultDelegate(OnPostModifyCurrentRecord), args);
		}

		protected void OnPostModifyCurrentRecord(e_CQ_RESULT eResult)
		{
			SetReadyMode();
			SetDesignerState();
			SetButtonsState();
			base.OnModifyCurrentRecord(eResult);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool ValidateData()
		{
			string text = m_txtQueryName.Text;
			List<VelverioInputControl> inputControls = m_DialogDesigner.GetInputControls();
			if (inputControls.Count == 0)
			{
				VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_EMPTY_QUERY"), CqwStringTable.LoadString("IDS_EVENTS_QUERIES_SETUP"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, (Form)this);
				return false;
			}
			if (string.IsNullOrEmpty(text))
			{
				VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_QUERY_NAME_EMPTY"), CqwStringTable.LoadString("IDS_EVENTS_QUERIES_SETUP"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, (Form)this);
				return false;
			}
			foreach (ListViewItem listViewItem in m_QueriesList.Items)
			{
				if (text == listViewItem.Text)
				{
					if (m_eDialogState == DialogState.eAdd)
					{
						VelverioMsgBox.Show(CqwStringTable.LoadFormattedString("IDS_QUERY_NAME_EXISTS", text), CqwStringTable.LoadString("IDS_EVENTS_QUERIES_SETUP"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, (Form)this);
						return false;
					}
					if (m_eDialogState == DialogState.eEdit && m_QueriesList.SelectedItems.Count != 0 && listViewItem != m_QueriesList.SelectedItems[0])
					{
						VelverioMsgBox.Show(CqwStringTable.LoadFormattedString("IDS_QUERY_NAME_EXISTS", text), CqwStringTable.LoadString("IDS_EVENTS_QUERIES_SETUP"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, (Form)this);
						return false;
					}
				}
			}
			return true;
		}

		private void AddQueryToList(XmlNode xQueryNode)
		{
			ListViewItem listViewItem = null;
			string text = null;
			text = GetQueryNameFromXml(xQueryNode);
			listViewItem = new ListViewItem(text);
			listViewItem.Tag = text;
			m_QueriesList.Items.Add(listViewItem);
		}

		private void SetDesignerState()
		{
			XmlNodeList xmlNodeList = null;
			IEnumerator enumerator = null;
			XmlNode xmlNode = null;
			BookmarkCondition bookmarkCondition = null;
			VelverioInputControl velverioInputControl = null;
			m_DialogDesigner.Reset();
			m_txtQueryName.Text = "";
			XmlNode selectedQuery = GetSelectedQuery();
			if (selectedQuery != null)
			{
				string queryNameFromXml = GetQueryNameFromXml(selectedQuery);
				m_txtQueryName.Text = queryNameFromXml;
				xmlNodeList = selectedQuery.SelectNodes("BookmarkCondition");
				try
				{
					enumerator = xmlNodeList.GetEnumerator();
					while (enumerator.MoveNext())
					{
						xmlNode = (XmlNode)enumerator.Current;
						bookmarkCondition = new BookmarkCondition();
						bookmarkCondition.FromXml(xmlNode);
						velverioInputControl = CqwBookmarkUtil.BookmarkConditionToInputControl(m_hAttributes, bookmarkCondition);
						m_DialogDesigner.AddInputControl(velverioInputControl);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}

		private void SetButtonsState()
		{
			m_chkEdit.Enabled = m_QueriesList.SelectedItems.Count > 0;
			m_btnDelete.Enabled = m_QueriesList.SelectedItems.Count > 0;
			m_btnDeleteAll.Enabled = m_QueriesList.Items.Count > 0;
		}

		private void OnQueriesListSelectionChanged(object sender, EventArgs e)
		{
			SetDesignerState();
			SetButtonsState();
		}

		private void OnQueriesListMouseDoubleClick(object sender, MouseEventArgs e)
		{
			XmlNode selectedQuery = GetSelectedQuery();
			if (selectedQuery == null)
			{
				return;
			}
			if (m_eDialogState == DialogState.eReady)
			{
				SetEditMode();
			}
		}

		private XmlNode GetSelectedQuery()
		{
			XmlNode result = null;
			ListViewItem listViewItem = null;
			if (m_QueriesList.SelectedItems.Count == 0)
			{
				result = null;
			}
			else
			{
				listViewItem = m_QueriesList.SelectedItems[0];
				result = FindQueryInDocument(listViewItem.Text);
			}
			return result;
		}

		private XmlNode GetQueryFromDialogData()
		{
			XmlNode result = null;
			XmlAttribute xmlAttribute = null;
			XmlNode xmlNode = null;
			BookmarkCondition bookmarkCondition = null;
			VelverioInputControl velverioInputControl = null;
			List<VelverioInputControl> inputControls = m_DialogDesigner.GetInputControls();
			result = m_xDocument.CreateElement("QueryDialog");
			xmlAttribute = m_xDocument.CreateAttribute("QueryDialogName");
			xmlAttribute.InnerText = m_txtQueryName.Text;
			result.Attributes.Append(xmlAttribute);
			List<VelverioInputControl>.Enumerator enumerator = inputControls.GetEnumerator();
			while (enumerator.MoveNext())
			{
				velverioInputControl = enumerator.Current;
				bookmarkCondition = CqwBookmarkUtil.InputControlToBookmarkCondition(velverioInputControl);
				xmlNode = bookmarkCondition.ToXml(m_xDocument);
				result.AppendChild(xmlNode);
			}
			return result;
		}

		private string GetQueryNameFromXml(XmlNode xQueryNode)
		{
			XPathNavigator xPathNavigator = null;
			xPathNavigator = xQueryNode.CreateNavigator();
			if (xPathNavigator.MoveToAttribute("QueryDialogName", ""))
			{
				return xPathNavigator.Value;
			}
			return "";
		}

		private void RemoveQueryFromXml(string sQueryName)
		{
			XmlNode xmlNode = null;
			xmlNode = FindQueryInDocument(sQueryName);
			if (xmlNode != null)
			{
				m_xDocument.DocumentElement.RemoveChild(xmlNode);
			}
		}

		private XmlNode FindQueryInDocument(string sQueryName)
		{
			XmlNodeList xmlNodeList = null;
			IEnumerator enumerator = null;
			XmlNode xmlNode = null;
			xmlNodeList = m_xDocument.DocumentElement.SelectNodes("QueryDialog");
			try
			{
				enumerator = xmlNodeList.GetEnumerator();
				while (enumerator.MoveNext())
				{
					xmlNode = (XmlNode)enumerator.Current;
					if (GetQueryNameFromXml(xmlNode) == sQueryName)
					{
						return xmlNode;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return null;
		}

		private void SetReadyMode()
		{
			m_eDialogState = DialogState.eReady;
			m_chkAdd.Checked = false;
			m_chkAdd.Enabled = true;
			m_chkEdit.Checked = false;
			m_chkEdit.Enabled = true;
			m_QueriesList.Enabled = true;
			m_btnDelete.Enabled = m_QueriesList.SelectedItems.Count > 0;
			m_btnDeleteAll.Enabled = m_QueriesList.Items.Count > 0;
			m_btnSave.Enabled = false;
			m_btnUndo.Enabled = false;
			m_DialogDesigner.Enabled = false;
			m_txtQueryName.Enabled = false;
			SetDesignerState();
		}

		private void SetAddMode()
		{
			m_eDialogState = DialogState.eAdd;
			m_chkAdd.Checked = true;
			m_chkAdd.Enabled = false;
			m_chkEdit.Checked = false;
			m_chkEdit.Enabled = false;
			m_QueriesList.Enabled = false;
			m_btnDelete.Enabled = false;
			m_btnDeleteAll.Enabled = false;
			m_btnSave.Enabled = true;
			m_btnUndo.Enabled = true;
			m_DialogDesigner.Enabled = true;
			m_txtQueryName.Enabled = true;
		}

		private void SetEditMode()
		{
			m_eDialogState = DialogState.eEdit;
			m_chkEdit.Checked = true;
			m_chkEdit.Enabled = false;
			m_chkAdd.Checked = false;
			m_chkAdd.Enabled = false;
			m_QueriesList.Enabled = false;
			m_btnDelete.Enabled = false;
			m_btnDeleteAll.Enabled = false;
			m_btnSave.Enabled = true;
			m_btnUndo.Enabled = true;
			m_DialogDesigner.Enabled = true;
			m_txtQueryName.Enabled = true;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = null;
			ColumnHeader[] array = null;
			componentResourceManager = new ComponentResourceManager(typeof(CqwBookmarkQueriesSetup));
			this.m_grpQueries = new GroupBox();
			this.m_chkEdit = new VelverioCheckBox();
			this.m_chkAdd = new VelverioCheckBox();
			this.m_btnClose = new VelverioShadeButton();
			this.m_btnDeleteAll = new VelverioShadeButton();
			this.m_btnDelete = new VelverioShadeButton();
			this.m_grpQueryDesigner = new GroupBox();
			this.m_txtQueryName = new TextBox();
			this.m_lblQueryName = new Label();
			this.m_DialogDesigner = new CqwBookmarkDialogDesigner();
			this.m_btnUndo = new VelverioShadeButton();
			this.m_btnSave = new VelverioShadeButton();
			this.m_QueriesList = new VelverioReportCtrl();
			this.m_ColQueryName = new ColumnHeader();
			this.m_grpQueries.SuspendLayout();
			this.m_grpQueryDesigner.SuspendLayout();
			this.SuspendLayout();
			this.m_grpQueries.Controls.Add(this.m_chkEdit);
			this.m_grpQueries.Controls.Add(this.m_chkAdd);
			this.m_grpQueries.Controls.Add(this.m_btnClose);
			this.m_grpQueries.Controls.Add(this.m_btnDeleteAll);
			this.m_grpQueries.Controls.Add(this.m_btnDelete);
			this.m_grpQueries.Controls.Add(this.m_grpQueryDesigner);
			this.m_grpQueries.Controls.Add(this.m_QueriesList);
			componentResourceManager.ApplyResources(this.m_grpQueries, "m_grpQueries");
			this.m_grpQueries.Name = "m_grpQueries";
			this.m_grpQueries.TabStop = false;
			componentResourceManager.ApplyResources(this.m_chkEdit, "m_chkEdit");
			this.m_chkEdit.Name = "m_chkEdit";
			this.m_chkEdit.UseVisualStyleBackColor = true;
			this.m_chkEdit.Click += new EventHandler(this.OnCheckEdit);
			componentResourceManager.ApplyResources(this.m_chkAdd, "m_chkAdd");
			this.m_chkAdd.Name = "m_chkAdd";
			this.m_chkAdd.UseVisualStyleBackColor = true;
			this.m_chkAdd.Click += new EventHandler(this.OnCheckAdd);
			componentResourceManager.ApplyResources(this.m_btnClose, "m_btnClose");
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.UseVisualStyleBackColor = true;
			this.m_btnClose.Click += new EventHandler(this.OnButtonClose);
			componentResourceManager.ApplyResources(this.m_btnDeleteAll, "m_btnDeleteAll");
			this.m_btnDeleteAll.Name = "m_btnDeleteAll";
			this.m_btnDeleteAll.UseVisualStyleBackColor = true;
			this.m_btnDeleteAll.Click += new EventHandler(this.OnButtonDeleteAll);
			componentResourceManager.ApplyResources(this.m_btnDelete, "m_btnDelete");
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.UseVisualStyleBackColor = true;
			this.m_btnDelete.Click += new EventHandler(this.OnButtonDelete);
			this.m_grpQueryDesigner.Controls.Add(this.m_txtQueryName);
			this.m_grpQueryDesigner.Controls.Add(this.m_lblQueryName);
			this.m_grpQueryDesigner.Controls.Add(this.m_DialogDesigner);
			this.m_grpQueryDesigner.Controls.Add(this.m_btnUndo);
			this.m_grpQueryDesigner.Controls.Add(this.m_btnSave);
			componentResourceManager.ApplyResources(this.m_grpQueryDesigner, "m_grpQueryDesigner");
			this.m_grpQueryDesigner.Name = "m_grpQueryDesigner";
			this.m_grpQueryDesigner.TabStop = false;
			componentResourceManager.ApplyResources(this.m_txtQueryName, "m_txtQueryName");
			this.m_txtQueryName.Name = "m_txtQueryName";
			componentResourceManager.ApplyResources(this.m_lblQueryName, "m_lblQueryName");
			this.m_lblQueryName.Name = "m_lblQueryName";
			this.m_DialogDesigner.AllowControlsSelection = true;
			this.m_DialogDesigner.EnableInputOperator = true;
			this.m_DialogDesigner.EnableInputText = true;
			componentResourceManager.ApplyResources(this.m_DialogDesigner, "m_DialogDesigner");
			this.m_DialogDesigner.Name = "m_DialogDesigner";
			this.m_DialogDesigner.ShowInputOperator = true;
			componentResourceManager.ApplyResources(this.m_btnUndo, "m_btnUndo");
			this.m_btnUndo.Name = "m_btnUndo";
			this.m_btnUndo.UseVisualStyleBackColor = true;
			this.m_btnUndo.Click += new EventHandler(this.OnButtonUndo);
			componentResourceManager.ApplyResources(this.m_btnSave, "m_btnSave");
			this.m_btnSave.Name = "m_btnSave";
			this.m_btnSave.UseVisualStyleBackColor = true;
			this.m_btnSave.Click += new EventHandler(this.OnButtonSave);
			array = new ColumnHeader[1] { this.m_ColQueryName };
			this.m_QueriesList.Columns.AddRange(array);
			this.m_QueriesList.FullRowSelect = true;
			this.m_QueriesList.GridLines = true;
			this.m_QueriesList.HideSelection = false;
			componentResourceManager.ApplyResources(this.m_QueriesList, "m_QueriesList");
			((VelverioListView)this.m_QueriesList).MaxLabelEditLength = 256;
			this.m_QueriesList.MultiSelect = false;
			this.m_QueriesList.Name = "m_QueriesList";
			this.m_QueriesList.OwnerDraw = true;
			this.m_QueriesList.UseCompatibleStateImageBehavior = false;
			this.m_QueriesList.View = View.Details;
			this.m_QueriesList.MouseDoubleClick += new MouseEventHandler(this.OnQueriesListMouseDoubleClick);
			this.m_QueriesList.SelectedIndexChanged += new EventHandler(this.OnQueriesListSelectionChanged);
			componentResourceManager.ApplyResources(this.m_ColQueryName, "m_ColQueryName");
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.m_grpQueries);
			this.Cursor = Cursors.Default;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CqwBookmarkQueriesSetup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.m_grpQueries.ResumeLayout(false);
			this.m_grpQueryDesigner.ResumeLayout(false);
			this.m_grpQueryDesigner.PerformLayout();
			this.ResumeLayout(false);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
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

		private enum DialogState
		{
			eReady = 0,
			eAdd = 1,
			eEdit = 2
		}
	}
}
