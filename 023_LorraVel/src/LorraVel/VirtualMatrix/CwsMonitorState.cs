using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
    // The state of one monitor as the VMC reports it to a client: what is displayed on it and whether the
    // workstation uses it locally.
    [System.Serializable]
    public class CwsMonitorState
    {
        public MQS_DisplayOnMonitorBuffer[] aMonitorDisplays;
        public bool bIsUsedLocaly;
    }

    public partial class CqsRemoteDBSettingsManager
    {
        public MQS_RESULT GetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState)
        {
            return CqsVmcManager.Instance().GetMonitorState(devAddress, ref monitorState);
        }
    }

    public partial class CqsVmcManager
    {
        internal unsafe MQS_RESULT GetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState)
        {
            s_QS_DeviceAddress devAddr;
            devAddress.Extract(&devAddr);
            if (m_pMonitorsManager.FindMonitor(&devAddr) == null)
            {
                monitorState = null;
                return MQS_RESULT.MQS_NOTFOUND;
            }
            monitorState = new CwsMonitorState();
            return MQS_RESULT.MQS_OK;
        }
    }
}
