namespace Valnebex.Web.Silverlight.Core.Controls
{
    using global::System.Windows.Controls;
    using global::System.Windows.Input;

    /// <summary>
    /// A workaround for the fact that Silverlight button doesn't handle dragdrop from the Toolbox
    /// </summary>
    public class CustomButton : Button
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base class marks the press as handled. Clearing the flag afterwards lets the
            // event keep bubbling, so a drag from the tree view can still start.
            base.OnMouseLeftButtonDown(e);
            e.Handled = false; // HACK : This lets us get dragdrop from the treeview
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The release is cleared too, so the drag-drop logic above the button sees both halves
            // of the click.
            base.OnMouseLeftButtonUp(e);
            e.Handled = false; // HACK : This lets us get dragdrop from the treeview
        }
    }
}
