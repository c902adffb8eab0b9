/*
 * Runs the bookmark database maintenance dialog: clearing, backing up and restoring the database.
 * Each button asks the user first, through a confirmation dialog or a folder picker, and starts
 * its operation only on OK. StartOperation raises the wait box only when the request has started.
 * Replies are moved to the UI thread with BeginInvoke, where the wait box is stopped and any
 * failure is reported. A failed accessibility check closes the dialog.
 */
using System;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The maintenance operations: once the bookmark database is open and accessible, Clear (after
	/// asking), Backup into a folder and Restore from one; each runs with the wait box up until its reply.
	/// </summary>
	public partial class CqwBookmarksDbMaintenance
	{
		public unsafe CqwBookmarksDbMaintenance(CqRecorder* pRecorder, VelverioAttributes hAttributes) :
			base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_BOOKMARKS_DB_MAINTENANCE"))
		{
			InitializeComponent();
		}

		/// <summary>
		/// A failed call and a zero accessibility pointer both count as inaccessible; after the
		/// warning, the dialog closes.
		/// </summary>
		private void OnPostIsBookmarkDbAccessible(e_CQ_RESULT eResult, IntPtr ptrAccessible)
		{
			StopWaitBox();
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED || ptrAccessible == IntPtr.Zero)
			{
				VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_DB_NOT_ACCESSIBLE"), CqwStringTable.LoadString("IDS_BOOKMARKS_DB_MAINTENANCE"),
					MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
				CloseDialog();
			}
		}

		public override void OnReplyDeleteBookmarks(e_CQ_RESULT eResult)
		{
			// The reply is posted to the UI thread before the wait box is stopped or a message is
			// shown.
			this.BeginInvoke(new ResultDelegate(this.OnPostClearBookmarksDb), eResult);
		}

		private void OnPostClearBookmarksDb(e_CQ_RESULT eResult)
		{
			StopWaitBox();
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_FAILED_CLEAR_BOOKMARKS_DB"), CqwStringTable.LoadString("IDS_BOOKMARKS_DB_MAINTENANCE"),
					MessageBoxButtons.OK, MessageBoxIcon.Error, this);
			}
		}

		private void OnButtonClose(object sender, EventArgs e)
		{
			CloseDialog();
		}

		private void OnButtonClearDb(object sender, EventArgs e)
		{
			// The confirmation dialog sits in a field only while it is shown and is disposed right
			// after; only OK goes on to clear the database.
			m_pClearBookmarksDb = new CqwClearBookmarkDatabase(m_hAttributes);
			DialogResult eAnswer = m_pClearBookmarksDb.ShowDialog(this);
			m_pClearBookmarksDb.Dispose();
			m_pClearBookmarksDb = null;
			if (eAnswer == DialogResult.OK)
			{
				ClearDatabase();
			}
		}

		private void OnButtonBackupDb(object sender, EventArgs e)
		{
			// Passing true shows the New Folder button for a backup target, while restore passes
			// false and picks only an existing folder.
			string sFolder = AskFolder(CqwStringTable.LoadString("IDS_BACKUP_BOOKMARKS_DB"), true);
			if (sFolder != null)
			{
				BackupDatabase(sFolder);
			}
		}

		private void OnButtonRestoreDb(object sender, EventArgs e)
		{
			string sFolder = AskFolder(CqwStringTable.LoadString("IDS_RESTORE_BOOKMARKS_DB"), false);
			if (sFolder != null)
			{
				RestoreDatabase(sFolder);
			}
		}

		private string AskFolder(string sDescription, bool bShowNewFolderButton)
		{
			m_pFolderDialog = new FolderBrowserDialogWrapper();
			m_pFolderDialog.Description = sDescription;
			m_pFolderDialog.ShowNewFolderButton = bShowNewFolderButton;
			DialogResult eAnswer = m_pFolderDialog.ShowDialog(this);
			// A cancelled picker yields null, which the callers take as doing nothing; the path is
			// read before the dialog is disposed.
			string sFolder = eAnswer == DialogResult.OK ? m_pFolderDialog.SelectedPath : null;
			m_pFolderDialog.Dispose();
			m_pFolderDialog = null;
			return sFolder;
		}

		/// <summary>Deletes every bookmark of the database; OnReplyDeleteBookmarks ends it.</summary>
		public unsafe e_CQ_RESULT ClearDatabase()
		{
			return StartOperation(Module1.CqxBookmarkDatabase_Clear(m_pCqxBookmarkDatabase));
		}

		/// <summary>Backs the bookmarks up into the folder; OnReplyBackupBookmarksDB ends it.</summary>
		public unsafe e_CQ_RESULT BackupDatabase(string sFolder)
		{
			return StartOperation(Module1.CqxBookmarkDatabase_Backup(m_pCqxBookmarkDatabase, sFolder));
		}

		/// <summary>Restores the bookmarks from the folder's backup; OnReplyRestoreBookmarksDB ends it.</summary>
		public unsafe e_CQ_RESULT RestoreDatabase(string sFolder)
		{
			return StartOperation(Module1.CqxBookmarkDatabase_Restore(m_pCqxBookmarkDatabase, sFolder));
		}

		/// <summary>
		/// Returns the start result unchanged; the wait box goes up only when the request started,
		/// so a failure to start leaves no wait box to stop.
		/// </summary>
		private e_CQ_RESULT StartOperation(e_CQ_RESULT eResult)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				StartWaitBox(VelverioWaitBox.Kind.WB_SETDATA);
			}
			return eResult;
		}
	}
}
