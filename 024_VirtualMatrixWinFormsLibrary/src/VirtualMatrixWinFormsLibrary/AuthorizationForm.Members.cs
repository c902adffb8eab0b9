using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the authorization dialog (the actions each group may
	/// do: the actions grid names them, the groups grid has a column per group). The list is the site's
	/// authorization groups; the record each group's actions, which the grid turns on or off in place and OK saves.
	/// </summary>
	public partial class AuthorizationForm
	{
		private IContainer components = null;
		private List<IntPtr> m_aGroupActionsList = new List<IntPtr>();
		private unsafe s_QS_MoreInfoGetListOfGroups* m_pMoreInfoListOfGroups;
		private bool m_bSortGroups;
		private VirtualMatrixWinFormsLibrary.ActionGridCtrl m_ActionsgridLeft;
		private VirtualMatrixWinFormsLibrary.ActionGridCtrl m_ActionsgridRight;
		private VelverioShadeButton m_btnSave;
		private VelverioShadeButton m_btnOk;
		private VelverioShadeButton m_btnCancel;
		private VelverioShadeButton m_btnExportActions;
		private VelverioShadeButton m_btnDuplicateAuthorizations;
		private VelverioShadeButton m_btnUndo;
		private CheckBox m_chkSort;

		public unsafe AuthorizationForm(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
			: base(pRecorder, true, bReadOnly, hAttributes, strTitle)
		{
			InitializeComponent();
			m_ActionsgridLeft.SetNextCtrl(m_ActionsgridRight);
			m_ActionsgridRight.SetNextCtrl(m_ActionsgridLeft);
			m_ActionsgridLeft.OnGridModified += OnGridModified;
			m_ActionsgridRight.OnGridModified += OnGridModified;
			// Exporting the actions (001's CqwExportActions) and duplicating a group have no SDK request
			// in the stand-in, so their buttons stay off.
			m_btnExportActions.Enabled = false;
			m_btnDuplicateAuthorizations.Enabled = false;
		}

		/// <summary>Releases the groups' actions and the components.</summary>
		private void snc()
		{
			FreeGroupsActions();
			if (components != null)
				components.Dispose();
		}

		/// <summary>Saves the actions and keeps the record locked for more changes.</summary>
		private void m_btnSave_Click(object sender, EventArgs e)
		{
			ModifyCurrentRecord(true);
		}

		private void OnButtonOk(object sender, EventArgs e)
		{
			ModifyCurrentRecord(false);
		}

		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>Drops the changes and gets the record again.</summary>
		private void m_btnUndo_Click(object sender, EventArgs e)
		{
			DropModification();
			m_btnSave.Enabled = false;
			m_btnUndo.Enabled = false;
			GetRecord();
		}

		private void OnButtonExportActions(object sender, EventArgs e)
		{
			VelverioMsgBox.Show(StringTable.LoadString("IDS_UNSUPPORTED"), m_dialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
		}

		private void OnButtonDuplicateGroup(object sender, EventArgs e)
		{
			VelverioMsgBox.Show(StringTable.LoadString("IDS_UNSUPPORTED"), m_dialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, this);
		}

		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			return QsApi.Settings_GetListOfGroups(m_pCqxSettings, OnReplyGetListOfAuthorizationGroups) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override unsafe void OnReplyGetListOfAuthorizationGroups(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfGroups* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					Module1.nij(m_pRecorder, 0, m_pMoreInfoListOfGroups);
					m_pMoreInfoListOfGroups = pMoreInfo;
				}
				OnGetList(eResult);
			}));
		}

		/// <summary>Asks each group's actions; the record has come when every group's reply has.</summary>
		protected override unsafe e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			FreeGroupsActions();
			m_nPendingGroups = (int)m_pMoreInfoListOfGroups->nGroups;
			if (m_nPendingGroups == 0)
				OnGetRecord(e_CQ_RESULT.eCQ_SUCCEED);
			for (int i = 0; i < m_pMoreInfoListOfGroups->nGroups; i++)
			{
				m_aGroupActionsList.Add(IntPtr.Zero);
				s_QS_GroupID groupID = new s_QS_GroupID { iGroupNr = m_pMoreInfoListOfGroups->pGroups[i].iGroupNr, iGroupSubNr = m_pMoreInfoListOfGroups->pGroups[i].iGroupSubNr };
				int nGroup = i;
				QsApi.Settings_GetGroupAuthorization(m_pCqxSettings, groupID, (r, p) => BeginInvoke(new MethodInvoker(() => OnReplyGetGroupActions(nGroup, r, p))));
			}
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		private int m_nPendingGroups;
		private e_CQ_RESULT m_eGroupsResult;

		private unsafe void OnReplyGetGroupActions(int nGroup, e_CQ_RESULT eResult, s_QS_MoreInfoGetGroupAuthorization* pMoreInfo)
		{
			if (nGroup >= m_aGroupActionsList.Count)
				return;
			m_aGroupActionsList[nGroup] = (IntPtr)pMoreInfo;
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
				m_eGroupsResult = eResult;
			if (--m_nPendingGroups > 0)
				return;
			eResult = m_eGroupsResult;
			m_eGroupsResult = e_CQ_RESULT.eCQ_SUCCEED;
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				m_ActionsgridLeft.ShowGroupsActions(m_pMoreInfoListOfGroups, m_aGroupActionsList);
				m_ActionsgridRight.ShowGroupsActions(m_pMoreInfoListOfGroups, m_aGroupActionsList);
				m_btnSave.Enabled = false;
				m_btnUndo.Enabled = false;
			}
			OnGetRecord(eResult);
		}

		/// <summary>Saves what each group may do, as the grid left it.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			s_QS_MoreInfoGetGroupAuthorization[] aGroups = new s_QS_MoreInfoGetGroupAuthorization[m_aGroupActionsList.Count];
			for (int i = 0; i < aGroups.Length; i++)
				aGroups[i] = *(s_QS_MoreInfoGetGroupAuthorization*)m_aGroupActionsList[i].ToPointer();
			return QsApi.Settings_SetGroupsAuthorization(m_pCqxSettings, aGroups, OnReplySetAuthorizationGroupActions) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		public override void OnReplySetAuthorizationGroupActions(e_CQ_RESULT eResult)
		{
			OnSetRecord(eResult);
		}

		/// <summary>Saved: OK closes the dialog, Save keeps it open with nothing left to save.</summary>
		protected override void OnModifyCurrentRecord()
		{
			m_btnSave.Enabled = false;
			m_btnUndo.Enabled = false;
			if (!IsKeepLocked())
				Close();
		}
	}
}
