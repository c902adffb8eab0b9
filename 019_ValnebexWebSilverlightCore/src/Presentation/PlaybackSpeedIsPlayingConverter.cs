/*
 * Negates a boolean binding value, so a property can follow the opposite of the is-playing state.
 * Converting back yields null.
 */
namespace Valnebex.Web.Silverlight.Core.Presentation
{
    using global::System;
    using global::System.Windows;
    using global::System.Windows.Controls;
    using global::System.Windows.Ink;
    using global::System.Windows.Media.Animation;
    using global::System.Windows.Data;

    /// <summary>
    /// Simple converter to invert the is-playing value
    /// </summary>
    public class PlaybackSpeedIsPlayingConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(
            object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast, so a null or non-bool value throws instead of converting.
            bool isPlaying = (bool)value;
            return !isPlaying;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
