namespace DalvaTo
{
	// NOTE:
	// States of control controlled activities as also of camera activities (they differ only in
	// with respect to the values a device responds to the DalvaTo DLL.
	internal static class StatusStateBuilder
	{
        // REQUIRED: Convert native 
		public static MqsStatusState ToManaged(e_QS_StatusState v)
		{
			// A numeric cast. Out-of-range native states pass through unchecked.
			MqsStatusState r = (MqsStatusState)v;
			return r;
		}

        // REQUIRED: Convert managed back to native
        public static e_QS_StatusState ToNative(MqsStatusState v) 
		{
			// The managed and native numbering must stay aligned.
			e_QS_StatusState r = (e_QS_StatusState)v;
			return r;
		}
    }
}
