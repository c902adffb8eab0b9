using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows;
using System.Windows.Controls.Primitives;
using Valnebex.Web.Silverlight.Core.Presentation;

namespace Valnebex.Web.Silverlight.Core.Controls
{
    public class VideoMatrixItem : ContentControl
    {
        /// <summary>
        /// This is a plain field, not a dependency property, so it cannot be bound or styled and
        /// raises no change notification.
        /// </summary>
        private bool _bIsSuspended;
        /// <summary>
        /// Static initializers run in textual order. This field must stay above IsSelectedProperty,
        /// or Register would receive a null owner type.
        /// </summary>
        private static Type s_ThisType = typeof(VideoMatrixItem);

        /// <summary>
        /// Gets/Sets whether this item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Identifies the IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), s_ThisType, new PropertyMetadata(false, OnIsSelectedPropertyChanged));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is suspended.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is suspended; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuspended
        {
            get { return _bIsSuspended; }
            set { _bIsSuspended = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoMatrixItem"/> class.
        /// </summary>
        public VideoMatrixItem()
            : base()
        {
            // Override default style from the one specified in Valnebex.Web.Silverlight.Core.xap.
            this.DefaultStyleKey = typeof(VideoMatrixItem);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or 
        /// internal processes (such as a rebuilding layout pass) call ApplyTemplate. 
        /// In simplest terms, this means the method is called just before a UI element 
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        /// <remarks>
        /// Use this method to add handlers and custom logic that target specific named 
        /// parts of the template.
        /// </remarks>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // IsSelected may change before the template exists, and GoToState then has no states
            // to move to. Reapplying the state here makes the template show the current value.
            SetSelectedState();
        }

        /// <summary>
        /// Called when [is selected property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by all instances, so the instance is recovered
            // from the sender.
            VideoMatrixItem videoControl = (VideoMatrixItem)d;
            videoControl.SetSelectedState();
        }

        /// <summary>
        /// Moves the control to the visual state that matches IsSelected.
        /// </summary>
        private void SetSelectedState()
        {
            if (IsSelected)
            {
                // "Selected" and "Normal" must match the VisualState names in the control's
                // template. If a name does not match, GoToState returns false and the look stays
                // unchanged.
                VisualStateManager.GoToState(this, "Selected", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", true);
            }
        }
    }
}
