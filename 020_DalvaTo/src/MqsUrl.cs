using System;

namespace DalvaTo
{
    // NOTE:
    // Defines a URL together with its description.
    public unsafe class MqsUrl
    {
        // REQUIRED:
        // URL of remote server
        public readonly string url;

        // REQUIRED:
        // description of the URL
        public readonly string urlDescription;

        /// <summary>
        /// The URL buffer starts at offset 0, and the description buffer at 256. Each is 256 bytes.
        /// </summary>
        internal MqsUrl(s_QS_URL* qsUrl)
        {
            url = new string((sbyte*)qsUrl);
            // Reads up to the first zero byte, so the description buffer must be zero-terminated.
            urlDescription = new string((sbyte*)((byte*)qsUrl + 256));
        }

        // NOTE:
        // Constructor to build MqsUrl with all required fields
        public MqsUrl(string sUrl, string sUrlDescription)
        {
            url = sUrl;
            urlDescription = sUrlDescription;
        }

        #region Internal methods
        /// <summary>
        /// Writes both strings back into their 256-byte fields, using the same offsets the native
        /// constructor reads.
        /// </summary>
        internal void GetNative(s_QS_URL* qsUrl)
        {
            Converter.GetNativeString(url, (sbyte*)qsUrl, 256);
            Converter.GetNativeString(urlDescription, (sbyte*)((byte*)qsUrl + 256), 256);
        }
        #endregion Internal methods
    }
}
