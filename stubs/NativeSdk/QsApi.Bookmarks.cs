using System;
using System.Linq;
using System.Security;

// Stand-in for the native SDK's bookmark record set (see QsApi.cs): activated on a device of a
// database, it sends the device's bookmarks, in time order, as XML records; a report lists the
// bookmarks of a site within a time interval.
public static unsafe partial class QsApi
{
    public delegate void BookmarkRecordEvent(sbyte* pszBookmarkXml);

    public static bool Bookmarks_Activate(void* p, s_QS_DeviceAddress* pDev, s_QS_DBInformation* pDbInfo, ResultReply reply, BookmarkRecordEvent record)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Database db = FindDatabase(pDbInfo);
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.Device d = FindDevice(dev);
            if (d == null || db == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            *Device_Status(p, state) = StatusOn;
            reply(e_CQ_RESULT.isS_OK);
            foreach (QsSystem.Bookmark b in db.Bookmarks.Where(x => x.Device == d).OrderBy(x => x.Time))
            {
                sbyte* xml = NativeArena.NewString(BookmarkXml(b));
                record(xml);
                NativeArena.Free(xml);
            }
        });
        return true;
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
