/*
 * When its trigger fires, climbs from the attached Panel to its nearest TreeViewItem ancestor and
 * flips that item's IsExpanded; without such an ancestor, the call does nothing.
 */
namespace Valnebex.Web.Silverlight.Core.Actions
{
    using global::System;
    using global::System.Windows.Controls;
    using Valnebex.Web.Silverlight.Core.Interactivity;
    using Valnebex.Web.Silverlight.Core.System;

    public class ExpandCollapseAction : TriggerAction<Panel>
    {
        protected override void Invoke(object parameter)
        {
            var treeViewItem = this.AssociatedObject.FindAncestor<TreeViewItem>();
            if (treeViewItem != null)
            {
                treeViewItem.IsExpanded = !treeViewItem.IsExpanded;
            }
        }
    }
}
