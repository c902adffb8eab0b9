/*
 * Wraps each request of the base requester so that its reply reaches the caller's callback through
 * a ContextReplier built around that callback and this object. Every method has the same shape.
 * The arguments go unchanged to m_base, the replier's generic OnReply (closed over the reply type)
 * is the callback, and m_base's bool is returned as is.
 */
using System;

namespace DalvaTo
{
    /// <summary>
    /// The requests of CvnAsyncNet: each goes to the net requester, and its reply is dispatched
    /// as this object's ContextDispatcher says (posted to the context, or called directly).
    /// </summary>
    public partial class CvnAsyncNet
    {
        public bool RequestLogin(string sUserName, string sPassword, ReplyCbk<DataReply<MqsAuthorizationInfo>> callback)
        {
            // A new ContextReplier per request keeps each caller's callback apart, so overlapping
            // requests of the same kind do not share a replier.
            return m_base.RequestLogin(sUserName, sPassword, new ContextReplier(callback, this).OnReply<DataReply<MqsAuthorizationInfo>>);
        }

        public bool RequestLogout(ReplyCbk<MqsResult> callback)
        {
            return m_base.RequestLogout(new ContextReplier(callback, this).OnReply<MqsResult>);
        }

        public bool RequestGetCurrentUserDetails(ReplyCbk<DataReply<CurrentUserDetails>> callback)
        {
            return m_base.RequestGetCurrentUserDetails(new ContextReplier(callback, this).OnReply<DataReply<CurrentUserDetails>>);
        }

        public bool RequestGetListOfSites(MqsDeviceTypeFlag deviceTypes, ReplyCbk<DataReply<MqsSite[]>> callback)
        {
            return m_base.RequestGetListOfSites(deviceTypes, new ContextReplier(callback, this).OnReply<DataReply<MqsSite[]>>);
        }

        public bool RequestGetRecordingSite(MqsDeviceAddress devAddr, DateTime recordingTime, uint numRecordingDurationSeconds, ReplyCbk<DataReply<MqsSiteAddress>> callback)
        {
            return m_base.RequestGetRecordingSite(devAddr, recordingTime, numRecordingDurationSeconds, new ContextReplier(callback, this).OnReply<DataReply<MqsSiteAddress>>);
        }

        public bool RequestGetDeviceAdditionalData(MqsDeviceAddress devAddr, ReplyCbk<DataReply<MqsDeviceAdditionalData>> callback)
        {
            return m_base.RequestGetDeviceAdditionalData(devAddr, new ContextReplier(callback, this).OnReply<DataReply<MqsDeviceAdditionalData>>);
        }
    }
}
