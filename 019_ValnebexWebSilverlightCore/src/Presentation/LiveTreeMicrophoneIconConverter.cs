/*
 * Picks the microphone icon path for a live tree entry from its ConnectionState. Active and
 * Disconnected each get their own image, and every other state gets the plain microphone image.
 * Conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class LiveTreeMicrophoneIconConverter : IValueConverter
    {
        #region IValueConverter Members (2) 

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed ConnectionState; null or another type makes the unboxing
            // cast throw.
            var state = (ConnectionState) value;
            switch (state)
            {
                case ConnectionState.Active:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/MicrophoneActive.png";
                case ConnectionState.Disconnected:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/MicrophoneOffline.png";
                default:
                    return "/Valnebex.Web.Silverlight.Core;Component/Resources/Images/Microphone.png";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members 
    }
}
