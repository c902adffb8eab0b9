using System;
using LorraVel.ManagedUtil;

namespace LorraVel.VirtualMatrix
{
    // The remote face of the VMC's database settings ("CqsRemoteDBSettingsManager" on the
    // VMC_RemoteSettings TCP channel): each call goes to the VMC manager of this process.
    public partial class CqsRemoteDBSettingsManager : MarshalByRefObject
    {
        public MQS_RESULT GetMonitorsLayoutSettingsForUpdate(ref CwsMonitorSettings[] settings, ref int userKey)
        {
            return CqsVmcManager.Instance().GetMonitorsSettingsForUpdate(ref settings, ref userKey);
        }

        public MQS_RESULT SetMonitorsLayoutSettings(CwsMonitorSettings[] settings, int key)
        {
            return CqsVmcManager.Instance().SetMonitorsSettings(settings, key);
        }

        public MQS_RESULT CancelMonitorsLayoutLock(int key)
        {
            return CqsVmcManager.Instance().CancelMonitorsSettingsUpdate(key);
        }
    }
}
