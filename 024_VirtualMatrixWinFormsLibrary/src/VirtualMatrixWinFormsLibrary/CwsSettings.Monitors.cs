using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>The monitors layout as the VMC of this process keeps it (the macro editor checks its monitors against it).</summary>
    public partial class CwsSettings
    {
        public MQS_RESULT GetMonitorsSettings(ref CwsMonitorSettings[] aSettings)
        {
            return CqsVmcManager.Instance().DBSettingsManager.GetMonitorsSettings(ref aSettings);
        }
    }
}
