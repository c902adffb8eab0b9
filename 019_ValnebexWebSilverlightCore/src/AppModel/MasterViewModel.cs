using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;

namespace Valnebex.Web.Silverlight.Core.AppModel
{
    /// <summary>
    /// Base of the view models that fill the whole page (login, main, small main): the operations in
    /// progress (shown as waiting messages) and the errors to show. Callers run on any thread, so the
    /// lists change on the dispatcher.
    /// </summary>
    public abstract class MasterViewModel : NotifyPropertyChangedBase
    {
        private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();

        private readonly Dictionary<object, string> _operationKeys = new Dictionary<object, string>();
        private readonly ObservableCollection<string> _operations = new ObservableCollection<string>();
        private readonly ObservableCollection<string> _errors = new ObservableCollection<string>();

        public ObservableCollection<string> Operations
        {
            get { return _operations; }
        }

        public ObservableCollection<string> Errors
        {
            get { return _errors; }
        }

        public bool IsBusy
        {
            get { return _operations.Count > 0; }
        }

        /// <summary>
        /// Starts an operation of the owner; a second one of the same owner replaces the first.
        /// </summary>
        public void AddOperation(object owner, string description)
        {
            _dispatcherContext.Post(a =>
            {
                string previous;
                if (_operationKeys.TryGetValue(owner, out previous))
                {
                    _operations.Remove(previous);
                }
                _operationKeys[owner] = description;
                _operations.Add(description);
                OnPropertyChanged("IsBusy");
            }, null);
        }

        public void RemoveOperation(object owner)
        {
            _dispatcherContext.Post(a =>
            {
                string description;
                if (_operationKeys.TryGetValue(owner, out description))
                {
                    _operationKeys.Remove(owner);
                    _operations.Remove(description);
                    OnPropertyChanged("IsBusy");
                }
            }, null);
        }

        public void AddError(string error)
        {
            _dispatcherContext.Post(a => _errors.Add(error), null);
        }
    }
}
