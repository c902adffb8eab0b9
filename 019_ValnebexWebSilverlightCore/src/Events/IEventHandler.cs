using System;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;

namespace Valnebex.Web.Silverlight.Core.Events
{
    /// <summary>
    /// Interface for handling incoming events from the VAMP
    /// (new alarms, ...).
    /// </summary>
    public interface IEventHandler
    {
        /// <summary>
        /// Occurs when an alarm comes in from the VAMP.
        /// </summary>
        /// <param name="alarm">Object representing the received alarm.</param>
        void HandleNewAlarm( Alarm alarm );
    }
}
