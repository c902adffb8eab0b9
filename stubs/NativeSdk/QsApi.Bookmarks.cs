using System;
using System.Linq;
using System.Security;

// Stand-in for the native SDK's bookmark record set (see QsApi.cs): activated on a device of a
// database (reached through its site at the given IP), with an XPath query over the site's
// bookmark database (QsBookmarkDatabase; empty: all), it follows the playback position that it is
// told and sends each of the device's bookmarks that the position passes, as its XML record; a
// report lists the bookmarks of a site within a time interval.
public static unsafe partial class QsApi
{
    public delegate void BookmarkRecordEvent(sbyte* pszBookmarkXml);

    // Record set directions, numbered as the managed CvnBookmarkRecordSet.Direction.
    public const int BookmarkDirectionUnknown = 0, BookmarkDirectionForward = 1, BookmarkDirectionBackward = 2;

    private sealed class RecordSet
    {
        public QsBookmarkDatabase Bookmarks;
        public string Device, Query;
        public DateTime Position;
        public BookmarkRecordEvent Record;
    }

    private static readonly System.Collections.Generic.Dictionary<IntPtr, RecordSet> s_recordSets = new System.Collections.Generic.Dictionary<IntPtr, RecordSet>();

    /// <summary>
    /// An unknown device or database, a database that is not on the given site or IP, or a query
    /// that is not valid XPath answers eCQ_NOT_FOUND (the query eCQ_PARAMERROR).
    /// </summary>
    public static bool Bookmarks_Activate(void* p, s_QS_DeviceAddress* pDev, s_QS_SiteAddress* pDbSite, string dbSiteIP, s_QS_DBInformation* pDbInfo,
        string query, DateTime position, ResultReply reply, BookmarkRecordEvent record)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        s_QS_SiteAddress site = *pDbSite;
        QsSystem.Database db = FindDatabase(pDbInfo);
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.Device d = FindDevice(dev);
            if (d == null || db == null || db.Site.Type != (int)site.eSiteType || db.Site.Part1 != site.SiteID.part1 || db.Site.Part2 != site.SiteID.part2
                || (!string.IsNullOrEmpty(dbSiteIP) && dbSiteIP != db.Site.Ip)) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            QsBookmarkDatabase bookmarks = QsBookmarkDatabase.Of(db.Site);
            int count;
            if (bookmarks.Query(query, out count) == null) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            lock (s_recordSets)
                s_recordSets[(IntPtr)p] = new RecordSet { Bookmarks = bookmarks, Device = QsBookmarkDatabase.DeviceAddress(d), Query = query, Position = position, Record = record };
            *Device_Status(p, state) = StatusOn;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    /// <summary>
    /// Moves the record set to the playback's position: playing forward it sends the device's
    /// bookmarks after the last position up to this one, backward those from this one up to the
    /// last, and in no known direction (paused, a jump, fast play) those of this second.
    /// </summary>
    public static bool Bookmarks_SetPosition(void* p, DateTime position, int direction)
    {
        RecordSet set;
        lock (s_recordSets)
            if (!s_recordSets.TryGetValue((IntPtr)p, out set)) return false;
        QsSystem.Post(() =>
        {
            DateTime last = set.Position;
            set.Position = position;
            long from, to, now = Seconds(position);
            if (direction == BookmarkDirectionForward) { from = Seconds(last) + 1; to = now; }
            else if (direction == BookmarkDirectionBackward) { from = now; to = Seconds(last) - 1; }
            else { from = now; to = now; }
            if (from > to || (direction != BookmarkDirectionUnknown && last == position)) return;
            int count;
            var records = new System.Xml.XmlDocument();
            records.LoadXml(set.Bookmarks.Query(set.Query, out count));
            var hits = records.DocumentElement.SelectNodes(string.Format("Bookmark[QS_DeviceAddress = '{0}' and ShortLocalTime >= {1} and ShortLocalTime <= {2}]", set.Device, from, to))
                .Cast<System.Xml.XmlNode>().OrderBy(b => long.Parse(b["ShortLocalTime"].InnerText));
            foreach (System.Xml.XmlNode b in direction == BookmarkDirectionBackward ? hits.Reverse() : hits)
            {
                sbyte* xml = NativeArena.NewString(b.OuterXml);
                set.Record(xml);
                NativeArena.Free(xml);
            }
        });
        return true;
    }

    /// <summary>The record set's deactivation; it sends no more records.</summary>
    public static bool Bookmarks_Deactivate(void* p, ResultReply reply)
    {
        lock (s_recordSets) s_recordSets.Remove((IntPtr)p);
        return Object_Deactivate(p, reply);
    }

    public static void Bookmarks_Release(void* p)
    {
        lock (s_recordSets) s_recordSets.Remove((IntPtr)p);
        Release(p);
    }

    // Seconds since 1970, as the bookmark database's ShortLocalTime.
    private static long Seconds(DateTime t)
    {
        return (long)(t - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    public delegate void BookmarkListReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfBookmarks* pMoreInfo);

    private static string BookmarkXml(QsSystem.Bookmark b)
    {
        return string.Format("<Bookmark time=\"{0:yyyy-MM-ddTHH:mm:ss}\" text=\"{1}\" />", b.Time, SecurityElement.Escape(b.Text));
    }

    /// <summary>The bookmarks of a connected site's databases within the time interval, in time order.</summary>
    public static bool Report_GetListOfBookmarks(CqSite* p, DateTime from, DateTime to, BookmarkListReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            if (from > to) { reply(e_CQ_RESULT.eCQ_PARAMERROR, null); return; }
            var bookmarks = state.Site.Databases.SelectMany(d => d.Bookmarks).Where(b => b.Time >= from && b.Time <= to).OrderBy(b => b.Time).ToList();
            s_QS_MoreInfoGetListOfBookmarks info;
            info.numBookmarks = (uint)bookmarks.Count;
            info.isEof = 1;
            info.pszXml = NativeArena.NewString("<Bookmarks>" + string.Concat(bookmarks.Select(BookmarkXml)) + "</Bookmarks>");
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pszXml);
        });
        return true;
    }
}
