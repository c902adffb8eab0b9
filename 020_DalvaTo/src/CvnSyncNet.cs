/*
 * Gives blocking versions of network requests by pairing a CvnNetRequester with a SyncWaiter. Each
 * reply handler stores its reply in a dedicated field and then calls DropWaitingState, so the
 * waiting caller finds the result already in place when it resumes. Disposal releases the
 * requester before the waiter.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public partial class CvnSyncNet : IDisposable
  {
    private SyncWaiter m_waiter;
    private CvnNetRequester m_requester;
    /// <summary>
    /// One field per request kind holds the last reply delivered for it; each is overwritten by the
    /// next reply of that kind.
    /// </summary>
    private MqsResult m_logoutResult;
    private DataReply<MqsAuthorizationInfo> m_loginResult;
    private DataReply<MqsSite[]> m_listOfSitesResult;
    private DataReply<MqsSiteAddress> m_getRecSiteResult;

    public CvnSyncNet(ICvnRecorder hRecorder)
      : base()
    {
      m_waiter = new SyncWaiter();
      m_requester = new CvnNetRequester(hRecorder);
    }

    ~CvnSyncNet()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      ReleaseResources();
    }

    private void ReleaseResources()
    {
      if (m_requester != null)
        ((IDisposable)m_requester).Dispose();
      var waiter = m_waiter as IDisposable;
      if (waiter != null)
        waiter.Dispose();
    }

    internal void OnLoginReply(DataReply<MqsAuthorizationInfo> data)
    {
      m_loginResult = data;
      // The result is stored before the wait is released so the resumed caller does not read a
      // stale value.
      m_waiter.DropWaitingState();
    }

    internal void OnLogoutReply(MqsResult result)
    {
      m_logoutResult = result;
      m_waiter.DropWaitingState();
    }

    internal void OnGetListOfSitesReply(DataReply<MqsSite[]> replyData)
    {
      m_listOfSitesResult = replyData;
      m_waiter.DropWaitingState();
    }

    internal void OnGetRecordingSiteReply(DataReply<MqsSiteAddress> replyData)
    {
      m_getRecSiteResult = replyData;
      m_waiter.DropWaitingState();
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
