/*
 * Binding converter that picks a control template from the application resources by the bound
 * object's runtime type. PTZ live cameras get the PTZ controller template, and playback devices
 * and groups get the playback controller template. Null or any other object yields null.
 * ConvertBack throws, so the binding is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
	public class DeviceControllerTemplateConverter : global::System.Windows.Data.IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, global::System.Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			if (value is LivePtzCamera)
			{
				return Application.Current.Resources["PtzControllerControlTemplate"];
			}
			if (value is PlaybackDevice || value is PlaybackGroup)
			{
				return Application.Current.Resources["PlaybackControllerControlTemplate"];
			}

			// Devices with no controller get no template.
			return null;
		}

		public object ConvertBack(object value, global::System.Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
