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
                new PropertyMetadata(string.Empty));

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
