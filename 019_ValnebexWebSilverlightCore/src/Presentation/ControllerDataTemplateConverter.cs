/*
 * Picks a DataTemplate for a bound object. It reads the ControllerDataTemplateAttribute on the
 * object's runtime type and uses the attribute's Template as a key into the application resources.
 * A null value or an undecorated type gives null, and the binding is one-way only.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class ControllerDataTemplateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // Passing false means only attributes declared on the type itself are considered.
            ControllerDataTemplateAttribute attribute = value.GetType().GetCustomAttributes(false).FirstOrDefault(attr => attr is ControllerDataTemplateAttribute) as ControllerDataTemplateAttribute;
            if (attribute == null)
                return null;

            // The cast throws if the resource under that key is not a DataTemplate.
            DataTemplate dataTemplate = (DataTemplate)Application.Current.Resources[attribute.Template];
            return dataTemplate;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
