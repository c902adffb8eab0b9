using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

/// <summary>
/// Stand-in for the SDK's renderer of a live camera or a playback onto a window, as a video overlay does it:
/// the source's current picture is drawn into its rectangle of the window four times a second and again each
/// time the window has painted itself, so the window's own painting stays around the rectangle. A live picture
/// shows the camera, the time now, where a PTZ camera points (QsPtz) and whether it records; a playback's is
/// QsPlayback.DrawFrame. The live video must be active (its status On), the playback open. A digital zoom shows a
/// part of the picture; a clear blanks the rectangle until the next picture.
/// </summary>
public sealed unsafe class QsWindowVideo
{
    private const int TickMs = 250;
    private static readonly Dictionary<IntPtr, QsWindowVideo> s_outputs = new Dictionary<IntPtr, QsWindowVideo>();

    private readonly IntPtr m_source;
    private readonly bool m_live;
    private readonly Control m_target;
    private readonly Rectangle m_rect;
    private readonly PaintEventHandler m_paint;
    private Timer m_timer;
    private RectangleF m_zoom = new RectangleF(0, 0, 1, 1);
    private bool m_cleared;

    private QsWindowVideo(IntPtr source, bool live, Control target, Rectangle rect)
    {
        m_source = source;
        m_live = live;
        m_target = target;
        m_rect = rect;
        m_paint = (s, e) => Draw(e.Graphics);
        target.Paint += m_paint;
        m_timer = new Timer(_ => Tick(), null, 0, TickMs);
    }

    /// <summary>Shows the live video in the rectangle of the window; a zero handle takes it off its window.</summary>
    public static void SetLive(void* pLiveVideo, IntPtr hWnd, int left, int top, int right, int bottom)
    {
        Set((IntPtr)pLiveVideo, true, hWnd, Rectangle.FromLTRB(left, top, right, bottom));
    }

    /// <summary>Shows the playback (a CqxAVPlayback of QsApi.Playback_Create) in the rectangle of the window.</summary>
    public static void SetPlayback(void* pPlayback, IntPtr hWnd, int left, int top, int right, int bottom)
    {
        Set((IntPtr)pPlayback, false, hWnd, Rectangle.FromLTRB(left, top, right, bottom));
    }

    private static void Set(IntPtr source, bool live, IntPtr hWnd, Rectangle rect)
    {
        lock (s_outputs)
        {
            QsWindowVideo old;
            if (s_outputs.TryGetValue(source, out old)) old.Stop();
            s_outputs.Remove(source);
            Control target = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            if (target != null && !target.IsDisposed)
                s_outputs[source] = new QsWindowVideo(source, live, target, rect) { m_zoom = old != null ? old.m_zoom : new RectangleF(0, 0, 1, 1) };
        }
    }

    /// <summary>The live video shown on a window while it is active, or null.</summary>
    private static QsWindowVideo FindLive(void* pLiveVideo)
    {
        QsWindowVideo output;
        lock (s_outputs) s_outputs.TryGetValue((IntPtr)pLiveVideo, out output);
        QsApi.DeviceState state = QsApi.Device_GetState(pLiveVideo);
        return output != null && state != null && *QsApi.Device_Status(pLiveVideo, state) == QsApi.StatusOn ? output : null;
    }

    /// <summary>Draws the live picture again now; false when the live video is not shown.</summary>
    public static bool RefreshLive(void* pLiveVideo)
    {
        QsWindowVideo output = FindLive(pLiveVideo);
        if (output != null) output.Tick();
        return output != null;
    }

    /// <summary>Blanks the live video's rectangle until its next picture; false when it is not shown.</summary>
    public static bool ClearLive(void* pLiveVideo)
    {
        QsWindowVideo output = FindLive(pLiveVideo);
        if (output == null) return false;
        output.m_cleared = true;
        output.m_target.BeginInvoke((Action)(() => output.m_target.Invalidate(output.m_rect)));
        return true;
    }

    /// <summary>Zooms the live picture around the point by the percent factor (as QsVideoOutput.Zoom).</summary>
    public static bool ZoomLive(void* pLiveVideo, int x, int y, int percent)
    {
        QsWindowVideo output = FindLive(pLiveVideo);
        RectangleF? zoom = output == null ? null : QsVideoOutput.ZoomPart(output.m_rect, x, y, percent);
        if (zoom == null) return false;
        output.m_zoom = zoom.Value;
        output.Tick();
        return true;
    }

    private void Stop()
    {
        Timer t = m_timer;
        m_timer = null;
        if (t != null) t.Dispose();
        try { m_target.BeginInvoke((Action)(() => { m_target.Paint -= m_paint; m_target.Invalidate(m_rect); })); }
        catch (InvalidOperationException) { }
    }

    private void Tick()
    {
        if (m_timer == null) return;
        try
        {
            m_target.BeginInvoke((Action)(() =>
            {
                if (m_timer == null || m_target.IsDisposed) return;
                m_cleared = false;
                using (Graphics g = m_target.CreateGraphics()) Draw(g);
            }));
        }
        catch (InvalidOperationException)
        {
            lock (s_outputs)
                if (s_outputs.ContainsKey(m_source) && s_outputs[m_source] == this) { Stop(); s_outputs.Remove(m_source); }
        }
    }

    private void Draw(Graphics g)
    {
        if (m_timer == null || m_rect.Width <= 0 || m_rect.Height <= 0) return;
        if (m_cleared) { g.FillRectangle(Brushes.Black, m_rect); return; }
        Bitmap frame = m_live ? DrawLive((void*)m_source) : DrawPlayback((void*)m_source);
        if (frame == null) return;
        using (frame) QsVideoOutput.DrawPart(g, frame, m_rect, m_zoom);
    }

    private static Bitmap DrawPlayback(void* p)
    {
        QsPlayback pb = QsApi.Playback_Get(p);
        return pb != null && pb.IsOpen ? pb.DrawFrame() : null;
    }

    /// <summary>The live camera's picture now, or null while the live video is not active.</summary>
    public static Bitmap DrawLive(void* pLiveVideo)
    {
        QsApi.DeviceState state = QsApi.Device_GetState(pLiveVideo);
        QsSystem.Device device = state == null ? null : state.Device;
        if (device == null || *QsApi.Device_Status(pLiveVideo, state) != QsApi.StatusOn) return null;
        var bmp = new Bitmap(320, 240);
        lock (QsPlayback.TextDrawLock)
        using (Graphics g = Graphics.FromImage(bmp))
        using (var font = new Font(FontFamily.GenericSansSerif, 14))
        {
            g.Clear(Color.MidnightBlue);
            g.DrawString(device.Name, font, Brushes.White, 10, 60);
            g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.Yellow, 10, 100);
            if (device.Ptz)
            {
                double pan, tilt, zoom;
                bool moving;
                QsPtz.Position(device, out pan, out tilt, out zoom, out moving);
                g.DrawString(string.Format("pan {0:0}° tilt {1:0}° zoom {2:0.0}x{3}", pan, tilt, zoom, moving ? " moving" : ""), font, Brushes.LightGreen, 10, 140);
            }
            if (QsApi.Live_IsRecording(pLiveVideo))
            {
                g.FillEllipse(Brushes.Red, 10, 12, 18, 18);
                g.DrawString("REC", font, Brushes.Red, 32, 8);
            }
        }
        return bmp;
    }
}
