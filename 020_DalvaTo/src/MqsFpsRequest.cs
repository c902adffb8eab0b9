namespace DalvaTo
{
    // NOTE:
    // Defines the requested FPS at recording, this is usually stored together with
    // autorecording settings. However if we want to request with fps parameters
    // to start a recording even if this camera does not have autorecording set
    // we may use this settings
    public unsafe class MqsFpsRequest 
    {
        #region Public constants
        /// <summary>
        /// Public and writable rather than const, so any caller can change it.
        /// </summary>
        public static uint REMAINDER_MAX_FPS_VALUE=2147483647;
        #endregion Public constants

        // REQUIRED:
        // Defines the fps request type,
        // currently there is only one type, but we can use this if in the future we come
        // up with more different fps requests that can be done
        public enum Type
		{
			// Use nMinFps and nMaxFps as the minimum and maximum recording fps limit
			// if just one fps is set the minimum and maximum value should be the same
            MinMax = 1 
		};
        
        // REQUIRED:
        // Type of fps request
        public readonly Type type;

        // REQUIRED:
        // Minimum Fps value (see above)
        public readonly uint minFps;

        // REQUIRED:
        // maximum Fps value (see above)
        public readonly uint maxFps;

		/// <summary>
		/// Starts at offset 4, skipping the size field. A native type other than 1 becomes an
		/// unnamed Type value.
		/// </summary>
		internal MqsFpsRequest(s_QS_FpsRequest* r)
		{
			type = (Type)(*(int*)((byte*)r + 4));
			minFps = *(uint*)((byte*)r + 8);
			maxFps = *(uint*)((byte*)r + 12);
		}

        // REQUIRED:
        // Use this constructor to create instance
		public MqsFpsRequest(uint nMinFps, uint nMaxFps)
		{
			// MinMax is the only type. Setting min equal to max requests a single fps.
			type = Type.MinMax;
			minFps = nMinFps;
			maxFps = nMaxFps;
		}

        /// <summary>
        /// Writes the size 16 last, after the fields, together with all three values. A maxFps
        /// above int.MaxValue wraps negative in the cast.
        /// </summary>
        internal void GetNative(s_QS_FpsRequest *r)
        {
            *(int*)((byte*)r + 4) = (int)type;
            *(int*)((byte*)r + 8) = (int)minFps;
            *(int*)((byte*)r + 12) = (int)maxFps;                      
            *(int*)(r)=16;
        }

	}
}
