namespace VirtualMatrixWinFormsLibrary
{
	using System;

	using LorraVel.ManagedUtil;

	public partial class VmcOperations
	{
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
