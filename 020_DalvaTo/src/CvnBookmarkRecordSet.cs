/*
 * Everything needed to activate is stored in the object. The device, database info, database site,
 * its IP and the query are fixed at construction, while Position and CurrentDirection can change.
 * RequestActivate converts the stored values to native structs and passes them, with Position, to
 * the native activate call along with the listener's reply handler and its new-record handler. The
 * listener then forwards records to FireNewRecord and NewRecordEvent. Both requests first register
 * their callback with the listener and return false, without calling native code, when that fails.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace DalvaTo
{
    /// <summary>
    /// The bookmarks of one device's recording around a playback position (old style): activate
    /// on the device of a database of the given site (with an XPath query over the bookmarks; empty:
    /// all), tell it where the playback is and in which direction it plays, and receive each
    /// bookmark record that the playback passes as XML through NewRecordEvent.
    /// </summary>
    public class CvnBookmarkRecordSet : IDisposable
    {
        /// <summary>
        /// SetPositionByTime passes these values to native code as int, so changing the numbers
        /// changes what native code receives.
        /// </summary>
        public enum Direction
        {
            BookmarkDirectionUnknown = 0,
            BookmarkDirectionForward = 1,
            BookmarkDirectionBackward = 2,
        }

        public delegate void NewRecordEventHandler(CvnBookmarkRecordSet sender, string bookmarkXml);
        public delegate void ActionReplyCallbackEx(object sender, MqsResult result);

        private readonly BookmarksRecordSetListener m_hListener;
        private unsafe CqxiBookmarksRecordSet* m_pRecordSet;
        private readonly MqsDeviceAddress m_device;
        private readonly MqsDBInformation m_dbInfo;
        private readonly MqsSiteAddress m_dbSite;
        private readonly IPAddress m_dbSiteIP;
        private readonly string m_query;

        public unsafe CvnBookmarkRecordSet(ICvnRecorder hRecorder, [MarshalAs(UnmanagedType.U1)] bool postCallbacks, ValueType initTime,
            MqsDeviceAddress devAddr, MqsSiteType dbSiteType, MqsSiteID dbSiteID, string query, IPAddress dbSiteIP, MqsDBInformation dbInfo)
        {
            m_hListener = new BookmarksRecordSetListener(this);
            m_hListener.InvokingTarget = postCallbacks ? SynchronizationContext.Current : null;
            m_hListener.PrepareEvent(BookmarksRecordSetListener.EventKind.NewRecord, new NewRecordEventHandler(FireNewRecord));
            // The native object is made with Device_Create and the value 64, then treated as a
            // bookmark record set; Dispose releases it with Bookmarks_Release.
            m_pRecordSet = (CqxiBookmarksRecordSet*)QsApi.Device_Create(hRecorder.GetRecorderPtr().ToPointer(), 64);
            m_device = devAddr;
            m_dbInfo = dbInfo;
            // Site type and ID are combined once here into the address used at activation.
            m_dbSite = new MqsSiteAddress(dbSiteType, dbSiteID);
            m_dbSiteIP = dbSiteIP;
            m_query = query;
            // initTime is boxed, so any non-DateTime value, null included, starts Position at
            // default(DateTime).
            Position = initTime is DateTime ? (DateTime)initTime : default(DateTime);
        }

        public event NewRecordEventHandler NewRecordEvent;

        private void FireNewRecord(CvnBookmarkRecordSet sender, string bookmarkXml)
        {
            this.NewRecordEvent?.Invoke(sender, bookmarkXml);
        }

        public Direction CurrentDirection { get; set; }

        public DateTime Position { get; private set; }

        /// <summary>
        /// Position is set on the managed side whatever the native call does with it. The direction
        /// sent is CurrentDirection at this moment, so set the direction first for it to apply to
        /// this move.
        /// </summary>
        public unsafe void SetPositionByTime(DateTime time)
        {
            Position = time;
            QsApi.Bookmarks_SetPosition(m_pRecordSet, time, (int)CurrentDirection);
        }

        public unsafe bool RequestActivate(ActionReplyCallbackEx callback)
        {
            if (!m_hListener.PrepareReply(BookmarksRecordSetListener.ReplyKind.Activate, callback))
                return false;
            s_QS_DeviceAddress dev;
            s_QS_SiteAddress site;
            s_QS_DBInformation dbInfo;
            m_device.GetNative(&dev);
            m_dbSite.GetNative(&site);
            m_dbInfo.GetNative(&dbInfo);
            // Activation starts from Position, which is the constructor's initTime or the last
            // SetPositionByTime; a null site IP is passed as null instead of a string.
            return QsApi.Bookmarks_Activate(m_pRecordSet, &dev, &site, m_dbSiteIP == null ? null : m_dbSiteIP.ToString(), &dbInfo, m_query, Position,
                m_hListener.OnActivateBookmarksRecordSetReply, m_hListener.OnNewBookmarkRecordEvent);
        }

        public unsafe bool RequestDeactivate(ActionReplyCallbackEx callback)
        {
            if (!m_hListener.PrepareReply(BookmarksRecordSetListener.ReplyKind.Deactivate, callback))
                return false;
            return QsApi.Bookmarks_Deactivate(m_pRecordSet, m_hListener.OnDeactivateBookmarksRecordSetReply);
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The null check and reset make a second Dispose skip the release, and this runs the
            // same whether disposing is true or false.
            if (m_pRecordSet != null)
            {
                QsApi.Bookmarks_Release(m_pRecordSet);
                m_pRecordSet = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
