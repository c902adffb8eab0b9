using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class DateTimeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts a DateTime to its short date or long time string
        /// </summary>
        /// <param name="value">the DateTime to convert</param>
        /// <param name="parameter">"Date" or "Time"</param>
        /// <returns>the requested portion, or an empty string</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null input is passed through as null, not as an empty string.
            if (value == null)
                return value;

            DateTime convertedDateTime = (DateTime)value;
            // The cast throws if the parameter is not a string. A null parameter reaches the
            // default branch.
            string requiredPortion = (string)parameter;

            switch (requiredPortion)
            {
                case "Date":
                    // Both formats follow the current thread culture, not the culture argument.
                    return convertedDateTime.ToShortDateString();
                case "Time":
                    return convertedDateTime.ToLongTimeString();
                default:
                    break;
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
