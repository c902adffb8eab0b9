namespace DalvaTo
{
    // NOTE:
    // These flags specifies the kind of device status the application is interested in.
    // The DalvaTo DLL send events on to the relevant applications based on these flags.
    // The status event are sent based on a device address. Setting the flag to AllDevices
    // will send status events from all device on all site, while setting it to SpecificDevice
    // expects a specific device address in a subsequent parameter.
    // The flags can also be set to AllCameras, AllMicrophones and AllOtherDevices giving the
    // application for example a chance to receive all status events for all camera on all sites.
    // The flags can be combined however, resultig in receiving multi-type status events.
    internal static class StatusEventFlagsBuilder
    {
        // REQUIRED: Convert native 
        public static MqsStatusEventFlags ToManaged(uint v)
        {
            // A bitwise reinterpretation, so combined flags survive intact. For example, a native
            // 0x3 becomes two set flags.
            MqsStatusEventFlags r = (MqsStatusEventFlags)v;
            return r;
        }

        // REQUIRED: Convert managed back to native
        public static uint ToNative(MqsStatusEventFlags vv)
        {
            // Returns the raw bits so combined flags reach the native side unchanged.
            uint r = (uint)vv;
            return r;
        }
    }
}
