/*
 * Draws an analog clock face from m_Time. A 1000 ms timer calls SetTime(DateTime.Now), which
 * stores the time and invalidates the control, and OnPaint draws from that stored value. A time
 * given to SetTime while the timer runs is replaced on the next tick, so Stop must come first for
 * it to stay.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// A round clock face with hour, minute and second hands. It runs with the system time until
    /// Stop; SetTime shows a given time.
    /// </summary>
    public class VelverioAnalogClock : UserControl
    {
        private readonly Timer m_Timer;
        private DateTime m_Time;

        public VelverioAnalogClock()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            m_Time = DateTime.Now;
            m_Timer = new Timer();
            m_Timer.Interval = 1000;
            m_Timer.Tick += delegate { SetTime(DateTime.Now); };
            m_Timer.Start();
        }

        public void Stop()
        {
            m_Timer.Stop();
        }

        public void SetTime(DateTime time)
        {
            m_Time = time;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // A 4 px margin keeps the circle inside the client area. With no room left, nothing is
            // drawn.
            int nSize = Math.Min(ClientSize.Width, ClientSize.Height) - 4;
            if (nSize <= 0)
                return;

            Point center = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawEllipse(Pens.Black, center.X - nSize / 2, center.Y - nSize / 2, nSize, nSize);

            // The minutes move the hour hand between hours. For example, at 15:30 this gives 3 +
            // 0.5 = 3.5, which is 0.29 of a turn.
            double dHours = (m_Time.Hour % 12) + m_Time.Minute / 60.0;
            DrawHand(g, center, dHours / 12, nSize * 0.25f, 3);
            DrawHand(g, center, m_Time.Minute / 60.0, nSize * 0.38f, 2);
            DrawHand(g, center, m_Time.Second / 60.0, nSize * 0.42f, 1);
        }

        private void DrawHand(Graphics g, Point center, double dTurn, float fLength, float fWidth)
        {
            // Angles run clockwise from 12 o'clock. The y term is subtracted because screen y
            // grows downward, so a quarter turn points right.
            double dAngle = dTurn * 2 * Math.PI;
            using (Pen pen = new Pen(ForeColor, fWidth))
            {
                g.DrawLine(pen, center.X, center.Y,
                    center.X + (float)(Math.Sin(dAngle) * fLength), center.Y - (float)(Math.Cos(dAngle) * fLength));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
