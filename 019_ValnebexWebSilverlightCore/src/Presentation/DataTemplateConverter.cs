/*
 * Maps a view model to its view by reading the model's DataTemplateAttribute and returning the
 * DataTemplate stored under that key in the application resources. A null value or a type without
 * the attribute gives null. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Reflection;
using System.Windows;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public class DataTemplateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (null == value)
            {
                return null;
            }

            // Passing false skips inherited attributes, so a subclass without its own attribute
            // converts to null.
            DataTemplateAttribute templateAttribute = value.GetType().GetCustomAttributes(false).FirstOrDefault(attribute => attribute is DataTemplateAttribute) as DataTemplateAttribute;

            if (null == templateAttribute)
            {
                return null;
            }
            DataTemplate dataTemplate = (DataTemplate)Application.Current.Resources[templateAttribute.Template];
            return dataTemplate;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
