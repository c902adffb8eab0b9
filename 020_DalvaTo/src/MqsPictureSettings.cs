namespace DalvaTo
{
	// NOTE:
	// This structure is used when requesting picture correction settings.
    public unsafe class MqsPictureSettings
    {
        // REQURIED:
        // If you do not want to init with too small or too big values, there should be a minimum and maximum allowed value also in the wrapper
        public static int MaxValue = 127; // ( QS_PICTURE_SETTING_MAX_VALUE  127 )
        /// <summary>
        /// Public static fields can be changed, but GetNormalizedValue uses the literal limits
        /// rather than these fields.
        /// </summary>
        public static int MinValue = -128;// ( QS_PICTURE_SETTING_MIN_VALUE -128 )

		// REQUIRED:
		// The brightness to apply to the picture in this request.
		public readonly int brightness;

		// REQUIRED:
		// The contrast to apply to the picture in this request.  
		public readonly int contrast;

		// REQUIRED:
		// The saturation to apply to the picture in this request.  
		public readonly int saturation;

		// REQUIRED:
		// The hue to apply to the picture in this request
		public readonly int hue;

        /// <summary>
        /// Native values are copied unclamped, unlike the public constructor.
        /// </summary>
        internal MqsPictureSettings(s_QS_PictureSettings* s)
        {          
            brightness = *(int*)((byte*)s + 4);
            contrast = *(int*)((byte*)s + 8);            
            saturation = *(int*)((byte*)s + 12);            
            hue = *(int*)((byte*)s + 16);            
        }

        // REQUIRED:
        // Constructor of MqsPictureSettings, with all required input
        public MqsPictureSettings(
                int nBrightness,
                int nContrast,
                int nSaturation,
                int nHue
               )
        {
            // Each value is clamped to the range -128 to 127. For example, 300 becomes 127 and
            // -500 becomes -128.
            brightness = GetNormalizedValue(nBrightness);
            contrast = GetNormalizedValue(nContrast);
            saturation = GetNormalizedValue(nSaturation);
            hue = GetNormalizedValue(nHue);
        }

        /// <summary>
        /// Writes the size 20 after the four fields.
        /// </summary>
        internal void GetNative(s_QS_PictureSettings* s)
        {
            *(int*)((byte*)s + 4) = brightness;
            *(int*)((byte*)s + 8) = contrast;
            *(int*)((byte*)s + 12) = saturation;
            *(int*)((byte*)s + 16) = hue;
            *(int*)(s) = 20;
        }

        #region Private methods
        // REQUIRED:
        // This function is private, because this utility function is used only inside this namespace
        private static int GetNormalizedValue(int value)
        {
            // Clamping is inclusive at both ends, so -128 and 127 pass through unchanged.
            int c = 0;
            if (value < -128)
                c = -128;
            else
            {
                if (value > 127)
                    c = 127;
                else
                    c = value;
            }
            return c;
        }
        #endregion Private methods
    }
}
