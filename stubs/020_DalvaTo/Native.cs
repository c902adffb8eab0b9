// Stand-in for DalvaTo's second set of bridge functions to the native SDK (database and device
// groups), forwarding to the SDK stand-in (QsApi).
internal static unsafe class Native
{
    public static void CqDatabase_dtor(CqxiDatabase* p) { QsApi.Release(p); }
    public static void CqDeviceGroups_dtor(CqxiDeviceGroups* p) { QsApi.Release(p); }
    public static uint CqDeviceGroups_GetGroupNumDevices(CqxDeviceGroups* p) { return p->numDevices; }
}
