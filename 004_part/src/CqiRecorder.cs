using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Declares no fields, but the fixed Size reserves 51636 bytes, so each copy of this value spans
/// that whole block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size=51636)]
[NativeCppClass]
[UnsafeValueType]
internal struct CqiRecorder
{
  /// <summary>
  /// The two reply methods take only a result code; each event method takes raw pointers and is
  /// declared unsafe.
  /// </summary>
  public interface IRecorderListener
  {
    void OnInitializeReply(e_QS_RESULT eResult);
    void OnTerminateReply(e_QS_RESULT eResult);
    unsafe void OnUserNotifyEvent(s_QS_MoreInfoUserNotify* pNotification);
    unsafe void OnUserNotifyDuringInitializationEvent(s_QS_MoreInfoDuringInitialization* pMoreInfo);
    unsafe void OnNewAlarmEvent(s_QS_MoreInfoAlarm* pmi);
    unsafe void OnNucleusStateChangedEvent(s_QS_MoreInfoNucleusStateChanged* pmi);
    /// <summary>
    /// Only the ping event also receives a session pointer.
    /// </summary>
    unsafe void OnWSPingEvent(s_QS_Session* hSessionID, s_QS_MoreInfoPing* pPing);
    unsafe void OnNeedsRestartApplicationEvent(s_QS_MoreInfoRestartApplication* pmi);
    unsafe void OnNeedsRestartComputerEvent(s_QS_MoreInfoRestartComputer* pmi);
  }
}
