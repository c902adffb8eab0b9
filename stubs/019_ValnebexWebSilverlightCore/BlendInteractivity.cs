// Stand-in for the Blend SDK interactivity base classes (TriggerAction, TriggerBase, EventTriggerBase,
// EventTrigger, TargetedTriggerAction, Behavior, AttachableCollection<T>, TriggerActionCollection,
// TriggerCollection, Interaction.Triggers for XAML, DefaultTriggerAttribute, ExtendedVisualStateManager). 019 overrides their internal members, so they
// are compiled into 019's assembly, in the namespaces its files name. Written from 019's callers only.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class DefaultTriggerAttribute : Attribute
    {
        public DefaultTriggerAttribute(Type targetType, Type triggerType, object parameter)
        {
            TargetType = targetType;
            TriggerType = triggerType;
            Parameters = new object[] { parameter };
        }

        public Type TargetType { get; private set; }
        public Type TriggerType { get; private set; }
        public object[] Parameters { get; private set; }
    }

    /// <summary>
    /// Something that attaches to one element at a time and is told when it attaches and detaches.
    /// </summary>
    public abstract class AttachedObjectBase : Animatable, IAttachedObject
    {
        private readonly Type _associatedObjectTypeConstraint;
        private DependencyObject _associatedObject;

        internal AttachedObjectBase(Type associatedObjectTypeConstraint)
        {
            _associatedObjectTypeConstraint = associatedObjectTypeConstraint;
        }

        protected DependencyObject AssociatedObject
        {
            get { return _associatedObject; }
        }

        DependencyObject IAttachedObject.AssociatedObject
        {
            get { return _associatedObject; }
        }

        protected virtual Type AssociatedObjectTypeConstraint
        {
            get { return _associatedObjectTypeConstraint; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == _associatedObject)
            {
                return;
            }
            if (_associatedObject != null)
            {
                throw new InvalidOperationException("Already attached to another object.");
            }
            if (dependencyObject != null && !AssociatedObjectTypeConstraint.IsAssignableFrom(dependencyObject.GetType()))
            {
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            }
            _associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            _associatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        /// <summary>
        /// A freezable, so that bindings in XAML reach the data context of the element it is on.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class TriggerAction : AttachedObjectBase
    {
        internal TriggerAction(Type associatedObjectTypeConstraint)
            : base(associatedObjectTypeConstraint)
        {
        }

        /// <summary>
        /// Unlike the Blend SDK, which invokes an action only while its IsEnabled property is true,
        /// this stub has no IsEnabled and always invokes.
        /// </summary>
        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class Behavior : AttachedObjectBase
    {
        internal Behavior(Type associatedType)
            : base(associatedType)
        {
        }
    }

    /// <summary>
    /// A collection whose items attach to the collection's element while it is attached.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
        where T : DependencyObject, IAttachedObject
    {
        private DependencyObject _associatedObject;

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        protected DependencyObject AssociatedObject
        {
            get { return _associatedObject; }
        }

        DependencyObject IAttachedObject.AssociatedObject
        {
            get { return _associatedObject; }
        }

        /// <summary>
        /// Attaching to a different element overwrites the old one here, while the Blend SDK throws
        /// InvalidOperationException when the collection is already attached elsewhere.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == _associatedObject)
            {
                return;
            }
            _associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            _associatedObject = null;
        }

        protected abstract void OnAttached();

        protected abstract void OnDetaching();

        internal abstract void ItemAdded(T item);

        internal abstract void ItemRemoved(T item);

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType(), true);
        }

        /// <summary>
        /// Only OldItems and NewItems are read, so a Reset from Clear, which carries neither,
        /// detaches none of the cleared items; the Blend SDK keeps a snapshot of its items to
        /// detach them on Reset, and throws on adding the same item twice.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    ItemRemoved(item);
                }
            }
            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems)
                {
                    ItemAdded(item);
                }
            }
        }
    }

    public class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        public TriggerActionCollection()
        {
        }

        internal override void ItemAdded(TriggerAction item)
        {
            if (AssociatedObject != null)
            {
                item.Attach(AssociatedObject);
            }
        }

        internal override void ItemRemoved(TriggerAction item)
        {
            if (((IAttachedObject)item).AssociatedObject != null)
            {
                item.Detach();
            }
        }

        protected override void OnAttached()
        {
            foreach (TriggerAction action in this)
            {
                action.Attach(AssociatedObject);
            }
        }

        protected override void OnDetaching()
        {
            foreach (TriggerAction action in this)
            {
                action.Detach();
            }
        }
    }

    /// <summary>
    /// Holds actions and invokes them when the trigger fires.
    /// </summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObjectBase
    {
        private readonly TriggerActionCollection _actions = new TriggerActionCollection();

        internal TriggerBase(Type associatedObjectTypeConstraint)
            : base(associatedObjectTypeConstraint)
        {
        }

        public TriggerActionCollection Actions
        {
            get { return _actions; }
        }

        /// <summary>
        /// The Blend SDK raises a cancellable PreviewInvoke event before the actions run; this stub
        /// has no such event.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in _actions)
            {
                action.CallInvoke(parameter);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            _actions.Attach(AssociatedObject);
        }

        protected override void OnDetaching()
        {
            _actions.Detach();
            base.OnDetaching();
        }
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        internal TriggerCollection()
        {
        }

        internal override void ItemAdded(TriggerBase item)
        {
            if (AssociatedObject != null)
            {
                item.Attach(AssociatedObject);
            }
        }

        internal override void ItemRemoved(TriggerBase item)
        {
            if (((IAttachedObject)item).AssociatedObject != null)
            {
                item.Detach();
            }
        }

        protected override void OnAttached()
        {
            foreach (TriggerBase trigger in this)
            {
                trigger.Attach(AssociatedObject);
            }
        }

        protected override void OnDetaching()
        {
            foreach (TriggerBase trigger in this)
            {
                trigger.Detach();
            }
        }
    }

    /// <summary>
    /// The triggers of an element, as XAML gives them (Interaction.Triggers); they attach to the element.
    /// </summary>
    public static class Interaction
    {
        /// <summary>
        /// The property has no change callback here, so a collection set with SetValue is neither
        /// attached nor detached, and GetTriggers attaches the one it makes itself; in the Blend
        /// SDK the callback detaches the old collection and attaches the new one.
        /// </summary>
        public static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            TriggerCollection triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                triggers.Attach(obj);
            }
            return triggers;
        }
    }

    /// <summary>
    /// Fires when the source (the attached element unless set) raises the event that GetEventName names.
    /// </summary>
    public abstract class EventTriggerBase : TriggerBase
    {
        private readonly Type _sourceTypeConstraint;
        private object _source;
        private Delegate _handler;
        private EventInfo _event;

        protected EventTriggerBase(Type sourceTypeConstraint)
            : base(typeof(DependencyObject))
        {
            _sourceTypeConstraint = sourceTypeConstraint;
        }

        public object Source
        {
            get { return _source; }
        }

        protected abstract string GetEventName();

        protected virtual void OnEvent(EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }

        internal virtual void OnSourceChangedImpl(DependencyObject oldSource, DependencyObject newSource)
        {
            UnregisterEvent();
            if (newSource != null)
            {
                RegisterEvent(newSource, GetEventName());
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedObject != null && !_sourceTypeConstraint.IsAssignableFrom(AssociatedObject.GetType()))
            {
                throw new InvalidOperationException(GetType().Name + " needs a source of type " + _sourceTypeConstraint.Name + ".");
            }
            _source = AssociatedObject;
            OnSourceChangedImpl(null, AssociatedObject);
        }

        protected override void OnDetaching()
        {
            DependencyObject oldSource = _source as DependencyObject;
            OnSourceChangedImpl(oldSource, null);
            _source = null;
            base.OnDetaching();
        }

        private void RegisterEvent(object source, string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                return;
            }
            _event = source.GetType().GetEvent(eventName);
            // An event name the source lacks is ignored silently here; the Blend SDK throws
            // ArgumentException when the source fits the source type constraint but has no such
            // event.
            if (_event == null)
            {
                return;
            }
            MethodInfo onEvent = typeof(EventTriggerBase).GetMethod("OnEventImpl", BindingFlags.NonPublic | BindingFlags.Instance);
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, onEvent);
            _event.AddEventHandler(source, _handler);
        }

        private void UnregisterEvent()
        {
            if (_event != null && _handler != null && _source != null)
            {
                _event.RemoveEventHandler(_source, _handler);
            }
            _event = null;
            _handler = null;
        }

        private void OnEventImpl(object sender, EventArgs eventArgs)
        {
            OnEvent(eventArgs);
        }
    }

    public class EventTrigger : EventTriggerBase
    {
        /// <summary>
        /// No change callback is registered, so changing EventName after attaching leaves the
        /// handler on the old event; the Blend SDK moves it to the new name.
        /// </summary>
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata("Loaded"));

        public EventTrigger()
            : base(typeof(object))
        {
        }

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        protected override string GetEventName()
        {
            return EventName;
        }
    }

    /// <summary>
    /// An action on a target: the element named TargetName (found from the attached element), else the
    /// attached element itself.
    /// </summary>
    public abstract class TargetedTriggerAction : TriggerAction
    {
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register("TargetName", typeof(string), typeof(TargetedTriggerAction),
                new PropertyMetadata(null, OnTargetNameChanged));

        private readonly Type _targetTypeConstraint;
        private DependencyObject _target;

        internal TargetedTriggerAction(Type targetTypeConstraint)
            : base(typeof(DependencyObject))
        {
            _targetTypeConstraint = targetTypeConstraint;
        }

        public string TargetName
        {
            get { return (string)GetValue(TargetNameProperty); }
            set { SetValue(TargetNameProperty, value); }
        }

        protected object Target
        {
            get { return _target; }
        }

        internal virtual void OnTargetChangedImpl(DependencyObject oldTarget, DependencyObject newTarget)
        {
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            ResolveTarget();
        }

        protected override void OnDetaching()
        {
            DependencyObject oldTarget = _target;
            _target = null;
            OnTargetChangedImpl(oldTarget, null);
            base.OnDetaching();
        }

        private static void OnTargetNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TargetedTriggerAction)d).ResolveTarget();
        }

        /// <summary>
        /// The name is looked up only on attach and on TargetName changes; the Blend SDK looks it
        /// up again once the element has loaded, so a target not yet in the tree is still found
        /// there.
        /// </summary>
        private void ResolveTarget()
        {
            if (AssociatedObject == null)
            {
                return;
            }
            DependencyObject newTarget = AssociatedObject;
            FrameworkElement element = AssociatedObject as FrameworkElement;
            if (!string.IsNullOrEmpty(TargetName) && element != null)
            {
                newTarget = element.FindName(TargetName) as DependencyObject;
            }
            if (newTarget != null && !_targetTypeConstraint.IsAssignableFrom(newTarget.GetType()))
            {
                throw new InvalidOperationException(GetType().Name + " needs a target of type " + _targetTypeConstraint.Name + ".");
            }
            DependencyObject oldTarget = _target;
            _target = newTarget;
            OnTargetChangedImpl(oldTarget, newTarget);
        }
    }
}

namespace Valnebex.Web.Silverlight.Core.Interactivity.Core
{
    using global::System.Windows;

    public static class ExtendedVisualStateManager
    {
        /// <summary>
        /// Moves an element that is no control into a state of its own state groups.
        /// </summary>
        public static bool GoToElementState(FrameworkElement stateGroupsRoot, string stateName, bool useTransitions)
        {
            return VisualStateManager.GoToElementState(stateGroupsRoot, stateName, useTransitions);
        }
    }
}
