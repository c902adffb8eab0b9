/*
 * When triggered, walks up the visual tree from the associated element and asks each
 * FrameworkElement ancestor to resolve the name held in VideoMatrixName. If the first resolved
 * object is a VideoMatrix, all of its items are removed. In XAML the dependency property is
 * registered as VideoMatrixControllerName.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.Interactivity;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class StopAllVideosAction : TriggerAction<FrameworkElement>
    {
        private static Type s_thisType = typeof(StopAllVideosAction);

        public static readonly DependencyProperty VideoMatrixControllerNameProperty =
            DependencyProperty.Register("VideoMatrixControllerName", typeof(String), s_thisType, null);

        public string VideoMatrixName
        {
            get { return (string)GetValue(VideoMatrixControllerNameProperty); }
            set { SetValue(VideoMatrixControllerNameProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            VideoMatrix matrix = null;
            // The walk starts at the parent, so the associated element's own FindName is never
            // tried.
            for (DependencyObject p = VisualTreeHelper.GetParent(AssociatedObject); p != null; p = VisualTreeHelper.GetParent(p))
            {
                var element = p as FrameworkElement;
                if (element != null)
                {
                    var name = element.FindName(VideoMatrixName);
                    if (name != null)
                    {
                        // The loop stops at the first ancestor that resolves the name, even when
                        // the object is not a VideoMatrix; matrix then stays null and nothing is
                        // removed.
                        matrix = name as VideoMatrix;
                        break;
                    }
                }
            }
            if (matrix != null)
            {
                matrix.RemoveAllItems();
            }
        }
    }
}
