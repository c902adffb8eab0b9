/*
 * Carries the alarm collection from an alarm request; the parameterless constructor supplies an
 * empty collection, so Alarms is null only if null is passed explicitly.
 */
using System;
using System.Windows;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;

namespace Valnebex.Web.Silverlight.Core.Services.Alarms
{
    public class RequestAlarmsAsyncEventArgs : EventArgs
    {
        public RequestAlarmsAsyncEventArgs()
            : this(new AlarmCollection())
        {

        }

        public RequestAlarmsAsyncEventArgs(AlarmCollection alarmCollection)
        {
            Alarms = alarmCollection;
        }

        public AlarmCollection Alarms { get; private set; }
    }
}
