/*
 * INotifyPropertyChanged base: subclasses call OnPropertyChanged with a property name to raise the
 * event, and raising does nothing while there are no subscribers.
 */
using System.Runtime.CompilerServices;

namespace System.ComponentModel
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, e);
            }
        }

        protected virtual void OnPropertyChanged(string property)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(property));
        }

        private PropertyChangedEventHandler _propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks the object, so concurrent add and remove
            // calls are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _propertyChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _propertyChanged -= value; }
        }
    }
}
