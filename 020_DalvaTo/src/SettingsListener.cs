/*
 * Each SDK settings reply is converted into managed reply arguments and passed to
 * ReplyManager.PerformReply under its kind and the default context, so only one request of each
 * kind can wait at a time. Replies that carry settings pass them on as an XML string, which is
 * null when the SDK sends no info.
 */
using System;

namespace DalvaTo
{
    /// <summary>
    /// The settings' listener: it turns the SDK's settings replies into the managed replies that
    /// CvnSettings' requests wait for. Replies to requests that CvnSettings does not make are
    /// dropped.
    /// </summary>
    public unsafe partial class SettingsListener : ReplyManager, CqxiSettings.ISettingsListener
    {
        /// <summary>
        /// A request on CvnSettings must register with this enum's value, for example 4 for
        /// Activate, not the 1 that ReportListener uses.
        /// </summary>
        internal enum ReplyKind
        {
            GetBookmarkSettings = 1,
            SetBookmarkSettings = 2,
            GetCameraMaskingSettings = 3,
            Activate = 4,
            Deactivate = 5,
        }

        public virtual void OnGetBookmarkSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo)
        {
            // The XML is copied into a managed string before the reply goes out, so the callback
            // does not depend on the native info block.
            string xml = pMoreInfo == null ? null : new string(pMoreInfo->pszXml);
            PerformReply((int)ReplyKind.GetBookmarkSettings, DefaultContextID, new object[] { ResultBuilder.ToManaged(result), xml });
        }

        public virtual void OnSetBookmarkSettingsReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.SetBookmarkSettings, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        public virtual void OnGetCameraMaskingSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfo)
        {
            string xml = pMoreInfo == null ? null : new string(pMoreInfo->pszXml);
            // Camera masking settings follow the same rule: XML text, or null when there is no
            // info.
            PerformReply((int)ReplyKind.GetCameraMaskingSettings, DefaultContextID, new object[] { ResultBuilder.ToManaged(result), xml });
        }

        /// <summary>
        /// Activate and Deactivate carry only the converted result.
        /// </summary>
        public virtual void OnActivateReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Activate, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        public virtual void OnDeactivateReply(e_CQ_RESULT result)
        {
            PerformReply((int)ReplyKind.Deactivate, DefaultContextID, new object[] { ResultBuilder.ToManaged(result) });
        }

        /// <summary>
        /// These replies have no ReplyKind and empty bodies, so no callback ever receives them.
        /// </summary>
        public virtual void OnGetListOfURLsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfURLs* pMoreInfo) { }
        public virtual void OnSetListOfURLsReply(e_CQ_RESULT result) { }
        public virtual void OnGetMotionRecordingSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo) { }
        public virtual void OnSetMotionRecordingSettingsReply(e_CQ_RESULT res) { }
        public virtual void OnGetClusterSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pmi) { }
        public virtual void OnSetClusterSettingsReply(e_CQ_RESULT cqResult) { }
        public virtual void OnGetNetworkSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetNetworkSettings* pmi) { }
        public virtual void OnSetNetworkSettingsReply(e_CQ_RESULT cqResult) { }
        public virtual void OnGetListOfThirdPartySitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfThirdPartySites* pMoreInfo) { }
        public virtual void OnSetThirdPartySiteReply(e_CQ_RESULT result, s_QS_MoreInfoSetThirdPartySiteSettings* pmi) { }
    }
}
