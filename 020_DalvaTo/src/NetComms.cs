using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Threading.Tasks;

//
// various data structures (keepers) to store/manage
// pending asynchronous calls, enriched with whatever
// information need to maintain the states of these calls.
// I.e. data stored by keepers permits to distribute the result of
// requests to the appropriate part of the code.
// Some of the keepers in this module are "simple", some are more sophisticated.

namespace DalvaTo
{
    // simple keeper
    internal class Keeper<T>
    {
        private LinkedList<T> tlist_ = null;
        public Keeper()
        {
            tlist_ = new LinkedList<T>();
        }

        public void Insert(T t)
        {
            this.tlist_.AddLast(t);
        }

        public void Discard()
        {
            // Removes the oldest entry; throws on an empty keeper, so every Discard or Extract
            // must match an earlier Insert.
            this.tlist_.RemoveFirst();
        }

        /// <summary>
        /// First in, first out: replies are expected in the same order the requests were inserted.
        /// </summary>
        public T Extract()
        {
            T r = this.tlist_.First.Value;
            this.tlist_.RemoveFirst();
            return r;
        }
    }

    // Keyed keeper (associative container)
    internal class KeyedKeeper<TKey, T>
    {
        private SortedList<TKey, T> tmap_ = null;

        public KeyedKeeper()
        {
            this.tmap_ = new SortedList<TKey, T>();
        }

        public bool Contains(TKey key)
        {
            return this.tmap_.ContainsKey(key);
        }

        public void Insert(TKey key, T t)
        {
            // SortedList.Add throws on a duplicate key, so each pending request needs a key not
            // already in use.
            this.tmap_.Add(key, t);
        }

        public void Discard(TKey key)
        {
            this.tmap_.Remove(key);
        }

        public T Extract(TKey key)
        {
            // The indexer throws KeyNotFoundException when the key is absent; call Contains first
            // if the reply may be unknown.
            T r = this.tmap_[key];
            this.tmap_.Remove(key);
            return r;
        }
    }

    // Callback replier for _MQS_ calls
    internal partial class CbkReplier<T>
    {
        public CbkReplier()
        {
            tlist_ = new LinkedList<ReplyCbk<T>>();
        }
        public void Register(ReplyCbk<T> cb)
        {
            this.tlist_.AddLast(cb);
        }

        public void Cancel()
        {
            // Drops the oldest registered callback; throws when none is registered.
            this.tlist_.RemoveFirst();
        }

        LinkedList<ReplyCbk<T>> tlist_ = null;
    }

    // Callback replier for associative containers.
    // Note: Original MQs code uses two different structures for
    // storing callback data, but in each case we do not care for the
    // extra set of data (context structure). So, we use only one
    // structure (associative container, i.e. a sorted list of couples (key, data)
    // where data is either the context storage or the callback).
    internal partial class CbkKeyReplier<TKey, TData>
    {
        public CbkKeyReplier()
        {
            this.tmap_ = new SortedList<TKey, ReplyCbk<TData>>();
        }

        // Cancel callback
        public void Cancel(TKey key)
        {
            // Checked first so cancelling an unknown or already cancelled key does nothing.
            if (this.tmap_.ContainsKey(key))
                this.tmap_.Remove(key);
        }

        private SortedList<TKey, ReplyCbk<TData>> tmap_ = null;
    }

    // For a given (TCP) connexion with MQs, used
    // for making synchronous calls.
    internal partial class SyncWaiter
    {
        public SyncWaiter()
        {
            this.m_waitingReply = false;
            this.m_hSyncCallLocker = new AutoResetEvent(false);
        }

        public void DropWaitingState()
        {
            // The event is signalled before the flag is cleared; the waiter wakes once, since an
            // AutoResetEvent resets after releasing a single thread.
            this.m_hSyncCallLocker.Set();
            this.m_waitingReply = false;
        }

        private Boolean m_waitingReply;
        private EventWaitHandle m_hSyncCallLocker;
    }

    // Task maker thinging. One instance is used for every (async) request.
    internal partial class TaskDoer<T>
    {
        private TaskCompletionSource<T> m_taskCompletionSource = null;

        public TaskDoer()
        {
            m_taskCompletionSource = new TaskCompletionSource<T>();
        }

        internal Task<T> GetTask()
        {
            return m_taskCompletionSource.Task;
        }

        internal void SetResult(T v)
        {
            // TrySetResult ignores any result after the first, so a duplicate reply does not
            // throw.
            m_taskCompletionSource.TrySetResult(v);
        }
    }

    // The following entity is used to select the
    // (possibly too)  simplistic way in which the async methods
    // are handled in PRIVENEX.
    public static class SyncTaskRunner
    {
        public static T Do<T>(Task<T> t, UInt32 timeoutMillis, T timeoutValue)
        {
            // The cast turns a timeout above Int32.MaxValue negative; -1 waits forever, and other
            // negatives make Wait throw.
            if (!t.Wait((int)timeoutMillis))
            {
                return timeoutValue;
            }
            else
            {
                return t.Result;
            }
        }

        /// <summary>
        /// On timeout this returns default(T), e.g. null for a reference type, which callers cannot
        /// tell apart from a real null result.
        /// </summary>
        public static T Do<T>(Task<T> t, UInt32 timeoutMillis)
        {
            if (!t.Wait((int)timeoutMillis))
            {
                return default(T);
            }
            else
            {
                return t.Result;
            }
        }

        public static T Do<T>(Task<T> t)
        {
            // Fixed wait of 10000 ms, i.e. ten seconds.
            if (!t.Wait(10000))
            {
                return default(T);
            }
            else
            {
                // If t.IsFaulted, rethrow the exception in the originating call.
                return t.Result;
            }
        }
    }
}
