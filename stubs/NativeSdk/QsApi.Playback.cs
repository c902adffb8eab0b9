using System;
using System.Linq;

// Stand-in for the native SDK's playback requests (see QsApi.cs and QsPlayback.cs).
public static unsafe partial class QsApi
{
    public delegate void TimeLimitsReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID);
    public delegate void MoveReply(e_CQ_RESULT result, s_QS_Time* pEpisodeEndTime);

    /// <summary>Tells whether the recorder that an object was made for has a user logged in.</summary>
    public sealed class RecorderCheck
    {
        private readonly IntPtr m_pRecorder;
        public RecorderCheck(void* pRecorder) { m_pRecorder = (IntPtr)pRecorder; }
        public IntPtr Pointer { get { return m_pRecorder; } }
        public bool LoggedIn
        {
            get
            {
                RecorderState state = CqRecorder_GetState((void*)m_pRecorder);
                return state != null && state.Initialized && state.User != null;
            }
        }
    }

    public static CqxAVPlayback* Playback_Create(void* pRecorder, Action onEof, Action<IntPtr> onFrame, QsFrame.ConvertedFrameEvent onConvertedFrame = null)
    {
        var playback = new QsPlayback(pRecorder) { OnEof = onEof, OnFrame = onFrame, OnConvertedFrame = onConvertedFrame };
        return playback.Native;
    }

    public static QsPlayback Playback_Get(void* p)
    {
        return NativeObject.State<QsPlayback>(p);
    }

    /// <summary>
    /// Opens the device's recordings in the database of the given site; an unknown device or
    /// database answers eCQ_NOT_FOUND, a start time outside the recordings eCQ_NOT_VALID. With a converter
    /// the playback sends converted frames while it plays.
    /// </summary>
    public static bool Playback_Activate(CqxAVPlayback* p, s_QS_SiteAddress* pDbSite, string dbSiteIP, s_QS_DBInformation* pDbInfo,
        s_QS_DeviceAddress* pDev, DateTime initTime, ResultReply reply, s_QS_ConvertToFrame* pConverter = null)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null || pb.IsOpen) return false;
        pb.Converter = pConverter == null ? (s_QS_ConvertToFrame?)null : *pConverter;
        CqxPlayback* n = &p->playback;
        n->dbSite = *pDbSite;
        System.Net.IPAddress ip;
        n->dbSiteIPv4 = dbSiteIP != null && System.Net.IPAddress.TryParse(dbSiteIP, out ip) ? BitConverter.ToUInt32(ip.GetAddressBytes(), 0) : 0;
        n->dbInfo = *pDbInfo;
        n->devAddr = *pDev;
        PutTime(&n->initTime, initTime);
        QsSystem.Post(() =>
        {
            QsSystem.Database db = FindDatabase(&n->dbInfo);
            if (db != null && (db.Site.Type != (int)n->dbSite.eSiteType || db.Site.Part1 != n->dbSite.SiteID.part1 || db.Site.Part2 != n->dbSite.SiteID.part2))
                db = null;
            QsSystem.Device dev = QsSystem.FindDevice((int)n->devAddr.site.eSiteType, n->devAddr.site.SiteID.part1, n->devAddr.site.SiteID.part2, n->devAddr.eDeviceType, n->devAddr.nDeviceID);
            e_CQ_RESULT r = pb.Open(db, dev, initTime);
            if (r == e_CQ_RESULT.isS_OK)
                QsVideoOutput.Start(pb);
            reply(r);
        });
        return true;
    }

    public static bool Playback_Deactivate(CqxAVPlayback* p, ResultReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() =>
        {
            e_CQ_RESULT r = pb.IsOpen ? e_CQ_RESULT.isS_OK : e_CQ_RESULT.eCQ_NOT_VALID;
            pb.Close();
            reply(r);
        });
        return true;
    }

    public static bool Playback_GetTimeLimits(CqxAVPlayback* p, uint nContextID, TimeLimitsReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() =>
        {
            if (!pb.IsOpen) { reply(e_CQ_RESULT.eCQ_NOT_READY, null, nContextID); return; }
            s_QS_MoreInfoDBGetTimeLimits info;
            PutTime(&info.firstTime, pb.First);
            PutTime(&info.lastTime, pb.Last);
            reply(e_CQ_RESULT.isS_OK, &info, nContextID);
        });
        return true;
    }

    public static bool Playback_StartPlay(CqxAVPlayback* p, int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ResultReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() =>
        {
            if (!pb.IsOpen) { reply(e_CQ_RESULT.eCQ_NOT_READY); return; }
            if (nSpeedPercent == 0) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            pb.Start(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly);
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool Playback_StopPlay(CqxAVPlayback* p, ResultReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() =>
        {
            if (!pb.IsOpen) { reply(e_CQ_RESULT.eCQ_NOT_READY); return; }
            pb.Stop();
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    /// <summary>A time outside the recordings answers eCQ_NOT_VALID.</summary>
    public static bool Playback_MoveToTime(CqxAVPlayback* p, DateTime time, ResultReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() =>
        {
            if (!pb.IsOpen) { reply(e_CQ_RESULT.eCQ_NOT_READY); return; }
            if (!pb.IsRecorded(time)) { reply(e_CQ_RESULT.eCQ_NOT_VALID); return; }
            pb.Position = time;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool Playback_Move(CqxAVPlayback* p, int moveType, MoveReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() =>
        {
            if (!pb.IsOpen) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            DateTime end;
            e_CQ_RESULT r = pb.Move(moveType, out end);
            s_QS_Time t;
            PutTime(&t, end);
            reply(r, r == e_CQ_RESULT.isS_OK ? &t : null);
        });
        return true;
    }

    /// <summary>
    /// The point map of an interval (which of its points are recorded): the stand-in's databases
    /// keep none, so the request is refused (no query).
    /// </summary>
    public static s_QS_DBPointMapQuery* Playback_GetPointMap(CqxAVPlayback* p, uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd)
    {
        return null;
    }

    public static bool Playback_GetJpegSnapshot(CqxAVPlayback* p, string file, ResultReply reply)
    {
        QsPlayback pb = Playback_Get(p);
        if (pb == null) return false;
        QsSystem.Post(() => reply(pb.IsOpen ? pb.SaveJpeg(file) : e_CQ_RESULT.eCQ_NOT_READY));
        return true;
    }
}
