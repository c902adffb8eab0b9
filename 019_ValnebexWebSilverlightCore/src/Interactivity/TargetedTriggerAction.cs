/*
 * Typed wrapper over TargetedTriggerAction: passes typeof(T) to the base constructor, casts Target
 * to T, and forwards target changes to a typed OnTargetChanged hook.
 */
namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    using global::System.Windows;

    public abstract class TargetedTriggerAction<T> : TargetedTriggerAction
        where T : DependencyObject
    {
        protected TargetedTriggerAction()
            : base(typeof(T))
        {
        }

        protected T Target
        {
            get
            {
                return (T)base.Target;
            }
        }

        protected virtual void OnTargetChanged(T oldTarget, T newTarget)
        {
        }

        internal sealed override void OnTargetChangedImpl(DependencyObject oldTarget, DependencyObject newTarget)
        {
            base.OnTargetChangedImpl(oldTarget, newTarget);
            // The as casts hand overrides null for any target that isn't a T, while the Target
            // getter's direct cast would throw instead.
            this.OnTargetChanged(oldTarget as T, newTarget as T);
        }
    }
}
