/*
 * Converts an end time into a playback start time by subtracting a number of seconds given as the
 * converter parameter.
 */
using System;
using System.Windows.Data;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class DateTimeToQuickPlaybackTimeConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            DateTime? endTime = (DateTime?)value;
            int timeOffsetToPlay = (int)parameter;
            DateTime? newTime = null;

            // The parameter must be a boxed int; with an end of 12:00:30 and a parameter of 30,
            // the result is 12:00:00.
            newTime = endTime.Value.AddSeconds(-timeOffsetToPlay);

            return newTime;
        }

        public object ConvertBack(object value, global::System.Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
