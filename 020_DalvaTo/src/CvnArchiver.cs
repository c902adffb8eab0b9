/*
 * Every Request method registers its callback with the listener under a ReplyKind and hands the
 * listener a lambda that makes the native call, passing the listener's reply handler so the answer
 * comes back to that callback. All requests work on one native database object made in the
 * constructor and released in Dispose. Progress events are prepared once in the constructor and
 * forwarded by FireArchivingProgress to ArchivingProgressEvent. RequestStartArchiving is the one
 * request that registers two callbacks, because the native start answers twice.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// Archives (exports) a device's recordings of a database within a time range into a folder:
    /// activate on the database, get the estimated size, start, and follow the progress events
    /// until the end reply. Replies go through the listener, posted to the synchronization context
    /// that was current at construction when postCallbacks is set.
    /// </summary>
    public class CvnArchiver : IDisposable
    {
        public delegate void GetEstimatedSizeReplyCallback(MqsResult result, UInt64 estimatedSize);
        public delegate void ArchivingProgressEventHandler(ArchivingProgressData progress, MqsResult result);

        /// <summary>
        /// Holds the callbacks registered per reply kind and the native reply handlers passed to
        /// every QsApi call; it also holds the progress event routed to FireArchivingProgress.
        /// </summary>
        private readonly ArchiverListener m_hListener;
        /// <summary>
        /// Native database object made in the constructor from the recorder; each request passes it
        /// to QsApi, and Dispose releases it and sets it to null.
        /// </summary>
        private unsafe CqxDatabase* m_pDatabase;
        private bool m_deactivated;

        public unsafe CvnArchiver(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks)
        {
            m_hListener = new ArchiverListener(this);
            // Captured once here; when no context is current on the constructing thread,
            // InvokingTarget is null just as when postCallbacks is false.
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_pDatabase = QsApi.Database_Create(hRecorder.GetRecorderPtr().ToPointer());
            // Prepared before any request, so progress from a later RequestStartArchiving already
            // has a handler that forwards to ArchivingProgressEvent.
            m_hListener.PrepareEvent(ArchiverListener.EventKind.ArchivingProgress, new ArchivingProgressEventHandler(FireArchivingProgress));
        }

        public event ArchivingProgressEventHandler ArchivingProgressEvent;

        private void FireArchivingProgress(ArchivingProgressData progress, MqsResult result)
        {
            // The null-conditional call lets progress arrive while no one is subscribed.
            this.ArchivingProgressEvent?.Invoke(progress, result);
        }

        /// <summary>True once a deactivation has been answered.</summary>
        public bool IsDeactivated { get { return m_deactivated; } }

        internal void OnDeactivateCompleted(MqsResult result)
        {
            // A failed deactivation sets this back to false rather than leaving an earlier true in
            // place.
            m_deactivated = result == MqsResult.OK;
        }

        /// <summary>
        /// Shared by the single-reply requests: the callback goes to the listener with its kind,
        /// the native call goes as a lambda, and the listener's bool is the request's result.
        /// </summary>
        private bool Send(ArchiverListener.ReplyKind kind, Delegate callback, Func<bool> request)
        {
            return m_hListener.SendRequest((int)kind, callback, request);
        }

        public unsafe bool RequestActivate(DatabaseDescriptor db, ActionReplyCallback callback)
        {
            return Send(ArchiverListener.ReplyKind.Activate, callback, () =>
            {
                s_QS_SiteAddress site;
                s_QS_DBInformation dbInfo;
                db.Site.GetNative(&site);
                db.DBInfo.GetNative(&dbInfo);
                return QsApi.Database_Activate(m_pDatabase, &site, &dbInfo, m_hListener.OnActivateReply);
            });
        }

        public unsafe bool RequestDeactivate(ActionReplyCallback callback)
        {
            return Send(ArchiverListener.ReplyKind.Deactivate, callback, () => QsApi.Object_Deactivate(m_pDatabase, m_hListener.OnDeactivateReply));
        }

        public unsafe bool RequestGetEstimatedSize(MqsDeviceAddress device, DateTime from, DateTime to, GetEstimatedSizeReplyCallback callback)
        {
            return Send(ArchiverListener.ReplyKind.GetEstimatedSize, callback, () =>
            {
                s_QS_DeviceAddress dev;
                device.GetNative(&dev);
                return QsApi.Archive_GetEstimatedSize(m_pDatabase, &dev, from, to, m_hListener.OnGetEstimatedSizeReply);
            });
        }

        /// <summary>
        /// startCallback answers the start; endCallback the end of the archiving.
        /// </summary>
        public unsafe bool RequestStartArchiving(MqsDeviceAddress device, DateTime from, DateTime to, string targetFolder,
            ActionReplyCallback startCallback, ActionReplyCallback endCallback)
        {
            // The outer SendRequest registers endCallback under EndArchiving, and its request is
            // the inner Send, which registers startCallback under StartArchiving and makes the
            // native call. The outer result is the inner result, so a refused start makes the
            // whole request false.
            return m_hListener.SendRequest((int)ArchiverListener.ReplyKind.EndArchiving, endCallback, () => Send(ArchiverListener.ReplyKind.StartArchiving, startCallback, () =>
            {
                s_QS_DeviceAddress dev;
                device.GetNative(&dev);
                return QsApi.Archive_Start(m_pDatabase, &dev, from, to, targetFolder, m_hListener.OnStartArchivingReply,
                    m_hListener.OnArchivingProgressEvent, m_hListener.OnEndArchivingReply);
            }));
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                m_hListener.Dispose();
            // The null check and reset make a second Dispose skip the release.
            if (m_pDatabase != null)
            {
                QsApi.Release(m_pDatabase);
                m_pDatabase = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
