namespace DalvaTo
{
    // NOTE:
    // DeviceStatus informs the application about the device current status. When registering a device
    // "direct callback", or when deviceEventType in a media format event is set to "MqsDeviceEventType:DeviceStatusChanged"
    // the event callback function can find related device state information in this structure.
    public sealed unsafe class MqsDeviceStatus
    {
        // REQUIRED:
        // Tells what has happened to the device (new, changed etc), if set to NoInformation, please ignore this structure. In this case DalvaTo
        // choose to report the watchdog.
        public MqsWhatHappened whatHappened;

        // REQUIRED:
        // True if we got a device name and current state back from the device
        public bool isDeviceInfoSet;

        // NOT USED YET:
        // This is filled in with up to 255 characters, all characters outside this range are removed
        public string name;

        // REQUIRED:
        // The current state of the camera, see the eQs_ActivityState struct above
        public MqsActivityState currentState;

        // REQUIRED:
        // True if a device is HW connected
        public bool isDeviceConnected;

        // REQUIRED:
        // The camera system of the device, see the eQs_CameraSystem struct above for the possible values
        public MqsCameraSystem cameraSystem;

        // REQUIRED:
        // True if the device if Pan, Tilt, Zoom capable
        public bool isPTZ;

        // REQUIRED:
        // This is true if the device is recording (not just if the device has been requested to record)
        public MqsStatusState eRecordingGUI;

        // REQUIRED:
        // This is true if the device is recording (not just if the device has been requested to record)
        public MqsStatusState eRecording;

        // REQUIRED:
        // This device to see it's view mode: image, ptz, switcher or not at all, see the eQs_StatusState struct above
        public MqsStatusState eViewing;

        // REQUIRED:
        // A number in the range 0 - 4095 (12 bits) that represents the current zoom position in the device (or -1 == QS_SIGNED_NOT_SET if the device does not have a zoom),
        public uint nZoom;

        // REQUIRED:
        // A number in the range 0 - 4095 (12 bits) that represents the current paned position in the device (or -1 == QS_SIGNED_NOT_SET if the device does not have a pan),
        public uint nPan;

        // REQUIRED:
        // A number in the range 0 - 4095 (12 bits) that represents the current tilt position in the device (or -1 == QS_SIGNED_NOT_SET if the device does not have an tilt).
        public uint nTilt;

        // REQUIRED:
        // This constructor creates instance of device status
        public unsafe MqsDeviceStatus(s_QS_MoreInfoDeviceStatus* pDeviceInfo)
        {
            // A null pointer leaves every field at its default instead of throwing.
            if (pDeviceInfo == null) return;
            whatHappened = WhatHappenedBuilder.ToManaged((e_QS_WhatHappened)(*(int*)pDeviceInfo));
            isDeviceInfoSet = ((*(bool*)((byte*)pDeviceInfo + 4)));
            // The name buffer spans offsets 8 to 263.
            name = new string((sbyte*)((byte*)pDeviceInfo + 8));
            currentState = ActivityStateBuilder.ToManaged((e_QS_ActivityState)(*(int*)((byte*)pDeviceInfo + 264)));
            isDeviceConnected = ((*(bool*)((byte*)pDeviceInfo + 268)));
            cameraSystem = CameraSystemBuilder.ToManaged((e_QS_CameraSystem)(*(int*)((byte*)pDeviceInfo + 272)));
            isPTZ = ((*(bool*)((byte*)pDeviceInfo + 276)));
            eRecordingGUI = StatusStateBuilder.ToManaged((e_QS_StatusState)(*(int*)((byte*)pDeviceInfo + 280)));
            eRecording = StatusStateBuilder.ToManaged((e_QS_StatusState)(*(int*)((byte*)pDeviceInfo + 284)));
            eViewing = StatusStateBuilder.ToManaged((e_QS_StatusState)(*(int*)((byte*)pDeviceInfo + 288)));
            // The values are copied as unsigned, so a native -1 arrives as 4294967295.
            nZoom = *(uint*)((byte*)pDeviceInfo + 292);
            nPan = *(uint*)((byte*)pDeviceInfo + 296);
            nTilt = *(uint*)((byte*)pDeviceInfo + 300);
        }
    }
}
