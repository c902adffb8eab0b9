using System;

using PcRXWinForms;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The recorder's start and end: the PC-RX backend is made with the options set before, and
	/// its replies are handed on to the host through the events.
	/// </summary>
	public partial class PcrxOperations
	{
		public MQS_RESULT InitializeRecorder()
		{
			if (m_pRecorder == null)
			{
				m_pRecorder = new CqxPcRxRecorder(this, m_bDontShowNoStream, m_bUseDynamicFPSReduction, m_nPolygonDisplay);
			}
			return MQS_RESULT.MQS_OK;
		}

		public MQS_RESULT TerminateRecorder()
		{
			if (m_pRecorder == null)
			{
				return MQS_RESULT.MQS_NOTVALID;
			}
			return m_pRecorder.Terminate() ? MQS_RESULT.MQS_OK : MQS_RESULT.MQS_ERROR;
		}

		public virtual void OnInitializeRecorder(e_QS_RESULT eResult)
		{
			if (OnRecorderInitalized != null)
				OnRecorderInitalized(eResult, IntPtr.Zero);
		}
	}
}
