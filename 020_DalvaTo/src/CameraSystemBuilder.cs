namespace DalvaTo
{
	// NOTE:
	// This enum defines the camera type a device represents. The type is used in all device
	// related media states and can e.g. be used to tell the application what type of viewing
	// method it should used. The camera system can also be reported in a "device status event"
	// allowing the application to react on a new camera system.
	internal static class CameraSystemBuilder
	{
        // REQUIRED:
        // Convert native to managed
		public static MqsCameraSystem ToManaged(e_QS_CameraSystem v) 
		{
			// A plain cast with no range check.
			MqsCameraSystem r = (MqsCameraSystem)v;
			return r;
		}

        // REQUIRED:
        // Convert managed back to native
        public static e_QS_CameraSystem ToNative(MqsCameraSystem v)
        {
            // Depends on matching enum numbering.
            e_QS_CameraSystem r = (e_QS_CameraSystem)v;
            return r;
        }
    }
}
