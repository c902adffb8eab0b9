using System;

namespace DalvaTo
{
	// NOTE:
	// The DalvaTo provides service to receive media streams with different quality.
	// The MqsVidoeFormat structure is used this purpose defining to indicate actually
	// used recorded data. It is used for example at request of uncompressed frame at
	// the event frame. The recorded stream is captured in variable quality and codec used.
	// A proxy on the remote terminal server extracts frames and compress them based on this structure.
	public unsafe class MqsVideoFormat
    {
        // REQUIRED:
        // The quality of the frames requested, in the range 0 - 100
        public uint quality;

		// REQUIRED:
		// Window rectangle for sub-rectangle, null for full frame
		public MqsWinRect sourceRect = null;

		// REQUIRED:
        // Video mode for non recording mode frame requests based on DalvaTo versions greater 4.2
        public MqsVideoMode mode;

        // REQUIRED:
        // The low bandwidth request type
        public MqsLowBandWidthType lowBandWidthType;

        /// <summary>
        /// The int at offset 8 says whether a rectangle is present. When it is zero, the rectangle
        /// at 12 is ignored and sourceRect is null.
        /// </summary>
        internal MqsVideoFormat(s_QS_VideoFormat* vf)
        {
            quality = *(uint*)((byte*)vf + 4);
        
            // A null sourceRect means the full frame is requested.
            sourceRect = ((*(int*)((byte*)vf + 8)) != 0) ? new MqsWinRect((s_QS_WinRect*)((byte*)vf + 12)) : null;

            mode = MqsVideoModeUtil.ToManaged(*(uint*)((byte*)vf + 28));
            lowBandWidthType = MqsLowBandWidthTypeBuilder.ToManaged((e_QS_LowBandWidthType)(*(int*)((byte*)vf + 32)));
        }

		/// <summary>
		/// Only quality is taken from the caller. No range check keeps it within 0 to 100.
		/// </summary>
		public MqsVideoFormat(uint quality) 
		{
			this.quality = quality;  // high of course
			this.sourceRect = null;  // no rectangle of course
			this.mode = MqsVideoMode.Normal;
			this.lowBandWidthType = MqsLowBandWidthType.NotUsed;
		}


		/// <summary>
		/// The presence flag is written whether or not a rectangle exists. The rectangle bytes are
		/// left untouched when it is null.
		/// </summary>
		internal void GetNative(s_QS_VideoFormat* vf)
		{
			*(int*)((byte*)vf + 8) = Convert.ToInt32(sourceRect != null);
			// The rectangle field runs from offset 12 to 27.
			if (sourceRect != null) sourceRect.GetNative((s_QS_WinRect*)((byte*)vf + 12));
			*(int*)((byte*)vf + 4) = (int)quality;  // quality of jpeg 0-100

			*(int*)((byte*)vf + 28) = (int)MqsVideoModeUtil.ToNative(mode);
			*(int*)((byte*)vf + 32) = (int)MqsLowBandWidthTypeBuilder.ToNative(lowBandWidthType);

			*(int*)(vf) = 36;
		}

	}
}
