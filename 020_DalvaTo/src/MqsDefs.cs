using System;

namespace DalvaTo
{
    /// <summary>
    /// Detailed information concerning the error that happened.
    /// </summary>
    public enum MqsRvsErrorType : int
    {
        /// <summary>
        /// An uninitialized field of this type reads as ConnectingTx, because 0 is a named member
        /// here.
        /// </summary>
        ConnectingTx = 0,
        ConnectingAssistant = 1,
        OpeningDB = 2,
        CouldNotGetFrame = 3,
        BadFrame = 4,
        FrameMissing = 5,
        OldVersion = 6,
        SystemNotOk = 7,
        TxNotResponding = 8,
        TxNotFound = 9,
        TxInvalidResponse = 10,
        NotEnoughMemory = 11,
        RecordingEmpty = 12,
        DeviceNotConnected = 13,
        ErrorGetSchedulerSettings = 14,
        ErrorGetAutoRecordingSettings = 15,
        MacroIsNotRunning = 16,
        InvalidSiteID = 17,
        ErrorGetRvsSettings = 18,
        GotFrameOfFutureTime = 19,
        SiteNotExist = 20,
    };

    /// <summary>
    /// Detailed underlying type of the remote viewing service.
    /// </summary>
    public enum MqsRvsType : int
    {
        General = 0,
        AutoRecording = 1,
        Scheduler = 2,
    };

    /// <summary>
    /// The mode to  be used by functions of the PRIVENEXBridge library that involve changes on the configuration database.
    /// </summary>
    public enum MqsSetRequestMode
    {
        /// <summary>
        /// Numbering starts at 1, so default(MqsSetRequestMode) is 0, which matches no named
        /// member.
        /// </summary>
        AddAndRelease = 1,
        ModifyAndRelease = 2,
        DeleteAndRelease = 3,
        ReleaseLock = 4,
        AddWithoutRelease = 5,
        ModifyWithoutRelease = 6,
        DeleteWithoutRelease = 7,
    };

    /// <summary>
    /// Flags indicating the availability that the workstation depends on.
    /// </summary>
    public enum MqsSitePropertyFlag : int
    {
        /// <summary>
        /// These are powers of two, but without [Flags] a combined value prints as a bare number.
        /// </summary>
        HasWorkstation = 1,
        HasConductor = 2,
        HasAssistant = 4,
        HasNucleus = 8
    }

    /// <summary>
    /// Detailed info about the nucleus of a site.
    /// </summary>
    public enum MqsSiteSubType : long
    {
        /// <summary>
        /// Within each group the upper 16 bits are the same, for example 0x0002 for every KP and KN
        /// entry, and the lower bits pick the variant.
        /// </summary>
        SITESUBTYPE_UNKNOWN = 0x00000000,
        SITESUBTYPE_WORKSTATION = 0x00010002,

        SITESUBTYPE_KE_120 = 0x00010004,
        SITESUBTYPE_KE_240 = 0x00010008,
        SITESUBTYPE_KE_480 = 0x00010010,

        SITESUBTYPE_KP_30 = 0x00020001,
        SITESUBTYPE_KP_60 = 0x00020002,
        SITESUBTYPE_KP_120 = 0x00020004,
        SITESUBTYPE_KP_240 = 0x00020008,

        SITESUBTYPE_KP_30_EB = 0x00020101,
        SITESUBTYPE_KP_60_EB = 0x00020102,
        SITESUBTYPE_KP_120_EB = 0x00020104,
        SITESUBTYPE_KP_240_EB = 0x00020108,

        SITESUBTYPE_KN_30 = 0x00020301,
        SITESUBTYPE_KN_60 = 0x00020302,
        SITESUBTYPE_KN_120 = 0x00020304,
        SITESUBTYPE_KN_240 = 0x00020308,

        SITESUBTYPE_CS_510 = 0x00030001,
        SITESUBTYPE_IPCAMERA = 0x00030002,
        SITESUBTYPE_KTX_4 = 0x00030003,

        SITESUBTYPE_CS_520 = 0x00040001,

        SITESUBTYPE_RX = 0x00050001,
        /// <summary>
        /// This all-ones 32-bit value needs the long base, as does any value above int.MaxValue.
        /// </summary>
        SITESUBTYPE_RESERVED = 0xFFFFFFFF,
    }

