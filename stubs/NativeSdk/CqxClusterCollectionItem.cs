using System.Runtime.InteropServices;

// Stand-in for the native SDK's CqxClusterCollectionItem: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqxClusterCollectionItem
{
    // How the site tree shows a device: by name, name and ID, ID, or ID and name.
    public enum EDeviceDispalyStyle
    {
        INIT_DEVICE_NAME,
        INIT_DEVICE_NAME_ID,
        INIT_DEVICE_ID,
        INIT_DEVICE_ID_NAME
    }
}
