/*
 * Keeps an asker registered in its pool while its request is outstanding: OnRequestSent adds it,
 * and OnReplyCompleted removes it and then disposes it, ending its use.
 */
using System;

namespace DalvaTo
{
    internal abstract class CvnAsker : IDisposable
    {
        private CvnAskerPool m_pool;

        public CvnAsker(CvnAskerPool pool)
        {
            m_pool = pool;
        }

        protected void OnRequestSent()
        {
            m_pool.AddAsker(this);
        }

        protected void OnReplyCompleted()
        {
            m_pool.RemoveAsker(this);
            Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
