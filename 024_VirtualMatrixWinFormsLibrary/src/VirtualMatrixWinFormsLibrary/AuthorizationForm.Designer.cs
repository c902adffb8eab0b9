using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.ComponentModel;
using System.Windows.Forms;
using WinFormEx;
using LorraVel.ManagedUtil;


namespace VirtualMatrixWinFormsLibrary
{
	public partial class AuthorizationForm : ApiWinFormsBase.CqwSettings
	{
		public ActionGridCtrl GetRightActionGridCtrl() { return m_ActionsgridRight; }
		public ActionGridCtrl GetLeftActionGridCtrl() { return m_ActionsgridLeft; }

		public unsafe s_QS_MoreInfoGetListOfGroups* GetListOfGroups() { return m_pMoreInfoListOfGroups; }


		private void OnGridModified()
		{
			DataHasBeenModified(false);
			m_btnSave.Enabled = true;
			m_btnUndo.Enabled = true;
		}

		private unsafe void FreeGroupsActions()
		{
			// we must free all the structures
			foreach (IntPtr ptrStr in m_aGroupActionsList)
			{
				s_QS_MoreInfoGetGroupAuthorization* pGroupAuth = (s_QS_MoreInfoGetGroupAuthorization*)ptrStr.ToPointer();
				if (pGroupAuth != null)
					Module1.nij(m_pRecorder, 2216u, pGroupAuth);
			}

			m_aGroupActionsList.Clear();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private static unsafe bool GroupComparator(s_QS_GroupSettings* g1, s_QS_GroupSettings* g2)
		{
			return Module1.strcmp(&g1->GroupName1, &g2->GroupName1) < 0 ? true : false;
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private unsafe void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = null;

			resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthorizationForm));
			m_ActionsgridLeft = new VirtualMatrixWinFormsLibrary.ActionGridCtrl(m_pRecorder, true);
			m_ActionsgridRight = new VirtualMatrixWinFormsLibrary.ActionGridCtrl(m_pRecorder, false);
			m_btnSave = new VelverioShadeButton();
			m_btnOk = new VelverioShadeButton();
			m_btnCancel = new VelverioShadeButton();
			m_btnExportActions = new VelverioShadeButton();
			m_btnDuplicateAuthorizations = new VelverioShadeButton();
			m_btnUndo = new VelverioShadeButton();
			m_chkSort = new CheckBox();
			SuspendLayout();
			// 
			// m_Actionsgrid
			// 
			resources.ApplyResources(m_ActionsgridLeft, "m_ActionsgridLeft");
			m_ActionsgridLeft.Name = "m_Actionsgrid";

			// 
			// m_ActionsgridRight
			// 
			resources.ApplyResources(m_ActionsgridRight, "m_ActionsgridRight");
			m_ActionsgridRight.Name = "m_ActionsgridRight";
			// 
			// m_btnSave
			// 
			resources.ApplyResources(m_btnSave, "m_btnSave");
			m_btnSave.Name = "m_btnSave";
			m_btnSave.UseVisualStyleBackColor = true;
			m_btnSave.Click += new EventHandler(m_btnSave_Click);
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
			// m_btnExportActions
			// 
			resources.ApplyResources(m_btnExportActions, "m_btnExportActions");
			m_btnExportActions.Name = "m_btnExportActions";
			m_btnExportActions.UseVisualStyleBackColor = true;
			m_btnExportActions.Click += new EventHandler(OnButtonExportActions);
			// 
			// m_btnDuplicateAuthorizations
			// 
			resources.ApplyResources(m_btnDuplicateAuthorizations, "m_btnDuplicateAuthorizations");
			m_btnDuplicateAuthorizations.Name = "m_btnDuplicateAuthorizations";
			m_btnDuplicateAuthorizations.UseVisualStyleBackColor = true;
			m_btnDuplicateAuthorizations.Click += new EventHandler(OnButtonDuplicateGroup);
			// 
			// m_btnUndo
			// 
			resources.ApplyResources(m_btnUndo, "m_btnUndo");
			m_btnUndo.Name = "m_btnUndo";
			m_btnUndo.UseVisualStyleBackColor = true;
			m_btnUndo.Click += new EventHandler(m_btnUndo_Click);
			// 
			// m_chkSort
			// 
			resources.ApplyResources(m_chkSort, "m_chkSort");
			m_chkSort.Name = "m_chkSort";
			m_chkSort.UseVisualStyleBackColor = true;
			m_chkSort.Click += new EventHandler(OnSort);
			// 
			// AuthorizationForm
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			ControlBox = false;
			Controls.Add(m_chkSort);
			Controls.Add(m_btnUndo);
			Controls.Add(m_btnSave);
			Controls.Add(m_btnCancel);
			Controls.Add(m_btnExportActions);
			Controls.Add(m_btnDuplicateAuthorizations);
			Controls.Add(m_btnOk);
			Controls.Add(m_ActionsgridLeft);
			Controls.Add(m_ActionsgridRight);
			
			FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "AuthorizationForm";
			ShowInTaskbar = false;
			this.Load += new EventHandler(AuthorizationForm_Load);

			ResumeLayout(false);
			PerformLayout();
		}

		void AuthorizationForm_Load(object sender, EventArgs e)
		{
			if (m_bSortGroups)
				m_chkSort.Checked = true;

			e_CQ_RESULT cqr = ActivateEx();
			if (cqr != e_CQ_RESULT.eCQ_SUCCEED)
			{
				Close();
			}
		}

		void OnSort(object sender, EventArgs e)
		{
			DataHasBeenModified(false);
			m_btnSave.Enabled = true;
			m_btnUndo.Enabled = true;

		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					snc();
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
	}
}
