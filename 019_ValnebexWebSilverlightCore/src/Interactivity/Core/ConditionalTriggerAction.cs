/*
 * Two layers over TriggerAction for Control targets. CustomTriggerActionBase sets the attached
 * control's IsEnabled once, at attach time, from CanInvokeAction, and forwards Invoke to the
 * abstract InvokeInternal. ConditionalTriggerAction implements InvokeInternal: it runs Execute,
 * then invokes each action in SuccessActions when Execute returns true, or in FailureActions
 * otherwise, passing the same parameter to each one.
 */
using System.Windows.Controls;

namespace Valnebex.Web.Silverlight.Core.Interactivity.Core
{
    public abstract class CustomTriggerActionBase<T> : TriggerAction<T> where T : Control
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            var attachedControl = AssociatedObject;
            // The condition is evaluated only here, so IsEnabled does not follow later changes
            // unless a subclass sets it again.
            attachedControl.IsEnabled = CanInvokeAction();
        }

        /// <summary>
        /// Sealed, so subclasses put their behaviour in InvokeInternal rather than Invoke.
        /// </summary>
        protected sealed override void Invoke(object parameter)
        {
            InvokeInternal(parameter);
        }

        protected abstract void InvokeInternal(object parameter);

        protected virtual bool CanInvokeAction()
        {
            return true;
        }
    }

    public abstract class ConditionalTriggerAction<T> : CustomTriggerActionBase<T> where T : Control
    {
        private TriggerActionCollection _successActions = new TriggerActionCollection();
        private TriggerActionCollection _failureActions = new TriggerActionCollection();

        public TriggerActionCollection SuccessActions
        {
            get
            {
                return _successActions;
            }
        }

        public TriggerActionCollection FailureActions
        {
            get
            {
                return _failureActions;
            }
        }

        protected sealed override void InvokeInternal(object parameter)
        {
            bool conditionalResult = this.Execute(parameter);

            TriggerActionCollection triggerActions = conditionalResult == true ? this.SuccessActions : this.FailureActions;
            if (triggerActions != null)
            {
                // Child actions run in collection order, and each receives the original trigger
                // parameter.
                foreach (TriggerAction action in triggerActions)
                {
                    action.CallInvoke(parameter);
                }
            }
        }

        protected abstract bool Execute(object parameter);
    }
    
}
