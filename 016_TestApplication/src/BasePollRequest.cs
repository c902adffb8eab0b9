/*
 * Repeats one request on a background thread. StartPolling sets the volatile flag and starts the
 * thread, which sends with the context's session id and passes each reply to onReply. StopPolling
 * clears the flag, aborts the request in flight and can wait for the thread.
 */
using System;
using System.Net;
using System.Threading;

namespace TestApplication
{
    // A request that is sent again as soon as its reply is in, until it is stopped or a reply fails.
    class BasePollRequest : BaseRequest
    {
        protected Thread m_PollThread;
        protected volatile bool m_bPolling;

        public BasePollRequest(string url) : base(url) { }
        public BasePollRequest(string url, string help) : base(url, help) { }

        public bool IsPolling
        {
            get { return m_bPolling; }
        }

        public void StartPolling(string[] url_params, Func<HttpWebResponse, Response> onReply)
        {
            m_bPolling = true;
            m_PollThread = new Thread(() =>
            {
                while (m_bPolling)
                {
                    HttpWebResponse response = SendRequest(url_params, null);
                    // The flag is checked again after the send, because StopPolling's Abort makes
                    // the pending send return early; a reply judged not OK also ends the loop.
                    if (!m_bPolling || !ResponseHelper.IsResponseOk(onReply(response)))
                        break;
                }
                // Clearing the flag here lets IsPolling report false after a failed reply, not
                // only after StopPolling.
                m_bPolling = false;
            });
            m_PollThread.IsBackground = true;
            m_PollThread.Start();
        }

        public void StopPolling(bool bWaitForEnd)
        {
            m_bPolling = false;
            Abort();
            if (bWaitForEnd && m_PollThread != null)
                m_PollThread.Join();
        }
    }
}
