/*
 * Resolves the control template used to present video in a given VideoFormat. The format picks a
 * resource key. The key is then looked up either by climbing the visual tree from a
 * DependencyObject passed as the converter parameter, or in the application resources when no such
 * parameter is given.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using System.Windows.Media;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class VideoFormatToVideoPresenterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            VideoFormat videoFormat = (VideoFormat)value;

            string resourceKey;

            // MPEG shares the H264 template. Any other format gets the empty presenter template.
            switch (videoFormat)
            {
                case VideoFormat.H264:
                    resourceKey = "H264VideoPresenterControlTemplate";
                    break;
                case VideoFormat.JPEG:
                    resourceKey = "JpegVideoPresenterControlTemplate";
                    break;
                case VideoFormat.MPEG:
                    resourceKey = "H264VideoPresenterControlTemplate";
                    break;
                default:
                    resourceKey = "EmptyVideoPresenterControlTemplate";
                    break;
            }

            if (parameter is DependencyObject)
            {
                DependencyObject lookupRoot = parameter as DependencyObject;
                FrameworkElement uic = null;
                // The walk starts at the parameter itself and moves to each visual parent. It
                // checks only nodes that are FrameworkElements and returns the first one whose
                // Resources hold the key. Other nodes are skipped without stopping the walk.
                while (lookupRoot != null)
                {
                    uic = lookupRoot as FrameworkElement;
                    if (uic != null && uic.Resources[resourceKey] != null)
                    {
                        return uic.Resources[resourceKey] as object;
                    }

                    lookupRoot = VisualTreeHelper.GetParent(lookupRoot);
                }
                // Reaching the top of the tree without a match gives null; there is no fallback to
                // application resources on this path.
                return null;
            }
            else
            {
                return Application.Current.Resources[resourceKey] as object;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
