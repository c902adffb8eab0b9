/*
 * Turns an event into a repeating timer: each occurrence of the trigger's event starts a
 * DispatcherTimer that invokes the actions every MillisecondsPerTick milliseconds. Each invocation
 * passes the args of the event that started the timer. TotalTicks caps the number of ticks; the
 * default of -1, like any value up to 0, never stops it. FireAtStart adds one immediate invocation
 * when the trigger is attached.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Valnebex.Web.Silverlight.Core.Interactivity.Core
{
    public sealed class TimerTrigger : EventTrigger
    {
        public static readonly DependencyProperty MillisecondsPerTickProperty =
                DependencyProperty.Register("MillisecondsPerTick", typeof(Double), typeof(TimerTrigger),
                new PropertyMetadata(1000d));

        public static readonly DependencyProperty FireAtStartProperty =
             DependencyProperty.Register("FireAtStart", typeof(Boolean), typeof(TimerTrigger),
             new PropertyMetadata(false));

        public static readonly DependencyProperty TotalTicksProperty =
        DependencyProperty.Register("TotalTicks", typeof(Int32), typeof(TimerTrigger),
        new PropertyMetadata(-1));

        /// <summary>
        /// Holds the args of the latest event; every tick passes them to the actions.
        /// </summary>
        private EventArgs eventArgs = null;
        private int tickCount = 0;
        private DispatcherTimer timer = null;


        public double MillisecondsPerTick
        {
            get { return (Double)GetValue(MillisecondsPerTickProperty); }
            set { SetValue(MillisecondsPerTickProperty, value); }
        }

        public int TotalTicks
        {
            get { return (Int32)GetValue(TotalTicksProperty); }
            set { SetValue(TotalTicksProperty, value); }
        }

        public bool FireAtStart
        {
            get { return (Boolean)GetValue(FireAtStartProperty); }
            set { SetValue(FireAtStartProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if (FireAtStart)
                InvokeActions(new EventArgs());
        }

        protected override void OnDetaching()
        {
            // Stops the timer so the actions stop once the trigger is detached.
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
            base.OnDetaching();
        }

        protected override void OnEvent(EventArgs eventArgs)
        {
            // A new event replaces the running timer and resets the count, so the limit restarts
            // from zero.
            if (timer != null)
            {
                timer.Stop();
            }
            this.eventArgs = eventArgs;
            tickCount = 0;
            timer = new DispatcherTimer();
            // The interval is read here, so changing MillisecondsPerTick takes effect only at the
            // next event.
            timer.Interval = TimeSpan.FromMilliseconds(MillisecondsPerTick);
            timer.Tick += new EventHandler(OnTimerTick);
            timer.Start();
        }

        void OnTimerTick(object sender, EventArgs e)
        {
            if (TotalTicks > 0)
            {
                // The tick that reaches the limit stops the timer but still invokes the actions.
                // With TotalTicks = 3, the actions run 3 times.
                if (++tickCount >= TotalTicks)
                {
                    timer.Stop();
                }
            }
            InvokeActions(eventArgs);
        }
    }
}
