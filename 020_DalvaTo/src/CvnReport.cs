/*
 * Wraps a native report object, held through an unmanaged pointer, together with a managed
 * listener, and releases both through the dispose pattern. The delegates define the shapes of
 * asynchronous replies. The listener's invoking target decides whether callbacks are posted to a
 * captured synchronization context or called directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using DalvaTo;

namespace DalvaTo
{
	public partial class CvnReport : IDisposable
	{
		public enum ActivateOption
		{
			/// <summary>
			/// Numbering starts at 1000, so the next two members are 1001 and 1002.
			/// </summary>
			ConnectToSite = 1000,
			ConnectAndGetDBList,
			ConnectAndOpenDB
		}

		public delegate void GetAlarmListReplyCallback(MqsResult result, IEnumerable<MqsAlarm> alarms, [MarshalAs(UnmanagedType.U1)] bool bReachedBeginningOfInterval, [MarshalAs(UnmanagedType.U1)] bool bReachedEndOfInterval);

		public delegate void GetBookmarksReplyCallback(MqsResult result, MqsDBPositionStatus dbPosStatus, string xmlBookmarksList);

		public delegate void GetListOfBookmarksReplyCallback(MqsResult result, uint nNumberOfBookmarks, [MarshalAs(UnmanagedType.U1)] bool bEOF, string xmlBookmarksList);

		public delegate void GetLogRecordsReplyCallback(MqsResult result, IEnumerable<MqsLogRecord> logRecords);

		public delegate void GetRecordingStatusCallback(MqsResult result, uint estimatedCapacityRemainingInSeconds, IEnumerable<MqsRecordingDevice> recordingDevices);

		public delegate void GetTxStatusReplyCallback(MqsResult result, MqsDeviceMap deviceMap);

		private ReportListener m_hListener;

		unsafe private CqxiReport* m_pReport;

		private void DestroyAll()
		{
			IDisposable listener = m_hListener as IDisposable;
			if (listener != null)
			{
				listener.Dispose();
			}
			// The listener is released before the native report.
			DestroyReport();
		}

		unsafe private void DestroyReport()
		{
			if (m_pReport != null)
			{
				Module1.njc(m_pReport);
				// Clearing the pointer turns a second call into a no-op, so the native object is
				// never released twice.
				m_pReport = null;
			}
		}

		public void UseCurrentSynchroContextForPostingCallbacks()
		{
			// If the thread has no context, Current is null and this equals UseCallbacksDirectly.
			m_hListener.InvokingTarget = SynchronizationContext.Current;
		}

		public void UseCallbacksDirectly()
		{
			m_hListener.InvokingTarget = null;
		}

		protected ReportListener GetListener()
		{
			ReportListener hListener = m_hListener;
			return hListener;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			if (bDisposing)
			{
				DestroyAll();
			}
			else
			{
				// Without disposing, only the unmanaged pointer is released, because managed
				// objects may already be finalized.
				DestroyReport();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
