/*
 * Creates a native site object and connects or disconnects it through the SiteListener.
 * CvnSyncSite0.Connect turns the connect request into a blocking call that waits up to 20000 ms
 * through its sync performer. It then returns the MqsResult held in the reply's first element.
 */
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
      return m_hListener.SendRequest((int)SiteListener.ReplyKind.Connect, callback, () =>
      {
        s_QS_SiteAddress site;
        new MqsSiteAddress(siteType, siteID).GetNative(&site);
        // A null siteIP is passed to the SDK as null.
        return QsApi.Site_Connect((CqSite*)m_pSite, &site, siteIP == null ? null : siteIP.ToString(), m_hListener.OnConnectToSiteReply);
      });
    }

    public unsafe bool RequestDisconnect(ActionReplyCallback callback)
    {
      // Disconnecting deactivates the native site object.
      return m_hListener.SendRequest((int)SiteListener.ReplyKind.Disconnect, callback, () => QsApi.Object_Deactivate(m_pSite, m_hListener.OnDisconnectFromSiteReply));
    }
  }

  public partial class CvnSyncSite0
  {
    public MqsResult Connect(MqsSiteType siteType, MqsSiteID siteID, IPAddress siteIP)
    {
      var request = new System.Func<MqsSiteType, MqsSiteID, IPAddress, ActionReplyCallback, bool>(m_site.RequestConnect);
      object[] reply = m_syncPerformer.PerformSyncCall(request, new object[] { siteType, siteID, siteIP, new ActionReplyCallback(OnSyncActionReply) }, 20000);
      // OnSyncActionReply places the MqsResult as the reply's only element.
      return (MqsResult)reply[0];
    }
  }
}
