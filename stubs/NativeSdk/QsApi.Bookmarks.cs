using System;
using System.Linq;
using System.Security;

// Stand-in for the native SDK's bookmark record set (see QsApi.cs): activated on a device of a
// database, it sends the device's bookmarks, in time order, as XML records.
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
            *(int*)p = StatusOn;
            reply(e_CQ_RESULT.isS_OK);
            foreach (QsSystem.Bookmark b in db.Bookmarks.Where(x => x.Device == d).OrderBy(x => x.Time))
            {
                sbyte* xml = NativeArena.NewString(string.Format("<Bookmark time=\"{0:yyyy-MM-ddTHH:mm:ss}\" text=\"{1}\" />", b.Time, SecurityElement.Escape(b.Text)));
                record(xml);
                NativeArena.Free(xml);
            }
        });
        return true;
    }
}
