/*
 * Asks the streams manager to reset the video display for whatever object the attached element is
 * bound to.
 */
using System.Windows;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ResetVideoDisplayAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            StreamsManager.Instance.ResetVideoDisplay(AssociatedObject.DataContext);
        }
    }
}
