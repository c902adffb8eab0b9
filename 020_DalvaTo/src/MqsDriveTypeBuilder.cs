namespace DalvaTo
{
	// NOTE:
	// This enumeration defines the different drive types on a server.
	internal static class MqsDriveTypeBuilder
	{
		/// <summary>
		/// Plain casts in both directions. The numbering must match.
		/// </summary>
		public static MqsDriveType ToManaged(e_QS_DriveType v) 
		{
			MqsDriveType r = (MqsDriveType)v;
			return r;
		}
        /// <summary>
        /// No validation of the managed value.
        /// </summary>
        public static e_QS_DriveType ToNative(MqsDriveType v)
        {
            e_QS_DriveType r = (e_QS_DriveType)v;
            return r;
        }
    }
}
