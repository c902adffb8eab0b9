/*
 * Lists three kinds of property value editor: an element, a storyboard, or a state name.
 */
using System.Windows;
using System.Windows.Controls;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    /// <summary>
    /// Support for TargetedTriggeredActions
    /// </summary>
    public enum CustomPropertyValueEditor
    {
        Element,
        Storyboard,
        StateName
    }
}
