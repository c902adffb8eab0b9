/*
 * When its trigger fires, looks up the VideoMatrix for the attached element through VisualHelpers
 * and switches it between single mode, Size 1, and whatever PreviousSize holds; with no matrix
 * found it does nothing.
 */
namespace Valnebex.Web.Silverlight.Core.Actions
{
    using global::System.Windows;
    using Valnebex.Web.Silverlight.Core.Actions.Utilities;
    using Valnebex.Web.Silverlight.Core.Controls;
    using Valnebex.Web.Silverlight.Core.Interactivity;

    /// <summary>
    /// Toggles the grid between Single video size and its previous size.
    /// </summary>
    public class ToggleVideoMatrixSingleModeAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            VideoMatrix matrix = VisualHelpers.FindVideoMatrix(AssociatedObject);
            if (matrix == null)
            {
                return;
            }

            // Any size other than 1 goes straight to 1, so sizes 4 and 9 both collapse to single
            // mode.
            if (matrix.Size == 1)
            {
                matrix.Size = matrix.PreviousSize;
            }
            else
            {
                matrix.Size = 1;
            }
        }
    }
}
