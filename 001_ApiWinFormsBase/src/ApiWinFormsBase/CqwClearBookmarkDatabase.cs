/*
 * Builds a fixed-size confirmation form with a question label and OK and Cancel buttons whose
 * DialogResult values close the form and report the choice to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// Asks before the bookmark database is cleared: OK clears every bookmark, Cancel keeps them.
	/// </summary>
	public class CqwClearBookmarkDatabase : VelverioWinForm
	{
		private Label m_lblQuestion;
		private Button m_btnOk;
		private Button m_btnCancel;

		public CqwClearBookmarkDatabase(VelverioAttributes hAttributes) : base(hAttributes)
		{
			m_lblQuestion = new Label();
			m_lblQuestion.Text = CqwStringTable.LoadString("IDS_CLEAR_BOOKMARKS_DB_QUESTION");
			m_lblQuestion.SetBounds(12, 12, 296, 40);
			m_btnOk = new Button();
			m_btnOk.Text = "OK";
			// With DialogResult set, a click closes a modal form and returns OK without a Click
			// handler; AcceptButton below also maps Enter to this button and CancelButton maps
			// Escape to Cancel.
			m_btnOk.DialogResult = DialogResult.OK;
			m_btnOk.SetBounds(152, 60, 75, 23);
			m_btnCancel = new Button();
			m_btnCancel.Text = CqwStringTable.LoadString("IDS_CANCEL");
			m_btnCancel.DialogResult = DialogResult.Cancel;
			m_btnCancel.SetBounds(233, 60, 75, 23);
			Text = CqwStringTable.LoadString("IDS_BOOKMARKS_DB_MAINTENANCE");
			ClientSize = new Size(320, 95);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			AcceptButton = m_btnOk;
			CancelButton = m_btnCancel;
			Controls.AddRange(new Control[] { m_lblQuestion, m_btnOk, m_btnCancel });
		}
	}
}
