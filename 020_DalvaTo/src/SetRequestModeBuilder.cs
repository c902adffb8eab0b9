namespace DalvaTo
{
	// NOTE:
	// Set request bindings can be in one of the two modes: with or without jump authorization.
	// The value defines the mode.
	internal static class SetRequestModeBuilder
	{
        // REQUIRED: Convert native 
		public static MqsSetRequestMode ToManaged(e_QS_SetRequest v)
		{
			// A value-preserving cast. Unknown modes are not rejected.
			MqsSetRequestMode r = (MqsSetRequestMode)v;
			return r;
		}

        // REQUIRED: Convert managed back to native
        public static e_QS_SetRequest ToNative(MqsSetRequestMode v)
        {
            // Both enums must keep the same numbering.
            e_QS_SetRequest r = (e_QS_SetRequest)v;
            return r;
        }
    }
}
