using System;
using System.Windows;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    /// <summary>
    /// An object that facilitates a DependencyObject that is attached to another DependencyObject
    /// notifying a caller of alterations to its Associated Object.
    /// </summary>
    public interface IAttachedObject
    {        
        /// <summary>
        /// Called after the behavior or action is attached to an AssociatedObject.
        /// </summary>
        /// <param name="dependencyObject">The DependencyObject to which the action will be attached.</param>
        /// <remarks>When overridden in a derived class, this code will execute after the behavior 
        /// has been attached to an AssociatedObject.</remarks>
        void Attach(DependencyObject dependencyObject);
        
        /// <summary>
        /// Called when the behavior or action is being detached from its AssociatedObject, but 
        /// before it has actually occurred.
        /// </summary>
        /// <remarks>When overridden in a derived class, this code will execute prior to the behavior 
        /// being detached.</remarks>
        void Detach();
        
        /// <summary>
        /// Gets the DependencyObject to which attaches the IAttachedObject.
        /// </summary>
        DependencyObject AssociatedObject { get; }
    }
}
