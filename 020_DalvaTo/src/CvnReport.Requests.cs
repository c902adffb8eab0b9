/*
 * Builds a report on a native site object created from the recorder's pointer. Each request goes
 * through the ReportListener with a reply kind, the caller's callback and a lambda that makes the
 * native call with the matching listener method. Activation connects the native object to a site.
 * The other requests read alarms, recording status, log records, bookmarks and the transmitter
 * device map, the time-ranged ones between from and to.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
	public partial class CvnReport
	{
		/// <summary>
		/// Creates the SDK's report for the recorder's session; with postCallbacks, replies are
		/// posted to the synchronization context that is current now.
		/// </summary>
		public unsafe CvnReport(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks)
		{
			m_hListener = new ReportListener();
			m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
			// Site_Create makes the native object and it is held as a CqxiReport; the requests
			// cast it back to CqSite for the site calls.
			m_pReport = (CqxiReport*)QsApi.Site_Create(hRecorder.GetRecorderPtr().ToPointer());
		}

		private bool Send(ReportListener.ReplyKind kind, Delegate callback, Func<bool> request)
		{
			// Every request funnels through here, so the kind and the listener's reply method must
			// match.
			return m_hListener.SendRequest((int)kind, callback, request);
		}

		/// <summary>
		/// Connects the report to the site whose reports it gives (ActivateOption.ConnectToSite).
		/// </summary>
		public unsafe bool RequestActivate(ActivateOption option, MqsSiteType siteType, MqsSiteID siteID, ActionReplyCallback callback)
		{
			return Send(ReportListener.ReplyKind.Activate, callback, () =>
			{
				// The address struct is filled inside the lambda, so the pointer given to
				// Site_Connect points into that same call's stack frame; null goes where an IP
				// would.
				s_QS_SiteAddress site;
				new MqsSiteAddress(siteType, siteID).GetNative(&site);
				return QsApi.Site_Connect((CqSite*)m_pReport, &site, null, m_hListener.OnActivateReply);
			});
		}

		public unsafe bool RequestDeactivate(ActionReplyCallback callback)
		{
			return Send(ReportListener.ReplyKind.Deactivate, callback, () => QsApi.Object_Deactivate(m_pReport, m_hListener.OnDeactivateReply));
		}

		public unsafe bool RequestGetAlarmList(DateTime from, DateTime to, GetAlarmListReplyCallback callback)
		{
			return Send(ReportListener.ReplyKind.GetAlarmList, callback, () => QsApi.Report_GetAlarmList((CqSite*)m_pReport, from, to, m_hListener.OnGetAlarmListReply));
		}

		public unsafe bool RequestGetRecordingStatus(GetRecordingStatusCallback callback)
		{
			return Send(ReportListener.ReplyKind.GetRecordingStatus, callback, () => QsApi.Report_GetRecordingStatus((CqSite*)m_pReport, m_hListener.OnGetRecordingStatusReply));
		}

		public unsafe bool RequestGetLogRecords(DateTime from, DateTime to, GetLogRecordsReplyCallback callback)
		{
			return Send(ReportListener.ReplyKind.GetLogRecords, callback, () => QsApi.Report_GetLogRecords((CqSite*)m_pReport, from, to, m_hListener.OnGetLogRecordsReply));
		}

		public unsafe bool RequestGetListOfBookmarks(DateTime from, DateTime to, GetListOfBookmarksReplyCallback callback)
		{
			return Send(ReportListener.ReplyKind.GetBookmarkList, callback, () => QsApi.Report_GetListOfBookmarks((CqSite*)m_pReport, from, to, m_hListener.OnGetBookmarkListReply));
		}

		public unsafe bool RequestGetTxStatus(GetTxStatusReplyCallback callback)
		{
			// This request alone forwards to its listener method through a lambda rather than a
			// method group.
			return Send(ReportListener.ReplyKind.GetTxStatus, callback, () => QsApi.Site_GetTxDeviceMap((CqSite*)m_pReport,
				(r, pmi) => m_hListener.OnGetTxStatusReply(r, pmi)));
		}
	}
}
