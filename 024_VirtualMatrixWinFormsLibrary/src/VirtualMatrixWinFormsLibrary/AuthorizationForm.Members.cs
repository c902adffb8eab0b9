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
	/// do, two groups side by side). The SDK stand-in serves no authorization groups, so the requests answer
	/// unsupported.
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

		protected override e_CQ_RESULT RequestGetList()
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}

		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}
	}
}
