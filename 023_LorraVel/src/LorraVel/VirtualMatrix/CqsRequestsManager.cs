using LorraVel.Lib;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Runtime.InteropServices;

namespace LorraVel.VirtualMatrix
{
	// Encapsulates an array of CQS requests - 
	// to monitor the executed CQS requests and to respond according to received result
	public sealed partial class CqsRequestsManager: IDisposable
	{
		// Array of requests that have been processed	
		private List<CqsRequest> m_pListOfRequests;
		// Counter to use as context identifier for CQS requests	
		// NOTE: m_RequestsCounter is used to create request contexts unique to this instance.
		// NOTE: When uint.Max is reached m_RequestsCounter resets to 0
		private uint m_RequestsCounter;
		// Pointer to the CQS macros manager	
		private CqsMacrosContainer m_pMacroManager;
		// Pointer to the debug entity
		private unsafe s_DebugEntity *m_pDebugEntity;
		// Thread synchronization objects
		private AutoResetEvent m_pLockWaitEvent;
		// Requests callbacks handler reference
        private CqsRemoteCallbacks m_pCallbacksForVELLATRO;
        private Thread m_pThread;
        private bool m_ToMonitor;
        private AutoResetEvent m_pWaitObject;

        // Event to support asynchronous invocaiton of CQS callbacks
        // Whenever this event is set, it indicates that we have at least one callback to process
        private Thread m_pRepliesThread;
        private List<WaitCallback> m_ListOfReplyCallbacks;
        private List<object> m_ListOfReplyStates;
        private AutoResetEvent m_pLockForReplyLists, m_pRepliesWaitObject;
        // Flag indicating that the search for stuck requests thread work should terminate
        private bool m_bContinueInvoking;

        // Default ctor
		public unsafe CqsRequestsManager(s_DebugEntity *pDebugEntity)
		{
			m_pListOfRequests = new List<CqsRequest>();
			m_pMacroManager = null;

			m_pDebugEntity = pDebugEntity;

			// Starts signaled, so the first wait on it passes at once; each later Set lets exactly
			// one waiter through.
			m_pLockWaitEvent = new AutoResetEvent(true);
			m_ToMonitor = true;

			// Starts unsignaled; StopMonitorRequests sets it to wake the stuck-request thread.
			m_pWaitObject = new AutoResetEvent(false);

            m_ListOfReplyCallbacks = new List<WaitCallback>();
            m_ListOfReplyStates = new List<object>();
            m_pLockForReplyLists = new AutoResetEvent(true);
            // The reply-list lock starts signaled like a free lock, and the replies event also
            // starts signaled, so its first wait returns immediately.
            m_pRepliesWaitObject = new AutoResetEvent(true);
        }

        // Destructor
        private void Destruct()
		{
		}

		// sets the tie to the macros manager
		public CqsMacrosContainer MacroManager
		{
			set { m_pMacroManager = value; }
		}

		// Clears the CQS requests queue
		public void Clear()
		{
			m_pListOfRequests.Clear();
		}

        // Starts a thread that search for lost\stuck CQS requests	
        public void StartMonitorRequests()
        {
            // The flag is set before Start, so a thread started after an earlier stop does not see
            // the old false value.
            m_ToMonitor = true;
            m_pThread = new Thread(SearchForStuckRequests);
            // Background threads do not keep the process alive once all foreground threads end.
            m_pThread.IsBackground = true;
            m_pThread.Start();

            m_bContinueInvoking = true;
            m_pRepliesThread = new Thread(InvokeCallbacks);
            m_pRepliesThread.IsBackground = true;
            m_pRepliesThread.Start();
        }

		// Stops the lost\stuck CQS requests monitoring thread
        public void StopMonitorRequests()
        {
            // The flag is cleared before the Set, so the woken thread sees false. This method
            // returns without waiting for either thread to end.
            m_ToMonitor = false;
            m_pWaitObject.Set();

            // Notify callback invocation thread to terminate
            m_bContinueInvoking = false;
            m_pRepliesWaitObject.Set();
        }

        // Returns the next free context number for the CQS request
        private uint NextFreeContext
        {
            get
            {
                // The counter is incremented before it is returned, so the first context is 1.
                // After uint.MaxValue it wraps to 0 in an unchecked context.
                m_RequestsCounter++;

                return (uint)m_RequestsCounter;
            }
        }

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool ___fDisposing)
        {
            if (___fDisposing == true)
            {
                // The worker threads are not stopped here; StopMonitorRequests must be called for
                // that.
                Destruct();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
