/*
 * Adds or removes the panel's data item in a named video matrix when the trigger fires. On
 * invocation it walks up the visual tree from its panel and asks each FrameworkElement ancestor to
 * resolve the configured name. If the first object found is a VideoMatrix, the panel's DataContext
 * is removed when the matrix reports it active and added otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.Interactivity;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Presentation;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class StartLiveVideoFromTreeAction : TriggerAction<Panel>
    {
        private static Type s_thisType = typeof(StartLiveVideoFromTreeAction);


        public static readonly DependencyProperty VideoMatrixControllerNameProperty =
            DependencyProperty.Register("VideoMatrixControllerName",
            typeof(string),
            s_thisType,
            null);


        public string VideoMatrixName
        {
            get
            {
                return (string)GetValue(VideoMatrixControllerNameProperty);
            }
            set
            {
                SetValue(VideoMatrixControllerNameProperty, value);
            }
        }

        protected override void Invoke(object parameter)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(AssociatedObject);
            Controls.VideoMatrix VideoMatrix = null;
            // Starts at the panel's parent, not the panel itself, and stops at the first ancestor
            // whose FindName resolves. If that object is not a VideoMatrix, the result stays null
            // and nothing is toggled.
            while (parent != null)
            {
                FrameworkElement parentElement = parent as FrameworkElement;
                if (parentElement != null)
                {
                    object obj = parentElement.FindName(VideoMatrixName);
                    if (obj != null)
                    {
                        VideoMatrix = obj as Controls.VideoMatrix;
                        break;
                    }
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (VideoMatrix != null)
            {
                // The same DataContext is checked and then passed on, so two invocations on one
                // item first add it and then remove it.
                if (VideoMatrix.IsItemActive(((FrameworkElement)AssociatedObject).DataContext) == true)
                {
                    VideoMatrix.RemoveItem(((FrameworkElement)AssociatedObject).DataContext);
                }
                else
                {
                    VideoMatrix.AddItem(((FrameworkElement)AssociatedObject).DataContext);
                }
            }
        }
    }
}
