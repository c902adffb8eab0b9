/*
 * Converts an object to whether its runtime type carries CanDragDropDeviceAttribute with
 * CanDragDrop set. A null value or a type without the attribute yields false. ConvertBack throws,
 * so only one-way bindings work.
 */
using System;
using System.Windows.Data;
using System.Reflection;

namespace Valnebex.Web.Silverlight.Core.Behaviors
{
  public class CanDragDropConverter : IValueConverter
  {
    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
    {
      bool result = false;

      if (value == null)
      {
        return result;
      }

      // Reads the attribute from the value's actual type, not the binding's declared type.
      CanDragDropDeviceAttribute attribute = Attribute.GetCustomAttribute(value.GetType(), typeof(CanDragDropDeviceAttribute)) as CanDragDropDeviceAttribute;
      if (attribute != null)
      {
        result = attribute.CanDragDrop;
      }

      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }

    #endregion
  }
}
