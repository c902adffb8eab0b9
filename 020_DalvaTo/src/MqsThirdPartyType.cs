using System;

namespace DalvaTo
{
    /// <summary>
    /// Managed copy of a native third-party type record. It has no size header; the site type is
    /// stored at offset 0.
    /// </summary>
    public unsafe class MqsThirdPartyType
    {
        // Type of the site
        public MqsSiteType siteType;

        // Name of the third party site type.
        public string thirdPartyTypeName;

        // Bitset of all supported frame formats
        public uint supportedFrameFormats;

        // Default frame format. 0 is not used
        public e_QS_FrameFormat defaultFrameFormat;

        internal MqsThirdPartyType(s_QS_ThirdPartyType* tpt)
        {
            // Reads the site type from offset 0 and the name from offset 4.
            siteType = new MqsSiteType((e_QS_SiteType)(*(int*)tpt));
            thirdPartyTypeName = new string((sbyte*)((byte*)tpt + 4));
            // Two 256-byte name fields end at 260, which is where the bit set begins.
            supportedFrameFormats = *(uint*)((byte*)tpt + 260);
            defaultFrameFormat = (e_QS_FrameFormat)(*(int*)((byte*)tpt + 264));
        }

        #region Internal methods
        /// <summary>
        /// Mirrors the constructor offsets, so the two must be changed together.
        /// </summary>
        internal void GetNative(s_QS_ThirdPartyType* tpt)
        {
            *(int*)(tpt) = (int)siteType.ToNative();

            // The name is written into a 256-byte field.
            Converter.GetNativeString(thirdPartyTypeName, (sbyte*)((byte*)tpt + 4), 256);
            *(int*)((byte*)tpt + 260) = (int)supportedFrameFormats;
            *(int*)((byte*)tpt + 264) = (int)defaultFrameFormat;
        }
        #endregion Internal methods
    }
}
