/*
 * Binding converter that replaces a LiveSite with a list of its LiveCamera devices and passes any
 * other value, including null, through unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using System.Collections.Generic;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class SiteToObjectsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value is LiveSite)
            {
                return GetItemsForView((LiveSite)value);
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private List<LiveDevice> GetItemsForView(LiveSite site)
        {
            // Filters with is, so LiveCamera subclasses are kept; the list is a new snapshot that
            // does not follow later changes to site.Devices.
            return site.Devices.Where(d => d is LiveCamera).ToList();
        }
    }
}
