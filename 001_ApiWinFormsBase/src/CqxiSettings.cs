/*
 * Declares the settings listener inside a struct fixed at 1428 bytes. Most settings come in pairs:
 * a Get reply carries the result plus a pointer to a more-info struct with the values, while a Set
 * reply carries only the result. Camera masking has only a Get reply here, and the third-party
 * site Set reply also carries a more-info pointer.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1428)]
public unsafe struct CqxiSettings
{
	unsafe public interface ISettingsListener
	{
		void OnActivateReply(e_CQ_RESULT result);
		void OnDeactivateReply(e_CQ_RESULT result);
		void OnGetListOfURLsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfURLs* pMoreInfo);
		void OnSetListOfURLsReply(e_CQ_RESULT result);
		void OnGetBookmarkSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo);
		void OnSetBookmarkSettingsReply(e_CQ_RESULT result);
		void OnGetMotionRecordingSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo);
		void OnSetMotionRecordingSettingsReply(e_CQ_RESULT res);
		void OnGetCameraMaskingSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfo);
		void OnGetClusterSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pmi);
		void OnSetClusterSettingsReply(e_CQ_RESULT cqResult);
		void OnGetNetworkSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetNetworkSettings* pmi);
		void OnSetNetworkSettingsReply(e_CQ_RESULT cqResult);
		void OnGetListOfThirdPartySitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfThirdPartySites* pMoreInfo);
		void OnSetThirdPartySiteReply(e_CQ_RESULT result, s_QS_MoreInfoSetThirdPartySiteSettings* pmi);
	} // ISettingsListener
}; // CqxiSettings
