/*
 * Receives native status callbacks for a recorder and turns them into managed objects for its
 * owning CvnGettingStatusRequester. The set-status reply is converted with ResultBuilder and
 * handed to a CbkReplier. Site, device and alarm events are wrapped and passed to the owner's
 * FireEvent methods. Events with a nonzero result or a null detail pointer are dropped without
 * notice. On release, the native getting-status handle is passed to Module1.mdj.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  internal partial class GettingStatusPerformer : CqiGettingStatus.IGettingStatusListener, IDisposable
  {
    private unsafe CqiGettingStatus* m_pGettingStatus;
    /// <summary>
    /// Delivers the converted result of OnGettingStatusReply to the waiting request callback.
    /// </summary>
    private readonly CbkReplier<MqsResult> m_setGettingStatusReplier;

    /// <summary>
    /// A back reference to the requester whose events are raised.
    /// </summary>
    private CvnGettingStatusRequester m_owner;

    ~GettingStatusPerformer()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      ReleaseResources();
    }

    private unsafe void ReleaseResources()
    {
      {
        if (m_pGettingStatus != null)
        {
          Module1.mdj(m_pGettingStatus);
          // Nulling the pointer keeps a second release from reaching Module1.mdj.
          m_pGettingStatus = null;
        }
      }
    }

    public virtual unsafe void OnGettingStatusReply(e_CQ_RESULT eResult, s_QS_MoreInfoGettingStatus* pMoreInfo)
    {
      var retVal = ResultBuilder.ToManaged(eResult);
      m_setGettingStatusReplier.HandleReply(retVal);
    }

    public virtual unsafe void OnRecordingStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfo)
    {
      throw new ApplicationException("Not yet Implemented");
    }

    public virtual unsafe void OnSiteStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfo)
    {
      MqsSite site = null;
      // A zero result and a non-null detail pointer are both required before anything is wrapped
      // or fired.
      if (result == 0 && pMoreInfo != null)
      {
        // The detail block is read raw: the first 32-bit value is the what-happened code, and the
        // 32-bit value at byte offset 4 is taken as the site pointer.
        var what = WhatHappenedBuilder.ToManaged((e_QS_WhatHappened)(*(int*)pMoreInfo));
        site = new MqsSite((s_QS_Site*)(*(int*)((byte*)pMoreInfo + 4)));
        m_owner.FireEvent_SiteStatus(what, site);
      }
    }

    public virtual unsafe void OnDeviceStatusEvent(e_CQ_RESULT result, s_QS_DeviceAddress* pDevAddr, s_QS_MoreInfoDeviceStatus* pMoreInfo)
    {
      MqsDeviceStatusInfo statusInfo;
      MqsDeviceAddress deviceAddress = null;
      statusInfo = null;
      // Same gate as site events: nothing is built or fired unless the result is zero and the
      // detail pointer is set.
      if (result == 0 && pMoreInfo != null)
      {
        deviceAddress = new MqsDeviceAddress(pDevAddr);
        statusInfo = new MqsDeviceStatusInfo(pMoreInfo);
        m_owner.FireEvent_DeviceStatus(deviceAddress, statusInfo);
      }
    }

    public virtual unsafe void OnAlarmStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
    {
      MqsAlarm alarm = null;
      if (result == 0 && pMoreInfo != null)
      {
        // The detail pointer itself is cast to the alarm structure rather than read through a
        // field.
        alarm = new MqsAlarm((s_QS_Alarm*)pMoreInfo);
        m_owner.FireEvent_AlarmStatus(alarm);
      }
    }

    public virtual unsafe void OnClusterStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoClusterStatus* pMoreInfo)
    {
    }

    public virtual unsafe void OnClusterCollectionStatusEvent(e_CQ_RESULT res, s_QS_MoreInfoClusterCollectionStatus* pmi)
    {
    }

    public virtual unsafe void OnControlStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfo)
    {
    }

    public virtual unsafe void OnSchedulerStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfo)
    {
    }

    public virtual unsafe void OnRearPanelSwitcherStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfo)
    {
    }

    public virtual unsafe void OnThirdPartyStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfo)
    {
    }

    public virtual unsafe void OnConnectionStatusEvent(s_QS_MoreInfoConnectionStatus* pMoreInfo)
    {
    }

    [HandleProcessCorruptedStateExceptions()]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if ( disposing )
      {
        DestroyInstance();
      }
      else
      {
        ReleaseResources();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }
}
