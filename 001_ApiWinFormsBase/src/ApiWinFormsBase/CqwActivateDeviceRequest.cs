/*
 * Holds the device-level data shared by activation requests: native pointers for the device
 * address, site ID, site IP, device name and site name, plus settable site type and subtype enums.
 * The request type comes from the caller, so subclasses such as the live and playback activation
 * requests pick it. The pointers have getters only, and the enums start at their Invalid members
 * until set.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public partial class CqwActivateDeviceRequest : CqwVideoAreaRectRequest
    {
        /// <summary>
        /// The pointers start null and have no public setter, so readers must handle null.
        /// </summary>
        unsafe s_QS_DeviceAddress* m_pDevAddr = null;
        e_QS_SiteType m_eSiteType = e_QS_SiteType.eQS_SiteType_Invalid;
        unsafe s_QS_SiteID* m_pSiteId = null;
        unsafe Byte* m_ipSite = null;
        unsafe sbyte* m_pDeviceName = null;
        unsafe sbyte* m_pSiteName = null;
        e_QS_SiteSubType m_eSiteSubType = e_QS_SiteSubType.eQS_SiteSubType_Invalid;

        public unsafe CqwActivateDeviceRequest(RequestType eRequestType)
            : base(eRequestType)
        {

        }

        public unsafe s_QS_DeviceAddress* DeviceAddress
        {
            get { return m_pDevAddr; }
        }
        public e_QS_SiteType SiteType
        {
            set { m_eSiteType = value; }
            get { return m_eSiteType; }
        }
        public unsafe s_QS_SiteID* SiteId
        {
            get { return m_pSiteId; }
        }

        public unsafe Byte* SiteIp
        {
            get { return m_ipSite; }
        }

        public unsafe SByte* DeviceName
        {
            get { return m_pDeviceName; }
        }

        public unsafe SByte* SiteName
        {
            get { return m_pSiteName; }
        }
        public e_QS_SiteSubType SiteSubType
        {
            set { m_eSiteSubType = value; }
            get { return m_eSiteSubType; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            // Cleans this level before the base, so a subclass chain tears down from the most
            // derived class to the least derived.
            if (bToClean)
            {
                try
                {
                    CleanAllLocalResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
