/*
 * Bridges callbacks from a native recorder to WinForms events raised on the thread that owns this
 * control. Each public On or OnMsg method queues a matching private OnPost method with
 * Control.BeginInvoke and returns without waiting. The OnPost method raises the public event and
 * then, for messages that carry a more-info structure, hands that structure to ReleaseMoreInfo
 * once subscribers have returned. Result-only messages (initialize, terminate, register) pass just
 * the enum value and release nothing. All instances share the static m_pRecorder for CopyMoreInfo
 * and ReleaseMoreInfo, so it must point at a live recorder whenever a structure-carrying message
 * arrives.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CqxInfra;
using CqxWinForms;
using static CqxRecorder;

namespace ApiWinFormsBase
{
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public partial class CqwRecorder : Control, IRecorder
	{
		/// <summary>
		/// Subscribers of this and the other events here run on the control's owning thread,
		/// because the events are raised from the OnPost methods that BeginInvoke queues.
		/// </summary>
		public delegate void RecorderInitializedHandler(e_QS_RESULT eResult);
		public event RecorderInitializedHandler OnRecorderInitialized;
		/// <summary>
		/// Reads the event into a local before the null check, so a subscriber removed on another
		/// thread between the check and the call cannot cause a null invocation; every raise_
		/// method below repeats this pattern.
		/// </summary>
		protected void raise_OnRecorderInitialized(e_QS_RESULT value0) { RecorderInitializedHandler handler = null; handler = this.OnRecorderInitialized; if (!((handler == null))) { handler(value0); }; }

		public delegate void RecorderTerminatedHandler(e_QS_RESULT eResult);
		public event RecorderTerminatedHandler OnRecorderTerminated;
		protected void raise_OnRecorderTerminated(e_QS_RESULT value0) { RecorderTerminatedHandler handler = null; handler = this.OnRecorderTerminated; if (!((handler == null))) { handler(value0); }; }

		/// <summary>
		/// Handlers receive a raw pointer that is usable only while they run: the OnPost method
		/// passes it to ReleaseMoreInfo right after the event returns, so subscribers must copy any
		/// fields they need rather than keep the pointer.
		/// </summary>
		public unsafe delegate void RecorderStartDisplayOnRxRectangle(s_QS_MoreInfoStartDisplayOnRxRectangle* pMoreInfo);
		public event RecorderStartDisplayOnRxRectangle OnRecorderStartDisplayOnRxRectangle;
		protected unsafe void raise_OnRecorderStartDisplayOnRxRectangle(s_QS_MoreInfoStartDisplayOnRxRectangle* value0) { RecorderStartDisplayOnRxRectangle handler = null; handler = this.OnRecorderStartDisplayOnRxRectangle; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderStopDisplayOnRxRectangle(s_QS_MoreInfoStopDisplayOnRxRectangle* pMoreInfo);
		public event RecorderStopDisplayOnRxRectangle OnRecorderStopDisplayOnRxRectangle;
		protected unsafe void raise_OnRecorderStopDisplayOnRxRectangle(s_QS_MoreInfoStopDisplayOnRxRectangle* value0) { RecorderStopDisplayOnRxRectangle handler = null; handler = this.OnRecorderStopDisplayOnRxRectangle; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderConnectToRectangle(s_QS_MoreInfoConnectToRectangle* pMoreInfo);
		public event RecorderConnectToRectangle OnRecorderConnectToRectangle;
		protected unsafe void raise_OnRecorderConnectToRectangle(s_QS_MoreInfoConnectToRectangle* value0) { RecorderConnectToRectangle handler = null; handler = this.OnRecorderConnectToRectangle; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderClearFrameFromRxRectangle(s_QS_MoreInfoClearFrameFromRxRectangle* pMoreInfo);
		public event RecorderClearFrameFromRxRectangle OnRecorderClearFrameFromRxRectangle;
		protected unsafe void raise_OnRecorderClearFrameFromRxRectangle(s_QS_MoreInfoClearFrameFromRxRectangle* value0) { RecorderClearFrameFromRxRectangle handler = null; handler = this.OnRecorderClearFrameFromRxRectangle; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderMonitorStopped(s_QS_MoreInfoMonitorStopped* pMoreInfo);
		public event RecorderMonitorStopped OnRecorderMonitorStopped;
		protected unsafe void raise_OnRecorderMonitorStopped(s_QS_MoreInfoMonitorStopped* value0) { RecorderMonitorStopped handler = null; handler = this.OnRecorderMonitorStopped; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderDisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* pMoreInfo);
		public event RecorderDisplayTextOnRxRectangle OnRecorderDisplayTextOnRxRectangle;
		protected unsafe void raise_OnRecorderDisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* value0) { RecorderDisplayTextOnRxRectangle handler = null; handler = this.OnRecorderDisplayTextOnRxRectangle; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderChangeMaskStateOnRxRectangle(s_QS_MoreInfoChangeMaskStateOnRxRectangle* pMoreInfo);
		public event RecorderChangeMaskStateOnRxRectangle OnRecorderChangeMaskStateOnRxRectangle;
		protected unsafe void raise_OnRecorderChangeMaskStateOnRxRectangle(s_QS_MoreInfoChangeMaskStateOnRxRectangle* value0) { RecorderChangeMaskStateOnRxRectangle handler = null; handler = this.OnRecorderChangeMaskStateOnRxRectangle; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderPing(s_QS_MoreInfoPing* pMoreInfo);
		public event RecorderPing OnRecorderPing;
		protected unsafe void raise_OnRecorderPing(s_QS_MoreInfoPing* value0) { RecorderPing handler = null; handler = this.OnRecorderPing; if (!((handler == null))) { handler(value0); }; }

		public delegate void RecorderRegisterRx(e_QS_RESULT eResult);
		public event RecorderRegisterRx OnRecorderRegisterRx;
		protected void raise_OnRecorderRegisterRx(e_QS_RESULT value0) { RecorderRegisterRx handler = null; handler = this.OnRecorderRegisterRx; if (!((handler == null))) { handler(value0); }; }

		public unsafe delegate void RecorderGetVmcConfiguration(s_QS_MoreInfoGetVmcConfiguration* pMoreInfoGetVmcConfiguration);
		public event RecorderGetVmcConfiguration OnRecorderGetVmcConfiguration;
		protected unsafe void raise_OnRecorderGetVmcConfiguration(s_QS_MoreInfoGetVmcConfiguration* value0) { RecorderGetVmcConfiguration handler = null; handler = this.OnRecorderGetVmcConfiguration; if (!((handler == null))) { handler(value0); }; }

		/// <summary>
		/// The only event with two pointers; its OnPost method hands only the more-info structure
		/// to ReleaseMoreInfo, not hFrame.
		/// </summary>
		public unsafe delegate void RecorderDisplayFrameOnRxRectangle(s_QS_MoreInfoDisplayFrameOnRxRectangle* pMoreInfo, s_QS_Frame* hFrame);
		public event RecorderDisplayFrameOnRxRectangle OnRecorderDisplayFrameOnRxRectangle;
		protected unsafe void raise_OnRecorderDisplayFrameOnRxRectangle(s_QS_MoreInfoDisplayFrameOnRxRectangle* value0, s_QS_Frame* value1) { RecorderDisplayFrameOnRxRectangle handler = null; handler = this.OnRecorderDisplayFrameOnRxRectangle; if (!((handler == null))) { handler(value0, value1); }; }

		public unsafe delegate void RecorderDisplayTextSettings(s_QS_MoreInfoDisplayTextSettings* pMoreInfo);
		public event RecorderDisplayTextSettings OnRecorderDisplayTextSettings;
		protected unsafe void raise_OnRecorderDisplayTextSettings(s_QS_MoreInfoDisplayTextSettings* value0) { RecorderDisplayTextSettings handler = null; handler = this.OnRecorderDisplayTextSettings; if (!((handler == null))) { handler(value0); }; }

		/// <summary>
		/// Starts with no CqxRecorder attached; m_pCqxRecorder stays null until something assigns
		/// it.
		/// </summary>
		public unsafe CqwRecorder() : base()
		{
			m_pCqxRecorder = (CqxRecorder*)0;
		}

		/// <summary>
		/// Returns the shared static pointer as it stands, which is null until assigned because the
		/// static constructor zeroes it, so callers must check it before dereferencing.
		/// </summary>
		public static unsafe CqRecorder* GetCqRecorder()
		{
			CqRecorder* pCqRecorderResult = m_pRecorder;
			return pCqRecorderResult;
		}

		/// <summary>
		/// Boxes the result into a one-element argument array and queues OnPostInitialize on the
		/// control's thread; the call returns at once, and OnTerminate and OnMsgRegisterRx follow
		/// the same path.
		/// </summary>
		public virtual void OnInitialize(e_QS_RESULT eResult)
		{
			object[] PostInitializeParms = null;
			PostInitializeParms = new object[] { (Int32)eResult };
			// BeginInvoke throws InvalidOperationException if the control's window handle has not
			// been created yet, so the control must be created before the native side reports
			// results.
			this.BeginInvoke(new RecorderInitializedHandler(OnPostInitialize), PostInitializeParms);
		}

		public virtual void OnTerminate(e_QS_RESULT eResult)
		{
			object[] PostTerminateParms = null;
			PostTerminateParms = new object[] { (Int32)eResult };
			this.BeginInvoke(new RecorderTerminatedHandler(OnPostTerminate), PostTerminateParms);
		}

		public virtual unsafe void OnMsgStartDisplayOnRxRectangle(s_QS_MoreInfoStartDisplayOnRxRectangle* pMoreInfo)
		{
			// Subscribers get the pointer returned by CopyMoreInfo under this message id, not
			// pMoreInfo itself; the same id is passed to ReleaseMoreInfo later, so the copy and
			// release must stay paired with matching ids. The other structure-carrying OnMsg
			// methods repeat this copy, wrap and queue pattern.
			s_QS_MoreInfoStartDisplayOnRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoStartDisplayOnRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_START_DISPLAY_ON_RX_RECTANGLE, pMoreInfo));
			object[] PostStartDisplayOnRxRectangleParms = null;
			// A raw pointer cannot be placed in an object array, so it travels to the queued
			// delegate as an IntPtr argument.
			PostStartDisplayOnRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			// Queued asynchronously, so the queued pointer must stay valid after this method
			// returns, until OnPostStartDisplayOnRxRectangle releases it.
			this.BeginInvoke(new RecorderStartDisplayOnRxRectangle(OnPostStartDisplayOnRxRectangle), PostStartDisplayOnRxRectangleParms);
		}

		public virtual unsafe void OnMsgStopDisplayOnRxRectangle(s_QS_MoreInfoStopDisplayOnRxRectangle* pMoreInfo)
		{
			s_QS_MoreInfoStopDisplayOnRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoStopDisplayOnRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_STOP_DISPLAY_ON_RX_RECTANGLE, pMoreInfo));
			object[] PostStopDisplayOnRxRectangleParms = null;
			PostStopDisplayOnRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderStopDisplayOnRxRectangle(OnPostStopDisplayOnRxRectangle), PostStopDisplayOnRxRectangleParms);
		}

		public virtual unsafe void OnMsgConnectToRectangle(s_QS_MoreInfoConnectToRectangle* pMoreInfo)
		{
			s_QS_MoreInfoConnectToRectangle* pOriginalMoreInfo = (s_QS_MoreInfoConnectToRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_CONNECT_TO_RECTANGLE, pMoreInfo));
			object[] PostConnectToRectangleParms = null;
			PostConnectToRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderConnectToRectangle(OnPostConnectToRectangle), PostConnectToRectangleParms);
		}

		public virtual unsafe void OnMsgClearFrameFromRxRectangle(s_QS_MoreInfoClearFrameFromRxRectangle* pMoreInfo)
		{
			s_QS_MoreInfoClearFrameFromRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoClearFrameFromRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_CLEAR_FRAME_FROM_RX_RECTANGLE, pMoreInfo));
			object[] PostClearFrameFromRxRectangleParms = null;
			PostClearFrameFromRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderClearFrameFromRxRectangle(OnPostClearFrameFromRxRectangle), PostClearFrameFromRxRectangleParms);
		}

		public virtual unsafe void OnMsgMonitorStopped(s_QS_MoreInfoMonitorStopped* pMoreInfo)
		{
			s_QS_MoreInfoMonitorStopped* pOriginalMoreInfo = (s_QS_MoreInfoMonitorStopped*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_MONITOR_STOPPED, pMoreInfo));
			object[] PostMonitorStoppedParms = null;
			PostMonitorStoppedParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderMonitorStopped(OnPostMonitorStopped), PostMonitorStoppedParms);
		}

		public virtual unsafe void OnMsgDisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* pMoreInfo)
		{
			s_QS_MoreInfoDisplayTextOnRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoDisplayTextOnRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_TEXT_ON_RX_RECTANGLE, pMoreInfo));
			object[] PostDisplayTextOnRxRectangleParms = null;
			PostDisplayTextOnRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderDisplayTextOnRxRectangle(OnPostDisplayTextOnRxRectangle), PostDisplayTextOnRxRectangleParms);
		}

		public virtual unsafe void OnMsgPing(s_QS_MoreInfoPing* pMoreInfo)
		{
			// When m_pRecorder is null the ping is dropped silently: nothing is copied, queued or
			// raised.
			if (m_pRecorder != null)
			{
				s_QS_MoreInfoPing* pOriginalMoreInfo = (s_QS_MoreInfoPing*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_PING, pMoreInfo));
				object[] PostPingParms = null;
				PostPingParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
				this.BeginInvoke(new RecorderPing(OnPostPing), PostPingParms);
			}
		}

		public virtual void OnMsgRegisterRx(e_QS_RESULT eResult)
		{
			object[] PostRegisterRxParms = null;
			PostRegisterRxParms = new object[] { (Int32)eResult };
			this.BeginInvoke(new RecorderRegisterRx(OnPostRegisterRx), PostRegisterRxParms);
		}

		public virtual unsafe void OnMsgGetVmcConfiguration(e_QS_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo)
		{
			s_QS_MoreInfoGetVmcConfiguration* pOriginalMoreInfo = (s_QS_MoreInfoGetVmcConfiguration*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_GET_VMC_CONFIGURATION, pMoreInfo));
			object[] PostGetVmcConfigurationParms = null;
			PostGetVmcConfigurationParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderGetVmcConfiguration(OnPostGetVmcConfiguration), PostGetVmcConfigurationParms);
		}

		public virtual unsafe void OnMsgDisplayTextSettings(s_QS_MoreInfoDisplayTextSettings* pMoreInfo)
		{
			s_QS_MoreInfoDisplayTextSettings* pOriginalMoreInfo = (s_QS_MoreInfoDisplayTextSettings*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_TEXT_SETTINGS, pMoreInfo));
			object[] PostDisplayTextSettingsParms = null;
			PostDisplayTextSettingsParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderDisplayTextSettings(OnPostDisplayTextSettings), PostDisplayTextSettingsParms);
		}

		public virtual unsafe void OnMsgChangeMaskStateOnRxRectangle(s_QS_MoreInfoChangeMaskStateOnRxRectangle* pMoreInfo)
		{
			s_QS_MoreInfoChangeMaskStateOnRxRectangle* pOriginalMoreInfo = (s_QS_MoreInfoChangeMaskStateOnRxRectangle*)(m_pRecorder->CopyMoreInfo((UInt32)e_QS.QS_MSG_CHANGE_MASK_STATE_ON_RX_RECTANGLE, pMoreInfo));
			object[] PostChangeMaskStateOnRxRectangleParms = null;
			PostChangeMaskStateOnRxRectangleParms = new object[] { new System.IntPtr(pOriginalMoreInfo) };
			this.BeginInvoke(new RecorderChangeMaskStateOnRxRectangle(OnPostChangeMaskStateOnRxRectangle), PostChangeMaskStateOnRxRectangleParms);
		}

		/// <summary>
		/// Runs on the control's thread via BeginInvoke; result-only handlers such as this one,
		/// OnPostTerminate and OnPostRegisterRx have no structure to release.
		/// </summary>
		private void OnPostInitialize(e_QS_RESULT eResult)
		{
			raise_OnRecorderInitialized(eResult);
		}

		private void OnPostTerminate(e_QS_RESULT eResult)
		{
			raise_OnRecorderTerminated(eResult);
		}

		private unsafe void OnPostStartDisplayOnRxRectangle(s_QS_MoreInfoStartDisplayOnRxRectangle* pMoreInfo)
		{
			raise_OnRecorderStartDisplayOnRxRectangle(pMoreInfo);
			// Release comes after the event so every subscriber sees the structure first, and it
			// uses the same message id that was used when the structure was copied.
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_START_DISPLAY_ON_RX_RECTANGLE, pMoreInfo);
		}

		private unsafe void OnPostStopDisplayOnRxRectangle(s_QS_MoreInfoStopDisplayOnRxRectangle* pMoreInfo)
		{
			// Exceptions thrown by subscribers are caught here, so execution still reaches
			// ReleaseMoreInfo below instead of unwinding out of the queued call.
			try
			{
				raise_OnRecorderStopDisplayOnRxRectangle(pMoreInfo);
			}
			catch (Exception ex)
			{
				// Logs the message and then the stack trace as two error-level lines, each with
				// zero timestamp, sequence and context and no component, the same form OdsLogger
				// uses when it has no debug entity.
				Module1.ODS_BASIC((UInt32)e_QS_ERROR.QS_ERROR, "CqwRecorder::OnPostStopDisplayOnRxRectangle - Exception: " + ex.Message + "\n", 0, 0u, 0, null);
				Module1.ODS_BASIC((UInt32)e_QS_ERROR.QS_ERROR, "CqwRecorder::OnPostStopDisplayOnRxRectangle - StackTrace: " + ex.StackTrace + "\n", 0, 0u, 0, null);
			}
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_STOP_DISPLAY_ON_RX_RECTANGLE, pMoreInfo);
		}

		private unsafe void OnPostConnectToRectangle(s_QS_MoreInfoConnectToRectangle* pMoreInfo)
		{
			raise_OnRecorderConnectToRectangle(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_CONNECT_TO_RECTANGLE, pMoreInfo);
		}

		private unsafe void OnPostClearFrameFromRxRectangle(s_QS_MoreInfoClearFrameFromRxRectangle* pMoreInfo)
		{
			raise_OnRecorderClearFrameFromRxRectangle(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_CLEAR_FRAME_FROM_RX_RECTANGLE, pMoreInfo);
		}

		private unsafe void OnPostMonitorStopped(s_QS_MoreInfoMonitorStopped* pMoreInfo)
		{
			raise_OnRecorderMonitorStopped(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_MONITOR_STOPPED, pMoreInfo);
		}

		private unsafe void OnPostDisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* pMoreInfo)
		{
			raise_OnRecorderDisplayTextOnRxRectangle(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_TEXT_ON_RX_RECTANGLE, pMoreInfo);
		}

		private unsafe void OnPostPing(s_QS_MoreInfoPing* pMoreInfo)
		{
			raise_OnRecorderPing(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_PING, pMoreInfo);
		}

		private void OnPostRegisterRx(e_QS_RESULT eResult)
		{
			raise_OnRecorderRegisterRx(eResult);
		}

		private unsafe void OnPostGetVmcConfiguration(s_QS_MoreInfoGetVmcConfiguration* pMoreInfo)
		{
			raise_OnRecorderGetVmcConfiguration(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_GET_VMC_CONFIGURATION, pMoreInfo);
		}

		/// <summary>
		/// Releases only the more-info structure after subscribers run; hFrame is passed through
		/// untouched.
		/// </summary>
		private unsafe void OnPostDisplayFrameOnRxRectangle(s_QS_MoreInfoDisplayFrameOnRxRectangle* pMoreInfo, s_QS_Frame* hFrame)
		{
			raise_OnRecorderDisplayFrameOnRxRectangle(pMoreInfo, hFrame);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_FRAME_ON_RX_RECTANGLE, pMoreInfo);
		}

		private unsafe void OnPostDisplayTextSettings(s_QS_MoreInfoDisplayTextSettings* pMoreInfo)
		{
			raise_OnRecorderDisplayTextSettings(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_DISPLAY_TEXT_SETTINGS, pMoreInfo);
		}

		private unsafe void OnPostChangeMaskStateOnRxRectangle(s_QS_MoreInfoChangeMaskStateOnRxRectangle* pMoreInfo)
		{
			raise_OnRecorderChangeMaskStateOnRxRectangle(pMoreInfo);
			m_pRecorder->ReleaseMoreInfo((UInt32)e_QS.QS_MSG_CHANGE_MASK_STATE_ON_RX_RECTANGLE, pMoreInfo);
		}

		/// <summary>
		/// Per-instance native pointer, separate from the shared static m_pRecorder that copies and
		/// releases more-info structures.
		/// </summary>
		protected unsafe CqxRecorder* m_pCqxRecorder;

		/// <summary>
		/// Shared by all instances and by GetCqRecorder; every copy and release of a more-info
		/// structure goes through it, so it must point at a live recorder while messages are being
		/// delivered.
		/// </summary>
		private static unsafe CqRecorder* m_pRecorder;

		/// <summary>
		/// With disposing true, DestroyRecorder runs first and the finally block still calls
		/// base.Dispose(true) if it throws; on the finalizer path (disposing false) DestroyRecorder
		/// is skipped and only the base control is disposed.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DestroyRecorder();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Sets the shared pointer to null once for the type, before any instance or GetCqRecorder
		/// call can use it.
		/// </summary>
		static unsafe CqwRecorder()
		{
			m_pRecorder = (CqRecorder*)0;
		}

	}
}
