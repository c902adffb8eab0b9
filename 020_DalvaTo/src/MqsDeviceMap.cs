using System;

namespace DalvaTo
{
    // NOTE:
    // This structure corresponds to eDeviceMap structure in vconstreams.h. Calls to
    // QS_GetSiteDeviceMap will return an pointer to this extended structure enabling the application to
    // read all devices on a Control Server from all site even though the site is offline.
    // Calls to QS_GetDeviceMap and QS_GetSiteDeviceMap will just return a pointer to a simple
    // device map. Therefore these calls should always contain instances of this extended structure. By
    // retrieving auxiliary information about a site, the pointer used to retrieve the device information can
    // be retrieved on this struct.
    public class MqsDeviceMap
    {
        // REQUIRED:
        // All device in the list as in eDeviceMap
        public MqsDevice[] devices;

        // REQUIRED:
        // This device map is for a remote system site ID that has sent this device map. 
        // When using this info to send to QS_EditSite, make sure that the struct eSite also has the ID filed set. See mqssite.h description.
        public MqsSiteID siteID;

        // REQUIRED:
        // This device map is for a remote system site Type that has sent this device map. 
        // When using this info to send to QS_EditSite, make sure that the struct eSite also has the site type set. See vconssite.h description.
        public MqsSiteType siteType;

        // NOT USED YET:
        // The version of the hardware for this site. If the type of sub system does not have different hardware versions, then
        // this value will always be 0 (QS_UNSIGNED_NOT_SET).
        public uint siteHwVersion;

        // NOT USED YET:
        // Valid number of controls for this system.  This value can also have the QS_UNSIGNED_NOT_SET, in this
        // case it means that DalvaTo do not know how many controls this system can have.
        public uint numberOfControls;

        // REQUIRED:
        // This bitmap set is the types of cameras that the current site is capable of of having connected.
        // This means that this is dependent on what is installed into the system and not respecting user rights
        public uint deviceTypeBits;

        // REQUIRED:
        // This bitmap set is the types of cameras that the are currently connected on the current system site.
        // This means that this is dependent on what is installed that the current user has rights to own
        public uint connectedDeviceTypeBits;

        // REQUIRED:
        // This bitmap set are the cameras that the user is connected to see on the current system.
        public uint authorizedDeviceTypeBits;

        /// <summary>
        /// Copies the device array from the native map. The count is at offset 4, the array
        /// pointer (32 bits) at 8, and the site ID and type at 12 and 20.
        /// </summary>
        internal unsafe MqsDeviceMap(s_QS_DeviceMap* pDeviceMap)
        {
            // A negative count makes the array allocation throw. A count of zero gives an empty
            // array.
            devices = new MqsDevice[*(int*)((byte*)pDeviceMap + 4)];
            for (uint c = 0;
                    c < (uint)(*(int*)((byte*)pDeviceMap + 4));
                    ++c
                )
            {
                // Indexes each device by a 472-byte stride from the native array pointer. For
                // example, device 2 starts at base + 944.
                devices[c] = new MqsDevice((s_QS_Device*)((byte*)(*(int*)((byte*)pDeviceMap + 8)) + (int)c * 472));
            }
            siteID = new MqsSiteID((s_QS_SiteID*)((byte*)pDeviceMap + 12));
            siteType = new MqsSiteType((e_QS_SiteType)(*(int*)((byte*)pDeviceMap + 20)));
            siteHwVersion = *(uint*)((byte*)pDeviceMap + 24);
            numberOfControls = *(uint*)((byte*)pDeviceMap + 28);
            deviceTypeBits = *(uint*)((byte*)pDeviceMap + 32);
            connectedDeviceTypeBits = *(uint*)((byte*)pDeviceMap + 36);
            authorizedDeviceTypeBits = *(uint*)((byte*)pDeviceMap + 40);
        }
    }
}
