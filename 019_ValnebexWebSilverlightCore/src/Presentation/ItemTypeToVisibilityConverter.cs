/*
 * Binding converter that shows an element only when the bound item is of the type named by the
 * converter parameter. It returns Visible on a match and Collapsed otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class ItemTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // The parameter must be a string or null. A null or unlisted name falls through to
            // Collapsed, and a non-string parameter makes this cast throw InvalidCastException.
            string parameter2 = (string)parameter;
            switch (parameter2)
            {
                case "LiveCamera":
                    // The "is" tests also accept subclasses, so "LiveCamera" also matches a
                    // LivePtzCamera, which derives from LiveCamera.
                    return value is LiveCamera ? Visibility.Visible : Visibility.Collapsed;
                case "LiveDevice":
                    return value is LiveDevice ? Visibility.Visible : Visibility.Collapsed;
                case "LiveMicrophone":
                    return value is LiveMicrophone ? Visibility.Visible : Visibility.Collapsed;
                case "LivePtzCamera":
                    return (value is LivePtzCamera ? Visibility.Visible : Visibility.Collapsed);
                case "LiveSimpleCamera":
                    return (value is LiveSimpleCamera ? Visibility.Visible : Visibility.Collapsed);
                case "PlaybackCamera":
                    return value is PlaybackCamera ? Visibility.Visible : Visibility.Collapsed;
                case "PlaybackDevice":
                    // "PlaybackDevice" also accepts PlaybackGroup items, which lets groups share
                    // the device template.
                    return value is PlaybackDevice || value is PlaybackGroup ? Visibility.Visible : Visibility.Collapsed;
                case "PlaybackMicrophone":
                    return value is PlaybackMicrophone ? Visibility.Visible : Visibility.Collapsed;
                case "PlaybackDeviceWaitingForTimeSelection":
                    return value is PlaybackDeviceWaitingForTimeSelection ? Visibility.Visible : Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
