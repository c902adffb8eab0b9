namespace DalvaTo
{
	// NOTE:
	// Defines the type of the application in a message. Setting the app type is to inform other applications
	// which application sent the message.
	// This is used for example to filter messages depending on their origin.
	internal static class ApplicationTypeBuilder
	{
        // REQUIRED:
        // Convert native to managed
        public static MqsApplicationType ToManaged(e_QS_ApplicationType v)
		{
			// A numeric cast with no range check, so values outside the managed enum are carried
			// through unchanged.
			MqsApplicationType r = (MqsApplicationType)v;
			return r;
		}

        // REQUIRED:
        // Convert managed back to native
        public static e_QS_ApplicationType ToNative(MqsApplicationType vv) 
		{
			// Correct only while managed and native members keep identical numbers.
			e_QS_ApplicationType r = (e_QS_ApplicationType)vv;
			return r;
		}
    }
}
