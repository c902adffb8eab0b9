/*
 * Abstract form that wraps a native export-actions interface reached through m_pCqxExportActions.
 * Requests are forwarded to that pointer. Reply callbacks box the result and use BeginInvoke to
 * post it to private handlers on the form's thread, which unbox it and call virtual hooks such as
 * OnReplySetAuthorizationGroupActions. SiteParams holds the site identity given to
 * SetSiteRegularParameters, and its ToString supplies the dialog header text. Disposal releases
 * the native interface once and then clears the pointer.
 */
using System;
using System.Windows.Forms;

using LorraVel.ManagedUtil;
using WinFormEx;
using SiteTypeEx;

namespace ApiWinFormsBase
{
    public abstract partial class CqwExportActions : VelverioWinForm, CqxExportActionsInterface.IExportActionsSettings
    {
        /* METHODS */

        public unsafe void GetListOfSites()
        {
            // send request to the interface for a list of sites
            StartWaitBox(VelverioWaitBox.Kind.KindList);  

            // The wait box opened just above is stopped in OnDataRetrievedListOfSites before
            // OnInitialized runs, so the request and that handler form a pair.
            m_pCqxExportActions->GetListOfSites();
        }


        public void SetSiteVersion(uint nSiteVersion)
        {
            m_nSiteVersion = nSiteVersion;
        }


        public void SetSiteRegularParameters(MQS_SiteType        eSiteType,
                                             MQS_SiteSubType     SubType, 
                                             MQS_SiteIDBuffer    SiteID, 
                                             MQS_IpAddressBuffer SiteIP, 
                                             string strSiteName)
        {
            // A new SiteParams object is created on every call, replacing the previous one rather
            // than changing it in place.
            m_siteParams = new SiteParams();

            m_siteParams.eSiteType = eSiteType;
            m_siteParams.eSubType  = SubType;
            m_siteParams.siteID    = SiteID;
            m_siteParams.siteIP    = SiteIP;
            m_siteParams.siteName  = strSiteName;

            SetSiteData(m_siteParams);
        }


        /// <summary>
        /// Returns the native pointer as it is. Who owns that memory is decided by the native
        /// interface.
        /// </summary>
        public unsafe s_QS_MoreInfoGetListOfGroups* GetListOfGroups()
        {
            return m_pCqxExportActions->GetListOfGroups();
        }


        public unsafe e_CQ_RESULT SetAuthorizationGroupActions(void* pGroupID, 
                                                               uint nActions, 
                                                               s_QS_Action* actions, 
                                                               e_QS_SetRequest eRequest,
                                                               bool bSaveNeeded)
        {
            // The untyped group pointer is cast to s_QS_GroupID* without a check, so the caller
            // must pass the address of a group ID. nActions must match the number of entries at
            // actions.
            return m_pCqxExportActions->SetAuthorizationGroupActions((s_QS_GroupID*)pGroupID,
                                                                     nActions,
                                                                     actions,
                                                                     eRequest,
                                                                     bSaveNeeded);
        }


        /// <summary>
        /// The result is cast to int and boxed into a one-element argument array. BeginInvoke
        /// queues the handler on the form's thread and returns at once, and it needs the form's
        /// handle to exist.
        /// </summary>
        public virtual void OnDeactivateExportActionsInterface(e_CQ_RESULT result)
        {
            Object[] args = new Object[1];
            
            args[0] = (int) result;
            
            // post call
            BeginInvoke(
                new DataRetrievedEventHandlerDeactivate(OnDataRetrievedDeactivate),
                args
                );
        }


        /// <summary>
        /// Same posting pattern as the deactivate reply;
        /// OnDataRetrievedSetAuthorizationGroupActions later turns the boxed int back into
        /// e_CQ_RESULT.
        /// </summary>
        public virtual void OnSetAuthorizationGroupActions(e_CQ_RESULT eResult)
        {
            Object[] args = new Object[1];
            
            args[0] = (int) eResult;
            
            // post call
            BeginInvoke(
                new DataRetrievedEventHandlerSetAuthorizationGroupActions(OnDataRetrievedSetAuthorizationGroupActions),
                args
                );
        }

        
        /* PRIVATE MEMBERS */
        private System.ComponentModel.Container components;


        /* MEMBERS */
        public unsafe CqxExportActionsInterface* m_pCqxExportActions;
        /// <summary>
        /// Native recorder pointer; none of the methods here read or set it.
        /// </summary>
        protected unsafe CqRecorder*             m_pRecorder;

        protected string                m_dialogTitle;
        protected SiteParams            m_siteParams;
        /// <summary>
        /// Stored by SetSiteVersion and not read by any method here.
        /// </summary>
        protected uint                  m_nSiteVersion; // site version
        /// <summary>
        /// Pointer to the list-of-sites reply data; none of the methods here read or set it.
        /// </summary>
        protected unsafe s_QS_MoreInfoGetListOfSites* m_pMoreInfoListOfSites;
        private bool m_bIsLocal;

