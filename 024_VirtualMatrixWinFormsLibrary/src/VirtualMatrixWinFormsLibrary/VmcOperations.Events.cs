namespace VirtualMatrixWinFormsLibrary
{
	using System;
	using System.Threading;

	using LorraVel.ManagedUtil;
	using LorraVel.VirtualMatrix;

	public partial class VmcOperations
	{
		// The engine starts on its own session as the given user; OnReplyInitialize raises
		// InitializeCompleted with the result.
		public MQS_RESULT RequestInitialize(string strUserName, string strPassword)
		{
			return m_pCommon.InitializeVmc(strUserName, strPassword, new WaitCallback(OnReplyInitialize), null);
		}

		// The engine is ended on a worker thread: OnReplyTerminate destroys it and raises
		// TerminateCompleted with the result.
		public MQS_RESULT RequestTerminate()
		{
			CqsResult cqsResult = new CqsResult();
			cqsResult.eReturnValue = MQS_RESULT.MQS_OK;
			return ThreadPool.QueueUserWorkItem(new WaitCallback(OnReplyTerminate), cqsResult) ? MQS_RESULT.MQS_OK : MQS_RESULT.MQS_ERROR;
		}

		protected void raise_InitializeCompleted(MQS_RESULT eResult, IntPtr ptr)
		{
			VmcOperationEventHandler pHandler = InitializeCompleted;
			if (pHandler != null)
			{
				pHandler(eResult, ptr);
			}
		}

		protected void raise_TerminateCompleted(MQS_RESULT eResult, IntPtr ptr)
		{
			VmcOperationEventHandler pHandler = TerminateCompleted;
			if (pHandler != null)
			{
				pHandler(eResult, ptr);
			}
		}
	}
}
