using System;

namespace DalvaTo
{
    /// <summary>
    /// The blocking half of SyncDoer: DoRequestN starts a callback request and waits until the
    /// reply handler calls SetReplyHandled. A refused request gives Error, a timeout Timeout, and a
    /// handled reply OK (the reply handler keeps the reply's own result).
    /// </summary>
    partial class SyncDoer
    {
        private MqsResult Wait(bool started)
        {
            if (!started)
                return MqsResult.Error;
            return m_waiter.Wait((int)GetActualTimeoutMilliseconds()) ? MqsResult.OK : MqsResult.Timeout;
        }

        public MqsResult DoRequest1<T1>(Func1<T1, bool> request, T1 a1)
        {
            return Wait(request(a1));
        }

        public MqsResult DoRequest2<T1, T2>(Func2<T1, T2, bool> request, T1 a1, T2 a2)
        {
            return Wait(request(a1, a2));
        }

        public MqsResult DoRequest3<T1, T2, T3>(Func3<T1, T2, T3, bool> request, T1 a1, T2 a2, T3 a3)
        {
            return Wait(request(a1, a2, a3));
        }

        public MqsResult DoRequest4<T1, T2, T3, T4>(Func4<T1, T2, T3, T4, bool> request, T1 a1, T2 a2, T3 a3, T4 a4)
        {
            return Wait(request(a1, a2, a3, a4));
        }

        public MqsResult DoRequest5<T1, T2, T3, T4, T5>(Func5<T1, T2, T3, T4, T5, bool> request, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5)
        {
            return Wait(request(a1, a2, a3, a4, a5));
        }

        public MqsResult DoRequest6<T1, T2, T3, T4, T5, T6>(Func6<T1, T2, T3, T4, T5, T6, bool> request, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6)
        {
            return Wait(request(a1, a2, a3, a4, a5, a6));
        }
    }
}
