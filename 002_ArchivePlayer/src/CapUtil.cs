/*
 * Walks up the WPF visual tree from an element, one parent at a time, and returns the first
 * enclosing Window, or null when the root is reached without one.
 */
using System.Windows;
using System.Windows.Media;

namespace ArchivePlayer
{
    public class CapUtil
    {
        public static Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            if (parent == null) return null;

            Window parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow;
            }
            else
            {
                return FindParentWindow(parent);
            }
        }
    }
}
