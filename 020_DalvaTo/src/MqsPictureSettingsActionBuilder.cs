namespace DalvaTo
{
	// NOTE:
	// This enumeration is used to set which direction the picture color correction should be done.
    internal static class MqsPictureSettingsActionBuilder
    {
        // REQUIRED:
        // Convert native to managed
        public static MqsPictureSettingsAction ToManaged(e_QS_PictureSettingsAction v)
        {
            // A numeric cast with no validation.
            MqsPictureSettingsAction r = (MqsPictureSettingsAction)v;
            return r;
        }

        // REQUIRED:
        // Convert managed back to native
        public static e_QS_PictureSettingsAction ToNative(MqsPictureSettingsAction v)
        {
            // Depends on matching numbering.
            e_QS_PictureSettingsAction r = (e_QS_PictureSettingsAction)v;
            return r;
        }
    };
}
