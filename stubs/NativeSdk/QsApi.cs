using System;

/// <summary>
/// Stand-in for the native SDK's entry points. Requests return at once whether they were sent;
/// their replies come later on the SDK's worker thread (QsSystem.Post), through the reply
/// delegates that the caller hands in, computed from the request and the system's data.
/// </summary>
public static unsafe partial class QsApi
{
    public delegate void QsResultReply(e_QS_RESULT result);
    public delegate void ResultReply(e_CQ_RESULT result);

    /// <summary>Releases any native object that the stand-in created.</summary>
    public static void Release(void* p)
    {
        NativeObject.Delete(p);
    }

    public static void PutTime(s_QS_Time* p, DateTime time)
    {
        long v = time.Ticks - 504911232000000000L;
        p->u_lo = (uint)v;
        p->u_hi = (uint)(v >> 32);
    }

    public static DateTime GetTime(s_QS_Time* p)
    {
        return new DateTime((((long)p->u_hi << 32) | p->u_lo) + 504911232000000000L);
    }

    internal static void PutSite(s_QS_SiteAddress* p, QsSystem.QsSite site)
    {
        p->eSiteType = (e_QS_SiteType)site.Type;
        p->SiteID.part1 = site.Part1;
        p->SiteID.part2 = site.Part2;
    }

    internal static void PutDevice(s_QS_DeviceAddress* p, QsSystem.Device dev)
    {
        PutSite(&p->site, dev.Site);
        p->eDeviceType = dev.Type;
        p->nDeviceID = dev.Id;
    }

    internal static void PutDbInfo(s_QS_DBInformation* p, QsSystem.Database db)
    {
        NativeArena.PutString((byte*)p + 4, db.Drive, 256);
        NativeArena.PutString((byte*)p + 260, db.Name, 256);
        NativeArena.PutString((byte*)p + 516, db.Path, 256);
        *(int*)((byte*)p + 772) = db.IsArchive ? 1 : 0;
    }

    internal static QsSystem.Database FindDatabase(s_QS_DBInformation* p)
    {
        string name = new string((sbyte*)p + 260);
        foreach (QsSystem.QsSite site in QsSystem.Sites)
            foreach (QsSystem.Database db in site.Databases)
                if (db.Name == name)
                    return db;
        return null;
    }
}
