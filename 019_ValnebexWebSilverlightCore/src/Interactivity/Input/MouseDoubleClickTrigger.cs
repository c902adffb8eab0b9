/*
 * Runs its actions when two left-button releases on the source element come within 500
 * milliseconds of each other. A DispatcherTimer opens that window after a first release. A second
 * release inside the window stops the timer, marks the mouse event handled and invokes the
 * actions.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Valnebex.Web.Silverlight.Core.Interactivity.Input
{
    public class MouseDoubleClickTrigger : EventTriggerBase<FrameworkElement>
    {
        #region Fields (1) 

        private DispatcherTimer _timer;

        #endregion Fields 

        #region Methods (5) 

        // Protected Methods (3) 

        protected override string GetEventName()
        {
            return "Loaded";
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            _timer = new DispatcherTimer();
            _timer.Tick += OnTimerTick;
            _timer.Interval = TimeSpan.FromMilliseconds(500);

            Source.MouseLeftButtonUp += OnSourceMouseLeftButtonUp;
        }

        protected override void OnDetaching()
        {
            if (_timer != null && _timer.IsEnabled)
            {
                _timer.Stop();
            }
            _timer = null;
            Source.MouseLeftButtonUp -= OnSourceMouseLeftButtonUp;
            base.OnDetaching();
        }

        /// <summary>
        /// The Loaded event named above is ignored; actions run only from the mouse handler.
        /// </summary>
        protected override void OnEvent(EventArgs eventArgs)
        {
        }

        // Private Methods (2) 

        private void OnSourceMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_timer.IsEnabled)
            {
                _timer.Stop();
                e.Handled = true;
                InvokeActions(e);
            }
            else
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// Closing the window on the first tick means releases at 0 ms and 600 ms count as two
        /// single clicks, while releases at 0 ms and 300 ms make a double click.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            _timer.Stop();
        }

        #endregion Methods 
    }
}
