using System.Runtime.InteropServices;

// Stand-in for the native SDK's CqxClusterCollectionItem: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public unsafe struct CqxClusterCollectionItem
{
    // How the site tree shows a device: by name, ID or both; the INIT_ names are the same styles under their other name.
    public enum EDeviceDispalyStyle
    {
        DEVICE_DISPLAY_STYLE_NAME,
        DEVICE_DISPLAY_STYLE_NAME_ID,
        DEVICE_DISPLAY_STYLE_ID,
        DEVICE_DISPLAY_STYLE_ID_NAME,
        INIT_DEVICE_NAME = DEVICE_DISPLAY_STYLE_NAME,
        INIT_DEVICE_NAME_ID = DEVICE_DISPLAY_STYLE_NAME_ID,
        INIT_DEVICE_ID = DEVICE_DISPLAY_STYLE_ID,
        INIT_DEVICE_ID_NAME = DEVICE_DISPLAY_STYLE_ID_NAME
    }
}
