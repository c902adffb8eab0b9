using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;

/// <summary>
/// Stand-in for the recorder's playback engine behind one native playback (CqxPlayback): it
/// plays the device's recordings of one database, keeps the position and play state in the
/// native object, and raises play-EOF and frame events, and converted frames while it plays when it
/// has a converter. Frames are drawn test pictures that show the camera and the time.
/// </summary>
public sealed unsafe class QsPlayback
{
    // Play states, numbered as MqsPlaybackState.
    public const int StateEmpty = 1, StatePausedFirst = 3, StatePaused = 4, StatePausedLast = 5, StatePlay = 7, StatePlayBackwards = 9;
    // Position status, numbered as MqsDBPositionStatus.
    private const int PosFirst = 2, PosMiddle = 3, PosLast = 4;
    private const int TickMs = 40;
    // Frame flags, numbered as MqsFrameFlags: digitally signed, and the signature checks good or bad.
    private const uint FlagHasAuthentication = 0x1000, FlagGoodAuthentication = 0x2000, FlagBadAuthentication = 0x4000;

    public readonly CqxAVPlayback* Native;
    public QsSystem.Device Device;
    public List<QsSystem.Recording> Recordings = new List<QsSystem.Recording>();
    public Action OnEof;
    public Action<IntPtr> OnFrame;
    /// <summary>The converter that the playback was activated with (none: no converted frames), and its event.</summary>
    public s_QS_ConvertToFrame? Converter;
    public QsFrame.ConvertedFrameEvent OnConvertedFrame;
    public QsApi.RecorderCheck Recorder;

    private Timer m_timer;
    private int m_step;
    private double m_speed;
    private bool m_frames, m_episodesOnly;

    public QsPlayback(void* pRecorder)
    {
        Recorder = new QsApi.RecorderCheck(pRecorder);
        Native = (CqxAVPlayback*)NativeObject.New(sizeof(CqxAVPlayback), this);
        P->core.pPosition = (int)&P->position;
        P->core.pFrameDetails = (int)&P->frameDetails;
    }

    private CqxPlayback* P { get { return &Native->playback; } }

    public DateTime Position
    {
        get { return QsApi.GetTime(&P->position.time); }
        set
        {
            QsApi.PutTime(&P->position.time, value);
            QsApi.PutTime(&P->frameDetails.time, value);
            QsSystem.Recording rec = Recordings.FirstOrDefault(r => r.Start <= value && value <= r.End);
            P->frameDetails.flags = rec == null ? 0 : FlagHasAuthentication |
                (rec.BadFrame.HasValue && rec.BadFrame.Value <= value && value < rec.BadFrame.Value.AddSeconds(1) ? FlagBadAuthentication : FlagGoodAuthentication);
            P->position.eStatus = value <= First ? PosFirst : value >= Last ? PosLast : PosMiddle;
            P->position.recordNumber = (uint)((value - First).Ticks / TimeSpan.TicksPerSecond);
        }
    }

    public DateTime First { get { return Recordings.Min(r => r.Start); } }
    public DateTime Last { get { return Recordings.Max(r => r.End); } }

    public bool IsRecorded(DateTime t)
    {
        return Recordings.Any(r => r.Start <= t && t <= r.End);
    }

    /// <summary>
    /// Opens the device's recordings in the database; the error code when there are none or the
    /// start time is outside them.
    /// </summary>
    public e_CQ_RESULT Open(QsSystem.Database db, QsSystem.Device dev, DateTime initTime, bool checkUser = true)
    {
        if (checkUser && !Recorder.LoggedIn) return e_CQ_RESULT.eCQ_NOTAUTHORIZED;
        if (db == null || dev == null) return e_CQ_RESULT.eCQ_NOT_FOUND;
        List<QsSystem.Recording> recs = db.Recordings.Where(r => r.Device == dev).OrderBy(r => r.Start).ToList();
        if (recs.Count == 0) return e_CQ_RESULT.eCQ_NOT_FOUND;
        if (initTime != default(DateTime) && !recs.Any(r => r.Start <= initTime && initTime <= r.End)) return e_CQ_RESULT.eCQ_NOT_VALID;
        Device = dev;
        Recordings = recs;
        P->frameDetails.width = 320;
        P->frameDetails.height = 240;
        Position = initTime == default(DateTime) ? First : initTime;
        P->eState = StatePaused;
        P->core.eStatus = CqPlayback.Status.Active;
        return e_CQ_RESULT.isS_OK;
    }

    public void Close()
    {
        Stop();
        P->core.eStatus = CqPlayback.Status.Off;
        P->eState = StateEmpty;
    }

    public bool IsOpen { get { return P->core.eStatus == CqPlayback.Status.Active; } }

