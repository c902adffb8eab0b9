/*
 * Each blocking call hands its request and a reply callback to m_requester, then blocks on
 * m_waiter for up to TimeoutMs. If the requester refuses the request, the call returns Error at
 * once and never waits. A completed wait returns the result field that the callback filled, so the
 * callback must store that field before it releases the waiter. CvnSyncRecorder0 sends its calls
 * through m_syncPerformer instead.
 */
using System;

namespace DalvaTo
{
  /// <summary>
  /// The blocking calls of CvnSyncNet: each sends its request and waits for the reply handler to
  /// store the reply and release the waiter. A refused request gives Error, a timeout Timeout.
  /// </summary>
  public partial class CvnSyncNet
  {
    /// <summary>
    /// 20 seconds. Past this, the caller gets Timeout even if a reply comes later.
    /// </summary>
    private const int TimeoutMs = 20000;

    public DataReply<MqsAuthorizationInfo> Login(string sUserName, string sPassword)
    {
      if (!m_requester.RequestLogin(sUserName, sPassword, OnLoginReply))
        return new DataReply<MqsAuthorizationInfo>(MqsResult.Error, null);
      // The m_loginResult field is read only when Wait reports a release within the timeout.
      // Otherwise the caller gets a fresh Timeout reply with no data.
      return m_waiter.Wait(TimeoutMs) ? m_loginResult : new DataReply<MqsAuthorizationInfo>(MqsResult.Timeout, null);
    }

    public MqsResult Logout()
    {
      if (!m_requester.RequestLogout(OnLogoutReply))
        return MqsResult.Error;
      return m_waiter.Wait(TimeoutMs) ? m_logoutResult : MqsResult.Timeout;
    }

    public DataReply<MqsSite[]> GetListOfSites(MqsDeviceTypeFlag deviceTypes)
    {
      if (!m_requester.RequestGetListOfSites(deviceTypes, OnGetListOfSitesReply))
        return new DataReply<MqsSite[]>(MqsResult.Error, null);
      return m_waiter.Wait(TimeoutMs) ? m_listOfSitesResult : new DataReply<MqsSite[]>(MqsResult.Timeout, null);
    }

    public DataReply<MqsSiteAddress> GetRecordingSite(MqsDeviceAddress devAddr, DateTime recordingTime, uint numRecordingDurationSeconds)
    {
      if (!m_requester.RequestGetRecordingSite(devAddr, recordingTime, numRecordingDurationSeconds, OnGetRecordingSiteReply))
        return new DataReply<MqsSiteAddress>(MqsResult.Error, null);
      return m_waiter.Wait(TimeoutMs) ? m_getRecSiteResult : new DataReply<MqsSiteAddress>(MqsResult.Timeout, null);
    }
  }

  public partial class CvnSyncRecorder0
  {
    public MqsResult Initialize(string sLorraVelRootDir, System.Net.IPAddress ipMe, System.Net.IPAddress ipNucleus)
    {
      // The Func signature must match RequestInitialize exactly, callback last, because
      // PerformSyncCall gets only an untyped Delegate and an argument array in the same order.
      Delegate request = new Func<string, System.Net.IPAddress, System.Net.IPAddress, ActionReplyCallback, bool>(m_recorder.RequestInitialize);
      object[] reply = m_syncPerformer.PerformSyncCall(request, new object[] { sLorraVelRootDir, ipMe, ipNucleus, new ActionReplyCallback(OnSyncActionReply) }, 20000);
      // The first element of the performer's reply array is taken to be the MqsResult that
      // OnSyncActionReply received.
      return (MqsResult)reply[0];
    }

    public MqsResult Terminate()
    {
      Delegate request = new Func<ActionReplyCallback, bool>(m_recorder.RequestTerminate);
      object[] reply = m_syncPerformer.PerformSyncCall(request, new object[] { new ActionReplyCallback(OnSyncActionReply) }, 20000);
      return (MqsResult)reply[0];
    }
  }
}
