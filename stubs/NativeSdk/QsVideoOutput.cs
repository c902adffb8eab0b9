using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Timer = System.Threading.Timer;
using System.Windows.Forms;

/// <summary>
/// Stand-in for the SDK's video renderer: while a playback is open, it draws the playback's
/// current frame (QsPlayback.DrawFrame) into the given rectangle of the target window, each time
/// the position moves. The window's picture is kept in its background image, so that the window
/// repaints it by itself; several playbacks can share one window, each in its own rectangle.
/// A masked playback's rectangle is drawn black.
/// </summary>
public sealed unsafe class QsVideoOutput
{
    private const int TickMs = 40;
    private static readonly Dictionary<QsPlayback, QsVideoOutput> s_outputs = new Dictionary<QsPlayback, QsVideoOutput>();

    private readonly QsPlayback m_playback;
    private readonly IntPtr m_window;
    private readonly Rectangle m_rect;
    private Timer m_timer;
    private DateTime m_drawn;
    private bool m_masked;

    private QsVideoOutput(QsPlayback playback, IntPtr window, Rectangle rect)
    {
        m_playback = playback;
        m_window = window;
        m_rect = rect;
        m_timer = new Timer(_ => Tick(), null, 0, TickMs);
    }

    /// <summary>
    /// Sends the playback's video to the window (a zero handle sends it nowhere); an empty
    /// rectangle means the whole client area.
    /// </summary>
    public static void Set(void* pPlayback, IntPtr hWnd, int left, int top, int right, int bottom)
    {
        QsPlayback pb = QsApi.Playback_Get(pPlayback);
        if (pb == null) return;
        lock (s_outputs)
        {
            QsVideoOutput old;
            if (s_outputs.TryGetValue(pb, out old)) old.Stop();
            s_outputs.Remove(pb);
            if (hWnd != IntPtr.Zero)
                s_outputs[pb] = new QsVideoOutput(pb, hWnd, Rectangle.FromLTRB(left, top, right, bottom));
        }
    }

    /// <summary>Masks (or unmasks) the playback's picture, and draws it again.</summary>
    public static void SetMask(void* pPlayback, bool bMask)
    {
        QsVideoOutput output = Find(pPlayback);
        if (output == null) return;
        output.m_masked = bMask;
        output.m_drawn = default(DateTime);
    }

    /// <summary>Draws the playback's current frame again.</summary>
    public static void Refresh(void* pPlayback)
    {
        QsVideoOutput output = Find(pPlayback);
        if (output != null) output.m_drawn = default(DateTime);
    }

    private static QsVideoOutput Find(void* pPlayback)
    {
        QsPlayback pb = QsApi.Playback_Get(pPlayback);
        QsVideoOutput output = null;
        lock (s_outputs)
            if (pb != null) s_outputs.TryGetValue(pb, out output);
        return output;
    }

    private void Stop()
    {
        Timer t = m_timer;
        m_timer = null;
        if (t != null) t.Dispose();
    }

    private void Tick()
    {
        if (m_timer == null) return;
        Control target = Control.FromHandle(m_window);
        if (target == null || target.IsDisposed || QsApi.Playback_Get(m_playback.Native) != m_playback)
        {
            Stop();
            lock (s_outputs)
                if (s_outputs.ContainsKey(m_playback) && s_outputs[m_playback] == this) s_outputs.Remove(m_playback);
            return;
        }
        if (!m_playback.IsOpen || m_playback.Position == m_drawn) return;
        m_drawn = m_playback.Position;
        Bitmap frame = m_playback.DrawFrame();
        try
        {
            target.BeginInvoke((Action)(() => Draw(target, frame)));
        }
        catch (InvalidOperationException)
        {
            frame.Dispose();
        }
    }

    private void Draw(Control target, Bitmap frame)
    {
        using (frame)
        {
            if (target.IsDisposed || target.ClientSize.Width == 0 || target.ClientSize.Height == 0) return;
            Bitmap surface = target.BackgroundImage as Bitmap;
            if (surface == null || surface.Size != target.ClientSize)
            {
                surface = new Bitmap(target.ClientSize.Width, target.ClientSize.Height);
                target.BackgroundImageLayout = ImageLayout.None;
                target.BackgroundImage = surface;
            }
            Rectangle rect = m_rect.Width > 0 && m_rect.Height > 0 ? m_rect : new Rectangle(Point.Empty, surface.Size);
            using (Graphics g = Graphics.FromImage(surface))
                if (m_masked) g.FillRectangle(Brushes.Black, rect);
                else g.DrawImage(frame, rect);
            target.Invalidate();
        }
    }
}
