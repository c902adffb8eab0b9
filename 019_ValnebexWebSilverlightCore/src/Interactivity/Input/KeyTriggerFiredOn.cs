namespace Valnebex.Web.Silverlight.Core.Interactivity.Input
{
    /// <summary>
    /// Describes events that can cause a KeyTrigger to fire its action.
    /// </summary>
    public enum KeyTriggerFiredOn
    {
        /// <summary>
        /// The action fires when the key is pressed.
        /// </summary>
        KeyDown,
        /// <summary>
        /// The action fires when the key is released.
        /// </summary>
        KeyUp
    }
}
