namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Windows;

    /// <summary>
    /// This gives a typed view of Source and source-change notification for triggers on a
    /// FrameworkElement subtype.
    /// </summary>
    public abstract class EventTriggerBase<T> : EventTriggerBase
        where T : FrameworkElement
    {
        /// <summary>
        /// Protected constructor that configures the SourceType of the EventTrigger
        /// </summary>
        protected EventTriggerBase()
            : base(typeof(T))
        {
        }

        /// <summary>
        /// Called when Source changes, before the Action is invoked
        /// </summary>
        /// <param name="oldSource">The old value of Source</param>
        /// <param name="newSource">The new value of Source</param>
        protected virtual void OnSourceChanged(T oldSource, T newSource)
        {
        }

        /// <summary>
        /// This is sealed so subclasses override the typed OnSourceChanged instead.
        /// </summary>
        internal sealed override void OnSourceChangedImpl(DependencyObject oldSource, DependencyObject newSource)
        {
            // The base runs first, then the typed hook. A source that is not a T arrives as null.
            base.OnSourceChangedImpl(oldSource, newSource);
            this.OnSourceChanged(oldSource as T, newSource as T);
        }

        /// <summary>
        /// Gets a typed version of Source
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public new T Source
        {
            // This is a direct cast, so it throws if the base Source is not a T.
            get { return (T)base.Source; }
        }
    }
}
