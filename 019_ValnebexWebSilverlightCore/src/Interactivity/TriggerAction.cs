/*
 * Generic TriggerAction that passes typeof(T) to the base as the allowed associated type and
 * returns AssociatedObject already cast to T. The type-constraint property is sealed, so
 * subclasses cannot widen it.
 */
using System.Windows;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    public abstract class TriggerAction<T> : TriggerAction where T : FrameworkElement
    {
        protected TriggerAction()
            : base(typeof(T))
        {
        }

        protected T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }

        protected sealed override global::System.Type AssociatedObjectTypeConstraint
        {
            get { return base.AssociatedObjectTypeConstraint; }
        }
    }
 
}
