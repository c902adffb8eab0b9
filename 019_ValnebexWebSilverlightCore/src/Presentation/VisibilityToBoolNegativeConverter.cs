/*
 * Two-way converter between Visibility and its negation. Visible gives false and anything else
 * gives true; back, true gives Collapsed and false gives Visible. Both directions cast directly,
 * so a null or wrongly typed value throws.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
	public class VisibilityToBoolNegativeConverter : global::System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, global::System.Type targetType, object parameter, CultureInfo culture)
		{
			return ((Visibility) value != Visibility.Visible);
		}

		public object ConvertBack(object value, global::System.Type targetType, object parameter, CultureInfo culture)
		{
			return ((bool) value) ? Visibility.Collapsed : Visibility.Visible;
		}

		#endregion
	}
}
