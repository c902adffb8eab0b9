using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using WinFormEx;

namespace ApiWinFormsBase {
  /// <summary>
  /// The settings dialog's life: it opens the SDK's settings of its site (ActivateEx), gets the
  /// list (RequestGetList) and then the record (RequestGetRecord), saves changes (RequestSetRecord)
  /// and closes them (DeactivateEx).
  /// Replies come on the SDK's thread and are handed to the UI thread before the state changes.
  /// </summary>
  public abstract partial class CqwSettings {
    protected unsafe CqwSettings(CqRecorder* pRecorder, [MarshalAs(UnmanagedType.U1)] bool bUseWaitBox, [MarshalAs(UnmanagedType.U1)] bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
      : base(hAttributes) {
      m_pRecorder = pRecorder;
      m_bUseWaitBox = bUseWaitBox;
      m_bInitiallyReadOnly = bReadOnly;
      m_bReadOnly = bReadOnly;
      m_dialogTitle = strTitle;
      m_eCurrentRequest = eCurrentRequest.eDeactivated;
      m_bIsLocal = true;
      InitializeComponent();
      m_pCqxSettings = Module1.CreateSettings(pRecorder, this);
    }

    public void SetSiteRegularParameters(MQS_SiteType eSiteType, MQS_SiteSubType eSubType, MQS_SiteIDBuffer siteID, MQS_IpAddressBuffer siteIP, string strSiteName) {
      m_siteParams = new SiteParams();
      m_siteParams.eSiteType = eSiteType;
      m_siteParams.eSubType = eSubType;
      m_siteParams.siteID = siteID;
      m_siteParams.siteIP = siteIP;
      m_siteParams.siteName = strSiteName;
      SetDialogHeader();
    }

    protected eCurrentRequest CurrentRequest {
      get { return m_eCurrentRequest; }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected bool IsReadOnly() {
      return m_bReadOnly;
    }

    /// <summary>Opens the settings of the dialog's site; OnActivateEx tells the result.</summary>
    public unsafe e_CQ_RESULT ActivateEx() {
      if (m_eCurrentRequest != eCurrentRequest.eDeactivated && m_eCurrentRequest != eCurrentRequest.eActivatedErr)
        return e_CQ_RESULT.eCQ_ALREADY_PENDING;
      if (m_siteParams == null)
        return e_CQ_RESULT.E_CQ_INVALID_PARAM;
      s_QS_SiteID siteID;
      m_siteParams.siteID.Extract((IntPtr)(&siteID), sizeof(s_QS_SiteID));
      m_eCurrentRequest = eCurrentRequest.eActivatingEx;
      if (m_bUseWaitBox)
        base.StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA);
      if (!Module1.ActivateSettings(m_pCqxSettings, (int)m_siteParams.eSiteType, siteID.part1, siteID.part2)) {
        m_eCurrentRequest = eCurrentRequest.eActivatedErr;
        if (m_bUseWaitBox)
          base.StopWaitBox();
        return e_CQ_RESULT.eCQ_ERROR;
      }
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    /// <summary>Closes the settings; the record's lock goes with them. OnDeactivateEx tells the result.</summary>
    public virtual unsafe e_CQ_RESULT DeactivateEx() {
      if (m_eCurrentRequest == eCurrentRequest.eDeactivated || m_eCurrentRequest == eCurrentRequest.eDeactivatingEx || m_eCurrentRequest == eCurrentRequest.eActivatedErr)
        return e_CQ_RESULT.eCQ_NOT_VALID;
      m_eCurrentRequest = eCurrentRequest.eDeactivatingEx;
      m_bRecordLocked = false;
      if (m_pTimer != null)
        m_pTimer.Stop();
      if (m_bUseWaitBox)
        base.StartWaitBox(VelverioWaitBox.Kind.WB_SETDATA);
      Module1.DeactivateSettings(m_pCqxSettings);
      return e_CQ_RESULT.eCQ_SUCCEED;
    }

    /// <summary>Asks for the dialog's list (the choices its record is shown among); the subclass ends it with OnGetList.</summary>
    protected e_CQ_RESULT GetList() {
      if (m_eCurrentRequest != eCurrentRequest.eReady)
        return e_CQ_RESULT.eCQ_NOT_READY;
      m_eCurrentRequest = eCurrentRequest.eRefreshing;
      e_CQ_RESULT eResult = RequestGetList();
      if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
        ReplyGetList(eResult);
      return eResult;
    }

    /// <summary>The list has come (or not): the record follows it.</summary>
    private void ReplyGetList(e_CQ_RESULT eResult) {
      if (m_eCurrentRequest != eCurrentRequest.eRefreshing)
        return;
      m_eCurrentRequest = eCurrentRequest.eReady;
      if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
        GetRecord();
      else
        ShowError(eResult, false, true);
    }

    /// <summary>Asks for the current record; the subclass's reply handler ends it with ReplyGetRecord.</summary>
    protected e_CQ_RESULT GetRecord() {
      if (m_eCurrentRequest != eCurrentRequest.eReady)
        return e_CQ_RESULT.eCQ_NOT_READY;
      m_eCurrentRequest = eCurrentRequest.eGettingRecord;
      e_CQ_RESULT eResult = RequestGetRecord(m_bReadOnly);
      if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
        m_eCurrentRequest = eCurrentRequest.eReady;
      return eResult;
    }

    /// <summary>The record has come (or not): a record got for writing stays locked until saved or closed.</summary>
    protected unsafe void ReplyGetRecord(e_CQ_RESULT eResult) {
      if (m_eCurrentRequest != eCurrentRequest.eGettingRecord)
        return;
      m_eCurrentRequest = eCurrentRequest.eReady;
      if (eResult == e_CQ_RESULT.eCQ_SUCCEED) {
        m_bRecordLocked = !m_bReadOnly;
        ResetLockTimer();
        DropModification();
        return;
      }
      ShowError(eResult, false, true);
    }

    /// <summary>Saves the modified record, as an addition or a change; the reply ends with ReplySetRecord.</summary>
    protected e_CQ_RESULT SaveRecord() {
      if (m_eCurrentRequest != eCurrentRequest.eReady || m_bReadOnly)
        return e_CQ_RESULT.eCQ_NOT_READY;
      if (!IsDataModified())
        return e_CQ_RESULT.eCQ_SUCCEED;
      if (!IsValidData())
        return e_CQ_RESULT.eCQ_PARAMERROR;
      m_eCurrentRequest = m_bWeAreAdding ? eCurrentRequest.eAddingRecord : eCurrentRequest.eModifyingRecord;
      e_CQ_RESULT eResult = RequestSetRecord(false, m_bWeAreAdding ? e_QS_SetRequest.eQS_SetRequest_Add : e_QS_SetRequest.eQS_SetRequest_Modify);
      if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
        m_eCurrentRequest = eCurrentRequest.eReady;
      return eResult;
    }

    protected unsafe void ReplySetRecord(e_CQ_RESULT eResult) {
      if (m_eCurrentRequest != eCurrentRequest.eAddingRecord && m_eCurrentRequest != eCurrentRequest.eModifyingRecord)
        return;
      m_eCurrentRequest = eCurrentRequest.eReady;
      if (eResult == e_CQ_RESULT.eCQ_SUCCEED) {
        DropModification();
        OnModifyCurrentRecord();
        return;
      }
      ShowError(eResult, true, false);
    }

    private unsafe void ShowError(e_CQ_RESULT eResult, bool bSetRequest, bool bGettingRecord) {
      string sText = null;
      MessageBoxIcon nIcon;
      GetMessageBoxParams(eResult, bSetRequest, bGettingRecord, &sText, &nIcon);
      if (sText != null && !base.IsForceClosingMode())
        VelverioMsgBox.Show(sText, m_dialogTitle, MessageBoxButtons.OK, nIcon, this);
    }

    protected virtual void OnActivateEx(e_CQ_RESULT eResult) { }
    protected virtual void OnDeactivateEx(e_CQ_RESULT eResult) { }
    protected virtual void OnModifyCurrentRecord() { }

    public override void ForceCloseDialog() {
      if (m_eCurrentRequest != eCurrentRequest.eDeactivated && m_eCurrentRequest != eCurrentRequest.eDeactivatingEx && m_eCurrentRequest != eCurrentRequest.eActivatedErr)
        DeactivateEx();
      base.ForceCloseDialog();
    }

    private void PostToUi(Delegate method, params object[] args) {
      if (IsHandleCreated && !IsDisposed)
        BeginInvoke(method, args);
    }

    public virtual void OnActivate(e_CQ_RESULT result) {
      PostToUi(new PostInternal(OnInternalFromActivate), result);
    }

    public virtual void OnDeactivate(e_CQ_RESULT result) {
      PostToUi(new PostInternal(OnInternalFromDeactivate), result);
    }

    public virtual void OnEventSiteConnectionDown() {
      PostToUi(new PostToMainThreadEventSiteDown(OnPostToMainThreadSiteDown));
    }

    /// <summary>Once the settings are open the list is asked for at once, and then the record.</summary>
    private void OnInternalFromActivate(e_CQ_RESULT result) {
      if (m_bUseWaitBox)
        base.StopWaitBox();
      if (m_eCurrentRequest != eCurrentRequest.eActivatingEx)
        return;
      if (result == e_CQ_RESULT.eCQ_SUCCEED) {
        m_eCurrentRequest = eCurrentRequest.eReady;
        OnActivateEx(result);
        GetList();
      }
      else {
        m_eCurrentRequest = eCurrentRequest.eActivatedErr;
        OnActivateEx(result);
        ShowError(result, false, false);
      }
    }
  }
}
