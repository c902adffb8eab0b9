/*
 * Starts the login and site requests of one recorder session. The constructor creates the login
 * and Nucleus SDK objects and one CbkReplier per request kind. Each Request method registers the
 * caller's callback in its replier, sends the SDK call with the matching reply listener, and
 * returns whether the SDK took the request.
 */
using System;
using System.Net;

namespace DalvaTo
{
    /// <summary>
    /// The request half of NetPerformer: the login and Nucleus objects are made for the recorder's
    /// session; each request registers its callback and goes to the SDK, whose reply arrives at
    /// the listener methods.
    /// </summary>
    internal partial class NetPerformer
    {
        private unsafe void* m_pRecorder;

        public unsafe NetPerformer(ICvnRecorder hRecorder)
        {
            // The recorder's IntPtr is turned into a raw pointer once and reused for every SDK
            // call below.
            m_pRecorder = hRecorder.GetRecorderPtr().ToPointer();
            m_pLogin = (CqiLogin*)QsApi.CreateFor(m_pRecorder, sizeof(CqiLogin));
            m_pNucleus = (CqiNucleus*)QsApi.CreateFor(m_pRecorder, sizeof(CqiNucleus));
            m_loginReplier = new CbkReplier<DataReply<MqsAuthorizationInfo>>();
            m_logoutReplier = new CbkReplier<MqsResult>();
            m_getCurUserDetailsReplier = new CbkReplier<DataReply<CurrentUserDetails>>();
            m_getListOfSitesReplier = new CbkReplier<DataReply<MqsSite[]>>();
            m_getRecordingSiteReplier = new CbkReplier<DataReply<MqsSiteAddress>>();
            m_getDeviceAdditionalDataReplier = new CbkReplier<DataReply<MqsDeviceAdditionalData>>();
        }

        /// <summary>
        /// Returns sent unchanged. On false it calls Cancel on the replier, so the Register made
        /// just before a refused send is paired with it.
        /// </summary>
        private static bool Send<T>(CbkReplier<T> replier, ReplyCbk<T> callback, bool sent)
        {
            if (!sent)
                replier.Cancel();
            return sent;
        }

        public unsafe bool RequestLogin(string sUserName, string sPassword, ReplyCbk<DataReply<MqsAuthorizationInfo>> callback)
        {
            // Registering before sending keeps the order that CbkReplier depends on. HandleReply
            // drops a reply that finds the list empty, so a reply arriving before Register would
            // reach no callback.
            m_loginReplier.Register(callback);
            return Send(m_loginReplier, callback, QsApi.CqLogin_Login(m_pRecorder, sUserName, sPassword, OnLoginReply));
        }

        public unsafe bool RequestLogout(ReplyCbk<MqsResult> callback)
        {
            m_logoutReplier.Register(callback);
            return Send(m_logoutReplier, callback, QsApi.CqLogin_Logout(m_pRecorder, OnLogoutReply));
        }

        public unsafe bool RequestGetCurrentUserDetails(ReplyCbk<DataReply<CurrentUserDetails>> callback)
        {
            m_getCurUserDetailsReplier.Register(callback);
            return Send(m_getCurUserDetailsReplier, callback, QsApi.CqLogin_GetCurrentUserDetails(m_pRecorder, OnGetCurrentUserDetailsReply));
        }

        public unsafe bool RequestGetListOfSites(MqsDeviceTypeFlag deviceTypes, ReplyCbk<DataReply<MqsSite[]>> callback)
        {
            m_getListOfSitesReplier.Register(callback);
            // The managed device type flags are converted by DeviceTypeFlagBuilder.ToNative before
            // the call.
            return Send(m_getListOfSitesReplier, callback, QsApi.CqNucleus_GetListOfSites(m_pRecorder, DeviceTypeFlagBuilder.ToNative(deviceTypes), OnGetListOfSitesReply));
        }

        public unsafe bool RequestGetRecordingSite(MqsDeviceAddress devAddr, DateTime recordingTime, uint numRecordingDurationSeconds, ReplyCbk<DataReply<MqsSiteAddress>> callback)
        {
            // The address is written into a stack struct whose pointer the SDK call receives; the
            // struct lives only for this call.
            s_QS_DeviceAddress dev;
            devAddr.GetNative(&dev);
            m_getRecordingSiteReplier.Register(callback);
            return Send(m_getRecordingSiteReplier, callback, QsApi.CqNucleus_GetRecordingSite(m_pRecorder, &dev, recordingTime, numRecordingDurationSeconds, OnGetRecordingSiteReply));
        }

        public unsafe bool RequestGetDeviceAdditionalData(MqsDeviceAddress devAddr, ReplyCbk<DataReply<MqsDeviceAdditionalData>> callback)
        {
            s_QS_DeviceAddress dev;
            devAddr.GetNative(&dev);
            m_getDeviceAdditionalDataReplier.Register(callback);
            return Send(m_getDeviceAdditionalDataReplier, callback, QsApi.CqNucleus_GetDeviceAdditionalData(m_pRecorder, &dev, OnGetDeviceAdditionalDataReply));
        }
    }
}
