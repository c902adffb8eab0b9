/*
 * Holds the state used to hand VmcEvent objects to clients: a Hashtable of Client records, each
 * with its own event list, a shared m_pMustForwandEvents list, a lock event and a terminating
 * flag. The constructor creates all of these and keeps the native debug entity pointer it is
 * given; Dispose(true) releases nothing in the code here.
 */
using System;
using System.Collections.Generic;
using LorraVel.ManagedUtil;
using System.Threading;
using System.Collections;




namespace LorraVel
{
    namespace VirtualMatrix
    {
        public partial class CqsEventHandler : IDisposable
        {
           
            private bool m_Terminating = false;
            private unsafe s_DebugEntity* m_pDebugEntity = null;
            /// <summary>
            /// Created signaled, so the first WaitOne returns at once and each later Set lets
            /// exactly one waiter through, which makes it act as a lock.
            /// </summary>
            private AutoResetEvent m_pLockWaitEvent = null;
            /// <summary>
            /// Static, so one counter is shared by every CqsEventHandler instance rather than kept
            /// per handler.
            /// </summary>
            private static uint m_ClientCounter = 0;
            private class Client
            {
                /// <summary>
                /// Starts unsignaled, so a WaitOne on it blocks until something calls Set.
                /// </summary>
                public ManualResetEvent pClientWaitEvent;
                public List<VmcEvent> pListOfEvents;
                /// <summary>
                /// Starts signaled, so the first WaitOne passes at once; after that each Set admits
                /// one waiter, which lets it guard pListOfEvents like a lock.
                /// </summary>
                public AutoResetEvent pListWaitEvent;
                public Client()
                {
                    pClientWaitEvent = new ManualResetEvent(false);
                    pListOfEvents = new List<VmcEvent>();
                    pListWaitEvent = new AutoResetEvent(true);
                }
            }

            private Hashtable m_pHashOfClients = null;
            private List<VmcEvent> m_pMustForwandEvents = null;
            

            public unsafe CqsEventHandler(s_DebugEntity* pDebugEntity)
		    {
                m_Terminating = false;
                m_pDebugEntity = pDebugEntity;
                m_pLockWaitEvent = new AutoResetEvent(true);
                m_pHashOfClients = new Hashtable();
                m_pMustForwandEvents = new  List<VmcEvent>();
            }


            #region IDisposable Members
               
            protected virtual unsafe void Dispose(bool disposing)
            {
                if (disposing)
                {
                    
                }
                else
                {
                    // Runtime artifact;
                    //   this never gets called.
                    GC.SuppressFinalize(this);
                }
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion
        }
    }
}
