using System.Windows;
using System.Windows.Controls;

namespace Valnebex.Web.Silverlight.Core.Interactivity.Layout
{
    /// <summary>
    /// Chooses which elements a FluidMoveBehavior animates: the attached element itself, or only
    /// its children.
    /// </summary>
    public enum FluidMoveScope
    {
        /// <summary>
        /// The element to which the behavior is attached and its children participate in FluidMoveBehaviors.
        /// </summary>
        Self,

        /// <summary>
        /// The children of the element to which the behavior is attached can participate in FluidMoveBehaviors.
        /// </summary>
        Children
    }
}
