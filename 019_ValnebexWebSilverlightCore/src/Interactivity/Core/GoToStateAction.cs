using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Valnebex.Web.Silverlight.Core.Interactivity.Core
{
    /// <summary>
    /// An action that will transition the state of a control or other object.
    /// </summary>
    [DefaultTrigger(typeof(ButtonBase), typeof(EventTrigger), "Click")]
    [DefaultTrigger(typeof(UIElement), typeof(EventTrigger), "MouseLeftButtonDown")]
    public class GoToStateAction : TargetedTriggerAction<FrameworkElement>
    {
        /// <summary>
        /// The StateName Dependency Property.
        /// </summary>
        public static readonly DependencyProperty StateNameProperty =
            DependencyProperty.Register("StateName", typeof(String), typeof(GoToStateAction),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the state to transition to.
        /// </summary>
        public string StateName
        {
            get { return (string)this.GetValue(GoToStateAction.StateNameProperty); }
            set { this.SetValue(GoToStateAction.StateNameProperty, value); }
        }

        /// <summary>
        /// The UseTransitions Dependency Property.
        /// </summary>
        public static readonly DependencyProperty UseTransitionsProperty =
            DependencyProperty.Register("UseTransitions", typeof(bool), typeof(GoToStateAction),
            new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether or not to use transitions when going to the state.
        /// </summary>
        public bool UseTransitions
        {
            get { return (bool)this.GetValue(GoToStateAction.UseTransitionsProperty); }
            set { this.SetValue(GoToStateAction.UseTransitionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control or object to transition.
        /// </summary>
        private FrameworkElement StateTarget { get; set; }

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <remarks>Parameter is unused.</remarks>
        /// <param name="parameter">The parameter to invoke the action with.</param>
        protected override void Invoke(object parameter)
        {
            // Nothing happens when no state target was resolved, for example when the action is
            // attached to something that is not a FrameworkElement.
            if (this.StateTarget != null)
            {
                bool result;

                // if we have a control use the VisualStateManager to transition it
                // otherwise use the ExtendedVisualStateManager to transition our object
                Control control = this.StateTarget as Control;
                if (control != null)
                {
                    // The template is applied first so that its root, which carries the visual
                    // state groups, exists before the lookup; an untemplated control would report
                    // failure.
                    control.ApplyTemplate();
                    result = VisualStateManager.GoToState(control, this.StateName, this.UseTransitions);
                }
                else
                {
                    // Elements that are not Controls have no template, so their own state groups
                    // are used through ExtendedVisualStateManager.
                    result = ExtendedVisualStateManager.GoToElementState(this.StateTarget, this.StateName, this.UseTransitions);
                }
                // A false result, such as an unknown state name, is turned into an exception
                // instead of being ignored.
                if (!result)
                {
                    throw new InvalidOperationException(
                        String.Format(
                            CultureInfo.CurrentCulture,
                            Resources.ExceptionStringTable.GoToStateActionStateChangeFailed,
                            this.StateTarget.Name,
                            this.StateName
                            )
                        );
                }
            }
        }

        /// <summary>
        /// Called when the target of the action changes.
        /// </summary>
        protected override void OnTargetChanged(FrameworkElement oldTarget, FrameworkElement newTarget)
        {
            base.OnTargetChanged(oldTarget, newTarget);

            FrameworkElement temp = null;

            // Handle no naming: if there is no TargetName, then try to set the StateTarget
            // to the parent of the TargetedDependencyObject if the parent is not a UserControl
            // If there is no parent, or the parent is a UserControl, then use the 
            // TargetObject as the StateTarget
            if (!string.IsNullOrEmpty(this.TargetName))
            {
                // use the explicitly named state target - don't goof around with implicit parents
                temp = this.Target;
            }
            else
            {
                // With no TargetName, the search for a state target starts at the element this
                // action is attached to.
                temp = this.AssociatedObject as FrameworkElement;
                if (temp == null)
                {
                    this.StateTarget = null; // in this case don't try for a parent or let there be a state target
                    return;
                }

                // Walk up the logical parents as long as each one can still hold useful state
                // groups.
                FrameworkElement parent = temp.Parent as FrameworkElement;

                // Check if temp's parent is useful as a state target
                while (parent != null)
                {
                    // this is a user control - nothing is past this

                    if (parent is UserControl)
                    {
                        // A UserControl is a boundary, so temp stays the last element inside it.
                        break;
                    }

                    // if there is no logical parent (but is a visual parent)
                    // the check to see if this temporary state target is a Control
                    // or ContentPresenter. Either one will have Visual State Groups
                    if (parent.Parent == null)
                    {
                        // An element without a logical parent is only climbed past when its visual
                        // parent is a Control or ContentPresenter.
                        FrameworkElement visualParent = VisualTreeHelper.GetParent(parent) as FrameworkElement;
                        if (visualParent == null)
                        {
                            break;
                        }

                        if (!(visualParent is Control || visualParent is ContentPresenter))
                        {
                            break;
                        }
                    }

                    // Move up one level and test the next logical parent.
                    temp = parent;
                    parent = temp.Parent as FrameworkElement;
                }

                // Check to see if temp (the state target) has visual state groups
                if (VisualStateManager.GetVisualStateGroups(temp).Count != 0)
                {
                    // try to go up from the state target once to find the visual parent
                    // but only if that parent is a Control
                    FrameworkElement parent1 = VisualTreeHelper.GetParent(temp) as FrameworkElement;

                    // State groups usually sit on a template root, and GoToState needs the Control
                    // that owns that template, so the hosting Control becomes the target.
                    if (parent1 != null && parent1 is Control)
                    {
                        temp = parent1;
                    }
                }
                // without visual state groups the statetarget is not set and an exception is thrown
                else
                {
                    // The target is cleared before throwing so that Invoke never uses a target
                    // left over from an earlier attach.
                    this.StateTarget = null;
                    throw new InvalidOperationException(
                        String.Format(
                            CultureInfo.CurrentCulture,
                            Resources.ExceptionStringTable.GoToStateActionTargetHasNoStateGroups,
                            temp.Name
                            )
                        );
                }
            }
            // An explicitly named target is used as it is, with no check for state groups.
            this.StateTarget = temp;
        }
    }
}
