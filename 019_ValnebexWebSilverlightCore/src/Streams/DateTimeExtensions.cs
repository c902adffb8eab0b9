using System;

namespace Valnebex.Web.Silverlight.Core.Streams
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The time in whole seconds, folded into 32 bits.
        /// </summary>
        public static uint CompressDateTime(this DateTime dateTime)
        {
            return (uint)(dateTime.Ticks / TimeSpan.TicksPerSecond);
        }
    }
}
