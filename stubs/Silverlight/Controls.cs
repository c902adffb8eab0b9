// Stand-in for Silverlight controls and members that WPF has not: HyperlinkButton,
// PasswordBox.PasswordProperty (WPF's Password is no dependency property) and the Silverlight Toolkit's
// DragDropEndEventArgs.
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
    }

    public class DragDropEndEventArgs : EventArgs
    {
    }

    public static class PasswordBoxExtensions
    {
        private static readonly DependencyProperty s_passwordProperty =
            DependencyProperty.RegisterAttached("Password", typeof(string), typeof(PasswordBoxExtensions),
                new PropertyMetadata(null, OnPasswordChanged));

        public static string GetPassword(DependencyObject obj)
        {
            return (string)obj.GetValue(s_passwordProperty);
        }

        public static void SetPassword(DependencyObject obj, string value)
        {
            obj.SetValue(s_passwordProperty, value);
        }

        /// <summary>
        /// Keeps the property and the box's Password the same both ways, once a value has been set.
        /// </summary>
        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBox box = d as PasswordBox;
            if (box == null)
            {
                return;
            }
            if (e.OldValue == null)
            {
                box.PasswordChanged += (sender, args) => box.SetValue(s_passwordProperty, box.Password);
            }
            if (box.Password != (string)e.NewValue)
            {
                box.Password = (string)e.NewValue ?? string.Empty;
            }
        }

        extension(PasswordBox)
        {
            /// <summary>
            /// The password as a bindable property of the box.
            /// </summary>
            public static DependencyProperty PasswordProperty
            {
                get { return s_passwordProperty; }
            }
        }
    }
}
