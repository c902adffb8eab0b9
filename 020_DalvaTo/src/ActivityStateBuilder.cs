namespace DalvaTo
{
	// NOTE:
	// DalvaTo DLL device state informs the application about the device activity. When an application
	// wants to control a device it must be in one of the state "NotActive", "PlayMode" or "Recording". Any
	// state conflicting the application task returns an error when calling a set request.
	internal static class ActivityStateBuilder
	{
        // REQUIRED:
        // Convert native to managed
        public static MqsActivityState ToManaged(e_QS_ActivityState v)
        {
            // A numeric cast. Unknown native states are not rejected.
            MqsActivityState r = (MqsActivityState)v;
            return r;
        }

        // REQUIRE:
        // Convert managed back to native
        public static e_QS_ActivityState ToNative(MqsActivityState v)
        {
            // The managed and native numbering must match.
            e_QS_ActivityState r = (e_QS_ActivityState)v;
            return r;
        }
    }
}
