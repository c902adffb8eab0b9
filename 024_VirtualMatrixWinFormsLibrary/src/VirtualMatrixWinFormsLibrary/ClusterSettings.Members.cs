using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and request state machine of the cluster sets dialog. An operation
	/// (Status) runs its states (eOperationState) one after another; each state's request answers with an
	/// event (eOperationEvent) that picks the next state, until the operation ends. The SDK stand-in serves no
	/// cluster collections, so the list request answers unsupported and the list stays empty.
	/// </summary>
	public partial class ClusterSettings
	{
		private enum Status { statusReady, statusActivate, statusForceClosing }
		private enum eOperationState { stReady, stActivateBaseSettings, stGetListOfCollections, stDeactivateBaseSettings, stOperationEnd, stOperationEndError }
		private enum eOperationEvent { evSucceeded, evFailed }
		private enum RecordStatus { UndefinedRecordStatus, ListOfCollections }

		private IContainer components = null;
		private VelverioShadeButton m_ButtonClose;
		private GroupBox m_ClusterSetFrame;
		private VelverioShadeButton m_ButtonEditSet;
		private VelverioShadeButton m_ButtonSetWorkingSet;
		private VelverioListViewEdit m_ListOfSets;
		private VelverioShadeButton m_ButtonDelete;
		private VelverioShadeButton m_ButtonRename;
		private VelverioShadeButton m_ButtonAdd;
		private Label m_TextNote;

		private int m_iMainThreadID;
		private string m_sClusterTypeName;
		private bool m_bIsNucleus;
		private unsafe void* m_pEditClusterCollection;
		private unsafe void* m_pMoreInfoGetClusterSettings;
		private MQS_RESULT m_mqsFirstError;
		private RecordStatus m_RecordStatus;
		private Status m_Status;
		private eOperationState m_eCurrentState;

		public unsafe ClusterSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, bool bIsNucleus)
			: base(pRecorder, false, bReadOnly, hAttributes, StringTable.LoadString("IDS_CLUSTER_SETS"))
		{
			m_bIsNucleus = bIsNucleus;
			m_sClusterTypeName = StringTable.LoadString("IDS_CLUSTER_SETS");
			m_pEditClusterCollection = NativeArena.Alloc(sizeof(s_QS_UpdateClusterCollection));
			InitializeComponent();
		}

		private unsafe void ReleaseUnmanagedResources()
		{
			if (m_pEditClusterCollection != null)
			{
				NativeArena.Free(m_pEditClusterCollection);
				m_pEditClusterCollection = null;
			}
			if (components != null)
				components.Dispose();
		}

		private void ReleaseItemsData()
		{
			foreach (ListViewItem item in m_ListOfSets.Items)
				item.Tag = null;
		}

		/// <summary>Rename, delete, edit and set-as-working need one selected set.</summary>
		private void SetButtonsState()
		{
			bool bSelected = m_Status == Status.statusReady && m_ListOfSets.SelectedItems.Count == 1 && !IsReadOnly();
			m_ButtonRename.Enabled = bSelected;
			m_ButtonDelete.Enabled = bSelected;
			m_ButtonSetWorkingSet.Enabled = bSelected;
			m_ButtonEditSet.Enabled = bSelected;
			m_ButtonAdd.Enabled = m_Status == Status.statusReady && !IsReadOnly();
		}

		private void CreateNewState(eOperationState eState)
		{
			m_eCurrentState = eState;
			OnNextState();
		}

		/// <summary>Starts the request of the current state; its reply comes through OnNextEvent.</summary>
		private void OnNextState()
		{
			switch (m_eCurrentState)
			{
				case eOperationState.stActivateBaseSettings:
					if (ActivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
						OnNextEvent(eOperationEvent.evFailed);
					break;
				case eOperationState.stGetListOfCollections:
					// The SDK stand-in has no cluster collection request.
					SetErrorResult(MQS_RESULT.MQS_UNSUPPORTED, RecordStatus.ListOfCollections);
					OnNextEvent(eOperationEvent.evFailed);
					break;
				case eOperationState.stDeactivateBaseSettings:
					if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
						OnNextEvent(eOperationEvent.evFailed);
					break;
				case eOperationState.stOperationEnd:
				case eOperationState.stOperationEndError:
					OnOperationEnd();
					break;
			}
		}

		/// <summary>The reply of the current state's request: picks and starts the next state.</summary>
		private void OnNextEvent(eOperationEvent eEvent)
		{
			eOperationState eNextState;
			bool bOk = eEvent == eOperationEvent.evSucceeded;
			switch (m_Status)
			{
				case Status.statusActivate:
					if (m_eCurrentState == eOperationState.stActivateBaseSettings)
						eNextState = bOk ? eOperationState.stGetListOfCollections : eOperationState.stOperationEndError;
					else
						eNextState = bOk ? eOperationState.stOperationEnd : eOperationState.stOperationEndError;
					break;
				case Status.statusForceClosing:
					eNextState = eOperationState.stOperationEnd;
					break;
				default:
					eNextState = GetNextReadyState(m_eCurrentState, eEvent);
					break;
			}
			UpdateGUI(eEvent, eNextState);
			CreateNewState(eNextState);
		}

		private void OnOperationEnd()
		{
			Status eStatus = m_Status;
			MQS_RESULT eError = m_mqsFirstError;
			StopWaitBox();
			m_Status = Status.statusReady;
			m_eCurrentState = eOperationState.stReady;
			SetButtonsState();
			if (eStatus == Status.statusForceClosing)
				Close();
			else if (eError == MQS_RESULT.MQS_UNSUPPORTED)
				ShowUnsupported();
		}

		private void ShowUnsupported()
		{
			VelverioMsgBox.Show(StringTable.LoadString("IDS_UNSUPPORTED"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information, this);
		}

		protected override void OnActivateEx(e_CQ_RESULT eResult)
		{
			if (m_eCurrentState == eOperationState.stActivateBaseSettings)
				OnNextEvent(eResult == e_CQ_RESULT.eCQ_SUCCEED ? eOperationEvent.evSucceeded : eOperationEvent.evFailed);
		}

		protected override void OnDeactivateEx(e_CQ_RESULT eResult)
		{
			if (m_eCurrentState == eOperationState.stDeactivateBaseSettings)
				OnNextEvent(eResult == e_CQ_RESULT.eCQ_SUCCEED ? eOperationEvent.evSucceeded : eOperationEvent.evFailed);
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			OnOperationEndForceClosing();
		}

		// Adding, renaming, deleting, editing and choosing the working set change the site's cluster
		// collections, which the SDK stand-in does not serve.
		private void OnAddClusterClick(object sender, EventArgs e)
		{
			ShowUnsupported();
		}

		private void OnRenameClusterClick(object sender, EventArgs e)
		{
			ShowUnsupported();
		}

		private void OnDeleteClusterClick(object sender, EventArgs e)
		{
			ShowUnsupported();
		}

		private void OnEditClusterClick(object sender, EventArgs e)
		{
			ShowUnsupported();
		}

		private void OnSetWorkingClusterClick(object sender, EventArgs e)
		{
			ShowUnsupported();
		}

		private void OnGroupListDoubleClick(object sender, EventArgs e)
		{
			if (m_ListOfSets.SelectedItems.Count == 1)
				ShowUnsupported();
		}

		private void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			e.CancelEdit = true;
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
