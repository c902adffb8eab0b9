/*
 * Provides an abstract settings dialog base that sits between a WinForms window and a native
 * settings object, reached through the unmanaged pointer m_pCqxSettings. Derived dialogs implement
 * the three abstract request methods and override whichever reply and event handlers they need;
 * every handler here has an empty body, so any reply that is not overridden is dropped. Progress
 * of a request is tracked in m_eCurrentRequest, and edits are tracked by a modified flag that
 * derived code sets and clears. Result codes become message text and an icon through
 * GetMessageBoxParams. Disposal releases the timer, the component container and the native
 * settings object, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;
using LorraVel.ManagedUtil;
using UrsaMajorApiCLR;

namespace ApiWinFormsBase {
  public abstract partial class CqwSettings : VelverioWinForm, CqxSettings.ISettings {
    /// <summary>
    /// Request lifecycle state held in m_eCurrentRequest; the only transition shown here is from
    /// eDeactivatingEx, which goes to eDeactivated when the reply succeeds and back to eReady when
    /// it fails.
    /// </summary>
    protected enum eCurrentRequest {
      eDeactivated,
      eActivatingEx,
      eReady,
      eRefreshing,
      eGettingRecord,
      eActivatedErr,
      eModifyingRecord,
      eDeletingRecord,
      eAddingRecord,
      eDeactivatingEx
    }

    /// <summary>
    /// Native settings object owned by this dialog; originalDispose frees it with
    /// Module1.DeleteSettings and sets the field to null, so the release happens at most once.
    /// </summary>
    protected unsafe CqxSettings* m_pCqxSettings;
    protected unsafe CqRecorder* m_pRecorder;    
    protected string m_dialogTitle;
    /// <summary>
    /// Site description whose siteName becomes the second part of the dialog header, so it must be
    /// assigned before SetDialogHeader runs or that call dereferences null.
    /// </summary>
    protected SiteParams m_siteParams;
    protected uint m_nSiteVersion;
    /// <summary>
    /// Current request state; OnInternalFromDeactivate reads it and changes it only while it equals
    /// eDeactivatingEx.
    /// </summary>
    protected eCurrentRequest m_eCurrentRequest;

    private System.ComponentModel.Container components = null;
    private bool m_bInitiallyReadOnly = false;
    /// <summary>
    /// Defaults to true; while it stays true, the deactivate reply stops the base class wait box
    /// before it does anything else.
    /// </summary>
    private bool m_bUseWaitBox = true;
    /// <summary>
    /// Set together with m_bWeAreAdding by DataHasBeenModified and cleared together with it by
    /// DropModification; IsDataModified reports this flag alone.
    /// </summary>
    private bool m_bDataHasBeenModified;
    private bool m_bWeAreAdding;
    private bool m_bRecordLocked;
    private bool m_bReadOnly;
    private bool m_bKeepLocked;
    private bool m_bIsLocal;
    /// <summary>
    /// Disposed in originalDispose before the component container is.
    /// </summary>
    private System.Windows.Forms.Timer m_pTimer;
    /// <summary>
    /// Tick count taken by ResetLockTimer from Module1.QSR_GetTickCount.
    /// </summary>
    private ulong m_nStartTime;

    /// <summary>
    /// Derived dialogs issue their own list, get and set requests here; the U1 attributes marshal
    /// each bool as a single byte.
    /// </summary>
    abstract protected e_CQ_RESULT RequestGetList(); 
    abstract protected e_CQ_RESULT RequestGetRecord([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bReadOnly);
    abstract protected e_CQ_RESULT RequestSetRecord([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bPreviousRecord, e_QS_SetRequest eSetRequest);

    #region Event Handlers

    // List Handlers
    public virtual unsafe void OnReplyGetListOfSites(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo) { }

    // Server and System
    public virtual unsafe void OnReplyGetManualRecordingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetManualRecordingSettings* pMoreInfo) { }
    /// <summary>
    /// Reply handlers are virtual with empty bodies, so a derived dialog overrides only the replies
    /// it sends requests for, and any other reply that arrives does nothing.
    /// </summary>
    public virtual unsafe void OnReplyGetTxDeviceMap(e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo) { }

    public virtual unsafe void OnReplyGetNetworkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetNetworkSettings* pMoreInfo) { }
    public virtual void OnReplySetNetworkSettings(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyCheckNetworkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoCheckNetworkSettings* pMoreInfo) { }
    public virtual unsafe void OnReplyGetListOfNetworkAdapters(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo) { }

    public virtual unsafe void OnReplyGetSELMEVIASettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfoGetSELMEVIASettings) { }
    public virtual void OnReplySetSELMEVIASettings(e_CQ_RESULT eResult) { }

    public virtual unsafe void OnReplyGetTimeSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetTimeSettings* pMoreInfoGetTimeSettings) { }
    public virtual void OnReplySetTimeSettings(e_CQ_RESULT eResult) { }

    public virtual unsafe void OnReplyGetRegistrationDetails(e_CQ_RESULT eResult, s_QS_MoreInfoGetRegistrationDetails* pMoreInfoGetRegistrationDetails) { }
    public virtual unsafe void OnReplySetRegistrationDetails(e_CQ_RESULT eResult, s_QS_MoreInfoSetRegistrationDetails* pMoreInfoSetRegistrationDetails) { }

    // Connections
    public virtual unsafe void OnReplyGetListOfMacros(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfo) { }
    public virtual unsafe void OnReplyGetMacro(e_CQ_RESULT eResult, s_QS_MoreInfoGetMacro* pMoreInfo) { }
    public virtual void OnReplySetMacro(e_CQ_RESULT eResult) { }

    // Alarms and Schedules
    public virtual unsafe void OnReplyGetCurrentUserDetails(e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo) { }
    public virtual unsafe void OnReplyGetListOfAlarmSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfAlarmSettings* pMoreInfo) { }
    public virtual unsafe void OnReplyGetAlarmSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmSettings* pMoreInfo) { }
    public virtual unsafe void OnReplySetAlarmSettings(e_CQ_RESULT eResult, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoSetAlarmSettings* pMoreInfo) { }
    public virtual unsafe void OnReplyGetAlarmDistribution(e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmDistribution* pMoreInfo) { }
    public virtual void OnReplySetAlarmDistribution(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetListOfSchedules(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfo) { }
    public virtual unsafe void OnReplyGetSchedule(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedule* pMoreInfo) { }
    public virtual void OnReplySetSchedule(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetSchedulerState(e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfo) { }
    public virtual void OnReplySetSchedulerState(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetListOfAuthorizationGroups(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfGroups* pMoreInfo) { }
    public virtual unsafe void OnReplyGetAuthorizationGroupActions(e_CQ_RESULT eResult, s_QS_MoreInfoGetGroupAuthorization* pMoreInfoGroupActions) { }
    public virtual void OnReplySetAuthorizationGroupActions(e_CQ_RESULT eResult) { }

    // Cameras and Controls
    public virtual unsafe void OnReplyGetListOfClustersInCollection(e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfoClustersInCollection) { }
    public virtual unsafe void OnReplyGetListOfControls(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControls* pMoreInfo) { }
    public virtual unsafe void OnReplyGetListOfControlDrivers(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfoGetListOfControlDrivers) { }
    public virtual unsafe void OnReplyGetControlSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetControlSettings* pMoreInfo) { }
    public virtual void OnReplySetControlSettings(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetClusterSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterSettings* pMoreInfoGetClusterSettings) { }
    public virtual void OnReplySetClusterSettings(e_CQ_RESULT result) { }
    public virtual unsafe void OnReplyGetClusterCollection(e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo) { }
    public virtual unsafe void OnReplySetClusterCollection(e_CQ_RESULT eResult, s_QS_MoreInfoSetClusterCollection* pMoreInfo) { }

    // Application
    public virtual unsafe void OnReplyGetUserInterfaceSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetUserInterfaceSettings* pMoreInfo) { }
    public virtual void OnReplySetUserInterfaceSettings(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetAutoLoginSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetAutoLoginSettings* pMoreInfoAutoLogin) { }
    public virtual void OnReplySetAutoLoginSettings(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetSSOSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetSSOSettings* pMoreInfoSSO) { }
    public virtual void OnReplySetSSOSettings(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetVideoAnalyticsSettings* pMoreInfoVideoAnalytics) { }
    public virtual void OnReplySetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetCameraMaskingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfoGetCameraMaskingSettings) { }
    public virtual void OnReplySetCameraMaskingSettings(e_CQ_RESULT eResult) { }

    // Unsolicited Events
    public virtual unsafe void OnEventSchedulerStatus(e_CQ_RESULT eResult, s_QS_MoreInfoSchedulerStatus* pMoreInfo) { }
    /// <summary>
    /// Unsolicited events share this pattern: no request precedes them, and nothing happens unless
    /// a derived dialog overrides them.
    /// </summary>
    public virtual unsafe void OnEventActionListChanged(e_CQ_RESULT eResult, s_QS_MoreInfoActionListChanged* pMoreInfo) { }

    // Bookmarks
    public virtual unsafe void OnReplyGetBookmarkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo) { }
    public virtual void OnReplySetBookmarkSettings(e_CQ_RESULT eResult) { }

    //B-Series
    public virtual unsafe void OnReplyGetVmcConfiguration(e_CQ_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo) { }
    public virtual void OnReplySetVmcConfiguration(e_CQ_RESULT eResult) { }
    public virtual unsafe void OnReplyGetMotionRecordingSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo) { }
    public virtual void OnReplySetMotionRecordingSettings(e_CQ_RESULT eResult) { }
    #endregion

    public void SetSiteVersion(uint nSiteVersion) {
      m_nSiteVersion = nSiteVersion;
    }

    /// <summary>
    /// These delegate signatures match OnInternalFromDeactivate and OnPostToMainThreadSiteDown, so
    /// either method can be wrapped in a delegate and passed to the form's Invoke or BeginInvoke.
    /// </summary>
    private delegate void PostInternal(e_CQ_RESULT eResult);
    private delegate void PostToMainThreadEventSiteDown();

    /// <summary>
    /// Identifies the connected site. ToString returns siteName, so list controls that display
    /// items through ToString show the site by its name.
    /// </summary>
    public class SiteParams {
      public MQS_SiteType eSiteType;
      public MQS_SiteSubType eSubType;
      public MQS_SiteIDBuffer siteID;
      public MQS_IpAddressBuffer siteIP;
      public string siteName;

      public override string ToString() {
        return siteName;
      }
    }

    /// <summary>
    /// Creates the container that originalDispose later disposes.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();      
    }

    /// <summary>
    /// Both branches run the same steps: the local cleanup in originalDispose first, then
    /// base.Dispose in a finally block, so the base form is disposed even if the local cleanup
    /// throws. The native settings object is therefore also released when disposing is false.
    /// </summary>
    unsafe protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
      if (disposing) {
        try {
          originalDispose();
        }
        finally {
          base.Dispose(disposing);
        }
      }
      else {
        try {
          originalDispose();
        }
        finally {
          base.Dispose(disposing);
        }
      }
    }

    /// <summary>
    /// Releases resources in order: the timer, then the designer container, then the native
    /// settings object; each step is skipped when its field is already null.
    /// </summary>
    private unsafe void originalDispose() {
      if (m_pTimer != null)
        ((IDisposable)m_pTimer).Dispose();

      if (components != null)
        ((IDisposable)components).Dispose();

      // After this call the pointer is cleared, so nothing may use m_pCqxSettings once the
      // dialog is disposed.
      if (m_pCqxSettings != null) {
        Module1.DeleteSettings(m_pCqxSettings);
        m_pCqxSettings = null;
      }
    }

    /// <summary>
    /// Marks the data as edited and records whether the edit belongs to a new record; a later call
    /// overwrites the adding flag rather than combining with it.
    /// </summary>
    protected void DataHasBeenModified([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bWeAreAdding) {
      m_bDataHasBeenModified = true;
      m_bWeAreAdding = bWeAreAdding;
    }

    /// <summary>
    /// Clears both the modified and adding flags, so IsDataModified returns false until
    /// DataHasBeenModified is called again.
    /// </summary>
    protected void DropModification() {
      m_bDataHasBeenModified = false;
      m_bWeAreAdding = false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected bool IsDataModified() {
      bool flag;
      flag = this.m_bDataHasBeenModified;
      return flag;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected virtual bool IsValidData() {
      bool flag;
      flag = true;
      return flag;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected bool IsLocal() {
      bool flag;
      flag = this.m_bIsLocal;
      return flag;
    }

    /// <summary>
    /// In force-closing mode no prompt is shown and DialogResult.None is returned, so callers must
    /// treat None as a separate answer from Yes and No. Otherwise the user answers a Yes/No
    /// question whose caption is m_dialogTitle.
    /// </summary>
    protected virtual DialogResult AskSaveChoice() {
      DialogResult dialogResult;
      if (base.IsForceClosingMode()) {
        dialogResult = DialogResult.None;
      }
      else {
        dialogResult = VelverioMsgBox.Show(VelverioStringTable.LoadString("IDS_SAVE_CHANGES"), this.m_dialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, this);
      }
      return dialogResult;
    }

    /// <summary>
    /// A close that comes from Task Manager is cancelled and sent through OnButtonCancel instead,
    /// with the FormClosingEventArgs passed on as EventArgs; every other close reason goes through
    /// the base handling.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e) {
      if (e.CloseReason == CloseReason.TaskManagerClosing) {
        e.Cancel = true;
        this.OnButtonCancel(null, e);
      }
      else
        base.OnFormClosing(e);
    }

    /// <summary>
    /// Does nothing by default; derived dialogs override it to run their own cancel path, which
    /// also serves Task Manager closes.
    /// </summary>
    protected virtual void OnButtonCancel(object sender, EventArgs e) { }

    /// <summary>
    /// Sealed, so derived dialogs cannot change load handling, which only forwards to the base
    /// class.
    /// </summary>
    protected sealed override void OnLoad(EventArgs e) {
      base.OnLoad(e);
    }

    /// <summary>
    /// Writes the message text and icon through the two pointers. The icon starts as Warning and is
    /// changed to Error only for some codes. For eCQ_SUCCEED the method returns without writing any
    /// text, so the caller's string keeps its earlier value.
    /// </summary>
    unsafe protected void GetMessageBoxParams(e_CQ_RESULT eResult, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSetRequest, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGettingRecord, string* sText, MessageBoxIcon* nIcon) {
      *nIcon = MessageBoxIcon.Warning;
      e_CQ_RESULT eCQRESULT_P = eResult;
      // Splits the codes by number. Values 32 and 33 both give the no-lock text, and values up to
      // 31 go to the named switch below; values above 33 are shifted down by 35.
      if ((int)eCQRESULT_P <= 33) {
        if ((int)eCQRESULT_P >= 32) {
          *sText = VelverioStringTable.LoadString("IDS_NO_LOCK");
          return;
        }
        // Every named case listed above default, and any unlisted value up to 31, share the
        // general error text with an Error icon.
        switch (eResult) {
          case e_CQ_RESULT.eCQ_SUCCEED:
          return;
          case e_CQ_RESULT.eCQ_UNSUPPORTED:
          *sText = VelverioStringTable.LoadString("IDS_UNSUPPORTED");
          return;
          case e_CQ_RESULT.eCQ_NOTAUTHORIZED:
          *sText = VelverioStringTable.LoadString("IDS_SETTINGS_NOTAUTHORIZED");
          return;
          // Shows an Error icon and picks the save text or the load text from bSetRequest.
          case e_CQ_RESULT.eCQ_STALE_DATA:
          *nIcon = MessageBoxIcon.Error;
          if (bSetRequest) {
              *sText = VelverioStringTable.LoadString("IDS_TIMEOUT_SAVE_SETTINGS");
              return;
          }
          else {
              *sText = VelverioStringTable.LoadString("IDS_TIMEOUT_LOAD_SETTINGS");
              return;
          }
          case e_CQ_RESULT.eCQ_SUDDEN_END:
          case e_CQ_RESULT.eCQ_UNAVAILABLE:
          case e_CQ_RESULT.eCQ_HTTP_CONNECTION_FAILED:
          case e_CQ_RESULT.eCQ_HTTP_PARAM_TOO_LONG:
          case e_CQ_RESULT.eCQ_HTTP_BAD_HEADER:
          case e_CQ_RESULT.eCQ_HTTP_SEND_ERROR:
          case e_CQ_RESULT.eCQ_HTTP_RESPONSE_ERROR:
          case e_CQ_RESULT.eCQ_HTTP_ADDRESS_NOT_FOUND:
          case e_CQ_RESULT.eCQ_UNDEFINED:
          case e_CQ_RESULT.eCQ_ACCOUNT_LOCKED:
          case e_CQ_RESULT.eCQ_PASSWORD_ABOUT_TO_EXPIRE:
          case e_CQ_RESULT.eCQ_PASSWORD_EXPIRED:
          case e_CQ_RESULT.eCQ_MALFORMED_RESPONSE:
          case e_CQ_RESULT.eCQ_HTTP_RESPONSE_USER_AUTH_ERROR:
          case e_CQ_RESULT.eCQ_PROTOCOL_ERROR:
          default:
          *nIcon = MessageBoxIcon.Error;
          *sText = VelverioStringTable.LoadString("IDS_SETTINGS_GENERAL_ERROR");
          return;
          case e_CQ_RESULT.eCQ_PARAMERROR:
          *nIcon = MessageBoxIcon.Error;
          *sText = VelverioStringTable.LoadString("IDS_PARAMERROR");
          return;
        }
      }
      else {
        // Shifting by 35 maps the codes to cases: 35 becomes 0, 48 becomes 13, 81 becomes 46 and
        // 255 becomes 220. Code 34 becomes -1, so it lands in default and gets the general error.
        switch ((int)eResult - 35) {
          case 0:
          *sText = VelverioStringTable.LoadString("IDS_SCHEDULE_IN_USE");
          return;
          // Code 48 gives the not-found text while a record is being fetched (bGettingRecord) and
          // the unlocked text in every other case.
          case 13:
          if (bGettingRecord)
            *sText = VelverioStringTable.LoadString("IDS_SETTINGS_NOT_FOUND");
          else
            *sText = VelverioStringTable.LoadString("IDS_SETTINGS_UNLOCKED");
          return;
          case 46:
          *sText = VelverioStringTable.LoadString("IDS_SETTINGS_COMMUNICATIONS_DOWN");
          return;
          // Code 255 first loads the failed-load text and, for a set request, replaces it with the
          // failed-save text. For example, 255 with bSetRequest true gives the failed-save text
          // with an Error icon.
          case 220:
          *nIcon = MessageBoxIcon.Error;
          *sText = VelverioStringTable.LoadString("IDS_FAILED_LOAD_SETTINGS");
          if (bSetRequest) {
            *sText = VelverioStringTable.LoadString("IDS_FAILED_SAVE_SETTINGS");
          }
          return;
          default:
          *nIcon = MessageBoxIcon.Error;
          *sText = VelverioStringTable.LoadString("IDS_SETTINGS_GENERAL_ERROR");
          return;
        }
      }
    }

    /// <summary>
    /// Restarts the lock timing by recording the current tick count in m_nStartTime.
    /// </summary>
    protected void ResetLockTimer() {
      m_nStartTime = Module1.QSR_GetTickCount();
    }
    
    /// <summary>
    /// Handles the result of a deactivate request: it stops the wait box if one is in use, updates
    /// the state only when a deactivation was pending, and then notifies OnDeactivateEx.
    /// </summary>
    private void OnInternalFromDeactivate(e_CQ_RESULT result) {
      if (m_bUseWaitBox)
        base.StopWaitBox();

      if (this.m_eCurrentRequest == eCurrentRequest.eDeactivatingEx) {
        if (result == e_CQ_RESULT.eCQ_SUCCEED)
          m_eCurrentRequest = eCurrentRequest.eDeactivated;
        else
          m_eCurrentRequest = eCurrentRequest.eReady;

        this.OnDeactivateEx(result);
      }

      // Runs whatever the state was, so a dialog in force-closing mode closes once the deactivate
      // reply arrives, even after a failed deactivation.
      if (base.IsForceClosingMode())
        base.Close();
    }
    
    /// <summary>
    /// Removes any message box tied to this dialog first, then force closes the dialog.
    /// </summary>
    private void OnPostToMainThreadSiteDown() {
      VelverioMsgBox.DestroyMsgBox(this);
      base.ForceCloseDialog();
    }

    /// <summary>
    /// Shows m_dialogTitle together with the site name, so m_siteParams must not be null.
    /// </summary>
    private void SetDialogHeader() {
      base.SetDialogHeader(m_dialogTitle, m_siteParams.siteName);
    }
  }
}
