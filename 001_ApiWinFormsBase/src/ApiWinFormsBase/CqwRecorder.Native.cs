using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The recorder's life: creating the native recorder (the session with the Nucleus) under the
	/// application's name, ending it and releasing it. Its replies and messages come back through
	/// IRecorder and are re-posted on the UI thread as events.
	/// </summary>
	public partial class CqwRecorder
	{
		/// <summary>
		/// Creates the native recorder and starts it; OnRecorderInitialized tells the result. The recorder
		/// hands its messages (register-Rx, VMC configuration, the display requests) to this IRecorder.
		/// </summary>
		public unsafe bool Initialize(string strAppName)
		{
			if (m_pRecorder != null)
				return false;
			if (!IsHandleCreated)
				CreateHandle();
			m_pRecorder = QsApi.CqRecorder_Create();
			return QsApi.CqRecorder_Initialize(m_pRecorder, strAppName, null, null, new QsApi.QsResultReply(OnInitialize), new QsApi.RecorderMessage(OnRecorderMessage));
		}

		/// <summary>Ends the session; OnRecorderTerminated tells the result.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Terminate()
		{
			if (m_pRecorder == null)
				return false;
			return QsApi.CqRecorder_Terminate(m_pRecorder, new QsApi.QsResultReply(OnTerminate));
		}

		private unsafe void DestroyRecorder()
		{
			if (m_pRecorder != null)
			{
				QsApi.Release(m_pRecorder);
				m_pRecorder = null;
			}
		}

		// The native recorder's listener: each message goes to its IRecorder handler, which posts it to
		// the UI thread.
		private unsafe void OnRecorderMessage(e_QS eMessage, e_QS_RESULT eResult, void* pMoreInfo)
		{
			switch (eMessage)
			{
				case e_QS.QS_MSG_START_DISPLAY_ON_RX_RECTANGLE: OnMsgStartDisplayOnRxRectangle((s_QS_MoreInfoStartDisplayOnRxRectangle*)pMoreInfo); break;
				case e_QS.QS_MSG_STOP_DISPLAY_ON_RX_RECTANGLE: OnMsgStopDisplayOnRxRectangle((s_QS_MoreInfoStopDisplayOnRxRectangle*)pMoreInfo); break;
				case e_QS.QS_MSG_CONNECT_TO_RECTANGLE: OnMsgConnectToRectangle((s_QS_MoreInfoConnectToRectangle*)pMoreInfo); break;
				case e_QS.QS_MSG_CLEAR_FRAME_FROM_RX_RECTANGLE: OnMsgClearFrameFromRxRectangle((s_QS_MoreInfoClearFrameFromRxRectangle*)pMoreInfo); break;
				case e_QS.QS_MSG_MONITOR_STOPPED: OnMsgMonitorStopped((s_QS_MoreInfoMonitorStopped*)pMoreInfo); break;
				case e_QS.QS_MSG_DISPLAY_TEXT_ON_RX_RECTANGLE: OnMsgDisplayTextOnRxRectangle((s_QS_MoreInfoDisplayTextOnRxRectangle*)pMoreInfo); break;
				case e_QS.QS_MSG_PING: OnMsgPing((s_QS_MoreInfoPing*)pMoreInfo); break;
				case e_QS.QS_MSG_REGISTER_RX: OnMsgRegisterRx(eResult); break;
				case e_QS.QS_MSG_GET_VMC_CONFIGURATION: OnMsgGetVmcConfiguration(eResult, (s_QS_MoreInfoGetVmcConfiguration*)pMoreInfo); break;
				case e_QS.QS_MSG_DISPLAY_TEXT_SETTINGS: OnMsgDisplayTextSettings((s_QS_MoreInfoDisplayTextSettings*)pMoreInfo); break;
				case e_QS.QS_MSG_CHANGE_MASK_STATE_ON_RX_RECTANGLE: OnMsgChangeMaskStateOnRxRectangle((s_QS_MoreInfoChangeMaskStateOnRxRectangle*)pMoreInfo); break;
				case e_QS.QS_MSG_DISPLAY_FRAME_ON_RX_RECTANGLE: OnMsgDisplayFrameOnRxRectangle((s_QS_MoreInfoDisplayFrameOnRxRectangle*)pMoreInfo); break;
			}
		}

		public virtual unsafe void OnMsgDisplayFrameOnRxRectangle(s_QS_MoreInfoDisplayFrameOnRxRectangle* pMoreInfo)
		{
			s_QS_MoreInfoDisplayFrameOnRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoDisplayFrameOnRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_FRAME_ON_RX_RECTANGLE, pMoreInfo));
			object[] PostDisplayFrameOnRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo), IntPtr.Zero };
			this.BeginInvoke(new RecorderDisplayFrameOnRxRectangle(OnPostDisplayFrameOnRxRectangle), PostDisplayFrameOnRxRectangleParms);
		}
	}
}
