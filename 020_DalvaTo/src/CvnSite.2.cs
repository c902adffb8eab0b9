using System.Net;
using System.Threading;

namespace DalvaTo
{
  public partial class CvnSite
  {
    public unsafe CvnSite(ICvnRecorder hRecorder, bool postCallbacks)
    {
      m_hListener = new SiteListener();
      m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
      m_pSite = (CqiSite*)QsApi.Site_Create(hRecorder.GetRecorderPtr().ToPointer());
    }

    protected ReplyManager GetListener()
    {
      return m_hListener;
    }

    public unsafe bool RequestConnect(MqsSiteType siteType, MqsSiteID siteID, IPAddress siteIP, ActionReplyCallback callback)
    {
      if (!m_hListener.PrepareReply(SiteListener.ReplyKind.Connect, callback))
        return false;
      s_QS_SiteAddress site;
      new MqsSiteAddress(siteType, siteID).GetNative(&site);
      bool ok = QsApi.Site_Connect((CqSite*)m_pSite, &site, siteIP == null ? null : siteIP.ToString(), m_hListener.OnConnectToSiteReply);
      if (!ok)
        m_hListener.CancelReply(SiteListener.ReplyKind.Connect);
      return ok;
    }

    public unsafe bool RequestDisconnect(ActionReplyCallback callback)
    {
      if (!m_hListener.PrepareReply(SiteListener.ReplyKind.Disconnect, callback))
        return false;
      bool ok = QsApi.Object_Deactivate(m_pSite, m_hListener.OnDisconnectFromSiteReply);
      if (!ok)
        m_hListener.CancelReply(SiteListener.ReplyKind.Disconnect);
      return ok;
    }
  }

  public partial class CvnSyncSite0
  {
    public MqsResult Connect(MqsSiteType siteType, MqsSiteID siteID, IPAddress siteIP)
    {
      var request = new System.Func<MqsSiteType, MqsSiteID, IPAddress, ActionReplyCallback, bool>(m_site.RequestConnect);
      object[] reply = m_syncPerformer.PerformSyncCall(request, new object[] { siteType, siteID, siteIP, new ActionReplyCallback(OnSyncActionReply) }, 20000);
      return (MqsResult)reply[0];
    }
  }
}
