/*
 * Holds a selected device of any type in a SelectedDevice dependency property, which stores the
 * value in the dependency property system so it can be bound, styled or animated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Valnebex.Web.Silverlight.Core.Presentation;

namespace Valnebex.Web.Silverlight.Core.Controls
{
    public class DeviceController : ContentControl
    {
        /// <summary>
        /// This field must stay declared above SelectedDeviceProperty: static fields initialize in
        /// textual order, so moving it below would pass null as the owner type to Register.
        /// </summary>
        private static Type s_thisType = typeof(DeviceController);

        public object SelectedDevice
        {
            get { return GetValue(SelectedDeviceProperty); }
            set { SetValue(SelectedDeviceProperty, value); }
        }

        // Using a DependencyProperty as the backing store for SelectedDevice.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty SelectedDeviceProperty =
            DependencyProperty.Register("SelectedDevice", typeof(object), s_thisType, new PropertyMetadata(SelectedDeviceChanged));

        private static void SelectedDeviceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public DeviceController()
        {
        }
    }
}