    /// <summary>
    /// The status for current and future events.
    /// </summary>
    [Flags]
    public enum MqsStatusEventFlags : int
    {
        /// <summary>
        /// Each member is a single bit, so values can be OR-ed together. Use a bitwise AND to test
        /// them, since HasFlag(None) is always true.
        /// </summary>
        None = 0x00000000,
        Recording = 0x00000001,
        Connection = 0x00000002,
        Site = 0x00000010,
        Device = 0x00000020,
        Control = 0x00000040,
        Alarm = 0x00000080,
        Switcher = 0x00000100,
        Bookmark = 0x00000200,
        Cluster = 0x00001000,
        ClusterCollection = 0x00002000,
        Scheduler = 0x00010000,
        ThirdParty = 0x00020000
    }

    /// <summary>
    /// Possible state values to be used with the class MqsStatus.
    /// </summary>
    public enum MqsStatusState : long
    {
        IsFalse = 0x00000000,
        IsTrue = 0x00000001,
        /// <summary>
        /// The enum is based on long so that this high-bit literal fits; with an int base it would
        /// not compile. It is a separate value from IsTrue and IsFalse and is not meant to be
        /// combined with them.
        /// </summary>
        NotChanged = 0x80000000,
    }

    /// <summary>
    /// The operational status of a site.
    /// </summary>
    public enum MqsWhatHappened : int
    {
        Offline = 0,
        Online = 1,
        Active = 2,
        ViewChanged = 3,
        AbsolutePosChanged = 4,
        /// <summary>
        /// Values jump from 4 to 10, so they cannot be used directly as contiguous array indexes.
        /// </summary>
        New = 10,
        DeleteD = 11,
        Modified = 12,
    }

    public delegate void NeedsRestartCallback(MqsRestartReason reason);
    public delegate void NewAlarmCallback(MqsAlarm alarm);
    public delegate void PingEventCallback(IntPtr sessionID, uint pingValue);
    public delegate void ReplyCbk<TReply>(TReply item);
    public delegate void SiteStatusEventHandler(MqsWhatHappened whatHappened, MqsSite site);
    public delegate void TreeItemReplyCallback(MqsResult result, uint treeItemUniqueID);
    public delegate void UserNotifyCallback(MqsUserNotification notification);
    public enum Status
    {
        Off,
        Starting,
        On,
        Stopping
    }

    /// <summary>
    /// No field here is set by default. Reference fields stay null until they are assigned, and
    /// additionalValue is null when no value was sent.
    /// </summary>
    public class MqsUserNotification
    {
        //
        // Summary:
        //     Time of the message
        public DateTime time;
        //
        // Summary:
        //     ID of the message sent
        public uint msgID;
        //
        // Summary:
        //     A classification of the message.
        public MqsNotificationLevel msgLevel;
        //
        // Summary:
        //     Type of the application that sent the message
        public MqsApplicationType senderApplType;
        //
        // Summary:
        //     IP address of the computer that sent the message
        public System.Net.IPAddress senderIP;
        //
        // Summary:
        //     Name of the site that sent the message
        public String senderSiteName;
        //
        // Summary:
        //     Type of the site that sent the message
        public MqsSiteType siteType;
        //
        // Summary:
        //     Site ID of the site that sent the message
        public MqsSiteID siteID;
        //
        // Summary:
        //     Additional text in the message, i.e. log entry
        public String additionalString;
        //
        // Summary:
        //     Optional value of the message
        public uint? additionalValue;
    }

    /// <summary>
    /// Video mode to denote different resolutions or formats of the video.
    /// </summary>
    public enum MqsVideoMode
    {
        /// <summary>
        /// Full and Normal pairs take adjacent values, for example H264Full 133 and H264Normal 134.
        /// </summary>
        Full = 81,
        Normal = 82,
        MpegFull = 129,
        MpegNormal = 130,
        H263Full = 131,
        H263Normal = 132,
        H264Full = 133,
        H264Normal = 134,
        ProprietaryFull = 145,
        ProprietaryNormal = 146,
    }

    public enum PrivenexLogLevel : int
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a named level.
        /// </summary>
        Error = 1,
        ErrorInfo = 2,
        Warning = 3,
        Info = 4,
        RepeatedInfo = 5,
    }
}
