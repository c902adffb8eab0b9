/*
 * Walks up the visual tree starting with the object itself and returns the first object of type T,
 * or null when the root is reached without a match.
 */
using System.Windows;
using System.Windows.Media;

namespace Valnebex.Web.Silverlight.Core.System
{
    public static class Extensions
    {
        public static T FindAncestor<T>(this DependencyObject obj) where T : DependencyObject
        {
            while (obj != null)
            {
                T ancestor = obj as T;
                if (ancestor != null)
                {
                    return ancestor;
                }
                obj = VisualTreeHelper.GetParent(obj);
            }
            return default(T);
        }
    }
}
