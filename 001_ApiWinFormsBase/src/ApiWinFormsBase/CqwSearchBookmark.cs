/*
 * Implements a bookmark search panel. The user picks a named query dialog from the XML held in
 * m_xDocument, the panel shows one input control per bookmark condition of that dialog, and the
 * inputs plus an optional start and end time are turned into a query string by
 * CqwBookmarkUtil.GenerateXQuery. Activation and deactivation finish in posted callbacks that
 * update m_eCurrentState and raise Activated or Deactivated. OnPostFinalActivation and
 * OnQueriesSelectionChanged both read m_xDocument, so it must hold the query document before
 * either runs. The many OnReply and OnEvent members are empty virtual handlers that derived
 * classes may override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using static CqxBookmarkDatabase;
using static CqxSettings;
using ManagedUtil;
using WinFormEx;

namespace ApiWinFormsBase
{
	public partial class CqwSearchBookmark : VelverioUserControl, ISettings, IBookmarkDatabase
	{
		public event QueryDelegate OnNewQuery;
		protected void raise_OnNewQuery(object value0, IntPtr value1)
		{
			// The delegate is copied into a local before the null check, so a subscriber removed
			// between the check and the call cannot cause a call through null.
			QueryDelegate handler = null;
			handler = OnNewQuery;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}

		public event ActivatedEventHandler Activated;
		/// <summary>
		/// The second argument is a raw pointer, so handlers must be unsafe code.
		/// OnPostFinalDeactivation passes null here, so handlers must check it before reading.
		/// </summary>
		public unsafe delegate void ActivatedEventHandler(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo);
		protected unsafe void raise_Activated(e_CQ_RESULT value0, s_QS_MoreInfoGetBookmarkSettings* value1)
		{
			ActivatedEventHandler handler = null;
			handler = Activated;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}

		/// <summary>
		/// OnPostFinalDeactivation raises this event with a zero IntPtr as its second argument.
		/// </summary>
		public event ResultDelegateWithPtr Deactivated;
		protected void raise_Deactivated(e_CQ_RESULT value0, IntPtr value1)
		{
			ResultDelegateWithPtr handler = null;
			handler = Deactivated;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}

		/// <summary>
		/// In the shown code, only OnPostFinalActivation enters eActivated, and only on success.
		/// eActivating and eDeactivating are left only for eDeactivated.
		/// </summary>
		private enum CurrentState
		{
			eDeactivated,
			eActivating,
			eActivated,
			eDeactivating
		}

		private System.ComponentModel.Container components = null;

		private GroupBox m_grpListOfQueries;
		private ListBox m_QueriesList;
		private GroupBox m_grpTimeFilter;
		private GroupBox m_grpStartTime;
		private RadioButton m_RadioStartTime;
		private System.Windows.Forms.DateTimePicker m_PickerStartDate;
		private System.Windows.Forms.DateTimePicker m_PickerStartTime;
		private RadioButton m_RadioFirstBookmark;
		private GroupBox m_grpEndTime;
		private RadioButton m_RadioLastBookmark;
		private System.Windows.Forms.DateTimePicker m_PickerEndTime;
		private System.Windows.Forms.DateTimePicker m_PickerEndDate;
		private RadioButton m_RadioEndTime;

		/// <summary>
		/// Native pointers that this control holds. Null means nothing is held, and the release
		/// paths in _Dispose and OnPostSettingsDeactivated both test for null first.
		/// </summary>
		private unsafe CqxSettings* m_pCqxSettings;
		private unsafe CqxBookmarkDatabase* m_pCqxBookmarkDatabase;
		private unsafe CqRecorder* m_pRecorder;
		private unsafe s_QS_MoreInfoGetBookmarkSettings* m_pMoreInfoGetBookmarkSettings;
		private VelverioUserControlBuilder m_UserControlBuilder;
		private VelverioShadeButton m_btnSearch;

		/// <summary>
		/// Field descriptions used to look up the allowed input for each condition's field name. It
		/// starts as null.
		/// </summary>
		private List<BookmarkDbField> m_ListOfDbFields;
		private XmlDocument m_xDocument;
		/// <summary>
		/// Holds the last string built by GenerateQuery. It starts empty and each call replaces it.
		/// </summary>
		private string m_strQuery;
		/// <summary>
		/// Set to true once construction succeeds. When false, a failed activation is reported as
		/// CQ_FAILURE_DB_NOT_ACCESSIBLE instead of its own code.
		/// </summary>
		private bool m_bDbAccessible;
		private CurrentState m_eCurrentState;

		/// <summary>
		/// Any exception from InitializeComponent or from the converter registration skips the
		/// flag. The finally block then disposes the base control and the exception still
		/// propagates. This path calls base.Dispose directly, so _Dispose does not run for a
		/// half-built control.
		/// </summary>
		public unsafe CqwSearchBookmark(CqRecorder* pRecorder, VelverioAttributes hAttributes) : base(hAttributes)
		{
			m_pCqxSettings = null;
			m_pCqxBookmarkDatabase = null;
			m_pRecorder = pRecorder;
			m_pMoreInfoGetBookmarkSettings = null;
			m_ListOfDbFields = null;
			m_strQuery = "";
			m_eCurrentState = CurrentState.eDeactivated;

			bool bConstructed = false;
			try
			{
				InitializeComponent();

				m_bDbAccessible = true;

				Color BackColor = Color.White;
				m_QueriesList.BackColor = BackColor;

				Color ForeColor = Color.Black;
				m_QueriesList.ForeColor = ForeColor;

				VelverioMultiByteTextBoxConverter.Register(this);

				bConstructed = true;
			}
			finally
			{
				if (bConstructed == false)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// The attribute lets this method handle corrupted-state exceptions on the .NET Framework.
		/// The try/finally makes sure base.Dispose(true) runs even if releasing native state in
		/// _Dispose throws. A finalizer-driven call (disposing false) touches only the base class.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try { _Dispose(); }
				finally { base.Dispose(true); }
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Disposes the designer components, then hands the bookmark settings pointer to
		/// Module1.qna along with the recorder and 8050. The pointer is set to null afterwards, so
		/// a second call skips the release.
		/// </summary>
		private unsafe void _Dispose()
		{
			if (components != null)
			{
				components.Dispose();
			}

			if (m_pMoreInfoGetBookmarkSettings != null)
			{
				Module1.qna(m_pRecorder, 8050, m_pMoreInfoGetBookmarkSettings);
				m_pMoreInfoGetBookmarkSettings = null;
			}
		}

		/// <summary>
		/// This and the following reply and event handlers are empty virtual members. In this class
		/// they ignore their result and pointer arguments.
		/// </summary>
		public virtual unsafe void OnReplyGetListOfSites(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSites* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetManualRecordingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetManualRecordingSettings* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetTxDeviceMap(e_CQ_RESULT eResult, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetNetworkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetNetworkSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetNetworkSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyCheckNetworkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoCheckNetworkSettings* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetListOfNetworkAdapters(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetSELMEVIASettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetSELMEVIASettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetTimeSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetTimeSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetTimeSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetRegistrationDetails(e_CQ_RESULT eResult, s_QS_MoreInfoGetRegistrationDetails* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplySetRegistrationDetails(e_CQ_RESULT eResult, s_QS_MoreInfoSetRegistrationDetails* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetListOfMacros(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetMacro(e_CQ_RESULT eResult, s_QS_MoreInfoGetMacro* pMoreInfo)
		{
		}

		public virtual void OnReplySetMacro(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetCurrentUserDetails(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetListOfAlarmSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfAlarmSettings* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetAlarmSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmSettings* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplySetAlarmSettings(e_CQ_RESULT eResult, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoSetAlarmSettings* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetAlarmDistribution(e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmDistribution* pMoreInfo)
		{
		}

		public virtual void OnReplySetAlarmDistribution(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetListOfSchedules(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetSchedule(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedule* pMoreInfo)
		{
		}

		public virtual void OnReplySetSchedule(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetSchedulerState(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfo)
		{
		}

		public virtual void OnReplySetSchedulerState(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetListOfAuthorizationGroups(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfGroups* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetAuthorizationGroupActions(e_CQ_RESULT eResult, s_QS_MoreInfoGetGroupAuthorization* pMoreInfo)
		{
		}

		public virtual void OnReplySetAuthorizationGroupActions(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetListOfControls(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControls* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetListOfControlDrivers(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetControlSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetControlSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetControlSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetClusterSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetClusterSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetClusterCollection(e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplySetClusterCollection(e_CQ_RESULT eResult, s_QS_MoreInfoSetClusterCollection* pMoreInfo)
		{
		}

		public virtual unsafe void OnReplyGetUserInterfaceSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetUserInterfaceSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetUserInterfaceSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetAutoLoginSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetAutoLoginSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetAutoLoginSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetSSOSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSSOSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetSSOSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetVideoAnalyticsSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetCameraMaskingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetCameraMaskingSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual void OnEventSiteConnectionDown()
		{
		}

		public virtual unsafe void OnEventSchedulerStatus(e_CQ_RESULT eResult, s_QS_MoreInfoSchedulerStatus* pMoreInfo)
		{
		}

		public virtual unsafe void OnEventActionListChanged(e_CQ_RESULT eResult, s_QS_MoreInfoActionListChanged* pMoreInfo)
		{
		}

		public virtual void OnReplySetBookmarkSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetVmcConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo)
		{
		}

		public virtual void OnReplySetVmcConfiguration(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetListOfClustersInCollection(e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfoClustersInCollection)
		{
		}

		public virtual unsafe void OnReplyGetMotionRecordingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo)
		{
		}

		public virtual void OnReplySetMotionRecordingSettings(e_CQ_RESULT eResult)
		{
		}

		public virtual void OnReplySetBookmarkDatabaseConfiguration(e_CQ_RESULT eResult)
		{

		}
		public virtual void OnReplyDeleteBookmarks(e_CQ_RESULT eResult)
		{

		}
		public virtual unsafe void OnReplyAddBookmark(e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark)
		{

		}
		public virtual void OnReplyModifyBookmarks(e_CQ_RESULT eResult)
		{

		}
		public virtual unsafe void OnReplyGetCurrentBitmap(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentBitmap* pMoreInfo)
		{

		}
		public virtual unsafe void OnReplyGetBookmarkList(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreinfoGetListOfBookmarks)
		{

		}
		public virtual unsafe void OnReplyGetBookmarkCurrentFields(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
		{

		}
		public virtual void OnReplyBackupBookmarksDB(e_CQ_RESULT eResult)
		{

		}
		public virtual void OnReplyRestoreBookmarksDB(e_CQ_RESULT eResult)
		{

		}

        #region public function
		/// <summary>
		/// Returns an empty string, not null, when the list has no selection. Otherwise it returns
		/// the selected query dialog name.
		/// </summary>
		public string GetQueryName()
		{
			string sQueryName;
			if (m_QueriesList.SelectedItems.Count == 0)
			{
				sQueryName = "";
			}
			else
			{
				sQueryName = (string)m_QueriesList.SelectedItem;
			}

			return sQueryName;
		}

		/// <summary>
		/// Builds a new list on every call. Its order follows m_UserControlBuilder.Controls, which
		/// is the top-to-bottom order in which OnQueriesSelectionChanged added the inputs.
		/// </summary>
		public List<VelverioInputControl> GetDisplayedFields()
		{
			List<VelverioInputControl> lstInputControls = null;
			Control eachControl = null;
			VelverioInputControl input = null;

			lstInputControls = new List<VelverioInputControl>();
			foreach(Control control in m_UserControlBuilder.Controls)
			{
				eachControl = control;
				// The check is on the exact type rather than "is", so controls derived from
				// VelverioInputControl and the "And" labels are left out. Only plain input controls
				// reach the query.
				if (eachControl.GetType() == typeof(VelverioInputControl))
				{
					input = (VelverioInputControl)eachControl;
					lstInputControls.Add(input);                   
				}
			}
			return lstInputControls;
		}

		/// <summary>
		/// Rebuilds the condition editor for the selected query. It clears the builder, scans every
		/// QueryDialog child of the root whose QueryDialogName equals the selection, and adds an
		/// input and an "And" label for each BookmarkCondition in it. If several dialogs share the
		/// name, the conditions of all of them are stacked. A null selection matches no dialog and
		/// leaves the editor empty.
		/// </summary>
		private void OnQueriesSelectionChanged(object sender, EventArgs e)
		{
			XmlNode oRootNode = null;
			string sQueryName = null;
			XmlNodeList xQueries = null;
			XmlNode oQueryNode = null;
			XPathNavigator oNav = null;
			XmlNodeList xConditions = null;
			XmlNode oBookmarkCondition = null;
			BookmarkCondition oBmCondition = null;
			VelverioInputControl oInput = null;
			Label oLabel = null;
			Point location = new Point();

			location.X = 5;
			location.Y = 5;

			oRootNode = m_xDocument.DocumentElement; 
			sQueryName = (string)m_QueriesList.SelectedItem;
			m_UserControlBuilder.Controls.Clear();

			xQueries = oRootNode.SelectNodes("QueryDialog");
			foreach(XmlNode oNode in xQueries)
			{
				oQueryNode = oNode;
				oNav = oQueryNode.CreateNavigator();			
				// A dialog that has no QueryDialogName attribute is skipped. A new navigator is
				// created for each node, so moving it to the attribute does not affect the next
				// node.
				if (oNav.MoveToAttribute("QueryDialogName", "") && oNav.Value == sQueryName)
				{
					xConditions = oQueryNode.SelectNodes("BookmarkCondition");
					foreach(XmlNode onde in xConditions)
					{
						oBookmarkCondition = onde;
						oBmCondition = new BookmarkCondition();
						oBmCondition.FromXml(oBookmarkCondition);
						oInput = CqwBookmarkUtil.BookmarkConditionToInputControl(m_hAttributes, oBmCondition);
						// The condition's own field name decides which characters the input
						// accepts, based on m_ListOfDbFields.
						oInput.AllowedInput = CqwBookmarkUtil.GetAllowedInputForDbField(oBmCondition.sFieldName, m_ListOfDbFields);
						
						oInput.Location = location;
						m_UserControlBuilder.Controls.Add(oInput);

						oLabel = new Label();
						oLabel.Text = "And";
						oLabel.TextAlign = ContentAlignment.MiddleLeft;
						// The label sits 2 pixels right of its input and is centred on it
						// vertically. For example, with an input at Top 30 and Height 20 and a
						// label of Height 23, the label's Top is 30 + 10 - 11 = 29, using integer
						// division.
						oLabel.Left = oInput.Right + 2;
						oLabel.Top = oInput.Top + oInput.Height/2 - oLabel.Height/2;
						// The input's Tag points at its "And" label, so code holding an input can
						// reach the label that follows it.
						oInput.Tag = oLabel;
						m_UserControlBuilder.Controls.Add(oLabel);

						// Inputs are stacked with a 5-pixel gap. With heights of 20, they are
						// placed at Y = 5, 30 and 55.
						location.Y += (oInput.Height + 5);
					}
				}

			}
		}

		/// <summary>
		/// Collects the plain input controls and the time bounds and stores the generated string in
		/// m_strQuery. A bound is read only when its explicit-time radio button is checked.
		/// Otherwise it stays null, which is why the locals are ValueType and can hold either a
		/// boxed time or null.
		/// </summary>
		private void GenerateQuery()
		{
			ValueType StartTime = null;
			ValueType EndTime = null;
			List<VelverioInputControl> lstInputControls = null;

			StartTime = null;
			EndTime = null;
			lstInputControls = GetDisplayedFields();

			if (m_RadioStartTime.Checked)
			{
				StartTime = GetStartTime();
			}

			if (m_RadioEndTime.Checked)
			{
				EndTime = GetEndTime();
			}

			// The numbers and the "LocalTime" text are passed through unchanged. Their meaning
			// lies in GenerateXQuery.
			m_strQuery = CqwBookmarkUtil.GenerateXQuery(StartTime, EndTime, lstInputControls, 300, "LocalTime");
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Releases the settings pointer through Module1.lqk if one is held. It then ignores the
		/// incoming result and always posts CQ_SUCCESS to OnPostFinalDeactivation.
		/// </summary>
		private unsafe void OnPostSettingsDeactivated(e_CQ_RESULT eResult)
		{
			object[] oParams = null;

			if (m_pCqxSettings != null)
			{
				Module1.lqk(m_pCqxSettings);
				m_pCqxSettings = null;
			}

			eResult = e_CQ_RESULT.CQ_SUCCESS;
			oParams = new object[1];
			oParams[0] = (int)eResult;
			// BeginInvoke queues OnPostFinalDeactivation on the control's UI thread and returns at
			// once, so the state change and the event happen later, on that thread.
			this.BeginInvoke(new ResultDelegate(OnPostFinalDeactivation),oParams);
		}

		/// <summary>
		/// On success, each QueryDialogName in the document is appended to the list, and dialogs
		/// without that attribute are skipped. The list is not cleared first, so names already
		/// present stay.
		/// </summary>
		private unsafe void OnPostFinalActivation(e_CQ_RESULT eResult)
		{
			XmlNodeList lstQueryDialogs = null;
			XmlNode oNode = null;
			XPathNavigator oNav = null;

			if (eResult == e_CQ_RESULT.CQ_SUCCESS)
			{
				lstQueryDialogs = m_xDocument.DocumentElement.SelectNodes("QueryDialog");
				foreach(XmlNode node in lstQueryDialogs)
				{
					oNode = node;
					oNav = oNode.CreateNavigator();
					if (oNav.MoveToAttribute("QueryDialogName", ""))
					{
						m_QueriesList.Items.Add(oNav.Value);
					}
				}
			}
			if (eResult == e_CQ_RESULT.CQ_SUCCESS)
			{
				m_eCurrentState = CurrentState.eActivated;
			}
			else
			{
				// When the database was marked inaccessible, that code replaces whatever failure
				// was passed in. Either way the control returns to eDeactivated.
				if (m_bDbAccessible == false)
				{
					eResult = e_CQ_RESULT.CQ_FAILURE_DB_NOT_ACCESSIBLE;
				}
				m_eCurrentState = CurrentState.eDeactivated;
			}
			// Activated is raised in both the success and failure cases. It carries the bookmark
			// settings pointer, which may still be null.
			raise_Activated(eResult, m_pMoreInfoGetBookmarkSettings);
		}

		/// <summary>
		/// The outcome depends on the current state. eDeactivating finishes as a normal
		/// deactivation and passes the result on through Deactivated. eActivating means activation
		/// was cut short, so Activated reports a failure with a null pointer. In eActivated or
		/// eDeactivated the call does nothing.
		/// </summary>
		private unsafe void OnPostFinalDeactivation(e_CQ_RESULT eResult)
		{
			if (m_eCurrentState == CurrentState.eDeactivating)
			{
				m_eCurrentState = CurrentState.eDeactivated;

				IntPtr pMoreInfo = new IntPtr(0);

				raise_Deactivated(eResult, pMoreInfo);
			}
			else if (m_eCurrentState == CurrentState.eActivating)
			{
				m_eCurrentState = CurrentState.eDeactivated;

				// In the cut-short activation case the incoming result is not used.
				// CQ_FAILURE_DB_NOT_ACCESSIBLE is reported when the database flag is false, and
				// eCQ_UNAVAILABLE otherwise.
				if (m_bDbAccessible == false)
				{
					raise_Activated(e_CQ_RESULT.CQ_FAILURE_DB_NOT_ACCESSIBLE, null);
				}
				else
				{
					raise_Activated(e_CQ_RESULT.eCQ_UNAVAILABLE, null);
				}
			}
		}
		#endregion
        #region Windows Form Designer generated code
            /// <summary> 
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>

        private void InitializeComponent() 
        {
            System.ComponentModel.ComponentResourceManager resources = null; 
            resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwSearchBookmark));

            this.m_grpListOfQueries = new System.Windows.Forms.GroupBox();
            this.m_QueriesList = new System.Windows.Forms.ListBox();
            this.m_grpTimeFilter = new System.Windows.Forms.GroupBox();
            this.m_grpEndTime = new System.Windows.Forms.GroupBox();
            this.m_RadioLastBookmark = new System.Windows.Forms.RadioButton();
            this.m_PickerEndTime = new System.Windows.Forms.DateTimePicker();
            this.m_PickerEndDate = new System.Windows.Forms.DateTimePicker();
            this.m_RadioEndTime = new System.Windows.Forms.RadioButton();
            this.m_grpStartTime = new System.Windows.Forms.GroupBox();
            this.m_RadioFirstBookmark = new System.Windows.Forms.RadioButton();
            this.m_PickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.m_PickerStartDate = new System.Windows.Forms.DateTimePicker();
            this.m_RadioStartTime = new System.Windows.Forms.RadioButton();
            this.m_UserControlBuilder = new WinFormEx.VelverioUserControlBuilder();
            this.m_btnSearch = new WinFormEx.VelverioShadeButton();
            this.m_grpListOfQueries.SuspendLayout();
            this.m_grpTimeFilter.SuspendLayout();
            this.m_grpEndTime.SuspendLayout();
            this.m_grpStartTime.SuspendLayout();
            this.SuspendLayout();

            // 
            // m_grpListOfQueries
            // 
            this.m_grpListOfQueries.Controls.Add(this.m_QueriesList);
            this.m_grpListOfQueries.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpListOfQueries, "m_grpListOfQueries");
            this.m_grpListOfQueries.Name = "m_grpListOfQueries";
            this.m_grpListOfQueries.TabStop = false;
            // 
            // m_QueriesList
            // 
            this.m_QueriesList.FormattingEnabled = true;
            resources.ApplyResources(this.m_QueriesList, "m_QueriesList");
            this.m_QueriesList.Name = "m_QueriesList";
            this.m_QueriesList.SelectedIndexChanged += new System.EventHandler(this.OnQueriesSelectionChanged);
            // 
            // m_grpTimeFilter
            // 
            this.m_grpTimeFilter.Controls.Add(this.m_grpEndTime);
            this.m_grpTimeFilter.Controls.Add(this.m_grpStartTime);
            this.m_grpTimeFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpTimeFilter, "m_grpTimeFilter");
            this.m_grpTimeFilter.Name = "m_grpTimeFilter";
            this.m_grpTimeFilter.TabStop = false;
            // 
            // m_grpEndTime
            // 
            this.m_grpEndTime.Controls.Add(this.m_RadioLastBookmark);
            this.m_grpEndTime.Controls.Add(this.m_PickerEndTime);
            this.m_grpEndTime.Controls.Add(this.m_PickerEndDate);
            this.m_grpEndTime.Controls.Add(this.m_RadioEndTime);
            this.m_grpEndTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpEndTime, "m_grpEndTime");
            this.m_grpEndTime.Name = "m_grpEndTime";
            this.m_grpEndTime.TabStop = false;
            // 
            // m_RadioLastBookmark
            // 
            resources.ApplyResources(this.m_RadioLastBookmark, "m_RadioLastBookmark");
            this.m_RadioLastBookmark.Checked = true;
            this.m_RadioLastBookmark.Name = "m_RadioLastBookmark";
            this.m_RadioLastBookmark.TabStop = true;
            this.m_RadioLastBookmark.UseVisualStyleBackColor = true;
            this.m_RadioLastBookmark.CheckedChanged += new System.EventHandler(this.OnCheckLastBookmark);
            // 
            // m_PickerEndTime
            // 
            resources.ApplyResources(this.m_PickerEndTime, "m_PickerEndTime");
            this.m_PickerEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_PickerEndTime.Name = "m_PickerEndTime";
            this.m_PickerEndTime.ShowUpDown = true;
            // 
            // m_PickerEndDate
            // 
            resources.ApplyResources(this.m_PickerEndDate, "m_PickerEndDate");
            this.m_PickerEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_PickerEndDate.Name = "m_PickerEndDate";
            // 
            // m_RadioEndTime
            // 
            resources.ApplyResources(this.m_RadioEndTime, "m_RadioEndTime");
            this.m_RadioEndTime.Name = "m_RadioEndTime";
            this.m_RadioEndTime.UseVisualStyleBackColor = true;
            this.m_RadioEndTime.CheckedChanged += new System.EventHandler(this.OnCheckToTime);
            // 
            // m_grpStartTime
            // 
            this.m_grpStartTime.Controls.Add(this.m_RadioFirstBookmark);
            this.m_grpStartTime.Controls.Add(this.m_PickerStartTime);
            this.m_grpStartTime.Controls.Add(this.m_PickerStartDate);
            this.m_grpStartTime.Controls.Add(this.m_RadioStartTime);
            this.m_grpStartTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_grpStartTime, "m_grpStartTime");
            this.m_grpStartTime.Name = "m_grpStartTime";
            this.m_grpStartTime.TabStop = false;
            // 
            // m_RadioFirstBookmark
            // 
            resources.ApplyResources(this.m_RadioFirstBookmark, "m_RadioFirstBookmark");
            this.m_RadioFirstBookmark.Checked = true;
            this.m_RadioFirstBookmark.Name = "m_RadioFirstBookmark";
            this.m_RadioFirstBookmark.TabStop = true;
            this.m_RadioFirstBookmark.UseVisualStyleBackColor = true;
            this.m_RadioFirstBookmark.CheckedChanged += new System.EventHandler(this.OnCheckFirstBookmark);
            // 
            // m_PickerStartTime
            // 
            resources.ApplyResources(this.m_PickerStartTime, "m_PickerStartTime");
            this.m_PickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_PickerStartTime.Name = "m_PickerStartTime";
            this.m_PickerStartTime.ShowUpDown = true;
            // 
            // m_PickerStartDate
            // 
            resources.ApplyResources(this.m_PickerStartDate, "m_PickerStartDate");
            this.m_PickerStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_PickerStartDate.Name = "m_PickerStartDate";
            // 
            // m_RadioStartTime
            // 
            resources.ApplyResources(this.m_RadioStartTime, "m_RadioStartTime");
            this.m_RadioStartTime.Name = "m_RadioStartTime";
            this.m_RadioStartTime.UseVisualStyleBackColor = true;
            this.m_RadioStartTime.CheckedChanged += new System.EventHandler(this.OnCheckFromTime);
            // 
            // m_UserControlBuilder
            // 
            resources.ApplyResources(this.m_UserControlBuilder, "m_UserControlBuilder");
            this.m_UserControlBuilder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_UserControlBuilder.Name = "m_UserControlBuilder";
            // 
            // m_btnSearch
            // 
            resources.ApplyResources(this.m_btnSearch, "m_btnSearch");
            this.m_btnSearch.Name = "m_btnSearch";
            this.m_btnSearch.UseVisualStyleBackColor = true;
            this.m_btnSearch.Click += new System.EventHandler(this.OnButtonSearch);
            // 
            // CqwSearchBookmark
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnSearch);
            this.Controls.Add(this.m_UserControlBuilder);
            this.Controls.Add(this.m_grpTimeFilter);
            this.Controls.Add(this.m_grpListOfQueries);
            this.Name = "CqwSearchBookmark";

            this.m_grpListOfQueries.ResumeLayout(false);
            this.m_grpTimeFilter.ResumeLayout(false);
            this.m_grpEndTime.ResumeLayout(false);
            this.m_grpEndTime.PerformLayout();
            this.m_grpStartTime.ResumeLayout(false);
            this.m_grpStartTime.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

}
