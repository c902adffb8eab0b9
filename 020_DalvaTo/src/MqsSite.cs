namespace DalvaTo
{
	// NOTE:
	// Defines everything known about a physical site. A physical site represents exactly what
	// is known about a single instance of a Media Station Search server. 
	// The site is referred to via its GLOBAL address.
	public unsafe class MqsSite
	{
		// REQUIRED:
		// Defines information to "find" the remote site
		public MqsSiteInfo info;

		// REQUIRED:
		// Defines the sub type of the site
		public MqsSiteSubType subType;

		// REQUIRED:
		// Defines what device types are allow to be configured on the site (for Wall Display usefull)
		public MqsDeviceTypeFlag deviceTypeFlags;

		// REQUIRED:
		// Defines how many logical controls are allowed to be configured on site (for any site currently 0 or 1 is allowed)
		public uint numberOfControls;

		// REQUIRED:
		// Defines properties of the site
		public MqsSitePropertyFlag propertyFlags;

		// REQUIRED:
		// Defines the access user to play-back this site, must be exported from the remote site admin
		public string accessUser;

		// NOT SET YET:
		// Defines the access password to play-back this site, must be exported freom the remote site admin
		public string accessPassword;

        // REQUIRED:
        // Defines the port for play-back
        public uint accessPortNumber;

		// REQUIRED: this information will be set in case this is a mediaStationX server
		// Defines servers media writer version ( Version 5 Server: 0, Version 4 server: 1, Version 3: 2, Version 2: 3, Version 1: 4)
		public uint mediaWriterVersion;

		// REQUIRED: Defines all information regarding where we can find search engines for this site.
		public MqsSiteAddress playbackSiteAddress;

        /// <summary>
        /// Reads a native site record by fixed byte offsets, so every offset here must match the
        /// native structure layout exactly. A shifted layout silently yields wrong values, not an
        /// exception.
        /// </summary>
        internal MqsSite(s_QS_Site* qsSite)
        {
            // The site info begins at offset 4, after the leading int of the native record.
            info = new MqsSiteInfo((s_QS_SiteInfo*)((byte*)qsSite + 4));

            subType = SiteSubTypeBuilder.ToManaged((e_QS_SiteSubType)(*(int*)((byte*)qsSite + 304)));
            deviceTypeFlags = DeviceTypeFlagBuilder.ToManaged(*(uint*)((byte*)qsSite + 308));
            numberOfControls = *(uint*)((byte*)qsSite + 312);
            accessPortNumber = *(uint*)((byte*)qsSite + 316);
            // Only one byte is read for the property flags, so flag bits above the low eight are
            // dropped.
            propertyFlags = SitePropertyFlagBuilder.ToManaged(*(byte*)((byte*)qsSite + 320));
            mediaWriterVersion = *(uint*)((byte*)qsSite + 324);
            // Both strings are read up to the first zero byte. The native buffer must therefore be
            // zero-terminated within its field.
            accessUser = new string((sbyte*)((byte*)qsSite + 328));
            accessPassword = new string((sbyte*)((byte*)qsSite + 584));
            // The playback address sits at 360, between the access user at 328 and the password at
            // 584.
            playbackSiteAddress = new MqsSiteAddress((s_QS_SiteAddress*)((byte*)qsSite + 360));

        }

        /// <summary>
        /// Leaves every field at its default, so info, accessUser and playbackSiteAddress start as
        /// null.
        /// </summary>
        public MqsSite()
        {
        }
    }
}
