using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
namespace Valnebex.Web.Silverlight.Core.Interactivity.Media
{
    /// <summary>
    /// Base class for trigger actions that work with a storyboard.</summary>
    [DefaultTrigger(typeof(ButtonBase), typeof(EventTrigger), "Click")]
    [DefaultTrigger(typeof(UIElement), typeof(EventTrigger), "MouseLeftButtonDown")]
    public abstract class StoryboardAction : TriggerAction<FrameworkElement>
    {
        /// <summary>
        /// Identifies the Storyboard dependency property.</summary>
        public static readonly DependencyProperty StoryboardProperty; 
        /// <summary>
        /// Registers the property with a change callback so subclasses can react through the
        /// virtual OnStoryboardChanged.
        /// </summary>
        static StoryboardAction() { StoryboardProperty = DependencyProperty.Register("Storyboard", typeof(Storyboard), typeof(StoryboardAction), new PropertyMetadata(new PropertyChangedCallback(StoryboardAction.OnStoryboardChanged))); }
        protected StoryboardAction() { }
        /// <summary>
        /// Override this to react when the Storyboard changes. It does nothing by default.
        /// </summary>
        protected virtual void OnStoryboardChanged(DependencyPropertyChangedEventArgs args) { }
        /// <summary>
        /// The static callback forwards to the instance override. Senders that are not a
        /// StoryboardAction are ignored.
        /// </summary>
        private static void OnStoryboardChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) { StoryboardAction Action = sender as StoryboardAction; if (Action != null) { Action.OnStoryboardChanged(args); } }

        /// <summary>
        /// Gets or sets the System.Windows.Media.Animation.Storyboard referenced by this Valnebex.Web.Silverlight.Core.Interactivity.Media.StoryboardAction.
        /// This is a dependency property.</summary>
        public Storyboard Storyboard { get { return ((Storyboard)(base.GetValue(StoryboardProperty))); } set { base.SetValue(StoryboardProperty, value); } }
    }
}
