/*
 * One-way binding converter: an enum value becomes the result of its GetFriendlyName extension,
 * and any other value, null included, is returned unchanged. ConvertBack throws
 * NotImplementedException, so a two-way binding cannot write back.
 */
using System;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.Presentation;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class FriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {

            Enum en = (value as Enum);
            if (en != null)
            {
                return en.GetFriendlyName();
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
