/*
 * Observable alarm list that keeps a count of alarms whose IsAknowledged is false. The count is
 * recomputed when items are added or removed, and when any contained alarm reports a change to
 * that property. Handlers are attached to incoming items and detached from outgoing ones, so
 * removed alarms no longer trigger recounts.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Alarms
{
    public class AlarmCollection : ObservableCollection<Alarm>
    {
        private int _aknowledgedAlarmsCount;
        /// <summary>
        /// Holds the number of alarms whose IsAknowledged is false: three alarms with one
        /// acknowledged give 2.
        /// </summary>
        public int AknowledgedAlarmsCount
        {
            get { return _aknowledgedAlarmsCount; }
            set
            {
                _aknowledgedAlarmsCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AknowledgedAlarmsCount"));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);

            if (e.NewItems != null)
            {
                foreach (Alarm alarm in e.NewItems)
                {
                    alarm.PropertyChanged += item_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Alarm alarm in e.OldItems)
                {
                    alarm.PropertyChanged -= item_PropertyChanged;
                }
            }

            Calculate();
        }

        private void Calculate()
        {
            AknowledgedAlarmsCount = this.Where(a => !a.IsAknowledged).Count();
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsAknowledged")
            {
                Calculate();
            }
        }
    }
}
