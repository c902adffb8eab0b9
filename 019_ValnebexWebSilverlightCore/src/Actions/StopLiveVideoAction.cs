/*
 * When triggered, removes the associated element's DataContext from the VideoMatrix that
 * VisualHelpers.FindVideoMatrix returns for the element; if no matrix is returned, nothing
 * happens.
 */
using Valnebex.Web.Silverlight.Core.Actions.Utilities;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.Interactivity;
using System.Windows;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class StopLiveVideoAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            var matrix = VisualHelpers.FindVideoMatrix(AssociatedObject);
            if (matrix != null)
            {
                matrix.RemoveItem(AssociatedObject.DataContext);
            }
        }
    }
}
