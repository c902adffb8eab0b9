using System;

namespace LorraVel.VirtualMatrix
{
    // The settings records that the VMC keeps for its clients: one per monitor of the layout, the recording
    // site, one per text item.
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
        // The site that records what the VMC shows (the manual-record dialog's choice).
        public string siteName;
        public LorraVel.ManagedUtil.MQS_SiteType siteType;
        public LorraVel.ManagedUtil.MQS_SiteIDBuffer siteId;
    }

    [Serializable]
    public class CwsTextSettings
    {
        // Whether a text of this type is shown on the monitors, and for how long (unlimited, or nDurationSeconds).
        public LorraVel.ManagedUtil.MQS_TextType eTextType;
        public bool bDisplay;
        public bool bUnlimited;
        public uint nDurationSeconds;
    }

    // A recording to show on a monitor rectangle: the camera, the site (assistant) whose database holds
    // it, that database, and the monitor and rectangle.
    [Serializable]
    public class CwsPlaybackItem
    {
        public LorraVel.ManagedUtil.MQS_DeviceAddressBuffer devAddr;
        public LorraVel.ManagedUtil.MQS_SiteAddressBuffer pAssistant;
        public LorraVel.ManagedUtil.MQS_DBInformationBuffer pDbInfo;
        public LorraVel.ManagedUtil.MQS_MonitorAndRectBuffer pMonitorAndRect;
    }
}
