// Stand-in for the C++/CLI support library's msclr::lock: takes a monitor on construction with a timeout
// in milliseconds, and releases it on Dispose if it was taken.
using System;
using System.Threading;

namespace msclr
{
    internal sealed class @lock : IDisposable
    {
        readonly object m_object;
        bool m_locked;

        public @lock(object obj, int timeoutMilliseconds)
        {
            m_object = obj;
            Monitor.TryEnter(obj, timeoutMilliseconds, ref m_locked);
        }

        public bool is_locked()
        {
            return m_locked;
        }

        public void Dispose()
        {
            if (m_locked)
            {
                m_locked = false;
                Monitor.Exit(m_object);
            }
        }
    }
}
