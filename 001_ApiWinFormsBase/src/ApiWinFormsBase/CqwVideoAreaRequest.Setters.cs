using System;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The request classes' setters: each keeps its own copy of the native data it is given, in
    /// native memory, and frees it when the request is disposed.
    /// </summary>
    internal static unsafe class RequestCopies
    {
        /// <summary>
        /// Number of bytes SetSiteIp copies, so any buffer passed there must hold at least 16
        /// readable bytes.
        /// </summary>
        internal const int IpSize = 16;

        /// <summary>
        /// The old copy is freed before the null check, so passing null releases the held copy and
        /// the caller stores null. Each setter assigns the result back to its own field, so the
        /// request always owns its buffers and the caller keeps ownership of what it passed in.
        /// </summary>
        internal static void* Copy(void* pSource, int nSize, void* pOld)
        {
            Module1.delete(pOld);
            if (pSource == null)
                return null;
            byte* pCopy = (byte*)Module1.@new((uint)nSize);
            for (int i = 0; i < nSize; i++)
                pCopy[i] = ((byte*)pSource)[i];
            return pCopy;
        }

        /// <summary>
        /// new string(sbyte*) reads up to the first zero byte, so the source must be
        /// zero-terminated. The old copy is freed first, as in Copy.
        /// </summary>
        internal static sbyte* CopyString(sbyte* pSource, sbyte* pOld)
        {
            Module1.delete(pOld);
            return (pSource == null) ? null : NativeArena.NewString(new string(pSource));
        }
    }

    public partial class CqwActivateDeviceRequest
    {
        public unsafe void SetDeviceAddress(s_QS_DeviceAddress* pDevAddr)
        {
            m_pDevAddr = (s_QS_DeviceAddress*)RequestCopies.Copy(pDevAddr, sizeof(s_QS_DeviceAddress), m_pDevAddr);
        }

        public unsafe void SetSiteId(s_QS_SiteID* pSiteId)
        {
            m_pSiteId = (s_QS_SiteID*)RequestCopies.Copy(pSiteId, sizeof(s_QS_SiteID), m_pSiteId);
        }

        public unsafe void SetSiteIp(Byte* ipSite)
        {
            m_ipSite = (Byte*)RequestCopies.Copy(ipSite, RequestCopies.IpSize, m_ipSite);
        }

        public unsafe void SetDeviceName(SByte* pDeviceName)
        {
            m_pDeviceName = RequestCopies.CopyString(pDeviceName, m_pDeviceName);
        }

        public unsafe void SetSiteName(SByte* pSiteName)
        {
            m_pSiteName = RequestCopies.CopyString(pSiteName, m_pSiteName);
        }

        /// <summary>
        /// Each setter called with null frees its copy and leaves its field null.
        /// </summary>
        private unsafe void CleanAllLocalResources()
        {
            SetDeviceAddress(null);
            SetSiteId(null);
            SetSiteIp(null);
            SetDeviceName(null);
            SetSiteName(null);
        }
    }

    public partial class CqwActivatePlaybackVideoRequest
    {
        public unsafe void SetDbInformation(s_QS_DBInformation* pDbInfo)
        {
            m_pDbInfo = (s_QS_DBInformation*)RequestCopies.Copy(pDbInfo, sizeof(s_QS_DBInformation), m_pDbInfo);
        }

        public unsafe void SetInitTime(s_QS_Time* pInitTime)
        {
            m_pInitTime = (s_QS_Time*)RequestCopies.Copy(pInitTime, sizeof(s_QS_Time), m_pInitTime);
        }

        private unsafe void CleanAllLocalResources()
        {
            SetDbInformation(null);
            SetInitTime(null);
        }
    }

    public partial class CqwActivateDatabaseRequest
    {
        public unsafe void SetDatabaseSiteAddress(s_QS_SiteAddress* pDatabaseSiteAddress)
        {
            m_pDatabaseSiteAddress = (s_QS_SiteAddress*)RequestCopies.Copy(pDatabaseSiteAddress, sizeof(s_QS_SiteAddress), m_pDatabaseSiteAddress);
        }

        private unsafe void CleanAllLocalResources()
        {
            SetDatabaseSiteAddress(null);
        }
    }

    public partial class CqwChangePictureSettingsRequest
    {
        public unsafe void SetPictureSettings(s_QS_PictureSettings* pPictureSettings)
        {
            m_pPictureSettings = (s_QS_PictureSettings*)RequestCopies.Copy(pPictureSettings, sizeof(s_QS_PictureSettings), m_pPictureSettings);
        }

        private unsafe void CleanAllLocalResources()
        {
            SetPictureSettings(null);
        }
    }
}
