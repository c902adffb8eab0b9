using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using Timer = System.Threading.Timer;
using System.Windows.Forms;

/// <summary>
/// Stand-in for the SDK's video renderer: while a video playback is open, it draws the playback's
/// current frame (QsPlayback.DrawFrame) into the target rectangle of the target window that the
/// playback holds (CqxAVPlayback.hTargetWnd/targetRect; a zero handle draws nowhere, an empty
/// rectangle means the whole client area), each time the position or the target changes; digital
/// zoom shows a part of the frame. The window's picture is kept in its background image, so that
/// the window repaints it by itself; several playbacks can share one window, each in its own rectangle.
/// A masked playback's rectangle is drawn black.
/// </summary>
public sealed unsafe class QsVideoOutput
{
    private const int TickMs = 40;
    private static readonly Dictionary<QsPlayback, QsVideoOutput> s_outputs = new Dictionary<QsPlayback, QsVideoOutput>();

    private readonly QsPlayback m_playback;
    private Timer m_timer;
    private DateTime m_drawn;
    private IntPtr m_drawnWindow;
    private Rectangle m_drawnRect;
    private RectangleF m_zoom = new RectangleF(0, 0, 1, 1);
    private bool m_masked;

    private QsVideoOutput(QsPlayback playback)
    {
        m_playback = playback;
        m_timer = new Timer(_ => Tick(), null, 0, TickMs);
    }

    /// <summary>Starts rendering the playback into its target (once; later calls do nothing).</summary>
    public static void Start(QsPlayback pb)
    {
        lock (s_outputs)
            if (!s_outputs.ContainsKey(pb))
                s_outputs[pb] = new QsVideoOutput(pb);
    }

    private static QsVideoOutput Find(void* pPlayback)
    {
        QsPlayback pb = QsApi.Playback_Get(pPlayback);
        QsVideoOutput output = null;
        if (pb != null)
            lock (s_outputs) s_outputs.TryGetValue(pb, out output);
        return output != null && output.m_timer != null && pb.IsOpen && pb.Native->hTargetWnd != 0 ? output : null;
    }

    /// <summary>Draws the current frame again at the next tick; false when nothing is rendered.</summary>
    public static bool Refresh(void* pPlayback)
    {
        QsVideoOutput output = Find(pPlayback);
        if (output == null) return false;
        output.m_drawn = default(DateTime);
        return true;
    }

    /// <summary>Blanks the target rectangle until the next frame; false when nothing is rendered.</summary>
    public static bool Clear(void* pPlayback)
    {
        QsVideoOutput output = Find(pPlayback);
        Control target = output == null ? null : Control.FromHandle((IntPtr)output.m_playback.Native->hTargetWnd);
        if (target == null) return false;
        Rectangle rect = output.TargetRect();
        target.BeginInvoke((Action)(() => Paint(target, rect, g => g.FillRectangle(Brushes.Black, rect.Width > 0 && rect.Height > 0 ? rect : new Rectangle(Point.Empty, target.ClientSize)))));
        return true;
    }

    /// <summary>
    /// Zooms around the point (in the target's coordinates) by the percent factor (100 shows the
    /// whole frame; below 100 is refused).
    /// </summary>
    public static bool Zoom(void* pPlayback, int x, int y, int percent)
    {
        QsVideoOutput output = Find(pPlayback);
        RectangleF? zoom = output == null ? null : ZoomPart(output.TargetRect(), x, y, percent);
        if (zoom == null) return false;
        output.m_zoom = zoom.Value;
        output.m_drawn = default(DateTime);
        return true;
    }

    /// <summary>
    /// The part of the frame (as fractions of it) that a zoom by the percent factor around the point shows in
    /// the rectangle; null for an empty rectangle or a factor below 100.
    /// </summary>
    public static RectangleF? ZoomPart(Rectangle rect, int x, int y, int percent)
    {
        if (percent < 100 || rect.Width <= 0 || rect.Height <= 0) return null;
        float size = 100f / percent;
        float cx = (x - rect.Left) / (float)rect.Width, cy = (y - rect.Top) / (float)rect.Height;
        return new RectangleF(Math.Max(0, Math.Min(1 - size, cx - size / 2)), Math.Max(0, Math.Min(1 - size, cy - size / 2)), size, size);
    }

