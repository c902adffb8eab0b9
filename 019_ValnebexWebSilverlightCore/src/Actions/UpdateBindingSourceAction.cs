using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Core.Interactivity;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class UpdateBindingSourceAction : TriggerAction<FrameworkElement>
    {
        public string ElementName { get; set; }

        /// <summary>
        /// Walks up from the parent of the associated element. At each ancestor it checks the
        /// ancestor's own name first, then looks the name up in that ancestor's namescope. The
        /// first hit ends the walk, even if the found object is not a FrameworkElement.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            DependencyObject dependencyObject = global::System.Windows.Media.VisualTreeHelper.GetParent(AssociatedObject);
            while(dependencyObject != null)
            {
                FrameworkElement element = dependencyObject as FrameworkElement;
                if(element != null)
                {
                    if(element.Name == ElementName)
                    {
                        UpdateBindingSource(element);
                        return;
                    }
                    else
                    {
                        object name = element.FindName(ElementName);
                        if(name != null)
                        {
                            element = name as FrameworkElement;
                            if(element != null)
                            {
                                UpdateBindingSource(element);
                            }
                            return;
                        }
                    }
                }
                dependencyObject = global::System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);
            }
        }

        /// <summary>
        /// For all other textboxes like username, password we will bind on lost focus. so
        /// there will be problem when user enabled LDAP settings and still didnt lost
        /// focus from username and password textboxes and finally clicks ok/save button. 
        /// Hence we bind on changed event to update source.
        /// </summary>
        /// <param name="element">FrameworkElement</param>
        private void UpdateBindingSource(FrameworkElement element)
        {
            BindingExpression currentBindingExpression = null;
            // Only the Text of a TextBox and the Password of a PasswordBox are pushed to their
            // sources. Any other element type is left alone.
            if(element is TextBox)
            {
                currentBindingExpression = element.GetBindingExpression(TextBox.TextProperty);
                currentBindingExpression.UpdateSource();
            }
            else if(element is PasswordBox)
            {
                currentBindingExpression = element.GetBindingExpression(PasswordBox.PasswordProperty);
                currentBindingExpression.UpdateSource();
            }
        }
    }
}
