/*
 * Tracks the callbacks of asynchronous SDK requests. CbkReplier keeps callbacks in request order
 * and gives each reply to the oldest one, while CbkKeyReplier matches replies to callbacks by key.
 * SyncWaiter blocks a caller until it is signalled or times out, and TaskDoer wraps a
 * callback-style request in a Task. Each replier removes a callback under its lock and calls it
 * after the lock is released, so a callback runs at most once and other threads can register or
 * reply while it runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DalvaTo
{
    internal partial class CbkReplier<T>
    {
        /// <summary>
        /// Replies come in the order of the requests: the oldest registered callback gets this one.
        /// </summary>
        public void HandleReply(T reply)
        {
            ReplyCbk<T> cb = null;
            lock (this.tlist_)
            {
                // A reply that finds no registered callback, such as one that arrives before
                // Register or after the list was emptied, is dropped without calling anyone.
                if (this.tlist_.Count == 0)
                    return;
                cb = this.tlist_.First.Value;
                this.tlist_.RemoveFirst();
            }
            cb(reply);
        }
    }

    internal partial class CbkKeyReplier<TKey, TData>
    {
        public bool Register(TKey key, ReplyCbk<TData> cb)
        {
            lock (this.tmap_)
            {
                // A key that is already pending is refused with false, and the first callback
                // stays; registering ID 7 twice keeps only the first until its reply arrives.
                if (this.tmap_.ContainsKey(key))
                    return false;
                this.tmap_.Add(key, cb);
            }
            return true;
        }

        public void HandleReply(TKey key, TData reply)
        {
            ReplyCbk<TData> cb = null;
            lock (this.tmap_)
            {
                // An unknown or already answered key is ignored, so a second reply for the same
                // key calls nothing.
                if (!this.tmap_.TryGetValue(key, out cb))
                    return;
                this.tmap_.Remove(key);
            }
            cb(reply);
        }
    }

    internal partial class SyncWaiter
    {
        /// <summary>
        /// Blocks until DropWaitingState or the timeout; false on timeout.
        /// </summary>
        public bool Wait(int timeoutMillis)
        {
            // The flag is set only around the WaitOne, so IsWaiting is true just while a caller is
            // blocked here.
            this.m_waitingReply = true;
            // WaitOne returns false when timeoutMillis passes with no signal, for example after
            // 5000 ms for Wait(5000); Timeout.Infinite (-1) waits with no limit.
            bool signalled = this.m_hSyncCallLocker.WaitOne(timeoutMillis);
            this.m_waitingReply = false;
            return signalled;
        }

        public bool IsWaiting()
        {
            return this.m_waitingReply;
        }
    }
}

namespace DalvaTo
{
    internal partial class TaskDoer<T>
    {
        // Starts a callback request whose reply completes the task; a refused request completes
        // it at once with failValue.
        public static Task<T> Run(Func<ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            // SetResult is the reply callback. When request returns false, the task is completed
            // here with failValue, so a refused request still yields a finished task.
            if (!request(doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }

        public static Task<T> Run<A1>(A1 a1, Func<A1, ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            if (!request(a1, doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }

        public static Task<T> Run<A1, A2>(A1 a1, A2 a2, Func<A1, A2, ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            if (!request(a1, a2, doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }

        public static Task<T> Run<A1, A2, A3>(A1 a1, A2 a2, A3 a3, Func<A1, A2, A3, ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            if (!request(a1, a2, a3, doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }

        public static Task<T> Run<A1, A2, A3, A4>(A1 a1, A2 a2, A3 a3, A4 a4, Func<A1, A2, A3, A4, ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            if (!request(a1, a2, a3, a4, doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }

        public static Task<T> Run<A1, A2, A3, A4, A5>(A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, Func<A1, A2, A3, A4, A5, ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            if (!request(a1, a2, a3, a4, a5, doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }

        public static Task<T> Run<A1, A2, A3, A4, A5, A6>(A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6, Func<A1, A2, A3, A4, A5, A6, ReplyCbk<T>, bool> request, T failValue)
        {
            var doer = new TaskDoer<T>();
            if (!request(a1, a2, a3, a4, a5, a6, doer.SetResult))
                doer.SetResult(failValue);
            return doer.GetTask();
        }
    }

    internal partial class TaskDoer<T>
    {
        // For a request that returns a query object instead of a bool: null means refused.
        public static Task<T> RunX<A1, A2, A3, R>(A1 a1, A2 a2, A3 a3, Func<A1, A2, A3, ReplyCbk<T>, R> request, T failValue) where R : class
        {
            var doer = new TaskDoer<T>();
            // Only a null return counts as refused, and the returned object itself is not kept.
            if (request(a1, a2, a3, doer.SetResult) == null)
                doer.SetResult(failValue);
            return doer.GetTask();
        }
    }

    internal partial class SyncWaiter : System.IDisposable
    {
        public void Dispose()
        {
            // After the handle is closed, a later Wait fails in WaitOne with
            // ObjectDisposedException.
            this.m_hSyncCallLocker.Close();
        }
    }
}
