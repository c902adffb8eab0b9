/*
 * Runs activators one at a time in the order they were added. AddActivator queues one and starts
 * it at once when none is pending. When the pending one raises Activated, the next is started on
 * the dispatcher thread. The bool result is not used.
 */
using System;
using System.Collections.Generic;

namespace Valnebex.Web.Silverlight.Core.Utilities.Activators
{
    public sealed class ActivatorsManager
    {
        Queue<Activator> _activatorsQueue;
        Activator _pendingActivator;

        static ActivatorsManager s_Instance;

        static DispatcherSynchronizationContext _dispatcherContext
            = new DispatcherSynchronizationContext();

        ActivatorsManager()
        {
            _activatorsQueue = new Queue<Activator>();
        }

        public static ActivatorsManager Instance
        {
            get
            {
                // Creation happens under a lock so concurrent first calls share one instance.
                lock (typeof(ActivatorsManager))
                {
                    if (s_Instance == null)
                        s_Instance = new ActivatorsManager();
                    return s_Instance;
                }
            }
        }

        public void AddActivator(Activator activator)
        {
            lock (this)
            {
                _activatorsQueue.Enqueue(activator);
                activator.Activated += OnActivatorActivated;

                if (_pendingActivator != null)
                    return;

                // When nothing is pending the queue was empty, so this takes the activator just
                // added.
                _pendingActivator = _activatorsQueue.Dequeue();
                _pendingActivator.Activate();
            }
        }

        void OnActivatorActivated(bool bResult)
        {
            _dispatcherContext.Post(OnPostActivatorActivated, bResult);
        }

        void OnPostActivatorActivated(object obj)
        {
            lock (this)
            {
                // Cleared before dequeuing so that, once the queue runs dry, a later AddActivator
                // starts its item immediately.
                _pendingActivator = null;
                if (_activatorsQueue.Count > 0)
                {
                    _pendingActivator = _activatorsQueue.Dequeue();
                    _pendingActivator.Activate();
                }
            }
        }

    }
}
