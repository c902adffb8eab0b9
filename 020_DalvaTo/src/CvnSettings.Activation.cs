using System.Net;

namespace DalvaTo
{
    public partial class CvnSettings
    {
        private MqsSiteAddress m_siteAddress;
        private IPAddress m_siteIP;

        /// <summary>
        /// Names the site (type, ID and IP address) whose settings RequestActivate activates.
        /// </summary>
        public void SetSiteKeyData(MqsSiteType siteType, MqsSiteID siteID, IPAddress siteIP)
        {
            m_siteAddress = new MqsSiteAddress(siteType, siteID);
            m_siteIP = siteIP;
        }

        /// <summary>
        /// Activates the settings on the site given to SetSiteKeyData (without one, the system's
        /// settings). An unknown site, or an IP that is not the site's, answers NotFound.
        /// </summary>
        public unsafe bool RequestActivate(ActionReplyCallback callback)
        {
            return Send(SettingsListener.ReplyKind.Activate, callback, () =>
            {
                if (m_siteAddress == null)
                    return QsApi.Settings_Activate(m_pSettings, null, null, m_hListener.OnActivateReply);
                s_QS_SiteAddress site;
                m_siteAddress.GetNative(&site);
                return QsApi.Settings_Activate(m_pSettings, &site, m_siteIP == null ? null : m_siteIP.ToString(), m_hListener.OnActivateReply);
            });
        }

        public unsafe bool RequestDeactivate(ActionReplyCallback callback)
        {
            return Send(SettingsListener.ReplyKind.Deactivate, callback, () => QsApi.Object_Deactivate(m_pSettings, m_hListener.OnDeactivateReply));
        }
    }
}
