using System.Runtime.InteropServices;

/// <summary>
/// The fixed size of 51636 bytes makes the struct occupy that much memory even with no fields, so
/// native code sees a buffer of exactly this length.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 51636)]
public struct CqxRecorder
{
	/// <summary>
	/// Callbacks receive raw pointers into reply data; an implementation must copy what it needs
	/// before returning and must not keep the pointer.
	/// </summary>
	public interface IRecorder
	{
		/// <summary>
		/// result from connection establishment
		/// </summary>
		void OnInitialize(e_QS_RESULT eResult);

		/// <summary>
		/// result from connection termination
		/// </summary>
		void OnTerminate(e_QS_RESULT eResult);

		/// <summary>
		/// StartDisplayOnRxRectangle action reply
		/// </summary>
		unsafe void OnMsgStartDisplayOnRxRectangle(s_QS_MoreInfoStartDisplayOnRxRectangle* pMoreInfo);

		/// <summary>
		/// StopDisplayOnRxRectangle action reply
		/// </summary>
		unsafe void OnMsgStopDisplayOnRxRectangle(s_QS_MoreInfoStopDisplayOnRxRectangle* pMoreInfo);

		/// <summary>
		/// ClearFrameFromRxRectangle action reply
		/// </summary>
		unsafe void OnMsgClearFrameFromRxRectangle(s_QS_MoreInfoClearFrameFromRxRectangle* pMoreInfo);

		/// <summary>
		/// MonitorStopped message
		/// </summary>
		unsafe void OnMsgMonitorStopped(s_QS_MoreInfoMonitorStopped* pMoreInfo);

		/// <summary>
		/// DisplayTextOnRxRectangle action reply
		/// </summary>
		unsafe void OnMsgDisplayTextOnRxRectangle(s_QS_MoreInfoDisplayTextOnRxRectangle* pMorInfo);

		/// <summary>
		/// Ping message received
		/// </summary>
		unsafe void OnMsgPing(s_QS_MoreInfoPing* pMorInfo);

		/// <summary>
		/// RegisterRx action reply
		/// </summary>
		void OnMsgRegisterRx(e_QS_RESULT eResult);

		/// <summary>
		/// GetVmcConfiguration action reply
		/// </summary>
		unsafe void OnMsgGetVmcConfiguration(e_QS_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMorInfo);

		/// <summary>
		/// DisplayFrameOnRxRectangle action reply
		/// </summary>
		unsafe void OnMsgDisplayFrameOnRxRectangle(s_QS_MoreInfoDisplayFrameOnRxRectangle* pMorInfo);

		/// <summary>
		/// GetDisplayTextSettings action reply
		/// </summary>
		unsafe void OnMsgDisplayTextSettings(s_QS_MoreInfoDisplayTextSettings* pMoreInfo);
	}
}
