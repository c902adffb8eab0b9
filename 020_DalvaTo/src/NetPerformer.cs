/*
 * Receives native login and nucleus replies and turns each one into a managed result for the
 * CbkReplier matching that request. Every handler converts the native result with ResultBuilder,
 * copies any payload out of the native more-info block into a managed object, and wraps both in a
 * DataReply; logout is the exception and passes the bare result. Login and site-list payloads are
 * built whenever the pointer is non-null. User-details, recording-site and additional-data
 * payloads also require an OK result. Disposal cleans up the nucleus object before the login
 * object and clears both pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace DalvaTo
{
    internal partial class NetPerformer
      : CqiLogin.ILoginListener
      , CqiNucleus.INucleusListener
      , IDisposable
    {
        /// <summary>
        /// Native login object; null once released.
        /// </summary>
        private unsafe CqiLogin* m_pLogin;
        private unsafe CqiNucleus* m_pNucleus;
        private readonly CbkReplier<DataReply<MqsAuthorizationInfo>> m_loginReplier;
        private readonly CbkReplier<MqsResult> m_logoutReplier;
        private readonly CbkReplier<DataReply<CurrentUserDetails>> m_getCurUserDetailsReplier;
        private readonly CbkReplier<DataReply<MqsSite[]>> m_getListOfSitesReplier;
        private readonly CbkReplier<DataReply<MqsSiteAddress>> m_getRecordingSiteReplier;
        private readonly CbkReplier<DataReply<MqsDeviceAdditionalData>> m_getDeviceAdditionalDataReplier;

        private void Destroy()
        {
            this.ReleaseNative();
        }
        /// <summary>
        /// Each pointer is nulled after CleanUp, so a repeated disposal skips objects that are
        /// already released.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (m_pNucleus != null)
            {
                NativeBridge.CqiNucleus_CleanUp(m_pNucleus);
                m_pNucleus = null;
            }
            if (m_pLogin != null)
            {
                NativeBridge.CqiLogin_CleanUp(m_pLogin);
                m_pLogin = null;
            }
        }

        public virtual unsafe void OnLoginReply(e_CQ_RESULT result, s_QS_MoreInfoLogin* pMoreInfoLogin)
        {
            MqsAuthorizationInfo authInfo = null;
            DataReply<MqsAuthorizationInfo> reply = null;
            MqsResult simpleResult = ResultBuilder.ToManaged(result);

            authInfo = null;
            // The authorization info depends on the pointer alone, so a failed login that still
            // has a more-info block carries permissions, user ID, category and mode.
            if (pMoreInfoLogin != null)
            {
                authInfo = new MqsAuthorizationInfo(pMoreInfoLogin->userPermissions, pMoreInfoLogin->userID, pMoreInfoLogin->userCategory, pMoreInfoLogin->userPermissionMode);
            }

            reply = new DataReply<MqsAuthorizationInfo>(simpleResult, authInfo);
            m_loginReplier.HandleReply(reply);
        }

        public virtual void OnLogoutReply(e_CQ_RESULT result)
        {
            MqsResult res = ResultBuilder.ToManaged(result);
            m_logoutReplier.HandleReply(res);
        }

        public virtual unsafe void OnGetCurrentUserDetailsReply(e_CQ_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pCurUserDetails)
        {
            CurrentUserDetails userDetails = null;
            MqsResult simpleResult = ResultBuilder.ToManaged(result);
            DataReply<CurrentUserDetails> reply = null;

            userDetails = null;
            // Both a success result and a payload pointer are needed. Otherwise the reply carries
            // the result with null details.
            if (simpleResult == MqsResult.OK && pCurUserDetails != null)
            {
                // The String(sbyte*) constructor reads the native user name up to its terminating
                // zero byte.
                userDetails = new CurrentUserDetails(
                    new String(pCurUserDetails->userName),
                    pCurUserDetails->userPermissions);
            }

            reply = new DataReply<CurrentUserDetails>(simpleResult, userDetails);
            m_getCurUserDetailsReplier.HandleReply(reply);
        }

        public virtual unsafe void OnGetListOfSitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pListOfSites)
        {
            uint ii;
            MqsSite[] sites = null;
            MqsSite convertedSite = null;
            MqsResult simpleResult = ResultBuilder.ToManaged(result);
            DataReply<MqsSite[]> reply;
            s_QS_Site* rawSite;

            sites = null;
            if (pListOfSites != null)
            {
                // A null list gives a null array, while numSites of zero gives an empty array.
                // With numSites 3 the loop wraps pSites[0], pSites[1] and pSites[2] in order.
                sites = new MqsSite[pListOfSites->numSites];
                for (ii = 0; ii < pListOfSites->numSites; ++ii)
                {
                    rawSite = &pListOfSites->pSites[ii];
                    convertedSite = new MqsSite(rawSite);
                    sites[ii] = convertedSite;
                }
            }

            reply = new DataReply<MqsSite[]>(simpleResult, sites);
            m_getListOfSitesReplier.HandleReply(reply);
        }

        public virtual unsafe void OnGetRecordingSiteReply(e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pSite)
        {
            MqsSiteAddress addr = null;
            MqsResult simpleResult = ResultBuilder.ToManaged(result);
            DataReply<MqsSiteAddress> reply;

            addr = null;
            if (simpleResult == MqsResult.OK && pSite != null)
            {
                // The site address is built from the address of the site field embedded in the
                // more-info block.
                addr = new MqsSiteAddress(&pSite->site);
            }

            reply = new DataReply<MqsSiteAddress>(simpleResult, addr);
            m_getRecordingSiteReplier.HandleReply(reply);
        }

        public virtual unsafe void OnGetDeviceAdditionalDataReply(e_CQ_RESULT result,
            s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
        {
            MqsDeviceAdditionalData data = null;
            var simpleResult = ResultBuilder.ToManaged(result);
            DataReply<MqsDeviceAdditionalData> reply;

            data = null;
            // Same rule as the user-details reply: without an OK result and a non-null block, data
            // stays null.
            if (simpleResult == MqsResult.OK && pMoreInfo != null)
            {
                data = new MqsDeviceAdditionalData(pMoreInfo);
            }

            reply = new DataReply<MqsDeviceAdditionalData>(simpleResult, data);
            m_getDeviceAdditionalDataReplier.HandleReply(reply);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.Destroy();
            } else {
                this.ReleaseNative();
            }
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
