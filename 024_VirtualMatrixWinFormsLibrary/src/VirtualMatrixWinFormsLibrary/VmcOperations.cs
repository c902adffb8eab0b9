/*
 * Handles replies to VMC requests, which arrive as CqsResult objects passed to callback methods.
 * OnCallback supports a blocking pattern: it stores the result in a shared field and signals a
 * manual-reset event. The reply handlers instead forward the result through the
 * InitializeCompleted and TerminateCompleted events.
 */
namespace VirtualMatrixWinFormsLibrary
{
	using System;
	using System.Threading;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;

	using LorraVel.ManagedUtil;
	using LorraVel.VirtualMatrix;

	public partial class VmcOperations : IDisposable
	{
        public delegate void VmcOperationEventHandler(MQS_RESULT eResult, IntPtr ptr);

		public event VmcOperationEventHandler InitializeCompleted;
		public event VmcOperationEventHandler TerminateCompleted;
		
		private MQS_RESULT m_eOperationResult;
		/// <summary>
		/// Created unsignaled in the constructor. Once OnCallback calls Set, it stays signaled
		/// until it is reset.
		/// </summary>
		private ManualResetEvent m_pWaitEvent = null;
		private CwsCommon m_pCommon = null;

		public VmcOperations()
		{
			m_pWaitEvent = new ManualResetEvent(false);
			m_pCommon = new CwsCommon();
		}

		#region IDisposable member implementation
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bDisposing)
		{
			if (bDisposing)
			{
				ReleaseResources();
			}
		}

		private void ReleaseResources()
		{
		}

		#endregion IDisposable member implementation

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		///////////////////////////////////////////////////////////////////////
		// Call Back Functions
		///////////////////////////////////////////////////////////////////////


		/// <summary>
		/// Synchronous operation CallBack
		/// </summary>
		/// <param name="o"> 
		/// Operation result
		/// </param>
		/// 
		private void OnCallback(Object o)
		{
			CqsResult cqsResult = (CqsResult)o;

			// Written before Set, so a thread released by the event reads this call's result.
			m_eOperationResult = cqsResult.eReturnValue;

			//Synchronous operation completed
			m_pWaitEvent.Set();
		}

		#region Initialize
		private void OnReplyInitialize(Object o)
		{
			CqsResult cqsResult = (CqsResult)o;

			// This handler always passes a zero pointer.
			raise_InitializeCompleted(cqsResult.eReturnValue, (IntPtr)0);
		}
		#endregion Initialize

		#region Finalize
		private void OnReplyTerminate(Object o)
		{
			CqsResult cqsResult = (CqsResult)o;

			// The manager is destroyed before the completion event is raised, so handlers run
			// after teardown.
			m_pCommon.DestroyVmcManager();
		
			raise_TerminateCompleted(cqsResult.eReturnValue, (IntPtr)0);
		}
		#endregion Finalize
	}
}
