/*
 * Runs the macro list dialog: buttons move it between idle, adding, modifying and deleting, and
 * each state enables either the list and its buttons or the MacroCommand editor. Requests to the
 * SDK go through the CqwSettings overrides. Their replies arrive on the SDK's thread, PostReply
 * moves them to the UI thread, and the native reply memory is freed here or by the UI-thread
 * handler. Copy is Edit with m_bCopyAfterGet set, so the fetched macro returns under a new name as
 * a macro to add. A Close first waits for the command editors' site trees to end, then deactivates
 * the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The macro editor's state, constructor, buttons and CqwSettings requests. Its list (asked once the
	/// settings are open) is the site's macros and its record one macro (s_QS_Macro), got, added,
	/// changed and deleted through the SDK's macro requests; the replies come on the SDK's thread and
	/// are handed to the UI thread.
	/// Add and Copy ask a new name (InputMacroName); MacroCommand edits the commands; its Save
	/// saves the macro (SaveMacro) and its Cancel drops the change.
	/// </summary>
	public partial class MacroEditor
	{
		private enum DialogState
		{
			/// <summary>
			/// Idle: the list and its buttons are usable.
			/// </summary>
			eNone,
			eAdding,
			eModifying,
			/// <summary>
			/// Set before a deletion request so OnPostSetMacro can tell that reply apart from an
			/// add or modify.
			/// </summary>
			eDeleting
		}

		/// <summary>
		/// A delegate instance is created in the constructor and stays referenced in
		/// m_getPtzInformationCallback for the editor's lifetime.
		/// </summary>
		private delegate void GetPtzInformationCallback(int iRes, uint nPresets, uint nAuxiliaries);
		private delegate void MacroReplyCallback(e_CQ_RESULT eResult, IntPtr pMoreInfo);

		private DialogState m_eDialogState = DialogState.eNone;
		private WinFormEx.VelverioReportCtrl m_macroListView;
		private System.Windows.Forms.GroupBox m_grpButtons;
		private WinFormEx.VelverioShadeButton m_btnDeleteMacro;
		private WinFormEx.VelverioCheckBox m_btnEditMacro;
		private WinFormEx.VelverioCheckBox m_btnAddMacro;
		private WinFormEx.VelverioShadeButton m_btnCopyMacro;
		private WinFormEx.VelverioShadeButton m_btnClose;
		private MacroCommand m_macroCommand;
		private unsafe CqxPtz* m_pPtzRequester;
		private GetPtzInformationCallback m_getPtzInformationCallback;
		private InputMacroName m_hInputMacroName;
		private string m_strUserName = "";
		/// <summary>
		/// Taken from the current user's details and used as the priority of new macros and in
		/// SetMacroData.
		/// </summary>
		private uint m_nUserPriority;
		/// <summary>
		/// Set by Copy before the record is fetched, and read and cleared in OnPostGetMacro. It is
		/// also cleared when the fetch cannot be sent.
		/// </summary>
		private bool m_bCopyAfterGet;

		public unsafe MacroEditor(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, true, bReadOnly, hAttributes, StringTable.LoadString("IDS_MACRO_EDITOR"))
		{
			InitializeComponent();
			m_getPtzInformationCallback = new GetPtzInformationCallback(OnReplyGetPtzInformationCallback);
			// The PTZ requester is native and is freed by DisposeUnmanaged.
			m_pPtzRequester = Module1.CreatePtzRequester(pRecorder, this);
			m_macroCommand.SetRecorder(pRecorder);
			m_macroCommand.SetDelegateForSave(new EventHandler(OnSaveMacro));
			m_macroCommand.SetDelegateForCancel(new EventHandler(OnCancelMacro));
			// The terminate callback finishes a Close that had to wait for the site trees.
			m_macroCommand.SetDelegateForTerminate(new MacroCommand.CallbackTerminate(OnMacroCommandTerminated));
			m_macroCommand.SetDelegateForPtzInfo(new MacroDisplayOnMonitor.PtzInfoRequester(RequestPtzInformation));
			m_macroListView.Columns.Add(StringTable.LoadString("IDS_MACRO_NAME"), 120);
			m_macroListView.Columns.Add(StringTable.LoadString("IDS_MACRO_DESCRIPTION"), 136);
			SetDialogState(DialogState.eNone);
		}

		private unsafe void DisposeUnmanaged()
		{
			// The pointer is nulled after freeing, so a second call does nothing.
			if (m_pPtzRequester != null)
			{
				Module1.DeletePtzRequester(m_pPtzRequester);
				m_pPtzRequester = null;
			}
		}

		private void MacroEditor_Load(object sender, EventArgs e)
		{
			ActivateEx();
		}

		/// <summary>With the site's settings open, the user's details (name, priority) are asked for; the list of macros follows.</summary>
		protected override unsafe void OnActivateEx(e_CQ_RESULT eResult)
		{
			// Nothing is requested when the settings did not open.
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				QsApi.CqLogin_GetCurrentUserDetails(m_pRecorder, new QsApi.CurrentUserDetailsReply(OnReplyGetCurrentUserDetails));
		}

		public override unsafe void OnReplyGetCurrentUserDetails(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
		{
			// On failure the user name stays empty and the priority 0.
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED || pMoreInfo == null)
				return;
			m_strUserName = new string(pMoreInfo->userName);
			m_nUserPriority = pMoreInfo->userPermissions;
		}

		#region CqwSettings requests and the SDK's replies
		private unsafe s_QS_SiteAddress SiteAddress()
		{
			s_QS_SiteAddress site;
			site.eSiteType = (e_QS_SiteType)m_siteParams.eSiteType;
			// The site ID's bytes are extracted straight into the native struct's SiteID field.
			m_siteParams.siteID.Extract((IntPtr)(&site.SiteID), sizeof(s_QS_SiteID));
			return site;
		}

		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			s_QS_SiteAddress site = SiteAddress();
			// The SDK call's bool only says whether the request was sent; the outcome arrives in
			// OnReplyGetListOfMacros.
			return QsApi.Macros_GetList(m_pRecorder, &site, new QsApi.MacroListReply(OnReplyGetListOfMacros)) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
		}

		/// <summary>The selected macro, with its commands.</summary>
		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			string strName = SelectedMacroName();
			// With nothing selected, no request is sent and eCQ_NOT_VALID is returned.
			if (strName == null)
				return e_CQ_RESULT.eCQ_NOT_VALID;
			s_QS_SiteAddress site = SiteAddress();
			return QsApi.Macros_Get(m_pRecorder, &site, strName, new QsApi.MacroReply(OnReplyGetMacro)) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
		}

		/// <summary>The macro as edited (added or changed) or, for a deletion, the selected macro's name.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			// A deletion needs only the name; add and modify get the whole macro and its commands
			// from MacroCommand.
			s_QS_Macro* pMacro = (s_QS_Macro*)NativeArena.Alloc(sizeof(s_QS_Macro));
			if (eSetRequest == e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord)
				VelverioStringTable.ConvertToCharArray(SelectedMacroName(), pMacro->szName, 32u);
			else
				m_macroCommand.GetMacroData(pMacro);
			s_QS_SiteAddress site = SiteAddress();
			bool bSent = QsApi.Macros_Set(m_pRecorder, &site, pMacro, eSetRequest, new QsApi.ResultReply(OnReplySetMacro));
			// The native record and its commands are freed right after the call, whether or not it
			// was sent.
			QsApi.Macro_FreeCommands(pMacro);
			NativeArena.Free(pMacro);
			return bSent ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
		}

		public override unsafe void OnReplyGetListOfMacros(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
		{
			// When the reply cannot be posted, it is freed here; otherwise the UI-thread handler
			// frees it.
			if (!PostReply(new MacroReplyCallback(OnPostGetListOfMacros), eResult, (IntPtr)pMoreInfo))
				QsApi.Macros_FreeList(pMoreInfo);
		}

		public override unsafe void OnReplyGetMacro(e_CQ_RESULT eResult, s_QS_MoreInfoGetMacro* pMoreInfo)
		{
			if (!PostReply(new MacroReplyCallback(OnPostGetMacro), eResult, (IntPtr)pMoreInfo))
				QsApi.Macros_Free(pMoreInfo);
		}

		public override void OnReplySetMacro(e_CQ_RESULT eResult)
		{
			PostReply(new MacroReplyCallback(OnPostSetMacro), eResult, IntPtr.Zero);
		}

		/// <summary>Hands the reply to the UI thread; false once the dialog is gone (the caller gives the reply back).</summary>
		private bool PostReply(MacroReplyCallback callback, e_CQ_RESULT eResult, IntPtr pMoreInfo)
		{
			// The handle can be destroyed between the check and BeginInvoke, which then throws
			// InvalidOperationException; that case also returns false.
			try
			{
				if (IsHandleCreated && !IsDisposed)
				{
					BeginInvoke(callback, eResult, pMoreInfo);
					return true;
				}
			}
			catch (InvalidOperationException)
			{
			}
			return false;
		}

		private unsafe void OnPostGetListOfMacros(e_CQ_RESULT eResult, IntPtr pReply)
		{
			s_QS_MoreInfoGetListOfMacros* pMoreInfo = (s_QS_MoreInfoGetListOfMacros*)pReply;
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED || pMoreInfo == null)
			{
				OnGetList(eResult);
				return;
			}
			// The list is rebuilt from the reply, one row per macro with its name and description.
			m_macroListView.BeginUpdate();
			m_macroListView.Items.Clear();
			for (int i = 0; i < pMoreInfo->nMacros; i++)
			{
				s_QS_Macro* pMacro = pMoreInfo->pMacros + i;
				ListViewItem item = new ListViewItem(new string(pMacro->szName));
				item.SubItems.Add(new string(pMacro->szDescription));
				m_macroListView.Items.Add(item);
			}
			m_macroListView.EndUpdate();
			QsApi.Macros_FreeList(pMoreInfo);
			// The current state is re-applied because the rebuild can drop the selection that the
			// Edit, Copy and Delete buttons depend on.
			SetDialogState(m_eDialogState);
			OnGetList(eResult);
		}

		/// <summary>The macro got: shown for editing, or, for Copy, under a new name as a macro to add.</summary>
		private unsafe void OnPostGetMacro(e_CQ_RESULT eResult, IntPtr pReply)
		{
			s_QS_MoreInfoGetMacro* pMoreInfo = (s_QS_MoreInfoGetMacro*)pReply;
			// The flag is read and cleared first, so a later plain Edit does not copy.
			bool bCopy = m_bCopyAfterGet;
			m_bCopyAfterGet = false;
			ReplyGetRecord(eResult);
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED || pMoreInfo == null)
				return;
			if (!bCopy)
			{
				m_macroCommand.SetMacroData(&pMoreInfo->macro, m_nUserPriority);
				SetDialogState(DialogState.eModifying);
			}
			else if (AskNewName(&pMoreInfo->macro))
			{
				m_macroCommand.SetMacroData(&pMoreInfo->macro, m_nUserPriority);
				SetDialogState(DialogState.eAdding);
			}
			QsApi.Macros_Free(pMoreInfo);
		}

		private void OnPostSetMacro(e_CQ_RESULT eResult, IntPtr pReply)
		{
			// Replies to adds and modifies go to the base's handling; only a deletion is finished
			// here.
			if (m_eDialogState != DialogState.eDeleting)
			{
				ReplySetRecord(eResult);
				return;
			}
			SetDialogState(DialogState.eNone);
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
				MessageBoxForError(eResult);
			// After a deletion, whether or not it worked, the list is asked for again.
			GetList();
		}

		/// <summary>A macro saved: the editor empties and the list is asked for again.</summary>
		protected override void OnModifyCurrentRecord()
		{
			m_macroCommand.ClearMacroData();
			SetDialogState(DialogState.eNone);
			GetList();
		}

		protected override void OnDeactivateEx(e_CQ_RESULT eResult)
		{
			Close();
		}
		#endregion

		#region Buttons
		/// <summary>
		/// Does nothing unless idle. A new record starts with the current user's name and priority,
		/// and MacroCommand is emptied before it receives the record.
		/// </summary>
		private unsafe void OnAddMacro(object sender, EventArgs e)
		{
			if (m_eDialogState != DialogState.eNone)
				return;
			s_QS_Macro macro = new s_QS_Macro();
			*(int*)&macro = 352;
			VelverioStringTable.ConvertToCharArray(m_strUserName, macro.szUserName, 32u);
			macro.nPriority = (int)m_nUserPriority;
			if (!AskNewName(&macro))
				return;
			m_macroCommand.ClearMacroData();
			m_macroCommand.SetMacroData(&macro, m_nUserPriority);
			SetDialogState(DialogState.eAdding);
		}

		private void OnEditMacro(object sender, EventArgs e)
		{
			if (m_eDialogState != DialogState.eNone)
				return;
			// The Edit check-button is unchecked at once. SetDialogState checks it again only when
			// the fetched macro arrives.
			m_btnEditMacro.Checked = false;
			e_CQ_RESULT eResult = GetRecord();
			// On success, the rest happens in OnPostGetMacro.
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				return;
			m_bCopyAfterGet = false;
			MessageBoxForError(eResult);
		}

		private void OnListDoubleClick(object sender, EventArgs e)
		{
			OnEditMacro(sender, e);
		}

		private void OnCopyMacro(object sender, EventArgs e)
		{
			if (m_eDialogState != DialogState.eNone)
				return;
			// The flag tells OnPostGetMacro to treat the fetched macro as a copy.
			m_bCopyAfterGet = true;
			OnEditMacro(sender, e);
		}

		private void OnDeleteMacro(object sender, EventArgs e)
		{
			string strName = SelectedMacroName();
			if (m_eDialogState != DialogState.eNone || strName == null)
				return;
			if (VelverioMsgBox.Show(StringTable.LoadFormattedString("IDS_MACRO_DELETE", strName), StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) != DialogResult.Yes)
				return;
			// The state is set before the request so the reply is recognized as a deletion, and it
			// is reset if the request cannot be sent.
			SetDialogState(DialogState.eDeleting);
			e_CQ_RESULT eResult = RequestSetRecord(false, e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord);
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				SetDialogState(DialogState.eNone);
				MessageBoxForError(eResult);
			}
		}

		private void OnSaveMacro(object sender, EventArgs e)
		{
			SaveMacro();
		}

		private void OnCancelMacro(object sender, EventArgs e)
		{
			// Drops the change, empties the command editor and returns to idle.
			DropModification();
			m_macroCommand.ClearMacroData();
			SetDialogState(DialogState.eNone);
		}

		/// <summary>Close waits until the command editors' site trees are ended, then closes the settings and the dialog.</summary>
		private void OnClose(object sender, EventArgs e)
		{
			// Disabled so a second click cannot start another close while the trees are ending.
			m_btnClose.Enabled = false;
			// A false result means there is nothing to wait for, so the close goes on at once;
			// otherwise it continues through the terminate callback.
			if (!m_macroCommand.Terminate())
				OnMacroCommandTerminated();
		}

		private void OnMacroCommandTerminated()
		{
			// On success, OnDeactivateEx closes the dialog; if deactivation fails, the dialog
			// closes here.
			if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
				Close();
		}
		#endregion

		/// <summary>Adds the macro being edited (its name is new).</summary>
		private e_CQ_RESULT AddRecord(bool bKeepLocked)
		{
			// The same as SaveRecord.
			return SaveRecord();
		}

		private unsafe void MessageBoxForError(e_CQ_RESULT eResult)
		{
			string strText = null;
			MessageBoxIcon eIcon;
			// Whether a macro is being edited is passed through, and no box is shown while the
			// dialog is force-closing.
			GetMessageBoxParams(eResult, m_eDialogState != DialogState.eNone, false, &strText, &eIcon);
			if (strText != null && !IsForceClosingMode())
				VelverioMsgBox.Show(strText, m_dialogTitle, MessageBoxButtons.OK, eIcon, this);
		}

		/// <summary>Asks a name that none of the listed macros has, and writes it into the record.</summary>
		private unsafe bool AskNewName(s_QS_Macro* pMacro)
		{
			// The names currently listed are handed to the dialog, which is given them to keep the
			// new name from matching an existing one.
			List<string> names = new List<string>();
			foreach (ListViewItem item in m_macroListView.Items)
				names.Add(item.Text);
			using (m_hInputMacroName = new InputMacroName(m_hAttributes, this, names))
			{
				bool bOk = m_hInputMacroName.ShowDialog(this) == DialogResult.OK;
				if (bOk)
					VelverioStringTable.ConvertToCharArray(m_hInputMacroName.MacroName, pMacro->szName, 32u);
				// The field is cleared before the using block disposes the dialog.
				m_hInputMacroName = null;
				return bOk;
			}
		}

		private string SelectedMacroName()
		{
			return m_macroListView.SelectedItems.Count == 0 ? null : m_macroListView.SelectedItems[0].Text;
		}

		/// <summary>While a macro is added or changed only its commands can be edited; else the list and its buttons.</summary>
		private void SetDialogState(DialogState eState)
		{
			m_eDialogState = eState;
			bool bEditing = eState == DialogState.eAdding || eState == DialogState.eModifying;
			// Edit, Copy and Delete work only when idle and with a macro selected.
			bool bSelected = m_macroListView.SelectedItems.Count != 0 && eState == DialogState.eNone;
			// While adding or modifying, only the command editor is enabled; in every other state
			// only the list is.
			m_macroCommand.Enabled = bEditing;
			m_macroListView.Enabled = !bEditing;
			m_btnAddMacro.Checked = eState == DialogState.eAdding;
			m_btnEditMacro.Checked = eState == DialogState.eModifying;
			m_btnAddMacro.Enabled = eState == DialogState.eNone;
			m_btnEditMacro.Enabled = m_btnDeleteMacro.Enabled = m_btnCopyMacro.Enabled = bSelected;
		}
	}
}
