/*
 * Carries the object a name used to resolve to and the one it resolves to now. Both are set once
 * in the constructor, exposed read-only and never checked for null.
 */
using System;
using System.Windows;

namespace Valnebex.Web.Silverlight.Core.Interactivity
{
    internal sealed class NameResolvedEventArgs:EventArgs
    {
        private DependencyObject _newObject;
        private DependencyObject _oldObject;

        public NameResolvedEventArgs(DependencyObject oldObject,DependencyObject newObject)
        {
            _oldObject=oldObject;
            _newObject=newObject;
        }

        public DependencyObject NewObject
        {
            get{return _newObject;}
        }

        public DependencyObject OldObject
        {
            get{return _oldObject;}
        }
    }
}
