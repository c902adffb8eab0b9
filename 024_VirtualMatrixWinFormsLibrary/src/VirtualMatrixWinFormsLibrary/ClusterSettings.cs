/*
 * Drives a cluster-set dialog. On load it sets up a one-column editable list view, disables the
 * set buttons until an item is selected, shows a wait box and starts the activation status at
 * stActivateBaseSettings. Each status change goes through CreateNewStatus, which clears the
 * first-error record that SetErrorResult fills, so each status keeps only its first error. Native
 * structures are handled through raw pointers and the Module1 memory routines. Event results that
 * arrive as boxed integers are turned into eOperationEvent values and passed to OnNextEvent.
 * Force-closing stops the wait box, releases any pending info block and restarts in force-closing
 * status at stDeactivateBaseSettings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;


[assembly: SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "VirtualMatrixWinFormsLibrary.ClusterSettings.#OnTrigger(System.ValueType)", Justification = "ICR-0043-State Machine:We are using a state machine")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "VirtualMatrixWinFormsLibrary.ClusterSettings.#OnNextState()", Justification = "ICR-0043-State Machine:We are using a state machine")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "VirtualMatrixWinFormsLibrary.ClusterSettings.#OnNextEvent(System.Object,VirtualMatrixWinFormsLibrary.ClusterSettings/eOperationEvent)", Justification = "ICR-0043-State Machine:We are using a state machine")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "VirtualMatrixWinFormsLibrary.ClusterSettings.#GetNextReadyState(VirtualMatrixWinFormsLibrary.ClusterSettings/eOperationState,VirtualMatrixWinFormsLibrary.ClusterSettings/eOperationEvent)", Justification = "ICR-0043-State Machine:We are using a state machine")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "VirtualMatrixWinFormsLibrary.ClusterSettings.#OnCancelRequest()", Justification = "ICR-0043-State Machine:We are using a state machine")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "VirtualMatrixWinFormsLibrary.ClusterSettings.#OnCancelRequest(VirtualMatrixWinFormsLibrary.ClusterSettings/eOperationState)", Justification = "ICR-0043-State Machine:We are using a state machine")]
[assembly: SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
[assembly: SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// Dialog for managing the list of cluster sets.
    /// </summary>
    public partial class ClusterSettings : CqwSettings
    {
        /// <summary>
        /// Releases the managed resources of the dialog.
        /// </summary>
        private void ReleaseManagedResources()
        {
            // Both disposal paths therefore release unmanaged resources, and the managed path adds
            // nothing beyond that.
            ReleaseUnmanagedResources();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // True means the call came from Dispose() rather than a finalizer, so managed members
            // may still be touched.
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
                }
                finally
                {
                    // The finally block makes sure the base form is disposed even if releasing the
                    // resources throws.
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// This function sets the settings components to its default startup state.
        /// This function is called when the dialog gets loaded.
        /// </summary>
        private void ClusterSettings_Load(object sender, EventArgs e)
        {
            // Stores the managed thread id of the thread that loads the form.
            m_iMainThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

            m_ListOfSets.MultiSelect = false;
            m_ListOfSets.View = System.Windows.Forms.View.Details;
            m_ListOfSets.FullRowSelect = true;
            m_ListOfSets.GridLines = true;

            // These values override the designer settings, which had DisplayEditOnItemSelect true
            // and MaxLength int.MaxValue, so names are capped at 32 characters.
            m_ListOfSets.DisplayEditOnItemSelect = false;
            m_ListOfSets.MaxLength = 32;

            // Leaves room for a vertical scroll bar so the single column does not cause a
            // horizontal one. For example, a 300-pixel client width with a 17-pixel scroll bar
            // gives a 283-pixel column.
            int iWidth = m_ListOfSets.ClientSize.Width - System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;

            m_ListOfSets.Columns.Add(m_sClusterTypeName, iWidth);

            string Text = "";
            sbyte MaxTextLength = 32;
            // The 32 here matches MaxLength above and the EM_LIMITTEXT limit in OnBeforeLabelEdit.
            m_ListOfSets.InitListViewEdit(0, Text, MaxTextLength, 0, iWidth);

            if (m_bIsNucleus)
                m_TextNote.Text = global::VirtualMatrixWinFormsLibrary.StringTable.LoadString("IDS_CLUSTER_NUCLEUS_COMMENT");

            // The set buttons stay disabled until SetButtonsState runs on a selection change.
            m_ButtonRename.Enabled = false;
            m_ButtonDelete.Enabled = false;
            m_ButtonSetWorkingSet.Enabled = false;
            m_ButtonEditSet.Enabled = false;


            // The wait box is shown before the activation status starts, and
            // OnOperationEndForceClosing stops it again.
            StartWaitBox(WinFormEx.VelverioWaitBox.Kind.WB_GETDATA);
            CreateNewStatus(Status.statusActivate, eOperationState.stActivateBaseSettings);

        }//ClusterSettings_Load

        /// <summary>
        /// Releases the data attached to the list items when the dialog is closed.
        /// </summary>
        private void ClusterSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Frees the per-item data when the dialog closes, since the list view does not free
            // it.
            ReleaseItemsData();
        }

        /// <summary>
        /// Limits the length of the text in the label edit control.
        /// </summary>
        private void OnBeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
        {
            unsafe
            {
                int result;
                IntPtr hItem = new IntPtr(0);

                IntPtr pItem = new IntPtr(0);

                // LVM_GETEDITCONTROL
                result = (int)WinFormEx.Win32Util.SendMessage(m_ListOfSets.Handle, 4120, pItem, hItem);
                // Without an edit box there is nothing to limit.
                if (result != 0)
                {
                    IntPtr hLimit = new IntPtr(0);
                    IntPtr wLimit = new IntPtr(32);
                    IntPtr hControl = new IntPtr(result);

                    // EM_LIMITTEXT
                    WinFormEx.Win32Util.SendMessage(hControl, 197, wLimit, hLimit);

                }
            }

        }//OnBeforeLabelEdit

        /// <summary>
        /// This function is called when selected item in ListView is changed.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetButtonsState();
        }
        /// <summary>
        /// Is Collection Id equal.
        /// </summary>
        private unsafe Boolean IsCollectionIDEqual(s_QS_ClusterCollectionID* pID1, s_QS_ClusterCollectionID* pID2)
        {
            Boolean bResult;

            // Compares the two identifiers byte by byte over 16 bytes, so the result is true only
            // when every byte matches.
            if (0 == Module1.memcmp(pID1, pID2, 16))
                bResult = true;
            else
                bResult = false;

            return bResult;
        }
        /// <summary>
        /// Initializing Edit Collection.
        /// </summary>
        unsafe private void InitializeEditCollection(SByte* szName, s_QS_ClusterCollectionID* pCollectionID)
        {
            // Zeroing the whole 280-byte block first means every field not set below stays zero,
            // including the Name terminator when strncpy stops at 255 bytes.
            Module1.memset(m_pEditClusterCollection, 0, 280);
            ((s_QS_UpdateClusterCollection*)m_pEditClusterCollection)->StructSize = 280;
            ((s_QS_UpdateClusterCollection*)m_pEditClusterCollection)->UpdateMask = 2;
            // A null name or null identifier leaves that field zeroed.
            if (szName != null)
                Module1.strncpy(((s_QS_UpdateClusterCollection*)m_pEditClusterCollection)->Name, szName, 255);
            if (pCollectionID != null)
                Module1.memcpy(&((s_QS_UpdateClusterCollection*)m_pEditClusterCollection)->Identifier, pCollectionID, (uint)sizeof(s_QS_ClusterCollectionID));
        }
        /// <summary>
        /// Invoke OnNextEvent() in the GUI thread.
        /// </summary>
        private void OnNextEventInternal(System.ValueType result)
        {
            // The boxed value must be unboxed as Int32, its exact type, before converting. Casting
            // the box straight to UInt32 would throw InvalidCastException.
            UInt32 res = (UInt32)(System.Int32)result;
            eOperationEvent Event = (eOperationEvent)res;
            OnNextEvent(Event);
        }
        /// <summary>
        /// Returns the next state of the state machine while it is ready.
        /// </summary>
        private eOperationState GetNextReadyState(eOperationState eCurrentState, eOperationEvent eEvent)
        {
            // This value is returned for every state and event pair.
            eOperationState eNextState = eOperationState.stOperationEndError;

            return eNextState;
        }
        /// <summary>
        /// Stores the first error result and its record status.
        /// </summary>
        private void SetErrorResult(MQS_RESULT result, RecordStatus status)
        {
            // Zero means no error has been recorded yet in this status, so later errors are
            // ignored until CreateNewStatus resets it. If A and then B arrive, A and its status
            // are kept.
            if (m_mqsFirstError == 0)
            {
                m_mqsFirstError = result;
                m_RecordStatus = status;
            }
        }
        /// <summary>
        /// Updates the GUI for the given event and next state.
        /// </summary>
        private void UpdateGUI(eOperationEvent eEvent, eOperationState eNextState)
        {
        }
        /// <summary>
        /// Create New Status.
        /// </summary>
        private void CreateNewStatus(Status eStatus, eOperationState eInitialState)
        {
            m_Status = eStatus;
            // Clearing the error record here lets SetErrorResult capture the first error of the
            // new status.
            m_mqsFirstError = 0;
            m_RecordStatus = RecordStatus.UndefinedRecordStatus;
            // The state is created only after the status and error fields are reset.
            CreateNewState(eInitialState);
        }//CreateNewStatus
        /// <summary>
        /// Force to stop the current operation and to close the settings dialog.
        /// </summary>
        unsafe private void OnOperationEndForceClosing()
        {
            StopWaitBox();
            // The pending info block is handed back to the recorder through nij and then set to
            // null, so it is not released a second time.
            if (m_pMoreInfoGetClusterSettings != null)
            {
                Module1.nij((CqRecorder*)m_pRecorder, 0x906, m_pMoreInfoGetClusterSettings);
                m_pMoreInfoGetClusterSettings = null;
            }
            m_Status = Status.statusReady;
            m_eCurrentState = eOperationState.stReady;
            m_mqsFirstError = 0;
            m_RecordStatus = RecordStatus.UndefinedRecordStatus;
            // CreateNewStatus reassigns m_Status, m_mqsFirstError and m_RecordStatus right away.
            // Only m_eCurrentState keeps its stReady value going into CreateNewState.
            CreateNewStatus(Status.statusForceClosing, eOperationState.stDeactivateBaseSettings);
        }//OnOperationEndForceClosing
    }
}