        #region Virtual Methods to be overriden

        /// <summary>
        /// Empty hook called on the form's thread with the result of a set-authorization request;
        /// derived forms override it.
        /// </summary>
        protected virtual void OnReplySetAuthorizationGroupActions(e_CQ_RESULT result)
        {
        }


        protected virtual void OnDeactivatedExportActionsInterface(e_CQ_RESULT result)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Asks the native interface directly, so m_pCqxExportActions must still be non-null, that
        /// is, not yet disposed.
        /// </summary>
        protected unsafe bool IsConnectedToSite()
        {
            return m_pCqxExportActions->IsConnectedToSite();
        }

        /// <summary>
        /// Sealed, so derived forms cannot override OnLoad; it only forwards to the base.
        /// </summary>
        protected sealed override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Reads a native s_QS_SiteInfo by fixed byte offsets: an int site type at 0, the site ID
        /// at 4, a field at 12, and the name string at 28. These offsets must match the native
        /// layout. A null pointer returns without any call.
        /// </summary>
        protected unsafe void SetSiteInfoInInterface(s_QS_SiteInfo* pSiteInfo)
        {
            if (pSiteInfo == null)
            {
                return;
            }

            m_pCqxExportActions->SetSiteData(
                                        (e_QS_SiteType)*((int *)pSiteInfo),
                                        (s_QS_SiteID *)(((byte *)pSiteInfo) + 4), 
                                        (byte *)(((byte *)pSiteInfo) + 12),
                                        (sbyte *)(((byte *)pSiteInfo) + 28)
                                        );
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// These delegates take ValueType so that the boxed int from the argument array binds to
        /// the parameter.
        /// </summary>
        private delegate void DataRetrievedEventHandlerListOfSites(System.ValueType nRes);
        private delegate void DataRetrievedEventHandlerActivateExportActionsInterface(System.ValueType nRes);
        private delegate void DataRetrievedEventHandlerDeactivate(System.ValueType nRes);
        private delegate void DataRetrievedEventHandlerSetAuthorizationGroupActions(
                                                System.ValueType nRes
                                                );

        private void OnDataRetrievedListOfSites(System.ValueType nRes)
        {
            StopWaitBox();
            
            // The two casts unbox the int first and then convert it to the enum.
            OnInitialized((e_CQ_RESULT) (int)(object) nRes);
        }


        private void OnDataRetrievedActivateExportActionInterface(System.ValueType nRes)
        {
            OnConnectToSiteAndLockGroups((e_CQ_RESULT )(int ) (object) nRes);
        }


        private void OnDataRetrievedSetAuthorizationGroupActions(
                                                    System.ValueType nRes
                                                    )
        {
            OnReplySetAuthorizationGroupActions((e_CQ_RESULT)(int)(object)nRes);
        }


        private void OnDataRetrievedDeactivate(System.ValueType nRes)
        {
            OnDeactivatedExportActionsInterface((e_CQ_RESULT)(int)(object)nRes);
        }


        /// <summary>
        /// Requires that SetSiteRegularParameters has already run, because m_siteParams.ToString()
        /// supplies the site name as the header description.
        /// </summary>
        private void SetDialogHeader()
        {
            SetDialogHeader(m_dialogTitle, m_siteParams.ToString());
        }
        #endregion

        /// <summary>
        /// Plain holder for a site's identity. ToString returns only siteName, which may be null.
        /// </summary>
        public class SiteParams
        {
            public MQS_SiteType eSiteType;
            public MQS_SiteSubType eSubType;
            public MQS_SiteIDBuffer siteID;
            public MQS_IpAddressBuffer siteIP;
            public string siteName;

            public override string ToString()
            {
                return siteName;
            }
        };


        /// <summary>
        /// Unlike the other forms, both paths run __Dispose before the base, so the native
        /// interface is released even when disposing comes from the finalizer.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool bManagedAreFreedAsWell)
        {
            if (bManagedAreFreedAsWell)
            {
                try
                {
                    this.__Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.__Dispose();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #region designed code
        /// <summary>
        /// Creates only an empty component container, which __Dispose later disposes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private unsafe void __Dispose()
        {
            if (components != null) 
            { 
                IDisposable d = components as IDisposable;
                if (d != null)
                {
                    d.Dispose();
                }
            }

            // The native interface is disposed only when the pointer is non-null. The pointer is
            // cleared afterwards, so a second __Dispose does not dispose it again.
            if ((IntPtr)m_pCqxExportActions != IntPtr.Zero)
            {
                m_pCqxExportActions->Dispose();
                m_pCqxExportActions = null;
            }
        }
        #endregion
   }
}
