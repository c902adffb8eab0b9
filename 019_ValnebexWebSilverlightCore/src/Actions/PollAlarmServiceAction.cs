/*
 * Fetches alarms each time its trigger fires and prepends them to the main view model's alarm
 * list. Invoke attaches the completion handler and starts a request. The handler detaches itself,
 * then on the dispatcher thread inserts the alarms and highlights an unchecked toggle button when
 * any arrived.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services.Alarms;
using Valnebex.Web.Silverlight.Core.AppModel;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class PollAlarmServiceAction : TriggerAction<FrameworkElement>
    {
        public PollAlarmServiceAction()
        {
        }

        ~PollAlarmServiceAction()
        {
            AlarmService.RequestAlarmsCompleted -= OnRequestAlarmsCompleted;
        }

        /// <summary>
        /// Each trigger sends one request. Results arrive through the handler attached while the
        /// request is pending.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            // Removing before adding keeps a single subscription when the trigger fires again
            // before the previous request completes; removing a handler that is not attached does
            // nothing.
            AlarmService.RequestAlarmsCompleted -= OnRequestAlarmsCompleted;
            AlarmService.RequestAlarmsCompleted += OnRequestAlarmsCompleted;
            AlarmService.RequestAlarmsAsynchronous();
        }

        void OnRequestAlarmsCompleted(object sender, RequestAlarmsAsyncEventArgs e)
        {
            AlarmService.RequestAlarmsCompleted -= OnRequestAlarmsCompleted;

            var mainViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel as MainViewModel;
            // Without a MainViewModel the results are dropped, and the handler is already
            // detached.
            if (mainViewModel == null)
                return;

            _dispatcherContext.Post(delegate(Object arg) {
                // Each alarm goes to index 0, so a batch A, B ends up as B, A above the older
                // alarms.
                foreach (DomainModel.Alarms.Alarm alarm in e.Alarms)
                    mainViewModel.Alarms.Insert(0, alarm);

                if (AssociatedObject is ToggleButton)
                {
                    var toggleButton = AssociatedObject as ToggleButton;
                    if (toggleButton != null)
                    {
                        if (toggleButton.IsChecked.Value == false && e.Alarms.Count > 0)
                            VisualStateManager.GoToState(toggleButton, "Highlighted", true);
                    }
                }
            }, null);
        }
        private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
    }
}
