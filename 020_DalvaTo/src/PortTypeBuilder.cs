namespace DalvaTo
{
	// NOTE:
	// This gives the hardware i-o port / port type that the device is connected to.
	// This is the port on the unit that the device is connected to.
	internal static class PortTypeBuilder
	{
        // REQUIRED:
        // Convert native to managed
		public static MqsPortType ToManaged(e_QS_PortType v) 
		{
			// A numeric cast with no validation.
			MqsPortType r = (MqsPortType)v;
			return r;
		}

        // REQUIRED:
        // Convert managed back to native
        public static e_QS_PortType ToNative(MqsPortType v)
        {
            // Both enums must share their numbers.
            e_QS_PortType r = (e_QS_PortType)v;
            return r;
        }
    }
}
