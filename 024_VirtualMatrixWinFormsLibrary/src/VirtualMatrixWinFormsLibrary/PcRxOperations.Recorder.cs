using System;
using System.Windows.Forms;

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

		/// <summary>
		/// Once the recorder is the PC-RX of its site, each screen gets a display window, registered
		/// with the recorder as a monitor, before the host hears the result.
		/// </summary>
		public virtual void OnInitializeRecorder(e_QS_RESULT eResult)
		{
			if (eResult == e_QS_RESULT.QS_SUCCESS)
				CreateMonitors();
			if (OnRecorderInitalized != null)
				OnRecorderInitalized(eResult, IntPtr.Zero);
		}

		private unsafe void CreateMonitors()
		{
			foreach (Screen screen in Screen.AllScreens)
			{
				PcrxMonitor pcrxMonitor = new PcrxMonitor();
				pcrxMonitor.StartPosition = FormStartPosition.Manual;
				pcrxMonitor.Bounds = screen.Bounds;
				pcrxMonitor.Show();
				if (!m_pRecorder.CreateMonitor(pcrxMonitor.Handle.ToPointer()))
				{
					pcrxMonitor.Close();
					continue;
				}
				s_QS_DeviceAddress devAddr;
				m_pRecorder.GetMonitorAddress(pcrxMonitor.Handle.ToPointer(), &devAddr);
				pcrxMonitor.DeviceAddress = new MQS_DeviceAddressBuffer();
				pcrxMonitor.DeviceAddress.Fill(&devAddr);
				m_pcrxMonitors.Add(pcrxMonitor);
			}
		}
	}
}
