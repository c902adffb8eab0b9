namespace DalvaTo
{
	// NOTE:
	// Enumeration to define the state of the Nucleus server.
	internal static class NucleusStateBuilder
	{
        // REQUIRED:
        // Convert native to managed value
		public static MqsNucleusState ToManaged(e_QS_NucleusState v) 
		{
			// Unknown native states pass through as unnamed values.
			MqsNucleusState r = (MqsNucleusState)v;
			return r;
		}

        // REQUIRED:
        // convert native back
		public static e_QS_NucleusState ToNative(MqsNucleusState v)
		{
			// Both enums must keep the same numbers.
			e_QS_NucleusState r = (e_QS_NucleusState)v;
			return r;
		}
    }
}
