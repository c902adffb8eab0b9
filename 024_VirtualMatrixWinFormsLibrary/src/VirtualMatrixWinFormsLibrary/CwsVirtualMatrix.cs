using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's command service, in process: each call goes to the VMC manager of this process
    /// (023's CqsVmcManager) through its settings face.
    /// </summary>
    public class CwsVirtualMatrix
    {
        public MQS_RESULT GetMonitorState(MQS_DeviceAddressBuffer devAddress, ref CwsMonitorState monitorState)
        {
            return new CqsRemoteDBSettingsManager().GetMonitorState(devAddress, ref monitorState);
        }
    }
}
