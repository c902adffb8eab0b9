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
	/// event (eOperationEvent) that picks the next state, until the operation ends. The list of collections is the
	/// settings' list (asked right after the activation); a set is renamed in place in the list.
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
					// The settings ask their list right after the activation (RequestGetList); its reply ends this state.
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

		/// <summary>Opens the selected set's name for editing; OnAfterLabelEdit saves it.</summary>
		private void OnRenameClusterClick(object sender, EventArgs e)
		{
			if (m_ListOfSets.SelectedIndices.Count == 1)
				m_ListOfSets.EditItem(m_ListOfSets.SelectedIndices[0]);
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

		/// <summary>A set's new name is saved (the list keeps the old one if the site refuses it).</summary>
		private unsafe void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			s_QS_MoreInfoGetClusterSettings* pSettings = (s_QS_MoreInfoGetClusterSettings*)m_pMoreInfoGetClusterSettings;
			if (e.Label == null || pSettings == null || e.Item < 0 || e.Item >= pSettings->nCollections)
				return;
			s_QS_ClusterCollection* pCollection = pSettings->pCollections + e.Item;
			if (e.Label == new string(pCollection->Name))
				return;
			sbyte* szName = NativeArena.NewString(e.Label);
			InitializeEditCollection(szName, &pCollection->Identifier);
			NativeArena.Free(szName);
			m_nRenamedSet = e.Item;
			DataHasBeenModified(false);
			ModifyCurrentRecord(true);
		}

		private int m_nRenamedSet = -1;

		protected override unsafe e_CQ_RESULT RequestGetList()
		{
			return QsApi.Settings_GetClusterSettings(m_pCqxSettings, OnReplyGetClusterSettings) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>The collections have come: they fill the list and end the list state.</summary>
		public override unsafe void OnReplyGetClusterSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterSettings* pMoreInfo)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
				{
					if (m_pMoreInfoGetClusterSettings != null)
						Module1.nij(m_pRecorder, 0x906, m_pMoreInfoGetClusterSettings);
					m_pMoreInfoGetClusterSettings = pMoreInfo;
					m_ListOfSets.Items.Clear();
					for (uint i = 0; i < pMoreInfo->nCollections; i++)
						m_ListOfSets.Items.Add(new string(pMoreInfo->pCollections[i].Name));
				}
				else
					SetErrorResult(MQS_RESULT.MQS_ERROR, RecordStatus.ListOfCollections);
				OnGetList(eResult);
				if (m_eCurrentState == eOperationState.stGetListOfCollections)
					OnNextEvent(eResult == e_CQ_RESULT.eCQ_SUCCEED ? eOperationEvent.evSucceeded : eOperationEvent.evFailed);
			}));
		}

		/// <summary>The collections are the whole record (the list): it is there at once.</summary>
		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			OnGetRecord(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>Saves the set being renamed (m_pEditClusterCollection).</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			return QsApi.Settings_SetClusterCollection(m_pCqxSettings, (s_QS_UpdateClusterCollection*)m_pEditClusterCollection, OnReplyRenameCollection) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>A renamed set keeps its new name; a refused one gets its old name back.</summary>
		private unsafe void OnReplyRenameCollection(e_CQ_RESULT eResult)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				s_QS_ClusterCollection* pCollection = ((s_QS_MoreInfoGetClusterSettings*)m_pMoreInfoGetClusterSettings)->pCollections + m_nRenamedSet;
				if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
					Module1.strncpy(pCollection->Name, ((s_QS_UpdateClusterCollection*)m_pEditClusterCollection)->Name, 255);
				else
					m_ListOfSets.Items[m_nRenamedSet].Text = new string(pCollection->Name);
				OnSetRecord(eResult);
			}));
		}
	}
}
