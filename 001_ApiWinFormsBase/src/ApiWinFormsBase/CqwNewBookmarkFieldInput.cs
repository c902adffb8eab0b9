/*
 * Edits the definition of one bookmark database field: its name, its type and its display and
 * entry flags. When the native reply listing the current fields arrives, its XML is parsed and the
 * rest of the work is queued onto the UI thread. There, names that are not yet in the database,
 * are not part of the bookmark header and are not hidden are offered in the name combo. LoadField
 * fills the controls from m_pBookmarkDbField, or from defaults when that is null. OK or Cancel
 * validates with IsValidData, builds the result with SaveField and records m_dlgResult, then calls
 * Deactivate. OnDeactivateEx applies the result and closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using CC;
using ManagedUtil;
using QS;
using static CqxBookmarkDatabase;
using SDKConstants;
using WinFormEx;

namespace ApiWinFormsBase
{
	public partial class CqwNewBookmarkFieldInput : CqwBookmarkDatabase
	{
		private Container																		components;

		private	GroupBox																		m_grpProperties;	
		private VelverioShadeButton																	m_btnOk;
		private VelverioShadeButton																	m_btnCancel;

		private	System.Windows.Forms.Label														m_lblFieldName;
		private System.Windows.Forms.ComboBox													m_comboFieldName;

		private System.Windows.Forms.Label														m_lblFieldType;
		private System.Windows.Forms.RadioButton												m_radioAlphaNumeric;
		private System.Windows.Forms.RadioButton												m_radioNumeric;
				
		private System.Windows.Forms.CheckBox													m_chkSearchable;
		private System.Windows.Forms.CheckBox													m_chkShowInList;
		private System.Windows.Forms.CheckBox													m_chkShowInPopup;
		private System.Windows.Forms.CheckBox													m_chkEditable;
		private System.Windows.Forms.CheckBox													m_chkManuallyAdded;
		private System.Windows.Forms.CheckBox													m_chkShowInCaseReport;
		private System.Windows.Forms.Label														m_lblComennt2;
		private System.Windows.Forms.Label														m_lblComennt1;
		private System.Windows.Forms.CheckBox													m_chkMustEnterData;
		private GroupBox																		m_grpEnterData;

		private Boolean																			m_bModified;
		/// <summary>
		/// Used both to block keystrokes in OnTextBoxKeyPress and to reject the whole name in
		/// IsValidData.
		/// </summary>
		private SByte[]																			m_aForbiddenChars;
		/// <summary>
		/// Existing database fields. They drive the default name numbering, the duplicate check and
		/// the filtering of combo suggestions.
		/// </summary>
		private List<BookmarkDbField>															m_pListOfExistingFields;
		/// <summary>
		/// Held until OnDeactivateEx, so the form's DialogResult is set only once deactivation has
		/// finished.
		/// </summary>
		private DialogResult																	m_dlgResult;
		/// <summary>
		/// Null means a new field is being created. SaveField replaces it with a new object, which
		/// DbField then exposes.
		/// </summary>
		private BookmarkDbField																	m_pBookmarkDbField;
		private XmlDocument																		m_xCurrentFieldsDocument;

		public BookmarkDbField DbField
		{
			get
			{
				return m_pBookmarkDbField;
			}
		}
		
		/// <summary>
		/// Also called directly with eCQ_ERROR when Deactivate is refused, so the dialog closes
		/// either way.
		/// </summary>
		public override void OnDeactivateEx(e_CQ_RESULT eResult)
		{
			DialogResult = m_dlgResult;	

			Close();			
		}	

		/// <summary>
		/// The string pointer is read from the first pointer-sized field of the native struct. If
		/// the struct is missing, or its first Int32 is zero, an empty BookmarkCurrentFields root
		/// is loaded instead, so the later handler always finds a DocumentElement.
		/// </summary>
		public override unsafe void OnReplyGetBookmarkCurrentFields(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
		{
			Object [] aoParams = null;
			m_xCurrentFieldsDocument = new XmlDocument();

			if (pMoreInfoGetBookmarkCurrentFields != null && *(Int32*)pMoreInfoGetBookmarkCurrentFields != 0)
			{
				m_xCurrentFieldsDocument.LoadXml(new string(*(sbyte**)pMoreInfoGetBookmarkCurrentFields));
			}
			else
			{
				m_xCurrentFieldsDocument.LoadXml("<" + "BookmarkCurrentFields" + "/>");
			}
			aoParams = new Object [1];
			aoParams[0] = (Int32)eResult;			
			BeginInvoke(new ResultDelegate(this.OnPostGetCurrentBookmarkFields), aoParams);
		}		

		/// <summary>
		/// base.Dispose sits in a finally block, so it runs even if releasing the components
		/// throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(Boolean disposing)
		{
			if (disposing == true)
			{	
				try
				{
					Destroy();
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
		
		private void Destroy()
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		
		/// <summary>
		/// Example: with 3 existing fields, a new field's name defaults to "New Field 4". In both
		/// branches, MustEnterData is enabled only while ManuallyAdded is checked.
		/// </summary>
		private void LoadField()
		{	
			if (m_pBookmarkDbField == null)
			{
				m_comboFieldName.Text = string.Format("New Field {0}", m_pListOfExistingFields.Count + 1);				
				m_radioAlphaNumeric.Checked = true;
				m_chkShowInList.Checked = true;
				m_chkShowInPopup.Checked = true;
				m_chkShowInCaseReport.Checked = true;
			}
			else
			{
				m_comboFieldName.Text = CqwBookmarkUtil.GetFieldDisplayName(m_pBookmarkDbField.sFieldName);

				if (m_pBookmarkDbField.eFieldType == BookmarkDbFieldType.eBookmarkDbFieldTypeAlphanumeric)
				{
					m_radioAlphaNumeric.Checked = true;
				}
				else
				{
					m_radioNumeric.Checked = true;
				}

				m_chkSearchable.Checked = m_pBookmarkDbField.bSearchable;
				m_chkShowInList.Checked = m_pBookmarkDbField.bShowInList;
				m_chkShowInPopup.Checked = m_pBookmarkDbField.bShowInPopup;
				m_chkManuallyAdded.Checked = m_pBookmarkDbField.bManuallyEntered;				
				m_chkMustEnterData.Checked = m_pBookmarkDbField.bMustEnterData;
				m_chkEditable.Checked = m_pBookmarkDbField.bEditable;				
				m_chkShowInCaseReport.Checked = m_pBookmarkDbField.bShowInCaseReport;
			}
			
			m_chkMustEnterData.Enabled = m_chkManuallyAdded.Checked;
		}

		/// <summary>
		/// Creates a new object each time instead of changing the edited one, so the instance in
		/// the existing list is left untouched. The display name from the combo is converted to the
		/// database name.
		/// </summary>
		private void SaveField()
		{
			m_pBookmarkDbField = new BookmarkDbField();
			m_pBookmarkDbField.sFieldName = CqwBookmarkUtil.GetFieldDatabaseName(m_comboFieldName.Text);			

			if (m_radioAlphaNumeric.Checked)
			{
				m_pBookmarkDbField.eFieldType = BookmarkDbFieldType.eBookmarkDbFieldTypeAlphanumeric;					
			}
			else
			{
				m_pBookmarkDbField.eFieldType = BookmarkDbFieldType.eBookmarkDbFieldTypeNumeric;				
			}			
				
			m_pBookmarkDbField.bSearchable = m_chkSearchable.Checked;
			m_pBookmarkDbField.bShowInList = m_chkShowInList.Checked;
			m_pBookmarkDbField.bShowInPopup = m_chkShowInPopup.Checked;
			m_pBookmarkDbField.bManuallyEntered = m_chkManuallyAdded.Checked;	
			m_pBookmarkDbField.bMustEnterData = m_chkMustEnterData.Checked;
			m_pBookmarkDbField.bEditable = m_chkEditable.Checked;
			m_pBookmarkDbField.bShowInCaseReport = m_chkShowInCaseReport.Checked;
		}

		/// <summary>
		/// The checks run in order and the first failure shows its message and returns false: empty
		/// name, forbidden character, duplicate name, then a name that is part of the bookmark
		/// header. Checking the full text here also catches characters that arrived without a key
		/// press, such as pasted text.
		/// </summary>
		private Boolean IsValidData()
		{			
			Int32																				i;
			Int32																				j;

			//
			//Check that the string is valid
			//
			if (m_comboFieldName.Text == "")
			{
				VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_FIELD_NAME_EMPTY"), 
									CqwStringTable.LoadString("IDS_EVENTS_DB_CONFIG_SHORT"), 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Exclamation,
									this);

				return false;
			}
			
			for (j = 0; j < m_aForbiddenChars.Length; j++)
			{
				sbyte sForbidChar = m_aForbiddenChars[j];				

				for (i = 0; i < m_comboFieldName.Text.Length;i++)
				{
					if (m_comboFieldName.Text[i] == sForbidChar)
					{
						VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_FIELD_NAME_INVALID"), 
										CqwStringTable.LoadString("IDS_EVENTS_DB_CONFIG_SHORT"), 
										MessageBoxButtons.OK, 
										MessageBoxIcon.Exclamation,
										this);

						return false;						
					}
				}
			}

			//
			// Look if field already exists
			//
			foreach (BookmarkDbField pBookmarkDbField in m_pListOfExistingFields)
			{
				// A match against the field being edited is excluded by reference, so an existing
				// field can keep its own name.
				if (CqwBookmarkUtil.GetFieldDisplayName(pBookmarkDbField.sFieldName) == m_comboFieldName.Text &&
					pBookmarkDbField != m_pBookmarkDbField)
				{
					VelverioMsgBox.Show(CqwStringTable.LoadFormattedString("IDS_FIELD_EXISTS", m_comboFieldName.Text), 
									CqwStringTable.LoadString("IDS_EVENTS_DB_CONFIG_SHORT"), 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Exclamation,
									this);

					return false;
				}				
			}
						

			//
			// Can't add field if it's already exists in the TLS
			//	
			if (CqwBookmarkUtil.IsFieldNamePartToBookmarkHeader(m_comboFieldName.Text))
			{
				VelverioMsgBox.Show(CqwStringTable.LoadFormattedString("IDS_FIELD_CANNOT_BE_SAVED", m_comboFieldName.Text), 
									CqwStringTable.LoadString("IDS_EVENTS_DB_CONFIG_SHORT"), 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Exclamation,
									this);

				return false;
			}

			return true;
		}
		

		/// <summary>
		/// On failure the dialog deactivates. If deactivation is refused it closes, otherwise the
		/// wait box is shown again while deactivation runs. On success each XML child is filtered
		/// and the survivors are added to the combo.
		/// </summary>
		private void OnPostGetCurrentBookmarkFields(e_CQ_RESULT eResult)
		{
			Int32																				j;
			XmlNode																				pNode;
			IEnumerator																			pIEnumerator;
			Boolean																				bExist;
			Boolean																				bVisible;
			string[]																			allUnvisble;
			string																				sDisplayName;
			
			pIEnumerator = null;
			pNode = null;
			sDisplayName = null;
			allUnvisble = null;
			bVisible = false;
			bExist = false;
			allUnvisble = CqwBookmarkUtil.GetUserUnvisibleFields();

			StopWaitBox();
			
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{ 
				if (Deactivate() != e_CQ_RESULT.eCQ_SUCCEED) 
				{ 
					Close();
				}
				else
				{
					StartWaitBox(VelverioWaitBox.Kind.WB_SIMPLE);
				}
			}
			else
			{	
				// A node's InnerText is the database name. It is compared as-is against
				// sFieldName, while the header check uses the converted display name.
				for (pIEnumerator = m_xCurrentFieldsDocument.DocumentElement.ChildNodes.GetEnumerator(); pIEnumerator.MoveNext();)
				{
					pNode = (XmlNode)pIEnumerator.Current;

					sDisplayName = Module1.GetBookmarkFieldDisplayName(pNode.InnerText);

					bExist = false;

					foreach (BookmarkDbField pLoopBookmarkDbField in m_pListOfExistingFields)
					{
						if (pLoopBookmarkDbField.sFieldName == pNode.InnerText)
						{
							bExist = true;
							break;
						}
					}

					if (bExist)
					{
						continue;
					}

					//
					// Can't add field if it's already exists in the TLS
					//
					if (CqwBookmarkUtil.IsFieldNamePartToBookmarkHeader(sDisplayName))
					{
						continue;
					}
										
					//
					// Skip the "fake" unvisible fields in the TLS
					// These fields are not actual bookmarks fields
					//					
					bVisible = false;
					// Despite its name, bVisible is set when the node text matches an entry of the
					// hidden list, and such nodes are skipped.
					for (j = 0; j < allUnvisble.Length; j++)
					{
						if (allUnvisble[j] == pNode.InnerText)
						{
							bVisible = true;
						}
					}
					if (bVisible)
					{
						continue;
					}

					//
					// Only fields that doesn't exists in the DB should be added to combo
					//
					m_comboFieldName.Items.Add(sDisplayName);
				}

				SetCommentsColor();
			}
		}

		/// <summary>
		/// Marking the event as handled drops the keystroke, so forbidden characters never reach
		/// the combo text by typing.
		/// </summary>
		private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			Int32																				i;

			for (i = 0; i < m_aForbiddenChars.Length; i++)
			{
				sbyte sForbidChar = m_aForbiddenChars[i];	

				if(e.KeyChar == sForbidChar)
				{
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// An invalid name leaves the dialog open with no change to m_dlgResult or the field.
		/// </summary>
		private void OnButtonOk(object sender, System.EventArgs e) 
		{	
			if (!IsValidData())
			{
				return;
			}

			SaveField();
			
			m_dlgResult = DialogResult.OK;

			if (Deactivate() != e_CQ_RESULT.eCQ_SUCCEED) 
			{
				OnDeactivateEx(e_CQ_RESULT.eCQ_ERROR); 
			}	
		}

		/// <summary>
		/// With no changes the result is Cancel. With changes, the user is asked whether to save:
		/// answering no cancels, answering yes validates and saves as OK, and a failed validation
		/// leaves the dialog open. Every path that leaves the dialog goes through Deactivate, and
		/// through OnDeactivateEx if Deactivate is refused.
		/// </summary>
		private void OnButtonCancel(object sender, System.EventArgs e) 
		{
			if (m_bModified)
			{			    
				DialogResult dlgResult = VelverioMsgBox.Show(VelverioStringTable.LoadString("IDS_SAVE_CHANGES"),
													CqwStringTable.LoadString("IDS_EVENTS_DB_FIELD"),
													MessageBoxButtons.YesNo,
													MessageBoxIcon.Question,
													this);
				
				if (dlgResult != DialogResult.Yes)
				{
					m_dlgResult = DialogResult.Cancel;

					if (Deactivate() != e_CQ_RESULT.eCQ_SUCCEED) 
					{
						OnDeactivateEx(e_CQ_RESULT.eCQ_ERROR); 
					}	
					return;
				}

				if (!IsValidData())
				{
					return;
				}

				SaveField();

				m_dlgResult = DialogResult.OK;
			}
			else
			{
				m_dlgResult = DialogResult.Cancel;
			}

			if (Deactivate() != e_CQ_RESULT.eCQ_SUCCEED) 
			{
				OnDeactivateEx(e_CQ_RESULT.eCQ_ERROR); 
			}				
		}

		/// <summary>
		/// Each comment label is highlighted while its checkbox is checked, and otherwise uses the
		/// theme text color from m_hAttributes.
		/// </summary>
		private void SetCommentsColor()
		{
			if (m_chkEditable.Checked)
			{
				m_lblComennt1.ForeColor = Color.Red;
			}
			else
			{
				m_lblComennt1.ForeColor = m_hAttributes.m_textColor;
			}

			if (m_chkManuallyAdded.Checked)
			{
				m_lblComennt2.ForeColor = Color.Green;				
			}
			else
			{				
				m_lblComennt2.ForeColor = m_hAttributes.m_textColor;
			}
		}

		/// <summary>
		/// Layout is suspended while the controls are built, and ApplyResources then sets their
		/// text, positions and sizes from the form's resources. ControlBox is off, so OK and Cancel
		/// are the form's own ways out.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager															resources;

			resources = new ComponentResourceManager(typeof(CqwNewBookmarkFieldInput));
			m_grpProperties = new GroupBox();
			m_comboFieldName = new System.Windows.Forms.ComboBox();
			m_lblComennt2 = new System.Windows.Forms.Label();
			m_lblComennt1 = new System.Windows.Forms.Label();
			m_grpEnterData = new GroupBox();
			m_chkManuallyAdded = new System.Windows.Forms.CheckBox();
			m_chkMustEnterData = new System.Windows.Forms.CheckBox();
			m_chkEditable = new System.Windows.Forms.CheckBox();
			m_chkShowInPopup = new System.Windows.Forms.CheckBox();
			m_chkShowInList = new System.Windows.Forms.CheckBox();
			m_chkSearchable = new System.Windows.Forms.CheckBox();
			m_radioNumeric = new System.Windows.Forms.RadioButton();
			m_radioAlphaNumeric = new System.Windows.Forms.RadioButton();
			m_lblFieldType = new System.Windows.Forms.Label();
			m_lblFieldName = new System.Windows.Forms.Label();
			m_btnOk = new VelverioShadeButton();
			m_btnCancel = new VelverioShadeButton();
			m_chkShowInCaseReport = new System.Windows.Forms.CheckBox();
			m_grpProperties.SuspendLayout();
			m_grpEnterData.SuspendLayout();
			SuspendLayout();

			//
			// m_grpProperties
			//
			m_grpProperties.Controls.Add(m_chkShowInCaseReport);
			m_grpProperties.Controls.Add(m_comboFieldName);
			m_grpProperties.Controls.Add(m_lblComennt2);
			m_grpProperties.Controls.Add(m_lblComennt1);
			m_grpProperties.Controls.Add(m_grpEnterData);
			m_grpProperties.Controls.Add(m_chkEditable);
			m_grpProperties.Controls.Add(m_chkShowInPopup);
			m_grpProperties.Controls.Add(m_chkShowInList);
			m_grpProperties.Controls.Add(m_chkSearchable);
			m_grpProperties.Controls.Add(m_radioNumeric);
			m_grpProperties.Controls.Add(m_radioAlphaNumeric);
			m_grpProperties.Controls.Add(m_lblFieldType);
			m_grpProperties.Controls.Add(m_lblFieldName);
			resources.ApplyResources(m_grpProperties, "m_grpProperties");
			m_grpProperties.Name = "m_grpProperties";
			m_grpProperties.TabStop = false;

			//
			// m_comboFieldName
			//
			m_comboFieldName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			m_comboFieldName.AutoCompleteSource = AutoCompleteSource.ListItems;
			m_comboFieldName.FormattingEnabled = true;
			resources.ApplyResources(m_comboFieldName, "m_comboFieldName");
			m_comboFieldName.Name = "m_comboFieldName";
			m_comboFieldName.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);

			//
			// m_lblComennt2
			//
			resources.ApplyResources(m_lblComennt2, "m_lblComennt2");
			m_lblComennt2.Name = "m_lblComennt2";

			//
			// m_lblComennt1
			//
			resources.ApplyResources(m_lblComennt1, "m_lblComennt1");
			m_lblComennt1.Name = "m_lblComennt1";

			//
			// m_grpEnterData
			//
			m_grpEnterData.Controls.Add(m_chkManuallyAdded);
			m_grpEnterData.Controls.Add(m_chkMustEnterData);
			resources.ApplyResources(m_grpEnterData, "m_grpEnterData");
			m_grpEnterData.Name = "m_grpEnterData";
			m_grpEnterData.TabStop = false;

			//
			// m_chkManuallyAdded
			//
			resources.ApplyResources(m_chkManuallyAdded, "m_chkManuallyAdded");
			m_chkManuallyAdded.Name = "m_chkManuallyAdded";
			m_chkManuallyAdded.UseVisualStyleBackColor = true;
			m_chkManuallyAdded.Click += new EventHandler(OnCheckManuallyEnter);

			//
			// m_chkMustEnterData
			//
			resources.ApplyResources(m_chkMustEnterData, "m_chkMustEnterData");
			m_chkMustEnterData.Name = "m_chkMustEnterData";
			m_chkMustEnterData.UseVisualStyleBackColor = true;
			m_chkMustEnterData.Click += new EventHandler(OnCheckMustEnter);

			//
			// m_chkEditable
			//
			resources.ApplyResources(m_chkEditable, "m_chkEditable");
			m_chkEditable.Name = "m_chkEditable";
			m_chkEditable.UseVisualStyleBackColor = true;
			m_chkEditable.Click += new EventHandler(OnCheckEditable);

			//
			// m_chkShowInPopup
			//
			resources.ApplyResources(m_chkShowInPopup, "m_chkShowInPopup");
			m_chkShowInPopup.Name = "m_chkShowInPopup";
			m_chkShowInPopup.UseVisualStyleBackColor = true;
			m_chkShowInPopup.Click += new EventHandler(OnCheckShowInPopup);

			//
			// m_chkShowInList
			//
			resources.ApplyResources(m_chkShowInList, "m_chkShowInList");
			m_chkShowInList.Name = "m_chkShowInList";
			m_chkShowInList.UseVisualStyleBackColor = true;
			m_chkShowInList.Click += new EventHandler(OnCheckShowInList);

			//
			// m_chkSearchable
			//
			resources.ApplyResources(m_chkSearchable, "m_chkSearchable");
			m_chkSearchable.Name = "m_chkSearchable";
			m_chkSearchable.UseVisualStyleBackColor = true;
			m_chkSearchable.Click += new EventHandler(OnCheckSearchable);

			//
			// m_radioNumeric
			//
			resources.ApplyResources(m_radioNumeric, "m_radioNumeric");
			m_radioNumeric.Name = "m_radioNumeric";
			m_radioNumeric.TabStop = true;
			m_radioNumeric.UseVisualStyleBackColor = true;
			m_radioNumeric.Click += new EventHandler(OnCheckSearchable);

			//
			// m_radioAlphaNumeric
			//
			resources.ApplyResources(m_radioAlphaNumeric, "m_radioAlphaNumeric");
			m_radioAlphaNumeric.Name = "m_radioAlphaNumeric";
			m_radioAlphaNumeric.TabStop = true;
			m_radioAlphaNumeric.UseVisualStyleBackColor = true;
			m_radioAlphaNumeric.Click += new EventHandler(OnCheckAlphaNumeric);

			//
			// m_lblFieldType
			//
			resources.ApplyResources(m_lblFieldType, "m_lblFieldType");
			m_lblFieldType.Name = "m_lblFieldType";

			//
			// m_lblFieldName
			//
			resources.ApplyResources(m_lblFieldName, "m_lblFieldName");
			m_lblFieldName.Name = "m_lblFieldName";

			//
			// m_btnOk
			//
			resources.ApplyResources(m_btnOk, "m_btnOk");
			m_btnOk.Name = "m_btnOk";
			m_btnOk.UseVisualStyleBackColor = true;
			m_btnOk.Click += new EventHandler(OnButtonOk);

			//
			// m_btnCancel
			//
			resources.ApplyResources(m_btnCancel, "m_btnCancel");
			m_btnCancel.Name = "m_btnCancel";
			m_btnCancel.UseVisualStyleBackColor = true;
			m_btnCancel.Click += new EventHandler(OnButtonCancel);

			//
			// m_chkShowInCaseReport
			//
			resources.ApplyResources(m_chkShowInCaseReport, "m_chkShowInCaseReport");
			m_chkShowInCaseReport.Name = "m_chkShowInCaseReport";
			m_chkShowInCaseReport.UseVisualStyleBackColor = true;

			//
			// CqwNewBookmarkFieldInput
			//
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			ControlBox = false;
			Controls.Add(m_btnCancel);
			Controls.Add(m_btnOk);
			Controls.Add(m_grpProperties);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Name = "CqwNewBookmarkFieldInput";
			ShowIcon = false;
			ShowInTaskbar = false;
			m_grpProperties.ResumeLayout(false);
			m_grpProperties.PerformLayout();
			m_grpEnterData.ResumeLayout(false);
			m_grpEnterData.PerformLayout();
			ResumeLayout(false);
		}
	}
}
