/*
 * Declares a 51636-byte value type with no managed fields, flagged with UnsafeValueType, and the
 * listener for its lifecycle replies and notifications. The initialize and terminate replies carry
 * an e_QS_RESULT rather than the e_CQ_RESULT used by the other listeners; every other callback
 * receives only pointers to its data.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 51636)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqiRecorder
{
	public interface IRecorderListener
	{
        void OnInitializeReply(e_QS_RESULT eResult);

        void OnTerminateReply(e_QS_RESULT eResult);

        unsafe void OnUserNotifyEvent(s_QS_MoreInfoUserNotify* pNotification);

        unsafe void OnUserNotifyDuringInitializationEvent(s_QS_MoreInfoDuringInitialization* pMoreInfo);

        unsafe void OnNewAlarmEvent(s_QS_MoreInfoAlarm* pmi);

        unsafe void OnNucleusStateChangedEvent(s_QS_MoreInfoNucleusStateChanged* pmi);

        unsafe void OnWSPingEvent(s_QS_Session* hSessionID, s_QS_MoreInfoPing* pPing);
		
        unsafe void OnNeedsRestartApplicationEvent(s_QS_MoreInfoRestartApplication* pmi);
		
        unsafe void OnNeedsRestartComputerEvent(s_QS_MoreInfoRestartComputer* pmi);
	}
}
