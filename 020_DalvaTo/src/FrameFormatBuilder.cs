namespace DalvaTo
{
    // NOTE:
    // This builder is used to map between managed and native raw type values.
    internal static class FrameFormatBuilder
    {
        internal static MqsFrameFormat ToManaged(e_QS_FrameFormat f) 
		{
			// A plain cast with no validation.
			MqsFrameFormat l = (MqsFrameFormat)f;
			return l;
		}

		internal static e_QS_FrameFormat ToNative(MqsFrameFormat f)
		{
			// The managed and native numbering must match.
			e_QS_FrameFormat l = (e_QS_FrameFormat)f;
			return l;
		}
    }
}
