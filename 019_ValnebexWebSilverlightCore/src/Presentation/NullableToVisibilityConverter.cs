using System;
using System.Windows;
using System.Windows.Data;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    /// <summary>
    /// Converter for nullable objects to Visibility
    /// </summary>
    public class NullableToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the given object.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The converter parameter. If the value of the parameter is true
        /// then if the incomming value is null we must return Visible else Collapsed; if it is false, the other way round</param>
        /// <param name="culture">Current culture</param>
        /// <returns>Visibiblity</returns>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // A null parameter gives false and the string "True" gives true; a string that is not
            // a boolean throws FormatException.
            var showVisibility = global::System.Convert.ToBoolean(parameter);

            // With true, a null value is Visible; with false or no parameter, a non-null value is
            // Visible.
            if (showVisibility)
            {
                return value == null ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                return value != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
