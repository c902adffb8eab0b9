using System.Linq;

// Stand-in for the native SDK's device-group requests (see QsApi.cs): a group found by name makes
// its devices readable by index.
public static unsafe partial class QsApi
{
    public static bool DeviceGroups_GetByName(CqxDeviceGroups* p, string name, ResultReply reply)
    {
        return Object_Request(p, s =>
        {
            QsSystem.Group group = QsSystem.Groups.FirstOrDefault(g => g.Name == name);
            if (group == null) { p->numDevices = 0; return e_CQ_RESULT.eCQ_NOT_FOUND; }
            s.Group = group;
            p->numDevices = (uint)group.Devices.Count;
            return e_CQ_RESULT.isS_OK;
        }, reply);
    }

    /// <summary>The device at the index of the group found last, or false.</summary>
    public static bool DeviceGroups_GetDevice(CqxDeviceGroups* p, uint index, s_QS_DeviceAddress* pDev, out string name)
    {
        DeviceState state = Device_GetState(p);
        name = null;
        if (state == null || state.Group == null || index >= state.Group.Devices.Count) return false;
        QsSystem.Device dev = state.Group.Devices[(int)index];
        PutDevice(pDev, dev);
        name = dev.Name;
        return true;
    }
}
