using System;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// Edits one bookmark item (an Item with its ID and its Bookmark): once the database is open,
	/// its editable fields are shown; Save writes the changed bookmark back (OnReplyModifyBookmarks),
	/// Cancel leaves it as it was.
	/// </summary>
	public partial class CqwEditBookmark
	{
		public unsafe CqwEditBookmark(CqRecorder* pRecorder, VelverioAttributes hAttributes, string strBookmarkItem)
			: base(pRecorder, hAttributes)
		{
			m_strBookmarkItem = strBookmarkItem;
			m_dlgResult = DialogResult.Cancel;
			InitializeComponent();
		}

		private unsafe void OnButtonOk(object sender, EventArgs e)
		{
			m_strUpdatedBookmark = GetUpdatedXml().OuterXml;
			if (Module1.CqxBookmarkDatabase_ModifyBookmark(m_pCqxBookmarkDatabase, GetBookmarkId(), m_strUpdatedBookmark) == e_CQ_RESULT.eCQ_SUCCEED)
			{
				StartWaitBox(VelverioWaitBox.Kind.WB_SETDATA);
			}
			else
			{
				OnPostEditBookmark(e_CQ_RESULT.eCQ_ERROR);
			}
		}

		private void OnButtonCancel(object sender, EventArgs e)
		{
			if (Deactivate() != e_CQ_RESULT.eCQ_SUCCEED)
			{
				DialogResult = m_dlgResult;
				Close();
			}
		}
	}
}
