/*
 * Declares a 16-byte value type with no managed fields and, nested in it, the callback contract
 * for status replies and status events. All but the connection-status callback pair an e_CQ_RESULT
 * with a pointer to a matching more-info structure. Implementations therefore need an unsafe
 * context and read each payload through that pointer.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct CqiGettingStatus
{
    public interface IGettingStatusListener
    {
        unsafe void OnGettingStatusReply(e_CQ_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfo);
        unsafe void OnRecordingStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfo);
        unsafe void OnSiteStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfo);
        /// <summary>
        /// The only callback here with two pointers: a device address comes alongside the device
        /// status more-info.
        /// </summary>
        unsafe void OnDeviceStatusEvent(e_CQ_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfo);
        unsafe void OnClusterStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoClusterStatus* pMoreInfo);
        unsafe void OnClusterCollectionStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo);
        unsafe void OnControlStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfo);
        unsafe void OnAlarmStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo);
        unsafe void OnSchedulerStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfo);
        unsafe void OnRearPanelSwitcherStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfo);
        unsafe void OnThirdPartyStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfo);
        /// <summary>
        /// No result code is passed here, so the connection state has to be read from pMoreInfo
        /// alone.
        /// </summary>
        unsafe void OnConnectionStatusEvent(s_QS_MoreInfoConnectionStatus* pMoreInfo);
    }
}
