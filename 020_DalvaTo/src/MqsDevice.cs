namespace DalvaTo
{
    // NOTE:
    // This structure corresponds to eDevice structure in eQs_Streams.h. It contains all device properties
    // an application might be interested for the device. Functions QS_GetDeviceMap,
    // QS_GetSiteDeviceMap and QS_GetSiteDeviceMap return a device map containing an array of eDevice
    // structures.
    // The isRotatable field, i.e. autorotate, has been deleted but should be obtained using
    // QS_IsRotatable instead.
    // The isRotating field has also been deleted but should be obtained using QS_IsRotating instead.
    // The isRotatable and isRotating fields should be used together.
    // Using the QS_DeleteDevice functionality the application can delete for example a connection
    // between a camera and a site (an indirectly connected device). In normal circumstanses DalvaTo
    // looks after devices that becomes indirectly unconfigured, e.g. after a configuration on the Control
    // Server. However this functionality allows the application to directly remove such device. Such
    // functionality will however remove the device, and a setting of for example PTZ will not work
    // until a configuration has been done on the Control server or the DalvaTo has noticed the
    // removing of the camera.
    public unsafe class MqsDevice
    {
		// Autorecording mode bits
		#region Public constants
		public enum RectMode
		{
			// pixel information should is hold in vconpixdefs.h
			Single = 1, //( QS_RECT_MODE_SINGLE 0x00000001 )
			/// <summary>
			/// The values are bit flags, so they can combine. There is no 4; Nine is 8.
			/// </summary>
			Quad = 2, //( QS_RECT_MODE_QUAD   0x00000002 )
			Nine = 8, //( QS_RECT_MODE_9      0x00000008 )
			Hex = 16 //( QS_RECT_MODE_16     0x00000010 )
		};
		#endregion Public constants

        // REQUIRED:
        // the address of a device
        public MqsDeviceAddress devAddr;
        // REQUIRED:
        // the name of the device
        public string name;

        // REQUIRED:
        // Reported state of the device
        public MqsActivityState activityState;

        // REQUIRED:
        // True if a hardware device is connected 
        public bool isDeviceConnected;

        // REQUIRED:
        // True if device was disabled in Enterprise
        public bool isDeviceDisabled;

        // REQUIRED:
        // True if device is part of a camera views / logical device structure
        public bool isAttachedToControl;

        // REQUIRED:
        // the logical control device address if device is control attached
        public MqsDeviceAddress controlDevAddr;

        // REQUIRED:
        // the current camera system for this device
        public MqsCameraSystem cameraSystem;

        // REQUIRED:
        // whether the device is a PTZ
        public bool isPtz;

        // REQUIRED:
        // whether the device is a zoom device
        public bool isZoom;

        // REQUIRED:
        // Maximum sample rate of this device
        public uint minimumSampleRate;

        // REQUIRED:
        // Maximum sample rate of this device
        public uint maximumSampleRate;

        // REQUIRED:
        // X position of device in monitor
        public uint monitorResolutionX;

        // REQUIRED:
        // Y position of device in monitor
        public uint monitorResolutionY;

        // NOT IMPLEMENTED:
        // The type of video output that the device supports, see the eQs_VideoOutputFlags above
        public uint videoOutputTypesSupported;

        // NOT IMPLEMENTED:
        // The type of video output that the device supports, see the eQs_VideoOutputFlags above
        public RectMode rectModesSupported;

        // NOT IMPLEMENTED:
        // The number of digital video outputs the device can use to multicast over
        public uint numberOfSwitcherVideoOutputs;

        // NOT IMPLEMENTED:
        // If this device is writing with trigger and autorecording flag, if false
        // then audioTxNumber is the current audio device to which the camera listens too
        public bool usingAutoRecordingSettings;

        // NOT IMPLEMENTED:
        // The settings which are used to automatically start a service.
        // For example Video Motion Detection, or when the port is set to normally high.
        // Film is written at the requested FPS when this request is active, else the
        // camera is configured at a lower "keep alive" FPS.
        public MqsFpsRequest autoRecordingFpsRequest;

        // NOT IMPLEMENTED:
        // The settings which are used to automatically start a service.
        // For example Video Motion Detection, or when the port is set to normally high.
        // Film is written at the requested FPS when this request is active, else the
        // camera is configured at a lower "keep alive" FPS.
        public uint autoRecordingQuality;

        // NOT IMPLEMENTED:
        // The settings which are used to automatically start a service.
        // For example Video Motion Detection, or when the port is set to normally high.
        // Film is written at the requested FPS when this request is active, else the
        // camera is configured at a lower "keep alive" FPS.
        public uint autoRecordingMode;

        // NOT IMPLEED:
        // Some devices does have a VMD area, like i30, display i30, mobile units and a number of single color
        // cameras
        // in case a device have a VMD area it's size is 8 x 6 pixles and this is also declared in vconpixdefs.h
        public uint blockmapSize;
        /// <summary>
        /// Block map dimensions, copied as read with no check against blockmapSize.
        /// </summary>
        public uint numberOfBlocksPerRow;
        public uint numberOfBlocksPerColumn;

        // REQUIRED:
        // Target window size for the device (may be used for third party servers)
        public uint targetWindowWidth;

        // REQUIRED:
        // Target window size for the device (may be used for third party servers)
        public uint targetWindowHeight;

        // REQUIRED:
        // Whether the device can change its FPS (may be used for third party servers)
        public bool canChangeFPS;

        // REQUIRED:
        // The port type of the device (e.g. IP camera, relay port)
        public MqsPortType portType;

        /// <summary>
        /// Reads one native device record. Its stride in the device map is 472 bytes, larger than
        /// the last offset read here.
        /// </summary>
        internal MqsDevice(s_QS_Device* pDevice)
        {
            // Each device address is 20 bytes: the name starts at 24, and the control address at
            // 300 ends at 320.
            devAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)((byte*)pDevice + 4));
            name = new string((sbyte*)((byte*)pDevice + 24));
            activityState = ActivityStateBuilder.ToManaged((e_QS_ActivityState)(*(int*)((byte*)pDevice + 284)));
            // The bool fields occupy 4-byte slots, but only the first byte of each is read.
            isDeviceConnected = ((*(bool*)((byte*)pDevice + 288)));
            isDeviceDisabled = ((*(bool*)((byte*)pDevice + 292)));
            isAttachedToControl = ((*(bool*)((byte*)pDevice + 296)));
            controlDevAddr = new MqsDeviceAddress((s_QS_DeviceAddress*)((byte*)pDevice + 300));
            cameraSystem = CameraSystemBuilder.ToManaged((e_QS_CameraSystem)(*(int*)((byte*)pDevice + 320)));
            isPtz = ((*(bool*)((byte*)pDevice + 324)));
            isZoom = ((*(bool*)((byte*)pDevice + 328)));
            minimumSampleRate = *(uint*)((byte*)pDevice + 332);
            maximumSampleRate = *(uint*)((byte*)pDevice + 336);
            monitorResolutionX = *(uint*)((byte*)pDevice + 340);
            monitorResolutionY = *(uint*)((byte*)pDevice + 344);
            videoOutputTypesSupported = *(uint*)((byte*)pDevice + 348);
            rectModesSupported = (RectMode)(*(int*)((byte*)pDevice + 352));
            numberOfSwitcherVideoOutputs = *(uint*)((byte*)pDevice + 356);
            usingAutoRecordingSettings = ((*(bool*)((byte*)pDevice + 360)));
            // The fps request is 16 bytes, from 364 to 379, including its own size header.
            autoRecordingFpsRequest = new MqsFpsRequest((s_QS_FpsRequest*)((byte*)pDevice + 364));
            autoRecordingQuality = *(uint*)((byte*)pDevice + 380);
            autoRecordingMode = *(uint*)((byte*)pDevice + 384);
            blockmapSize = *(uint*)((byte*)pDevice + 388);
            numberOfBlocksPerRow = *(uint*)((byte*)pDevice + 392);
            numberOfBlocksPerColumn = *(uint*)((byte*)pDevice + 396);
            targetWindowWidth = *(uint*)((byte*)pDevice + 400);
            targetWindowHeight = *(uint*)((byte*)pDevice + 404);
            canChangeFPS = ((*(bool*)((byte*)pDevice + 408)));
            portType = PortTypeBuilder.ToManaged((e_QS_PortType)(*(int*)((byte*)pDevice + 412)));
        }
    }
}
