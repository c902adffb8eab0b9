namespace Valnebex.Web.Silverlight.Core.Controls
{
    using global::System.Windows;
    using global::System.Windows.Controls;
    
    /// <summary>
    /// Stopwatch animation.
    /// </summary>
    public class WaitAnimation : Control
    {
        /// <summary>
        /// This type.
        /// </summary>
        private static global::System.Type s_thisType = typeof(WaitAnimation);

        #region Dependency Properties

        /// <summary>
        /// IsSpinning custom dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSpinningProperty =
            DependencyProperty.Register("IsSpinning", typeof(bool), s_thisType, new PropertyMetadata(false, IsSpinningChanged));

        /// <summary>
        /// Gets a value indicating if the <see cref="WaitAnimation"/> is spinning.
        /// </summary>
        public bool IsSpinning
        {
            // The setter drives the visual state through IsSpinningChanged, so the template must
            // define "Spinning" and "Normal" states for the change to show.
            get { return (bool)this.GetValue(WaitAnimation.IsSpinningProperty); }
            set { this.SetValue(WaitAnimation.IsSpinningProperty, value); }
        }
        
        /// <summary>
        /// Is spinning changed event handler.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <param name="e">Property changed arguments.</param>
        private static void IsSpinningChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Cache thyself
            var self = d as WaitAnimation;

            // Stopwatch state
            if (self.IsSpinning)
                // Start stopwatch
                VisualStateManager.GoToState(self, "Spinning", true);
            else
                // Stop stopwatch
                VisualStateManager.GoToState(self, "Normal", true);
        }

        #endregion

    }
}
