using System;
using System.Net;

namespace DalvaTo
{
    // NOTE:
    // This structure describes all information needed to create a third party type site.
    // It is in principle a union of @ref MqsSite and @ref MqsSiteAddress.
    // When the configuration of third party site is written to the registry, the 
    // uniqueID will be regenerated.
    public unsafe class MqsThirdPartySite
    {
        // REQUIRED:
        // Unique id. This id is assigned by the DalvaTo DLL when a site is added.
        public uint uniqueID;

        // REQUIRED:
        // The user name required to login.
        public string userName;

        // REQUIRED:
        // The password for this user.
        public string password;

        // REQUIRED:
        // Name of the site.
        public string siteName;

        // REQUIRED:
        // Id of remote site (unique in the installation).
        public MqsSiteID siteID;

        // REQUIRED:
        // IP address of Control / Camera server.
        public IPAddress ip;

        // REQUIRED:
        // Dns Name of remote server (if IP address is unknown).
        public string siteDnsName;

        // REQUIRED:
        // Port of Control / Camera server.
        public uint portNumber;

        // REQUIRED:
        // Use of DNS name instead of IP address. TRUE means the DNS name is used to communicate with the server.
        public bool isDnsUsed;

        // REQUIRED:
        // Type of the site.
        public MqsSiteType siteType;

        // REQUIRED:
        // Bitset of all supported device types.
        public uint deviceTypeBits;

        // REQUIRED:
        // Bitset of all supported frame formats.
        public byte supportedFrameFormats;

        // REQUIRED:
        // Default frame format.
        public byte defaultFrameFormat;

        // REQUIRED:
        // Site address for camera access. If site ID is 0, then no playback site is specified.
        public MqsSiteAddress playbackSite;

        // NOTE:
        // This method is a helper method to create the relevant information for an Onvif Server based third party site.
        public static MqsThirdPartySite BuildOnvifTPSite(IPAddress ip, int portNumber, string user, string psw)
        {
            // The ONVIF defaults below are fixed numeric values that the native side interprets.
            // Only the address, port and credentials come from the caller.
            MqsThirdPartySite tps=null;


			tps = new MqsThirdPartySite();
            // Zero here leaves the unique id unassigned. The library assigns it when the site is
            // added.
            tps.uniqueID = 0; //QS_UNSIGNED_NOT_SET;
            tps.userName = user;
            tps.password = psw;
            tps.siteName = "Onvif " + Converter.GetStringFromIPAddress(ip);
            tps.siteID = new MqsSiteID(0,0);
            tps.ip = ip;
            tps.siteDnsName = "";
            // A negative port wraps to a large unsigned value, because the cast is unchecked.
            tps.portNumber = (uint)portNumber;
            tps.isDnsUsed = false;
            tps.siteType = new MqsSiteType(1014u);
            tps.deviceTypeBits = 3;
            tps.supportedFrameFormats = 14;
            tps.defaultFrameFormat = 8;
            // Site id 0 means no playback site is specified.
            tps.playbackSite = new MqsSiteAddress(new MqsSiteType(0u), new MqsSiteID(0, 0));

            return tps;
        }

        /// <summary>
        /// Private, so managed code can only build instances through BuildOnvifTPSite.
        /// </summary>
        private MqsThirdPartySite()
        {
        }

        #region Internal methods
        /// <summary>
        /// Reads the native record at fixed offsets that must match GetNative.
        /// </summary>
        internal MqsThirdPartySite(s_QS_ThirdPartySite* tps)
        {
            uniqueID = *(uint*)((byte*)tps + 4);
            userName = new string((sbyte*)((byte*)tps + 8));
            // This reads from 264, but siteName already starts at 280. Only 16 bytes separate
            // them.
            password = new string((sbyte*)((byte*)tps + 264));
            siteName = new string((sbyte*)((byte*)tps + 280));
            siteID = new MqsSiteID((s_QS_SiteID*)((byte*)tps + 536));
            // The IP address is converted from a 16-byte field at 544.
            ip = Module1.mtm((byte*)((byte*)tps + 544), 16);
            siteDnsName = new string((sbyte*)((byte*)tps + 560));
            portNumber = *(uint*)((byte*)tps + 816); //unsigned int
            // Any nonzero int counts as true.
            isDnsUsed = ((*(int*)((byte*)tps + 820)) != 0);
            siteType = new MqsSiteType((e_QS_SiteType)(*(int*)((byte*)tps + 824)));
            deviceTypeBits = *(uint*)((byte*)tps + 828);// unsigned int
            // The two frame-format fields are single bytes, each in its own 4-byte slot.
            supportedFrameFormats = *(byte*)((byte*)tps + 832);  // unsigned char
            defaultFrameFormat = *(byte*)((byte*)tps + 836); // unsigned char
            playbackSite = new MqsSiteAddress((s_QS_SiteAddress*)((byte*)tps + 840));
        }

        /// <summary>
        /// Writes every field back into the native record, starting with the size header that the
        /// native side checks.
        /// </summary>
        internal void GetNative(s_QS_ThirdPartySite* tps)
        {
            *(int*)(tps) = 1112; // QS structure must set size
            *(int*)((byte*)tps + 4) = (int)uniqueID;

            // Each string is written into its fixed-size field. The password field is only 16
            // bytes, ending where siteName starts.
            Converter.GetNativeString(userName, (sbyte*)((byte*)tps + 8), 256);
            Converter.GetNativeString(password, (sbyte*)((byte*)tps + 264), 16);
            Converter.GetNativeString(siteName, (sbyte*)((byte*)tps + 280), 256);

            siteID.GetNative((s_QS_SiteID*)((byte*)(tps) + 536));
            // The IP is written into the same 16-byte field the constructor reads.
            Module1.mtn(ip, (byte*)((byte*)tps + 544), 16);

            Converter.GetNativeString(siteDnsName, (sbyte*)((byte*)tps + 560), 256);

            *(int*)((byte*)tps + 816) = (int)portNumber;
            *(int*)((byte*)tps + 820) = (System.Convert.ToInt32(isDnsUsed));

            *(int*)((byte*)tps + 824) = (int)siteType.ToNative();
            *(int*)((byte*)tps + 828) = (int)deviceTypeBits;
            *(byte*)((byte*)tps + 832) = supportedFrameFormats;
            *(byte*)((byte*)tps + 836) = defaultFrameFormat;

            // The playback address at 840 completes the record.
            playbackSite.GetNative((s_QS_SiteAddress*)((byte*)tps + 840));
        }
        #endregion Internal methods
    }
}
