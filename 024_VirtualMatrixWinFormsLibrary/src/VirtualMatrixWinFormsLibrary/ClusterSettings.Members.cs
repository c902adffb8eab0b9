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
	/// settings' list (asked right after the activation); a set is added or renamed in place in the list, deleted or
	/// made the working set (shown in bold), each change followed by the list again.
	/// </summary>
	public partial class ClusterSettings
	{
		private enum Status { statusReady, statusActivate, statusForceClosing, statusSetCollection }
		private enum eOperationState { stReady, stActivateBaseSettings, stGetListOfCollections, stSetCollection, stDeactivateBaseSettings, stOperationEnd, stOperationEndError }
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
		private e_QS_SetRequest m_eSetRequest;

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
					// The settings ask their list right after the activation (RequestGetList); after a change it is asked
					// again. Its reply ends this state.
					if (m_Status == Status.statusSetCollection && GetList() != e_CQ_RESULT.eCQ_SUCCEED)
						OnNextEvent(eOperationEvent.evFailed);
					break;
				case eOperationState.stSetCollection:
					DataHasBeenModified(m_eSetRequest == e_QS_SetRequest.eQS_SetRequest_Add);
					if (ModifyCurrentRecord(true) != e_CQ_RESULT.eCQ_SUCCEED)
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
				case Status.statusSetCollection:
					// Whatever the site answered, the list is got again.
					if (m_eCurrentState == eOperationState.stSetCollection)
						eNextState = eOperationState.stGetListOfCollections;
					else
						eNextState = bOk ? eOperationState.stOperationEnd : eOperationState.stOperationEndError;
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

		/// <summary>Starts a change of the site's collections (m_pEditClusterCollection): the set request, then the list again.</summary>
		private void StartSetCollection(e_QS_SetRequest eSetRequest)
		{
			m_eSetRequest = eSetRequest;
			CreateNewStatus(Status.statusSetCollection, eOperationState.stSetCollection);
		}

		/// <summary>The selected set's identifier in m_pEditClusterCollection, without a name.</summary>
		private unsafe bool InitializeSelectedCollection()
		{
			s_QS_MoreInfoGetClusterSettings* pSettings = (s_QS_MoreInfoGetClusterSettings*)m_pMoreInfoGetClusterSettings;
			if (m_ListOfSets.SelectedIndices.Count != 1 || pSettings == null || m_ListOfSets.SelectedIndices[0] >= pSettings->nCollections)
				return false;
			InitializeEditCollection(null, &pSettings->pCollections[m_ListOfSets.SelectedIndices[0]].Identifier);
			return true;
		}

		/// <summary>A new row whose name is edited in place; OnAfterLabelEdit adds it.</summary>
		private void OnAddClusterClick(object sender, EventArgs e)
		{
			EditName(m_ListOfSets.Items.Add(""));
		}

		/// <summary>Opens the selected set's name for editing; OnAfterLabelEdit saves it.</summary>
		private void OnRenameClusterClick(object sender, EventArgs e)
		{
			if (m_ListOfSets.SelectedIndices.Count == 1)
				EditName(m_ListOfSets.SelectedItems[0]);
		}

		/// <summary>Opens the set's name in the list's label edit: BeginEdit reaches VelverioListViewEdit.OnBeforeLabelEdit,
		/// which opens its box for a label edit (Return or leaving the box ends it through OnAfterLabelEdit). Mono's BeginEdit
		/// focuses a label box of its own first and ends it when the list's box takes the focus, focusing the list: the
		/// list's selection is dropped first (the box's leave ends no label edit without one), and EditItem gives the box
		/// the focus with its text selected. The label edit is on for this call only: on, Mono begins one at a click on
		/// a row and fails in it.</summary>
		private void EditName(ListViewItem item)
		{
			m_ListOfSets.Unselect();
			m_ListOfSets.LabelEdit = true;
			item.BeginEdit();
			m_ListOfSets.LabelEdit = false;
			m_ListOfSets.EditItem(item.Index);
		}

		private void OnDeleteClusterClick(object sender, EventArgs e)
		{
			if (InitializeSelectedCollection())
				StartSetCollection(e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord);
		}

		// A set's contents have no editor here.
		private void OnEditClusterClick(object sender, EventArgs e)
		{
			ShowUnsupported();
		}

		/// <summary>The selected set becomes the working set (UpdateMask 1).</summary>
		private unsafe void OnSetWorkingClusterClick(object sender, EventArgs e)
		{
			if (!InitializeSelectedCollection())
				return;
			((s_QS_UpdateClusterCollection*)m_pEditClusterCollection)->UpdateMask = 1;
			StartSetCollection(e_QS_SetRequest.eQS_SetRequest_Modify);
		}

		private void OnGroupListDoubleClick(object sender, EventArgs e)
		{
			if (m_ListOfSets.SelectedItems.Count == 1)
				ShowUnsupported();
		}

		/// <summary>A set's new name is saved, or the new row's name added (the list comes again, with the old
		/// names if the site refuses it).</summary>
		private unsafe void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			s_QS_MoreInfoGetClusterSettings* pSettings = (s_QS_MoreInfoGetClusterSettings*)m_pMoreInfoGetClusterSettings;
			if (e.Label == null || pSettings == null || e.Item < 0 || e.Item > pSettings->nCollections)
				return;
			bool bAdding = e.Item == pSettings->nCollections;
			s_QS_ClusterCollection* pCollection = pSettings->pCollections + e.Item;
			if (!bAdding && e.Label == new string(pCollection->Name))
				return;
			sbyte* szName = NativeArena.NewString(e.Label);
			InitializeEditCollection(szName, bAdding ? null : &pCollection->Identifier);
			NativeArena.Free(szName);
			StartSetCollection(bAdding ? e_QS_SetRequest.eQS_SetRequest_Add : e_QS_SetRequest.eQS_SetRequest_Modify);
		}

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
					m_ListOfSets.Unselect();
					for (uint i = 0; i < pMoreInfo->nCollections; i++)
					{
						ListViewItem item = m_ListOfSets.Items.Add(new string(pMoreInfo->pCollections[i].Name));
						if (pMoreInfo->pCollections[i].bWorking != 0)
							item.Font = new System.Drawing.Font(m_ListOfSets.Font, System.Drawing.FontStyle.Bold);
					}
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

		/// <summary>Adds, changes or deletes the set in m_pEditClusterCollection.</summary>
		protected override unsafe e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			return QsApi.Settings_SetClusterCollection(m_pCqxSettings, (s_QS_UpdateClusterCollection*)m_pEditClusterCollection, m_eSetRequest, OnReplySetCollection) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_VALID;
		}

		/// <summary>The change's answer (a refusal is said) ends the set state.</summary>
		private void OnReplySetCollection(e_CQ_RESULT eResult)
		{
			BeginInvoke(new MethodInvoker(() =>
			{
				OnSetRecord(eResult);
				OnNextEvent(eResult == e_CQ_RESULT.eCQ_SUCCEED ? eOperationEvent.evSucceeded : eOperationEvent.evFailed);
			}));
		}
	}
}
