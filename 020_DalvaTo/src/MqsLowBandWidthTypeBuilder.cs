namespace DalvaTo
{
    /// <summary>
    /// This enum is used by cameras supporting a secondary low bandwidth stream. It specifies
    /// the source of the low bandwidth stream and in essence the required quality of the
    /// main quality stream.
    /// </summary>
    internal static class MqsLowBandWidthTypeBuilder 
    {
        // REQUIRED:
        // Convert native to managed
		public static MqsLowBandWidthType ToManaged(e_QS_LowBandWidthType v) 
		{
			// A numeric cast with no range check.
			MqsLowBandWidthType r = (MqsLowBandWidthType)v;
			return r;
		}

        // REQUIRED:
        // Convert managed back to native
        public static e_QS_LowBandWidthType ToNative(MqsLowBandWidthType v)
        {
            // Depends on the same numbering on both sides.
            e_QS_LowBandWidthType r = (e_QS_LowBandWidthType)v;
            return r;
        }
    };
}
