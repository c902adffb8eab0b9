using System;

namespace LorraVel.VirtualMatrix
{
    // The settings records that the VMC keeps for its clients: one per monitor of the layout, the recording
    // site, one per text item. The callers copy them whole and read no field by name.
    [Serializable]
    public class CwsMonitorSettings
    {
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
