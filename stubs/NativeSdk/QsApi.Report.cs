using System;
using System.Linq;

// Stand-in for the native SDK's reports of a connected site (see QsApi.cs and QsApi.Site.cs): its
// alarms within a time interval, its recording status, its transmitters' status, and the
// Nucleus's audit log.
public static unsafe partial class QsApi
{
    public delegate void AlarmListReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetAlarmEvents* pMoreInfo);
    public delegate void RecordingStatusReply(e_CQ_RESULT result, s_QS_MoreInfoGetAssistantRecordingStatus* pMoreInfo);

    private const uint RecordingBytesPerSecond = 16 * 1024;

    public static bool Report_GetAlarmList(CqSite* p, DateTime from, DateTime to, AlarmListReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            if (from > to) { reply(e_CQ_RESULT.eCQ_PARAMERROR, null); return; }
            var alarms = state.Site.Alarms.Where(a => a.Time >= from && a.Time <= to).OrderBy(a => a.Time).ToList();
            s_QS_MoreInfoDBGetAlarmEvents info;
            info.numAlarms = (uint)alarms.Count;
            info.pAlarms = (s_QS_Alarm*)NativeArena.Alloc(sizeof(s_QS_Alarm) * Math.Max(1, alarms.Count));
            info.reachedBeginningOfInterval = 1;
            info.reachedEndOfInterval = 1;
            for (int i = 0; i < alarms.Count; i++)
            {
                byte* rec = (byte*)(info.pAlarms + i);
                PutDevice((s_QS_DeviceAddress*)(rec + 4), alarms[i].Device);
                NativeArena.PutString(rec + 24, alarms[i].Device.Name, 256);
                NativeArena.PutString(rec + 280, state.Site.Name, 256);
                *(int*)(rec + 536) = alarms[i].Type;
                *(uint*)(rec + 540) = alarms[i].Value;
                PutTime((s_QS_Time*)(rec + 544), alarms[i].Time);
                PutTime((s_QS_Time*)(rec + 552), alarms[i].Time.ToUniversalTime());
            }
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pAlarms);
        });
        return true;
    }

    /// <summary>
    /// The devices that the site's databases record, and the capacity left on its drives at the
    /// recording rate.
    /// </summary>
    public static bool Report_GetRecordingStatus(CqSite* p, RecordingStatusReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            var devices = state.Site.Databases.SelectMany(d => d.Recordings).Select(r => r.Device).Distinct().ToList();
            ulong free = (ulong)state.Site.Drives.Sum(d => (long)d.FreeMB) * 1024 * 1024;
            s_QS_MoreInfoGetAssistantRecordingStatus info;
            info.estimatedCapacityRemainingInSeconds = (uint)Math.Min(uint.MaxValue, free / RecordingBytesPerSecond / (ulong)Math.Max(1, devices.Count));
            info.numDevices = (uint)devices.Count;
            info.pDevices = (s_QS_RecordingDevice*)NativeArena.Alloc(sizeof(s_QS_RecordingDevice) * Math.Max(1, devices.Count));
            RecorderState recorder = CqRecorder_GetState((void*)state.Recorder.Pointer);
            for (int i = 0; i < devices.Count; i++)
            {
                s_QS_RecordingDevice* rec = info.pDevices + i;
                PutDevice(&rec->devAddr, devices[i]);
                NativeArena.PutString(rec->deviceName, devices[i].Name, 64);
                NativeArena.PutString(rec->siteName, state.Site.Name, 64);
                NativeArena.PutString(rec->userName, recorder != null && recorder.User != null ? recorder.User.Name : "", 32);
                NativeArena.PutString(rec->ip, state.Site.Ip, 16);
            }
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pDevices);
        });
        return true;
    }

    public delegate void LogRecordsReply(e_CQ_RESULT result, s_QS_MoreInfoGetLogRecords* pMoreInfo);

    private const int LogTypeAudit = 1;

    /// <summary>The audit log records within the time interval; the report must be on the Nucleus.</summary>
    public static bool Report_GetLogRecords(CqSite* p, DateTime from, DateTime to, LogRecordsReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            if (state.Site != QsSystem.Nucleus) { reply(e_CQ_RESULT.eCQ_UNSUPPORTED, null); return; }
            System.Collections.Generic.List<QsSystem.AuditRecord> records;
            lock (QsSystem.AuditLog) records = QsSystem.AuditLog.Where(r => r.Time >= from && r.Time <= to).ToList();
            s_QS_MoreInfoGetLogRecords info;
            info.numRecords = (uint)records.Count;
            info.pRecords = (s_QS_LogRecord*)NativeArena.Alloc(sizeof(s_QS_LogRecord) * Math.Max(1, records.Count));
            byte* payloads = (byte*)NativeArena.Alloc(288 * Math.Max(1, records.Count));
            for (int i = 0; i < records.Count; i++)
            {
                byte* rec = (byte*)(info.pRecords + i);
                byte* audit = payloads + 288 * i;
                *(int*)(rec + 4) = i;
                *(int*)(rec + 8) = i;
                PutTime((s_QS_Time*)(rec + 12), records[i].Time);
                PutSite((s_QS_SiteAddress*)(rec + 24), QsSystem.Nucleus);
                *(int*)(rec + 36) = LogTypeAudit;
                *(int*)(rec + 44) = (int)audit;
                NativeArena.PutString(audit, records[i].Dialog, 32);
                NativeArena.PutString(audit + 32, records[i].Message, 256);
            }
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(payloads);
            NativeArena.Free(info.pRecords);
        });
        return true;
    }
}