    /// <summary>Plays at the speed given; a step of n plays every n-th frame, so n times as fast (backwards when negative).</summary>
    public void Start(int step, uint speedPercent, bool frames, bool episodesOnly)
    {
        Stop();
        m_step = step == 0 ? 1 : step;
        m_speed = speedPercent / 100.0;
        m_frames = frames;
        m_episodesOnly = episodesOnly;
        P->core._nPlaybackDir = step;
        P->core._nPlaybackSpeedPercent = (int)speedPercent;
        P->core._eGetFrameData = frames ? 1 : 0;
        P->core._bEpisodesOnly = episodesOnly ? 1 : 0;
        P->eState = m_step > 0 ? StatePlay : StatePlayBackwards;
        m_timer = new Timer(_ => QsSystem.Post(Tick), null, TickMs, TickMs);
    }

    public void Stop()
    {
        Timer t = m_timer;
        m_timer = null;
        if (t != null) t.Dispose();
        if (P->eState == StatePlay || P->eState == StatePlayBackwards)
            P->eState = StatePaused;
    }

    private void Tick()
    {
        if (m_timer == null) return;
        DateTime next = Position + TimeSpan.FromMilliseconds(TickMs * m_speed * m_step);
        if (!IsRecorded(next))
        {
            // Between recordings play goes on at the next one; past the last one it stops at EOF.
            QsSystem.Recording rec = m_step > 0 ? Recordings.FirstOrDefault(r => r.Start > Position) : Recordings.LastOrDefault(r => r.End < Position);
            if (rec == null)
            {
                Stop();
                Position = m_step > 0 ? Last : First;
                P->eState = m_step > 0 ? StatePausedLast : StatePausedFirst;
                if (OnEof != null) OnEof();
                return;
            }
            next = m_step > 0 ? rec.Start : rec.End;
        }
        Position = next;
        SendFrames();
    }

    /// <summary>Hands the current frame, drawn once, to the frame event and, with a converter, converted to its event.</summary>
    private void SendFrames()
    {
        bool frame = m_frames && OnFrame != null, converted = Converter.HasValue && OnConvertedFrame != null;
        if (!frame && !converted) return;
        using (var bmp = DrawFrame())
        {
            if (frame)
                QsFrame.Send(bmp, P->position.time, OnFrame);
            if (converted)
                QsFrame.SendConverted(bmp, Converter.Value, P->position.time, OnConvertedFrame);
        }
    }

    /// <summary>Moves as the move types of the SDK: first, last, next, previous, next episode.</summary>
    public e_CQ_RESULT Move(int moveType, out DateTime episodeEnd)
    {
        episodeEnd = default(DateTime);
        DateTime pos = Position;
        switch (moveType)
        {
            case 0: Position = First; break;
            case 1: Position = Last; break;
            case 2: if (pos >= Last) return e_CQ_RESULT.eCQ_NOT_VALID; Position = pos.AddSeconds(1) > Last ? Last : pos.AddSeconds(1); break;
            case 3: if (pos <= First) return e_CQ_RESULT.eCQ_NOT_VALID; Position = pos.AddSeconds(-1) < First ? First : pos.AddSeconds(-1); break;
            case 4:
                QsSystem.Recording rec = Recordings.FirstOrDefault(r => r.Start > pos);
                if (rec == null) return e_CQ_RESULT.eCQ_NOT_FOUND;
                Position = rec.Start;
                break;
            default: return e_CQ_RESULT.eCQ_PARAMERROR;
        }
        DateTime now = Position;
        episodeEnd = Recordings.First(r => r.Start <= now && now <= r.End).End;
        return e_CQ_RESULT.isS_OK;
    }

    /// <summary>Draws the current frame (camera name and time) and saves it as a JPEG file.</summary>
    public e_CQ_RESULT SaveJpeg(string file)
    {
        try
        {
            using (var bmp = DrawFrame())
                bmp.Save(file, ImageFormat.Jpeg);
            return e_CQ_RESULT.isS_OK;
        }
        catch (Exception)
        {
            return e_CQ_RESULT.eCQ_ERROR;
        }
    }

    /// <summary>
    /// Taken while the stand-in draws text into its pictures: libgdiplus's text layout (pango) is
    /// not safe on several threads at once (mono/libgdiplus#722), and the renderers of a playback
    /// group draw on timer threads side by side; without it the process aborted in
    /// pango_layout_get_pixel_extents now and then.
    /// </summary>
    public static readonly object TextDrawLock = new object();

    public Bitmap DrawFrame()
    {
        var bmp = new Bitmap(320, 240);
        lock (TextDrawLock)
        using (Graphics g = Graphics.FromImage(bmp))
        using (var font = new Font(FontFamily.GenericSansSerif, 14))
        {
            g.Clear(Color.DarkSlateGray);
            g.DrawString(Device.Name, font, Brushes.White, 10, 80);
            g.DrawString(Position.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.Yellow, 10, 120);
        }
        return bmp;
    }
}
