using System;
using System.IO;
using System.Linq;

// Stand-in for the native SDK's archiver (see QsApi.cs): it exports a device's recordings of the
// active database within a time range into a folder, one drawn frame per recorded second, and
// reports progress per frame.
public static unsafe partial class QsApi
{
    public delegate void EstimatedSizeReply(e_CQ_RESULT result, s_QS_MoreInfoGetEstimatedSize* pMoreInfo);
    public delegate void ArchiveProgressEvent(s_QS_MoreInfoArchiveProgress* pMoreInfo, e_CQ_RESULT result);

    private const uint BytesPerSecond = 16 * 1024;

    private static int RecordedSeconds(QsSystem.Database db, QsSystem.Device dev, DateTime from, DateTime to)
    {
        return (int)db.Recordings.Where(r => r.Device == dev && r.Start < to && r.End > from)
            .Sum(r => ((r.End < to ? r.End : to) - (r.Start > from ? r.Start : from)).TotalSeconds);
    }

    private static QsSystem.Device FindDevice(s_QS_DeviceAddress p)
    {
        return QsSystem.FindDevice((int)p.site.eSiteType, p.site.SiteID.part1, p.site.SiteID.part2, p.eDeviceType, p.nDeviceID);
    }

    public static bool Archive_GetEstimatedSize(CqxDatabase* p, s_QS_DeviceAddress* pDev, DateTime from, DateTime to, EstimatedSizeReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqxDatabase.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            QsSystem.Device d = FindDevice(dev);
            if (d == null || from >= to) { reply(e_CQ_RESULT.eCQ_PARAMERROR, null); return; }
            ulong bytes = (ulong)RecordedSeconds(state.Database, d, from, to) * BytesPerSecond;
            s_QS_MoreInfoGetEstimatedSize info;
            info.bytes_lo_ = (uint)bytes;
            info.bytes_hi_ = (uint)(bytes >> 32);
            reply(e_CQ_RESULT.isS_OK, &info);
        });
        return true;
    }

    /// <summary>
    /// Starts the export (answered at once), then reports progress per frame and ends with the
    /// end reply; a range with no recording of the device answers eCQ_NOT_FOUND.
    /// </summary>
    public static bool Archive_Start(CqxDatabase* p, s_QS_DeviceAddress* pDev, DateTime from, DateTime to, string folder,
        ResultReply startReply, ArchiveProgressEvent progress, ResultReply endReply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqxDatabase.Status.On) { startReply(e_CQ_RESULT.eCQ_NOT_READY); return; }
            QsSystem.Device d = FindDevice(dev);
            int seconds = d == null ? 0 : RecordedSeconds(state.Database, d, from, to);
            if (seconds == 0) { startReply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            startReply(e_CQ_RESULT.isS_OK);
            var playback = new QsPlayback(null);
            e_CQ_RESULT result = playback.Open(state.Database, d, default(DateTime), false);
            Directory.CreateDirectory(folder);
            int done = 0;
            ulong total = (ulong)seconds * BytesPerSecond;
            for (DateTime t = from; t < to && result == e_CQ_RESULT.isS_OK; t = t.AddSeconds(1))
            {
                if (!playback.Recordings.Any(r => r.Start <= t && t < r.End)) continue;
                playback.Position = t;
                result = playback.SaveJpeg(Path.Combine(folder, string.Format("{0}_{1}_{2:yyyyMMdd_HHmmss}.jpg", d.Type, d.Id, t)));
                done++;
                s_QS_MoreInfoArchiveProgress info = default(s_QS_MoreInfoArchiveProgress);
                NativeArena.PutString(info.deviceName, d.Name, 256);
                NativeArena.PutString(info.siteName, d.Site.Name, 256);
                ulong completed = (ulong)done * BytesPerSecond;
                info.stage = done == seconds ? (e_QS_ArchiveStage)2 : (e_QS_ArchiveStage)1;
                info.numDevices = 1;
                info.percentForDevice = info.percentForArchive = (uint)(done * 100 / seconds);
                info.numBytesTotalForDevice_Lo = info.numBytesTotalForArchive_Lo = (uint)total;
                info.numBytesTotalForDevice_Hi = info.numBytesTotalForArchive_Hi = (uint)(total >> 32);
                info.numBytesCompletedForDevice_Lo = info.numBytesCompletedForArchive_Lo = (uint)completed;
                info.numBytesCompletedForDevice_Hi = info.numBytesCompletedForArchive_Hi = (uint)(completed >> 32);
                progress(&info, e_CQ_RESULT.isS_OK);
            }
            playback.Close();
            NativeObject.Delete(playback.Native);
            endReply(result);
        });
        return true;
    }
}
