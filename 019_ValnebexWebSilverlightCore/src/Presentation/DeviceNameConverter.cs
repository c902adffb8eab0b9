/*
 * Builds a "site - device" caption for a live or playback device, passing both names through
 * RightToLeftStringConverter first. For example, site S and device D give the converted S, then "
 * - ", then the converted D. Any other value, including null, gives an empty string. Converting
 * back is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class DeviceNameConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string retval = string.Empty;
            RightToLeftStringConverter rtl = new RightToLeftStringConverter();
            if (value is LiveDevice)
            {
                LiveDevice dev = (LiveDevice)value;
                retval = string.Format("{0} - {1}",rtl.Convert(dev.SiteName,typeof(string), null, culture),rtl.Convert(dev.Name, typeof(string), null, culture));
            }
            else if (value is PlaybackDevice)
            {
                PlaybackDevice dev = (PlaybackDevice)value;
                retval = string.Format("{0} - {1}", rtl.Convert(dev.SiteName, typeof(string), null, culture), rtl.Convert(dev.Name, typeof(string), null, culture));
            }
            return retval;
        }
            

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
