/*
 * Turns a ConnectionState into the pack URI of a camera icon under this assembly's
 * Resources/Images folder; Active and Disconnected each get their own image, every other state the
 * plain camera. ConvertBack throws, so only one-way bindings work.
 */
namespace Valnebex.Web.Silverlight.Core.Presentation
{
    using global::System;
    using global::System.Windows.Data;
    using Valnebex.Web.Silverlight.Core.DomainModel;

    /// <summary>
    /// Provides a converter between camera connection status and an icon path.
    /// </summary>
    public class LiveTreeCameraIconConverter : IValueConverter
    {
  
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // The value is unboxed straight to ConnectionState, so null or a value of another type
            // throws rather than reaching the default icon.
            var connectionState = (ConnectionState)value;
            switch (connectionState)
            {
                case ConnectionState.Active:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/CameraActive.png";
                case ConnectionState.Disconnected:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/CameraOffline.png";
                default:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Camera.png";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {   
            throw new NotImplementedException();
        }

        #endregion
    }
}
