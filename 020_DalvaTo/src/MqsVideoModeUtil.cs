namespace DalvaTo
{
	// NOTE:
	// This static class is used to to create managed value and to generate some special flags.
    public static class MqsVideoModeUtil
    {
        // REQUIRED:
        // This is NOT USED YET, but also need to have a place holder for all used static methods at least
        public static bool IsFull(MqsVideoMode v) 
		{
            // True whenever the Full bit is set, even if other bits are set as well.
            bool r = ((ToNative(v) & (uint)MqsVideoMode.Full) != 0);
            return r;
		}

        // REQUIRED:
        // This is NOT USED YET, but also need to have a place holder for all used static methods at least
        public static bool IsNormal(MqsVideoMode v) 
		{
            // A bit test like IsFull, so both can be true at once.
            bool r = ((ToNative(v) & (uint)MqsVideoMode.Normal) != 0);
            return r;
		}

        // REQUIRED: This method must be implemented for ALL raw types used to convers between .NET and C
		internal static MqsVideoMode ToManaged(uint v) 
		{
			// A raw bit cast, so combined modes are preserved.
			MqsVideoMode r = (MqsVideoMode)v;
			return r;
		}

		internal static uint ToNative(MqsVideoMode v)
		{
			// Returns the raw bits unchanged.
			uint r = (uint)v;
			return r;
		}
    }
}
