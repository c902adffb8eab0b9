namespace Valnebex.Web.Silverlight.Core.Behaviors
{
    using global::System;
 
    /// <summary>
    /// Indicates whether a device can be added to a rig. Eg, an encoder cannot be dragged onto a rig.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class CanDragDropDeviceAttribute : Attribute
    {
        /// <summary>
        /// This is set once in the constructor and cannot change afterwards, since the attribute is
        /// applied to a class and read through reflection.
        /// </summary>
        private readonly bool canDragDrop;

        public CanDragDropDeviceAttribute(bool canDragDrop)
        {
            this.canDragDrop = canDragDrop;
        }

        public bool CanDragDrop
        {
            get { return this.canDragDrop; }
        }

        /// <summary>
        /// This is a plain settable property that can be given as a named argument when the
        /// attribute is applied.
        /// </summary>
        public int NamedInt { get; set; }
    }
}
