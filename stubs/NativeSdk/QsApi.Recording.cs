using System;
using System.Collections.Generic;
using System.Linq;

// Stand-in for the native SDK's recording of a live camera (a recordable live video): while it records, the
// camera's recording grows in the first (not archive) database of its site, from the start request to the stop
// request; afterwards it plays back like the recordings of the data file.
public static unsafe partial class QsApi
{
    private static readonly Dictionary<IntPtr, QsSystem.Recording> s_recordings = new Dictionary<IntPtr, QsSystem.Recording>();

    /// <summary>
    /// Starts recording the active live video's camera: a live video that is not active answers eCQ_NOT_READY,
    /// one that records already eCQ_ALREADY_PENDING, a site without a database eCQ_NOT_FOUND.
    /// </summary>
    public static bool Live_StartRecording(void* p, ResultReply reply)
    {
        return Object_Request(p, s =>
        {
            lock (s_recordings)
            {
                if (s_recordings.ContainsKey((IntPtr)p)) return e_CQ_RESULT.eCQ_ALREADY_PENDING;
                QsSystem.Database db = s.Device.Site.Databases.FirstOrDefault(d => !d.IsArchive);
                if (db == null) return e_CQ_RESULT.eCQ_NOT_FOUND;
                DateTime now = DateTime.Now;
                var rec = new QsSystem.Recording { Device = s.Device, Start = now, End = now };
                db.Recordings.Add(rec);
                s_recordings[(IntPtr)p] = rec;
                QsSystem.Audit("Recording", "Recording of " + s.Device.Name + " started in " + db.Name);
                return e_CQ_RESULT.isS_OK;
            }
        }, reply);
    }

    /// <summary>Ends the recording at the time of the request; a live video that does not record answers eCQ_NOT_VALID.</summary>
    public static bool Live_StopRecording(void* p, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            QsSystem.Recording rec;
            lock (s_recordings)
            {
                if (!s_recordings.TryGetValue((IntPtr)p, out rec)) { reply(e_CQ_RESULT.eCQ_NOT_VALID); return; }
                s_recordings.Remove((IntPtr)p);
                rec.End = DateTime.Now;
            }
            QsSystem.Audit("Recording", "Recording of " + rec.Device.Name + " stopped");
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    /// <summary>Whether the live video records now.</summary>
    public static bool Live_IsRecording(void* p)
    {
        lock (s_recordings) return s_recordings.ContainsKey((IntPtr)p);
    }
}
