using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The field editor: opened on the bookmark database with the fields the configuration already
	/// has (and the field to edit, or null for a new one), it offers the field names that bookmarks
	/// already carry, and OK keeps the field (DbField) once its name is valid.
	/// </summary>
	public partial class CqwNewBookmarkFieldInput
	{
		public unsafe CqwNewBookmarkFieldInput(CqRecorder* pRecorder, VelverioAttributes hAttributes, List<BookmarkDbField> pListOfExistingFields, BookmarkDbField pBookmarkDbField)
			: base(pRecorder, hAttributes)
		{
			m_pListOfExistingFields = pListOfExistingFields ?? new List<BookmarkDbField>();
			m_pBookmarkDbField = pBookmarkDbField;
			m_aForbiddenChars = new sbyte[] { (sbyte)'<', (sbyte)'>', (sbyte)'&', (sbyte)'"', (sbyte)'\'', (sbyte)'/' };
			m_dlgResult = DialogResult.Cancel;
			InitializeComponent();
			LoadField();
			m_bModified = false;
		}

		/// <summary>Once the database is open, the names of the fields that its bookmarks carry are asked for.</summary>
		public override unsafe void OnActivateEx(e_CQ_RESULT eResult)
		{
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED || Module1.CqxBookmarkDatabase_GetCurrentFields(m_pCqxBookmarkDatabase) != e_CQ_RESULT.eCQ_SUCCEED)
			{
				OnPostGetCurrentBookmarkFields(eResult != e_CQ_RESULT.eCQ_SUCCEED ? eResult : e_CQ_RESULT.eCQ_ERROR);
			}
		}

		private void OnFieldModified(object sender, EventArgs e)
		{
			m_bModified = true;
		}

		private void OnCheckManuallyEnter(object sender, EventArgs e)
		{
			m_chkMustEnterData.Enabled = m_chkManuallyAdded.Checked;
			if (!m_chkManuallyAdded.Checked)
			{
				m_chkMustEnterData.Checked = false;
			}
			OnFieldModified(sender, e);
		}

		private void OnCheckMustEnter(object sender, EventArgs e) { OnFieldModified(sender, e); }
		private void OnCheckEditable(object sender, EventArgs e) { OnFieldModified(sender, e); }
		private void OnCheckShowInPopup(object sender, EventArgs e) { OnFieldModified(sender, e); }
		private void OnCheckShowInList(object sender, EventArgs e) { OnFieldModified(sender, e); }
		private void OnCheckSearchable(object sender, EventArgs e) { OnFieldModified(sender, e); }
		private void OnCheckAlphaNumeric(object sender, EventArgs e) { OnFieldModified(sender, e); }
	}
}
