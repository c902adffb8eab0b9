using System;

namespace LorraVel.VirtualMatrix
{
    // The settings records that the VMC keeps for its clients: one per monitor of the layout, the recording
    // site, one per text item. The recording-site and text records are copied whole; no field of theirs is read by name.
    // A monitor's record holds what the layout editor places and names (024's VirtualMatrixMonitor.MonitorData).
    [Serializable]
    public class CwsMonitorSettings
    {
        public string rxName;
        public string monitorName;
        public System.Drawing.Point layoutLocation;
        public LorraVel.ManagedUtil.MQS_DeviceAddressBuffer devAddr;
        public UInt32 secondaryId;
        public bool bAllowStreamOverMacro;
        public bool bIsForAlarmDisplay;
        public bool bAutoAlarmSwitch;
        public bool bAllowAutoQuadSwitch;
        public bool bLocalAccess;
        public LorraVel.ManagedUtil.MQS_MonitorMode Mode;
    }

    [Serializable]
    public class CwsRecordingSiteSettings
    {
    }

    [Serializable]
    public class CwsTextSettings
    {
    }
}
