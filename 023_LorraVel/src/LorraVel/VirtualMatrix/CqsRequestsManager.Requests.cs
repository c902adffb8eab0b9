using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
	// Releasing a request hands its reply to the replies thread, which calls the callbacks in order;
	// the monitoring thread times out requests that get no reply.
	public sealed partial class CqsRequestsManager
	{
		// A request without a reply for this long is stuck (the recorder's heartbeat period).
		private const ulong StuckRequestTimeout = 60000;
		private const int StuckRequestsCheckPeriod = 1000;

		// Registers a request that waits for its reply under the next free context, which it returns.
		public uint AddRequest(CqsRequest pRequest)
		{
			m_pLockWaitEvent.WaitOne();
			uint nContext = NextFreeContext;
			m_pLockWaitEvent.Set();
			return AddRequest(pRequest, nContext);
		}

		// Registers a request under the context that its reply will name (a rectangle's or a monitor's).
		public uint AddRequest(CqsRequest pRequest, uint nContext)
		{
			pRequest.nContext = nContext;
			pRequest.nStartTime = Module1.QSR_GetTickCount();
			m_pLockWaitEvent.WaitOne();
			m_pListOfRequests.Add(pRequest);
			m_pLockWaitEvent.Set();
			return nContext;
		}

		// A request that could not be sent leaves without a reply.
		public void RemoveRequest(uint nContext)
		{
			m_pLockWaitEvent.WaitOne();
			m_pListOfRequests.RemoveAll(delegate(CqsRequest r) { return r.nContext == nContext; });
			m_pLockWaitEvent.Set();
		}

		public void ReleaseRequest(uint nContext, MQS_RESULT result)
		{
			CqsRequest pRequest = null;
			m_pLockWaitEvent.WaitOne();
			pRequest = m_pListOfRequests.Find(delegate(CqsRequest r) { return r.nContext == nContext; });
			if (pRequest != null)
			{
				m_pListOfRequests.Remove(pRequest);
			}
			m_pLockWaitEvent.Set();

			if (pRequest != null)
			{
				QueueReply(pRequest, result);
			}
		}

		public void CancelAllRequests()
		{
			m_pLockWaitEvent.WaitOne();
			List<CqsRequest> pListOfRequests = new List<CqsRequest>(m_pListOfRequests);
			m_pListOfRequests.Clear();
			m_pLockWaitEvent.Set();

			foreach (CqsRequest pRequest in pListOfRequests)
			{
				QueueReply(pRequest, MQS_RESULT.MQS_CANCELLED);
			}
		}

		public void LogCurrentState()
		{
			m_pLockWaitEvent.WaitOne();
			Trace.WriteLine(string.Format("CqsRequestsManager: {0} request(s) waiting for a reply", m_pListOfRequests.Count));
			foreach (CqsRequest pRequest in m_pListOfRequests)
			{
				Trace.WriteLine(string.Format("  context {0}, sent at tick {1}", pRequest.nContext, pRequest.nStartTime));
			}
			m_pLockWaitEvent.Set();
		}

		private void QueueReply(CqsRequest pRequest, MQS_RESULT result)
		{
			if (pRequest.pUserCallback == null)
			{
				return;
			}
			CqsResult pResult = new CqsResult();
			pResult.eReturnValue = result;
			pResult.pUserObject = pRequest.pUserObject;

			m_pLockForReplyLists.WaitOne();
			m_ListOfReplyCallbacks.Add(pRequest.pUserCallback);
			m_ListOfReplyStates.Add(pResult);
			m_pLockForReplyLists.Set();
			m_pRepliesWaitObject.Set();
		}

		private void InvokeCallbacks()
		{
			while (m_bContinueInvoking)
			{
				m_pRepliesWaitObject.WaitOne();

				m_pLockForReplyLists.WaitOne();
				List<WaitCallback> pCallbacks = new List<WaitCallback>(m_ListOfReplyCallbacks);
				List<object> pStates = new List<object>(m_ListOfReplyStates);
				m_ListOfReplyCallbacks.Clear();
				m_ListOfReplyStates.Clear();
				m_pLockForReplyLists.Set();

				for (int i = 0; i < pCallbacks.Count; i++)
				{
					pCallbacks[i](pStates[i]);
				}
			}
		}

		private void SearchForStuckRequests()
		{
			while (m_ToMonitor)
			{
				m_pWaitObject.WaitOne(StuckRequestsCheckPeriod);
				if (!m_ToMonitor)
				{
					break;
				}

				ulong nNow = Module1.QSR_GetTickCount();
				m_pLockWaitEvent.WaitOne();
				List<CqsRequest> pStuckRequests = m_pListOfRequests.FindAll(delegate(CqsRequest r) { return nNow - r.nStartTime > StuckRequestTimeout; });
				foreach (CqsRequest pRequest in pStuckRequests)
				{
					m_pListOfRequests.Remove(pRequest);
				}
				m_pLockWaitEvent.Set();

				foreach (CqsRequest pRequest in pStuckRequests)
				{
					QueueReply(pRequest, MQS_RESULT.MQS_TIMEOUT);
				}
			}
		}
	}
}
