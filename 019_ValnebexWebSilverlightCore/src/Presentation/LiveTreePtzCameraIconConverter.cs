/*
 * Chooses a PTZ camera icon path from a ConnectionState. Active and Disconnected each get their
 * own image, and any other state gets the plain icon. The paths are component URIs into the Core
 * assembly's resources.
 */
using System;

using System.Windows;
using Valnebex.Web.Silverlight.Core.DomainModel;
using System.Windows.Data;
using System.Globalization;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class LiveTreePtzCameraIconConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast, so a null or non-ConnectionState value throws instead of
            // falling through to the default icon.
            ConnectionState state = (ConnectionState)value;
            switch (state)
            {
                case ConnectionState.Active:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/CameraPtzActive.png";
                case ConnectionState.Disconnected:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/CameraPtzOffline.png";
                default:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/CameraPtz.png";
            }
        }

        /// <summary>
        /// Conversion is one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
