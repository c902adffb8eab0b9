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
		/// Creates the native recorder and starts it; OnRecorderInitialized tells the result.
		/// </summary>
		public unsafe bool Initialize(string strAppName)
		{
			if (m_pRecorder != null)
				return false;
			if (!IsHandleCreated)
				CreateHandle();
			m_pRecorder = QsApi.CqRecorder_Create();
			return QsApi.CqRecorder_Initialize(m_pRecorder, strAppName, null, null, new QsApi.QsResultReply(OnInitialize));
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

		public virtual unsafe void OnMsgDisplayFrameOnRxRectangle(s_QS_MoreInfoDisplayFrameOnRxRectangle* pMoreInfo)
		{
			s_QS_MoreInfoDisplayFrameOnRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoDisplayFrameOnRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_FRAME_ON_RX_RECTANGLE, pMoreInfo));
			object[] PostDisplayFrameOnRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo), IntPtr.Zero };
			this.BeginInvoke(new RecorderDisplayFrameOnRxRectangle(OnPostDisplayFrameOnRxRectangle), PostDisplayFrameOnRxRectangleParms);
		}
	}
}
