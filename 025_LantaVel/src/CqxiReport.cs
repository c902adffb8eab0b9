/*
 * Declares a 1424-byte value type with no managed fields, plus a listener for reporting: alarm
 * lists, log records, Tx and recording status, and bookmark queries. Apart from activation,
 * deactivation and opening or closing a bookmark query, each reply delivers a result code plus a
 * pointer to the matching more-info data.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1424)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqxiReport
{
	public interface IReportListener
	{
		void OnActivateReply(e_CQ_RESULT result);
		
		void OnDeactivateReply(e_CQ_RESULT result);
		
		unsafe void OnGetAlarmListReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetAlarmEvents* pMoreInfo);
		
		unsafe void OnGetLogRecordsReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetLogRecords* pMoreInfo);
		
		/// <summary>
		/// Tx status comes back as s_QS_MoreInfoGetTxDeviceMap, the same type the site listener's
		/// Tx device map reply uses.
		/// </summary>
		unsafe void OnGetTxStatusReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo);
		
		unsafe void OnGetRecordingStatusReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetAssistantRecordingStatus* pMoreInfo);
		
		/// <summary>
		/// Opening and closing a bookmark query report only a result; the bookmark data comes
		/// through the query replies below.
		/// </summary>
		void OnOpenBookmarkQueryReply(e_CQ_RESULT eResult);
		
		void OnCloseBookmarkQueryReply(e_CQ_RESULT eResult);
		
		unsafe void OnGetBookmarksByXmlQueryReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetBookmarksByXMLQuery* pMoreInfo);
		
		unsafe void OnGetBookmarksReply(e_CQ_RESULT eResult, s_QS_MoreInfoDBGetBookmarks* pMoreInfo);
		
		unsafe void OnGetBookmarkListReply(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreInfo);
	}
}
