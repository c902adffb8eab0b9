using System;
using System.Windows;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    /// <summary>
    /// Converter for video formats to Visibility
    /// </summary>
    public class VideoFormatToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the given object.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The converter parameter. If the value of the parameter is the same as the 
        /// VideoFormat then the visibilty returned must be visible else collapsed</param>
        /// <param name="culture">Current culture</param>
        /// <returns>Visibiblity</returns>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            bool showVisibility = false;

            // The value must be a boxed VideoFormat; a null value fails when it is unboxed.
            VideoFormat videoFormat = (VideoFormat)value;
            // A parameter that is not a string throws, while a null string falls to the default
            // case.
            string par = (string)parameter;
            // The match is case-sensitive, so "h264" or any other text gives Collapsed.
            switch (par)
            {
                case "JPEG":
                    showVisibility = videoFormat == VideoFormat.JPEG;
                    break;
                case "MPEG":
                    showVisibility = videoFormat == VideoFormat.MPEG;
                    break;
                case "H264":
                    showVisibility = videoFormat == VideoFormat.H264;
                    break;
                default:
                    showVisibility = false;
                    break;
            }

            return showVisibility ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
