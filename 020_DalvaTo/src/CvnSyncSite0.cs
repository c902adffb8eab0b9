/*
 * Offers blocking calls over a CvnSite, using a SyncCallPerformer built on the site's reply
 * manager. Each OnSync reply handler packs its arguments into an object array in parameter order,
 * with the result first, and hands it to OnReplyReceived for the waiting caller. Status queries go
 * straight to the site.
 */
using System;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DalvaTo
{
  public partial class CvnSyncSite0 : IDisposable
  {
    public class SiteDeviceMapReplyData
    {
      public MqsResult result;
      public MqsDeviceMap deviceMap;
    }

    private SyncCallPerformer m_syncPerformer;
    private CvnSite m_site;

    public CvnSyncSite0(ICvnRecorder hRecorder)
      : base()
    {
      // The site is created first because the sync performer needs its reply manager.
      m_site = new CvnSite(hRecorder, false);
      m_syncPerformer = new SyncCallPerformer(m_site.GetReplyManager());
    }

    ~CvnSyncSite0()
    {
      Dispose(false);
    }

    private void DestroyInstance()
    {
      ReleaseResources();
    }

    private void ReleaseResources()
    {
      // The performer is disposed before the site it depends on.
      var performer = m_syncPerformer as IDisposable;
      if (performer != null)
        performer.Dispose();
      if (m_site != null)
        ((IDisposable)m_site).Dispose();
    }

    public Status GetConnectionStatus()
    {
      return m_site.GetConnectionStatus();
    }

    public MqsResult Connect(MqsSiteAddress sd)
    {
      // Forwards to the full Connect overload with the address's site type and ID and no IP
      // address.
      return Connect(sd.siteType, sd.siteID, (IPAddress)null);
    }

    internal void OnSyncActionReply(MqsResult result)
    {
      object[] replyArgs = null;
      replyArgs = new object[] { result };
      m_syncPerformer.OnReplyReceived(replyArgs);
    }

    internal void OnSyncGetListOfDbsReply(MqsResult result, MqsDBInformation[] dbInfos)
    {
      object[] replyArgs = null;
      replyArgs = new object[] { result, dbInfos };
      m_syncPerformer.OnReplyReceived(replyArgs);
    }

    internal void OnSyncGetListOfDrivesReply(MqsResult result, uint requestContextId, MqsDriveInformation[] infos)
    {
      object[] replyArgs = null;
      // The order is result, request context ID, drive list, so readers find the result at index
      // 0.
      replyArgs = new object[] { result, requestContextId, infos };
      m_syncPerformer.OnReplyReceived(replyArgs);
    }

    internal void OnSyncGetSiteDeviceMapReply(MqsResult result, MqsDeviceMap deviceMap)
    {
      object[] replyArgs = null;
      // Same shape as the other handlers: the result at index 0 and the device map at index 1.
      replyArgs = new object[] { result, deviceMap };
      m_syncPerformer.OnReplyReceived(replyArgs);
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
