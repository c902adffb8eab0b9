using System;
using System.Threading;

namespace DalvaTo
{
    public class ContextDispatcher
    {
        private SynchronizationContext m_context;

        internal ContextDispatcher(SynchronizationContext cxt)
        {
            m_context = cxt;
        }

        internal ContextDispatcher(Boolean postCallbacks)
        {
            // Captures the context of the thread building the dispatcher; on a thread without one
            // this is null and callbacks run directly.
            m_context = postCallbacks ? SynchronizationContext.Current : null;
        }

        /// <summary>
        /// Must be called on the thread whose context should receive callbacks, e.g. a UI thread.
        /// </summary>
        public void UseCurrentSynchroContextForPostingCallbacks()
        {
            ModifySynchroContext(SynchronizationContext.Current);
        }

        public void UseCallbacksDirectly()
        {
            ModifySynchroContext(null);
        }

        /// <summary>
        /// The callback and its arguments are packed into one object because SendOrPostCallback
        /// takes a single state argument.
        /// </summary>
        internal void Dispatch(Delegate callback, Object[] callbackParams)
        {
            Object[] callbackPair = null;
            Object param = null;

            callbackPair = new Object[2];
            callbackPair[0] = (Object)callback;
            callbackPair[1] = (Object)callbackParams;
            param = (Object)callbackPair;

            // Post returns at once and the callback runs later on the context; with no context the
            // callback runs on the calling thread before Dispatch returns.
            if (m_context != null)
                m_context.Post(new SendOrPostCallback(CallDynamically), param);
            else
                CallDynamically(param);
        }

        internal static void CallDynamically(Object callbackPairObject)
        {
            Object[] callbackPair = null;
            Object[] callbackParams = null;
            Delegate callback = null;

            callbackPair = (Object[])callbackPairObject;
            callback = (Delegate)callbackPair[0];
            callbackParams = (Object[])callbackPair[1];

            // DynamicInvoke needs the argument count and types to match the delegate, and wraps
            // any exception the callback throws in TargetInvocationException.
            callback.DynamicInvoke(callbackParams);
        }

        private void ModifySynchroContext(SynchronizationContext cxt)
        {
            m_context = cxt;
        }
    }

    internal class ContextReplierCore
    {
        private Delegate m_callback;
        private ContextDispatcher m_dispatcher;

        public ContextReplierCore(Delegate cb, ContextDispatcher d)
        {
            m_callback = cb;
            m_dispatcher = d;
        }

        public void Dispatch(Object[] callbackParams)
        {
            // The dispatcher is read on each reply, so a change to its mode applies to replies
            // still pending.
            m_dispatcher.Dispatch(m_callback, callbackParams);
        }
    }

    /// <summary>
    /// keeps the delegate (downstream callback) and the dispatcher
    /// for a registered callback.
    /// 1. Stores the registered callback used on reply
    /// 2. Stores the flags for indicating how to dispatch the reply
    /// 3. On reply dispatches it as per the instructions given.
    /// </summary>
    internal class ContextReplier : ContextReplierCore
    {
        /// <summary>
        /// The OnReply overload used must match the parameter count of the stored delegate.
        /// </summary>
        public ContextReplier(Delegate cb, ContextDispatcher d) : base(cb, d) { }

        // Turns the parameters given into objects and calls dispatch, dispatch is responsible for calling the registered method on a context
        // or directly (which is synchronous behaviour), and registering whether it should dispatch immediately or post the callback.
        public void OnReply<T1, T2, T3, T4>(T1 t1, T2 t2, T3 t3, T4 t4)
        {
            Object[] callbackParams = null;

            // no. of callback parameters, boxing required (into objects).
            callbackParams = new Object[4];
            // Value types are boxed here; the order of the array is the order of the callback
            // parameters.
            callbackParams[0] = (Object)t1;
            callbackParams[1] = (Object)t2;
            callbackParams[2] = (Object)t3;
            callbackParams[3] = (Object)t4;

            this.Dispatch(callbackParams);
        }

        // Turns the parameters given into objects and calls dispatch, dispatch is responsible for calling the registered method on a context
        // or directly (which is synchronous behaviour), and registering whether it should dispatch immediately or post the callback.
        public void OnReply<T1, T2, T3>(T1 t1, T2 t2, T3 t3)
        {
            Object[] callbackParams = null;

            // no. of callback parameters, boxing required (into objects).
            callbackParams = new Object[3];
            callbackParams[0] = (Object)t1;
            callbackParams[1] = (Object)t2;
            callbackParams[2] = (Object)t3;
            this.Dispatch(callbackParams);
        }

        // Turns the parameters given into objects and calls dispatch, dispatch is responsible for calling the registered method on a context
        // or directly (which is synchronous behaviour), and registering whether it should dispatch immediately or post the callback.
        public void OnReply<T1, T2>(T1 t1, T2 t2)
        {
            Object[] callbackParams = null;

            // no. of callback parameters, boxing required (into objects).
            callbackParams = new Object[2];
            callbackParams[0] = (Object)t1;
            callbackParams[1] = (Object)t2;
            this.Dispatch(callbackParams);
        }

        // Turns the parameters given into objects and calls dispatch, dispatch is responsible for calling the registered method on a context
        // or directly (which is synchronous behaviour), and registering whether it should dispatch immediately or post the callback.
        public void OnReply<T>(T t)
        {
            Object[] callbackParams = null;

            // no. of callback parameters, boxing required (into objects).
            callbackParams = new Object[1];
            callbackParams[0] = (Object)t;
            this.Dispatch(callbackParams);
        }
    }
}