    /// <summary>
    /// Draws the part of the frame scaled to fill the rectangle. The part is cut out first: libgdiplus draws a
    /// source rectangle unscaled when the destination's aspect ratio differs. The scaling's blended edge is kept
    /// inside the rectangle.
    /// </summary>
    public static void DrawPart(Graphics g, Bitmap frame, Rectangle dest, RectangleF part)
    {
        GraphicsState state = g.Save();
        g.IntersectClip(dest);
        using (Bitmap cut = frame.Clone(new RectangleF(part.X * frame.Width, part.Y * frame.Height, part.Width * frame.Width, part.Height * frame.Height), frame.PixelFormat))
            g.DrawImage(cut, dest);
        g.Restore(state);
    }

    /// <summary>
    /// Sends the playback's video to the window (a zero handle sends it nowhere); an empty
    /// rectangle means the whole client area.
    /// </summary>
    public static void Set(void* pPlayback, IntPtr hWnd, int left, int top, int right, int bottom)
    {
        QsPlayback pb = QsApi.Playback_Get(pPlayback);
        if (pb == null) return;
        pb.Native->hTargetWnd = (int)hWnd;
        pb.Native->targetRect = new s_QS_WinRect { left = left, top = top, right = right, bottom = bottom };
        Start(pb);
        Refresh(pPlayback);
    }

    /// <summary>Masks (or unmasks) the playback's picture, and draws it again.</summary>
    public static void SetMask(void* pPlayback, bool bMask)
    {
        QsVideoOutput output = Find(pPlayback);
        if (output == null) return;
        output.m_masked = bMask;
        output.m_drawn = default(DateTime);
    }

    private Rectangle TargetRect()
    {
        s_QS_WinRect r = m_playback.Native->targetRect;
        return Rectangle.FromLTRB(r.left, r.top, r.right, r.bottom);
    }

    private void Stop()
    {
        Timer t = m_timer;
        m_timer = null;
        if (t != null) t.Dispose();
        lock (s_outputs)
            if (s_outputs.ContainsKey(m_playback) && s_outputs[m_playback] == this) s_outputs.Remove(m_playback);
    }

    private void Tick()
    {
        if (m_timer == null) return;
        if (QsApi.Playback_Get(m_playback.Native) != m_playback) { Stop(); return; }
        IntPtr window = (IntPtr)m_playback.Native->hTargetWnd;
        Rectangle rect = TargetRect();
        if (window == IntPtr.Zero || !m_playback.IsOpen) return;
        if (m_playback.Position == m_drawn && window == m_drawnWindow && rect == m_drawnRect) return;
        Control target = Control.FromHandle(window);
        if (target == null || target.IsDisposed) return;
        m_drawn = m_playback.Position;
        m_drawnWindow = window;
        m_drawnRect = rect;
        Bitmap frame = m_playback.DrawFrame();
        RectangleF zoom = m_zoom;
        bool masked = m_masked;
        try
        {
            target.BeginInvoke((Action)(() =>
            {
                using (frame)
                    Paint(target, rect, g => { if (masked) g.FillRectangle(Brushes.Black, rect.Width > 0 && rect.Height > 0 ? rect : new Rectangle(Point.Empty, target.ClientSize)); else DrawPart(g, frame, rect.Width > 0 && rect.Height > 0 ? rect : new Rectangle(Point.Empty, target.ClientSize), zoom); });
            }));
        }
        catch (InvalidOperationException)
        {
            frame.Dispose();
        }
    }

    private static void Paint(Control target, Rectangle rect, Action<Graphics> paint)
    {
        if (target.IsDisposed || target.ClientSize.Width == 0 || target.ClientSize.Height == 0) return;
        Bitmap surface = target.BackgroundImage as Bitmap;
        if (surface == null || surface.Size != target.ClientSize)
        {
            surface = new Bitmap(target.ClientSize.Width, target.ClientSize.Height);
            target.BackgroundImageLayout = ImageLayout.None;
            target.BackgroundImage = surface;
        }
        using (Graphics g = Graphics.FromImage(surface))
            paint(g);
        target.Invalidate();
    }
}
