/*
 * Shared types for a site, device and playback API: flag and code enums, reply and event
 * delegates, frame and playback interfaces, and plain data classes that carry site, nucleus and
 * recording details. The internal delegates after the namespace describe request calls. Each takes
 * a callback as its last parameter, and all but one return a bool marshaled as a single byte. Each
 * namespace-level delegate whose name ends in Callback0 takes an MqsResult first, so a reply
 * handler can check the outcome before reading the other arguments. Several numeric enums skip
 * values or leave zero unnamed, so unnamed values can still appear through casts.
 */
namespace DalvaTo {
    using System;
    using System.Net;
    
    /// <summary>
    /// Each member is its own power-of-two bit, so kinds combine with OR and are tested with AND.
    /// For example, TxSites | Devices is 1 | 32 = 33, and (33 &amp; 32) != 0 reports that Devices
    /// is requested.
    /// </summary>
    [System.Flags()]
    public enum ChildrenKind {
        
        /// <summary>
        /// Zero sets no bit, so Enum.HasFlag(Invalid) is true for every value. Compare with ==
        /// Invalid to detect an empty mask.
        /// </summary>
        Invalid = 0,
        
        TxSites = 1,
        
        AssistantSites = 2,
        
        ConductorSites = 4,
        
        WorkstationSites = 8,
        
        /// <summary>
        /// This is a separate bit, 16, not the OR of the four site bits above, which would be 15. A
        /// mask holding AllSites does not test positive for TxSites.
        /// </summary>
        AllSites = 16,
        
        Devices = 32,
        
        Drives = 64,
        
        Databases = 128,
        
        DbTxs = 256,
        
        Controls = 512,
        
        Maps = 1024,
        
        AllClusterComponents = 2048,
        
        ClustersInCollection = 4096,
        
        Macros = 8192,
        
        Groups = 16384,
        
        RxSites = 32768,
        
        OnlyValnebexSites = 65536,
        
        /// <summary>
        /// This uses the same bit space as the kind bits, so one OR-built mask can carry it along
        /// with the kinds it is combined with.
        /// </summary>
        FireEventWithNoRequest = 131072,
        
        /// <summary>
        /// The highest bit is 1 &lt;&lt; 18, so every combination fits in the default int
        /// underlying type.
        /// </summary>
        RemoteMacroSites = 262144,
    }
    
    /// <summary>
    /// No value is written, so members number from 0 in order: Unavailable is 0 and CDRemovable is
    /// 9. Inserting or reordering a member shifts every later value.
    /// </summary>
    public enum MqsDriveType {
        
        Unavailable,
        
        Removable,
        
        Fixed,
        
        Remote,
        
        CD,
        
        CDRecorder,
        
        Dvd,
        
        DvdRecorder,
        
        RamDisk,
        
        CDRemovable,
    }

    /// <summary>
    /// Numbering starts at 1, so default(MqsCameraSystem), which is 0, matches neither member.
    /// </summary>
    public enum MqsCameraSystem {
        
        PAL = 1,
        
        NTSC = 2,
    }
    
    public enum MqsAdapterType {
        
        Unknown = 0,
        
        Other = 1,
        
        Ethernet = 2,
        
        Tokenring = 3,
        
        Fddi = 4,
        
        Ppp = 5,
        
        Loopback = 6,
        
        Slip = 7,
        
        Ieee80211 = 8,
    }

    /// <summary>
    /// Request delegates below take this type directly, so the device map reaches the handler
    /// together with the MqsResult that comes before it.
    /// </summary>
    public delegate void GetSiteDeviceMapCallback0(MqsResult result, MqsDeviceMap deviceMap);

    /// <summary>
    /// RequestGetTimeLimitsFunc takes DalvaTo.CvnPlayback.GetTimeLimitsReplyCallback0, a different
    /// type from this namespace-level delegate. A method group converts to either type, but an
    /// instance of one cannot be assigned to the other.
    /// </summary>
    public delegate void GetTimeLimitsReplyCallback0(MqsResult __unnamed000, uint requestID, TimePair __unnamed002);

    /// <summary>
    /// RequestGetListOfDrivesFunc takes the type under DalvaTo.CvnSite with this name, not this
    /// one. The two are separate delegate types.
    /// </summary>
    public delegate void GetListOfDrivesReplyCallback0(MqsResult result, uint requestID, MqsDriveInformation[] __unnamed002);

    public delegate void AlarmStatusEventHandler(MqsAlarm A_0);

    public delegate void GetPtzInformationReplyCallback0(MqsResult res, uint numOfPresets, uint numAuxilliaries);

    /// <summary>
    /// RequestMoveFunc takes DalvaTo.CvnPlayback.MoveReplyCallback0, not this namespace-level
    /// delegate of the same name.
    /// </summary>
    public delegate void MoveReplyCallback0(MqsResult result, EpisodeEndData hEpisodeEndData);
    
    /// <summary>
    /// RequestGetListOfDbDevicesFunc takes the CvnDatabase type of this name, so this delegate is a
    /// separate type from the one used there.
    /// </summary>
    public delegate void GetListOfDbDevicesReplyCallback0(MqsResult res, uint requestContextID, DeviceIdentity[] dbDevices);

    /// <summary>
    /// RequestGetListOfDbsFunc takes this namespace-level type directly.
    /// </summary>
    public delegate void GetListOfDbsReplyCallback0(MqsResult res, MqsDBInformation[] dbs);

    /// <summary>
    /// RequestGetListOfDbTxsFunc refers to DalvaTo.CvnDatabase.GetListOfDbTxsReplyCallback0, which
    /// is a separate type from this one.
    /// </summary>
    public delegate void GetListOfDbTxsReplyCallback0(MqsResult res, SiteIdentity[] dbTxs);

    public delegate void DeviceStatusEventHandler(MqsDeviceAddress A_0, MqsDeviceStatusInfo A_1);
    
    /// <summary>
    /// A frame is exposed as read-only metadata plus two raw pointer and size pairs, one for the
    /// main buffer and one for the video sensor buffer.
    /// </summary>
    public interface IValnebexFrame {
        
        System.DateTime Timestamp { get; }
        
        MqsDBPosition DBPosition { get; }
        
        EncodingType Encoding { get; }
        
        bool IsFullFrame {
            // U1 marshals the bool as a single byte, not the default four-byte Win32 BOOL. The
            // same attribute is repeated on IsEmptyFrame and on the request delegates.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get;
        }
        
        bool IsEmptyFrame {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get;
        }
        
        /// <summary>
        /// BufferPtr has no length of its own. Read it only together with BufferSize, and read
        /// VideoSensorBufferPtr only with VideoSensorBufferSize.
        /// </summary>
        System.IntPtr BufferPtr { get; }
        
        uint BufferSize { get; }
        
        System.IntPtr VideoSensorBufferPtr { get; }
        
        uint VideoSensorBufferSize { get; }
    }

    /// <summary>
    /// These match the shape of System.Func but declare no in or out variance. A Func1&lt;object,
    /// string&gt; therefore cannot be assigned to a Func1&lt;string, object&gt; variable, and each
    /// arity from zero to six arguments is a distinct type.
    /// </summary>
    public delegate TResult Func0<TResult>();

    public delegate TResult Func1<T, TResult>(T A_0);

    public delegate TResult Func2<T1, T2, TResult>(T1 A_0, T2 A_1);

    public delegate TResult Func3<T1, T2, T3, TResult>(T1 A_0, T2 A_1, T3 A_2);

    public delegate TResult Func4<T1, T2, T3, T4, TResult>(T1 A_0, T2 A_1, T3 A_2, T4 A_3);

    public delegate TResult Func5<T1, T2, T3, T4, T5, TResult>(T1 A_0, T2 A_1, T3 A_2, T4 A_3, T5 A_4);

    public delegate TResult Func6<T1, T2, T3, T4, T5, T6, TResult>(T1 A_0, T2 A_1, T3 A_2, T4 A_3, T5 A_4, T6 A_5);
    
    /// <summary>
    /// The values are powers of two, but the enum has no [Flags] attribute, so ToString on a
    /// combined value such as Mjpeg | Mpeg4 (6) prints "6". H264 is 8 here but 1 in EncodingType,
    /// so casting between the two enums gives wrong members.
    /// </summary>
    public enum MqsFrameFormat {
        
        Default = 0,
        
        Valnebex = 1,
        
        Mjpeg = 2,
        
        Mpeg4 = 4,
        
        H264 = 8,

        H263 = 0x10,

        Proprietary = 0x20,
    }
    
    /// <summary>
    /// All members are public mutable fields with no constructor logic. Until they are assigned,
    /// siteName and ipAddress are null and both bools are false.
    /// </summary>
    public class MqsMySiteInfo {
        
        public string siteName;
        
        public System.Net.IPAddress ipAddress;
        
        public MqsSiteID siteID;
        
        public MqsSiteType siteType;
        
        public bool isMasterNucleusLocal;
        
        public bool isBackupNucleusLocal;
    }

    /// <summary>
    /// The returned MqsLogType tells a consumer which concrete log kind it holds.
    /// </summary>
    public interface IMqsLogData {

        MqsLogType GetLogType();
    }
    
    /// <summary>
    /// The values run from 1 to 3, so default(MqsNotificationLevel), which is 0, names no level.
    /// </summary>
    public enum MqsNotificationLevel {
        
        Error = 1,
        
        Warning = 2,
        
        Info = 3,
    }

    public interface IPrivenexLogger {

        void Log(PrivenexLogLevel level, string message);
    }
    
    /// <summary>
    /// These readonly fields can be assigned only by a constructor or initializer of this class,
    /// and no code outside can change them afterward.
    /// </summary>
    public class MqsPlaybackActions {
        
        public readonly bool bAllowPlay;
        
        public readonly bool bAllowStop;
        
        public readonly bool bAllowFirst;
        
        public readonly bool bAllowLast;
        
        public readonly bool bAllowForward;
        
        public readonly bool bAllowBackward;
    }

    /// <summary>
    /// The bits start at 0x800 and no zero member exists, so an empty set prints as "0". For
    /// example, HasAuthentication | GoodAuthentication is 0x1000 | 0x2000 = 0x3000, which prints as
    /// "HasAuthentication, GoodAuthentication".
    /// </summary>
    [System.Flags()]
    public enum MqsFrameFlags {
        
        ChangeWithMuseumSearch = 0x800,
        
        HasAuthentication = 0x1000,
        
        GoodAuthentication = 0x2000,
        
        BadAuthentication = 0x4000,
        
        MissingAuthentication = 0x8000,
    }
    
    /// <summary>
    /// Both RequestMoveDelegate and RequestMoveFunc take this value, and the two differ only in
    /// their callback type.
    /// </summary>
    public enum MqsMoveType {
        
        ToFirst = 0,
        
        ToLast = 1,
        
        ToNext = 2,
        
        ToPrevious = 3,
        
        ToNextEpisode = 4,
    }
    
    /// <summary>
    /// Numbering differs from MqsFrameFormat, where H264 is 8. Converting between the two needs an
    /// explicit mapping.
    /// </summary>
    public enum EncodingType {
        
        Unknown = 0,

        H264 = 1,

        Mpeg4 = 2,

        MJpeg = 3,

        H265 = 4,

        /// <summary>
        /// Values 10 and above name audio codecs. Values 5 to 9 and 11 have no member.
        /// </summary>
        Lpcm = 10,

        Pcmu = 12,

        G721 = 13,

        G726 = 14,

        Aac = 15
    }
    
    /// <summary>
    /// Both pointer getters return raw IntPtr handles, which carry no type or lifetime information
    /// of their own.
    /// </summary>
    public interface ICvnRecorder {
        System.IntPtr GetRecorderPtr();
        System.IntPtr GetDebugEntityPtr();
        MqsMySiteInfo GetMySiteInfo();
    }
    
    /// <summary>
    /// Read-only view of one playback: its source site, database, device, and current state and
    /// frame details.
    /// </summary>
    public interface IPlaybackData {
        
        MqsSiteType DBSiteType { get; }
        
        MqsSiteID DBSiteID { get; }
        
        System.Net.IPAddress DBSiteIP { get; }
        
        MqsDBInformation DBInformation { get; }
        
        MqsDeviceAddress DeviceAddress { get; }
        
        /// <summary>
        /// Typed as System.ValueType, so the value arrives boxed and a reader must cast it back to
        /// its concrete struct type. RequestMoveToTimeDelegate and RequestMoveToTimeFunc take time
        /// the same way.
        /// </summary>
        System.ValueType InitTime { get; }
        
        MqsDBPosition CurrentDBPosition { get; }
        
        MqsPlaybackState CurrentState { get; }
        
        MqsFrameDetails CurrentFrameDetails { get; }
    }
    
    /// <summary>
    /// Each code is built as a group in the upper 16 bits and an index in the lower 16 bits.
    /// AID_SETUP_FPS, 327705 = 0x50019, gives (value &gt;&gt; 16) = 5, the setup group, and (value
    /// &amp; 0xFFFF) = 25. Groups 1 to 7 are operation, storage, scheduler, macro, setup, report
    /// and device.
    /// </summary>
    public enum MqsActionType {
        
        /// <summary>
        /// Zero has group 0, so a group test by shifting never matches it to a real group.
        /// </summary>
        QS_AID_NONE = 0,

        AID_OPERATION_EXIT = 65536,

        AID_OPERATION_LOGIN = 65537,

        AID_OPERATION_LOGOUT = 65538,

        AID_OPERATION_PRINT = 65539,

        AID_OPERATION_PTZ = 65540,

        AID_OPERATION_PICTURE_SETTINGS = 65541,

        AID_OPERATION_CONTROLS = 65542,

        AID_OPERATION_SCAN = 65543,

        AID_OPERATION_START_RECORD = 65544,

        AID_OPERATION_STOP_ALL = 65545,

        AID_OPERATION_QUALITY = 65546,

        AID_OPERATION_EXPORT = 65547,

        AID_OPERATION_FPS = 65548,

        AID_OPERATION_LOWBANDWIDTH = 65549,

        AID_OPERATION_SITEMAP = 65550,

        AID_OPERATION_SWITCHER = 65551,

        AID_OPERATION_AUDIO_SETTINGS = 65552,

        AID_OPERATION_DISPLAY_1CAMERA = 65553,

        AID_OPERATION_DISPLAY_4CAMERAS = 65554,

        AID_OPERATION_DISPLAY_6CAMERAS = 65555,

        AID_OPERATION_DISPLAY_9CAMERAS = 65556,

        AID_OPERATION_DISPLAY_16CAMERAS = 65557,

        AID_OPERATION_DISPLAY_EXPANDED = 65558,

        AID_OPERATION_SAVE_PICTURE_SETTINGS = 65559,

        AID_OPERATION_TEXT = 65560,

        AID_OPERATION_SITEGROUP = 65561,
        
        AID_OPERATION_VELLATRO_LIVE_OPERATRION = 65562,

        AID_OPERATION_THIRDPARTY = 65563,

        AID_OPERATION_SITETREE = 65564,

        AID_OPERATION_BOOKMARK = 65565,

        AID_OPERATION_BOOKMARK_SHOWALLFIELDS = 65566,

        /// <summary>
        /// Storage codes run from 0x20000 to 0x20008, and index 0 is the ENABLE member, as it is
        /// for the setup and report groups.
        /// </summary>
        AID_STORAGE_ENABLE = 131072,

        AID_STORAGE_SEARCH = 131073,

        AID_STORAGE_LOCK = 131074,

        AID_STORAGE_PLAY = 131075,

        AID_STORAGE_CREATE_ARCHIVE = 131076,

        AID_STORAGE_REMOVE_ARCHIVE = 131077,

        AID_STORAGE_AVI_EXPORT = 131078,

        AID_STORAGE_MUSEUMSEARCH = 131079,

        AID_STORAGE_ANALYTICS_PLAYBACK = 131080,

        AID_SCHEDULER_DISABLE = 196608,

        AID_SCHEDULER_RESUME = 196609,

        AID_MACRO_STATUS = 262144,

        AID_MACRO_CREATE = 262145,

        AID_MACRO_RUN = 262146,

        AID_MACRO_STOP_ALL = 262147,

        AID_MACRO_STOP = 262148,

        AID_MACRO_DISPLAY = 262149,

        AID_SETUP_ENABLE = 327680,

        AID_SETUP_NETWORK_SETTINGS = 327681,

        AID_SETUP_CHANGE_NETWORK_TIME = 327682,

        AID_SETUP_RESERVED = 327683,

        AID_SETUP_USERGROUP_AUTHORIZATION = 327684,

        AID_SETUP_RECORDER_AUTHORIZATION = 327685,

        AID_SETUP_AUTHENTICATION = 327686,

        AID_SETUP_MACROS = 327687,

        AID_SETUP_SCHEDULER = 327688,

        AID_SETUP_ALARM_MACRO_LINKS = 327689,

        AID_SETUP_PICTURES_DB = 327690,

        AID_SETUP_SCAN = 327691,

        AID_SETUP_CONTROLS = 327692,

        AID_SETUP_SITE_INFO = 327693,

        AID_SETUP_DEVICE_SETTINGS = 327694,

        AID_SETUP_PRE_POST_ALARM = 327695,

        AID_SETUP_AUTORECORDING = 327696,

        AID_SETUP_EXITTOOS = 327697,

        AID_SETUP_RS232 = 327698,

        AID_SETUP_AUTOLOGIN = 327699,

        AID_SETUP_PRIORITY = 327700,

        AID_SETUP_REGISTRATION = 327701,

        AID_SETUP_MANUALRECORDING = 327702,

        AID_SETUP_CENTRAL_NOTIFICATION = 327703,

        AID_SETUP_RVS = 327704,

        AID_SETUP_FPS = 327705,

        AID_SETUP_SELMEVIA = 327706,

        AID_SETUP_MAP_SETTINGS = 327707,

        AID_SETUP_MAP_EDITOR = 327708,

        AID_SETUP_CLEARALLOFFLINESITES = 327709,

        AID_SETUP_BACKUPRESTORE = 327710,

        AID_SETUP_SUMMARY = 327711,

        AID_SETUP_THIRDPARTYSITE = 327712,

        AID_SETUP_USERINTERFACE = 327713,

        AID_SETUP_GROUP_SETTINGS = 327714,

        AID_SETUP_GROUP_EDITOR = 327715,

        AID_SETUP_LOW_BANDWIDTH = 327716,

        AID_SETUP_LAYOUT = 327717,

        AID_SETUP_EMAIL_SMS = 327718,

        AID_SETUP_TEXT = 327719,

        AID_SETUP_DISPLAY = 327720,

        AID_SETUP_VIDEOANALYTICS = 327721,
        
        AID_SETUP_BOOKMARK_DIALOG = 327722,

        AID_SETUP_BOOKMARK_DATABASE = 327723,

        AID_REPORT_ENABLE = 393216,

        AID_REPORT_ALARM_HISTORY = 393217,

        AID_REPORT_SYSTEM_STATUS = 393218,

        AID_REPORT_RECORDING_STATUS = 393219,

        AID_REPORT_VIEW_AUDIT_LOG = 393220,

        AID_REPORT_CLEAR_AUDIT_LOG = 393221,

        AID_REPORT_VIEW_RVS_LOG = 393222,

        AID_REPORT_VIEW_CFN_LOG = 393223,

        AID_REPORT_COPY_LOGS = 393224,

        AID_REPORT_BOOKMARK_HISTORY = 393225,

        /// <summary>
        /// Unlike the other groups, the device indices are single bits (1, 2, 4 and 8) with no
        /// index 0, so 458753 = 0x70001 and 458760 = 0x70008.
        /// </summary>
        AID_DEVICE_START = 458753,

        AID_DEVICE_PTZ_CONTROL = 458754,

        AID_DEVICE_PTZ_PRESET = 458756,

        AID_DEVICE_DATA_RETRIEVAL = 458760,
    }

    /// <summary>
    /// The codes have gaps (2, 10 to 15, and others are unused), so do not assume they are
    /// contiguous or compare them by order. The three after Error are 0x10000001, 0x10000002 and
    /// 0x10000004. They still fit in int.
    /// </summary>
    public enum MqsResult {
        
        /// <summary>
        /// OK is 0, so an MqsResult field that was never assigned reads as OK.
        /// </summary>
        OK = 0,
        
        Unsupported = 1,
        
        Timeout = 3,
        
        Busy = 4,
        
        Abort = 5,
        
        NotValid = 6,
        
        NotAuthorized = 7,
        
        InvalideLicense = 8,
        
        OldVersion = 9,
        
        ParamError = 16,
        
        CanNotMeetCondition = 17,
        
        Cancelled = 18,
        
        InvalidUser = 19,
        
        InvalidPassword = 20,
        
        CanNotLock = 32,
        
        SharingViolation = 33,
        
        NotReady = 35,
        
        NotFound = 48,
        
        AlreadyExists = 49,
        
        AlreadyPending = 50,
        
        CompletedImmediately = 51,
        
        DataCorrupted = 64,
        
        NotContinious = 65,
        
        CommunicationsDown = 81,
        
        GeneralErrorWritingToDrive = 97,
        
        GeneralErrorReadingFromDrive = 98,
        
        DriveIsFull = 112,
        
        DriveIsReadOnly = 113,
        
        NoOpAdminPermission = 114,

        ErrorConnectedToNetDomain = 115,

        NotConnectedToNucleus = 116,
        
        SiteDown = 117,
        
        Disabled = 118,

        StreamLimitExceeded = 119,

        InvalidNucleus = 120,
        
        Error = 255,
        
        ErrorConnectingToMonitor = 268435457,
        
        ErrorConnectingToCamera = 268435458,
        
        ErrorMonitorLimitExceeded = 268435460,

        /// <summary>
        /// No value is written, so this takes one more than the member before it, 0x10000005
        /// (268435461). StreamNotAuthenticated follows as 0x10000006.
        /// </summary>
        CalculationFailed,

        StreamNotAuthenticated,
    }

    [System.Flags()]
    public enum MqsDeviceTypeFlag : long {
        
        Camera = 1,
        
        Microphone = 2,
        
        Sensor = 4,
        
        Relay = 8,
        
        Speaker = 0x10,
        
        Monitor = 0x20,
        
        Switcher = 0x100,
        
        /// <summary>
        /// This is 0xFFFFFFFF, the low 32 bits only. It contains every named bit and the unnamed
        /// ones, so (AllTypes &amp; Switcher) == Switcher holds, but it contains no bit above bit
        /// 31 of the long.
        /// </summary>
        AllTypes = 4294967295L,
    }
    
    /// <summary>
    /// These are sequential codes, not bits. Sensor is 3 here but 4 in MqsDeviceTypeFlag, so
    /// casting MqsDeviceType.Relay (4) to the flag enum yields Sensor. Convert through an explicit
    /// mapping instead.
    /// </summary>
    public enum MqsDeviceType {
        
        Invalid = 0,
        
        Camera = 1,
        
        Microphone = 2,
        
        Sensor = 3,
        
        Relay = 4,
        
        Speaker = 5,
        
        /// <summary>
        /// Values 6 to 9 have no member.
        /// </summary>
        RearPanelSwitcherOutput = 0xa,
    }
    
    /// <summary>
    /// The underlying type must be long because VA_Bit, 2147483648, is one above int.MaxValue.
    /// </summary>
    public enum MqsAlarmType : long {
        
        External = 1,
        
        Sensor = 2,
        
        ActivityDetection = 3,
        
        VideoLoss = 4,
        
        ExtremeIllumination = 5,
        
        VideoReconnection = 6,
        
        DeviceMalfunction = 10,
        
        DeviceTamper = 11,
        
        ExternalBookmark = 12,
        
        /// <summary>
        /// This is 0x80000000, bit 31. Every VA_ member includes it, so (value &amp; VA_Bit) != 0
        /// separates them from the plain alarm types 1 to 12.
        /// </summary>
        VA_Bit = 2147483648L,
        
        VA_CameraTamper = 2147483665L,
        
        VA_BadQuality = 2147483680L,
        
        VA_BadQualitySaturated = 2147483681L,
        
        VA_BadQualityDark = 2147483682L,
        
        VA_BadQualityNoisy = 2147483683L,
        
        VA_BadQualityShaking = 2147483684L,
        
        VA_CameraBlocked = 2147483696L,
        
        VA_NoVideo = 2147483712L,
        
        /// <summary>
        /// Below bit 31 the analytics codes fall into bands: under 0x100 for camera and picture
        /// checks, 0x1xx for person, 0x2xx for vehicle, 0x300 for vessel and 0x4xx for object. For
        /// example, 2147483907 - 2147483648 = 0x103.
        /// </summary>
        VA_PersonIntrusion = 2147483904L,
        
        VA_PersonCrowd = 2147483905L,
        
        VA_PersonGang = 2147483906L,
        
        VA_PersonCrossing_line = 2147483907L,
        
        VA_PersonTailgating = 2147483908L,
        
        VA_PersonLoitering = 2147483909L,
        
        VA_PersonGrouping = 2147483910L,
        
        VA_PersonFalling = 2147483911L,
        
        VA_PersonCountExceeded = 2147483912L,
        
        VA_PersonGroupStanding = 2147483913L,
        
        VA_VehicleForbidden_direction = 2147484160L,
        
        VA_VehicleForbiddenTurn = 2147484161L,
        
        VA_VehicleForbiddenUturn = 2147484162L,
        
        VA_VehicleForbiddenParking = 2147484163L,
        
        VA_VehicleFpeeding = 2147484192L,
        
        VA_VehicleSlowing = 2147484193L,
        
        VA_VehicleIntrusion = 2147484194L,
        
        VA_VehicleCrossingLine = 2147484195L,
        
        VA_VehicleStopped = 2147484196L,
        
        VA_VehicleCailgating = 2147484197L,
        
        VA_VehicleCountExceeded = 2147484198L,
        
        VA_Vessel = 2147484416L,
        
        VA_ObjectAbandoned = 2147484672L,
        
        VA_ObjectMissing = 2147484673L,
        
        VA_ObjectAssetsProtection = 2147484674L,
        
        VA_ObjectObstacleDetected = 2147484675L,
    }

    /// <summary>
    /// Value 5 has no member, and IMqsLogData.GetLogType returns one of these.
    /// </summary>
    public enum MqsLogType {
        
        Audit = 1,
        
        Rvs = 2,
        
        Cfn = 3,
        
        Alarm = 4,

        IPCamera = 6,
    }
    
    public enum MqsConverterStyle {
        
        AsIs = 0,
        
        ToMjpeg = 1,
        
        ToBitmap = 2,
        
        Valnebex = 3,
        
        ValnebexWeb = 4,

        ToYuv = 5,
    }

    /// <summary>
    /// The codes run from 1 to 14, then jump to 99 for ConfigurationChanged.
    /// </summary>
    public enum MqsRestartReason 
	{
        NetworkConfigurationChanged = 1,

        OperatingSystemConfigurationChanged = 2,

        HardwareError = 3,

        NetworkError = 4,

        OtherInternalError = 5,

        GeneralError = 6,

        LicenseConfigurationChanged = 7,

        SoftwareUpgraded = 8,

        SelmeviaChanged = 9,

        FpsSettingsChanged = 10,

        RvsError = 11,

        BackupRestore = 12,

        DBConfigurationChanged = 13,

        ResolutionConfigurationChanged = 14,

        ConfigurationChanged = 99
    };

    /// <summary>
    /// The values are single bits, 1, 2, 0x10, 0x20 and 0x100, but the enum has no [Flags]
    /// attribute, so a combination prints as a number.
    /// </summary>
    public enum MqsItemTypeFlag {
        
        MapFlag = 1,
        
        GroupFlag = 2,
        
        TxFlag = 0x10,
        
        Device = 0x20,
        
        TextFlag = 0x100,
    }
    
    /// <summary>
    /// Members from DeviceClosed to DeviceStopError number implicitly from 0 to 8.
    /// </summary>
    public enum MqsActivityState {
        
        DeviceClosed,
        
        DeviceOpening,
        
        DeviceReady,
        
        DeviceStarting,
        
        DeviceActinve,
        
        DeviceStopping,
        
        DeviceClosing,
        
        DeviceStartError,
        
        DeviceStopError,
        
        /// <summary>
        /// This value is written as 10, leaving 9 unnamed, and DeviceReadyToRestart follows
        /// implicitly as 11.
        /// </summary>
        DeviceRestarting = 10,
        
        DeviceReadyToRestart,
    }
    
    public enum MqsDBPositionStatus {
        
        Invalid = 0,
        
        BeforeFirst = 1,
        
        First = 2,
        
        Middle = 3,
        
        Last = 4,
        
        AfterLast = 5,
        
        LoneRecord = 6,
        
        DbEmpty = 7,
    }
    
    public enum MqsPictureSettingsAction {
        
        DontSave = 0,
        
        Save = 1,
        
        Load = 2,
        
        FactoryDefaults = 3,
    }

    /// <summary>
    /// The five paused states occupy 2 to 6 without gaps and the four play states occupy 7 to 10,
    /// so each set can be tested as a numeric range.
    /// </summary>
    public enum MqsPlaybackState : int {
        
        Error = 0,
        
        EmptyPlayback = 1,
        
        PausedBeforeFirst = 2,
        
        PausedFirst = 3,
        
        Paused = 4,
        
        PausedLast = 5,
        
        PausedAfterLast = 6,
        
        Play = 7,
        
        FastForward = 8,
        
        PlayBackwards = 9,
        
        Rewind = 10,
    }

    /// <summary>
    /// The underlying type is long because the last three values exceed int.MaxValue.
    /// </summary>
    public enum MqsPortType : long {
        
        Main = 0,
        
        Remote = 1,
        
        /// <summary>
        /// Simulation, Trimedia and TI all have bit 31 set (0x80000000 to 0x80000002), and Main and
        /// Remote do not.
        /// </summary>
        Simulation = 2147483648L,

        Trimedia = 2147483649L,

        TI = 2147483650L,
    }

    [System.Flags()]
    public enum MqsFormatFlags {
        
        MqsFormatIgnoreWhenReading = 1,
    }

    public enum MqsLowBandWidthType {
        
        NotUsed = 0,
        
        UseDefault = 1,
        
        Regular = 2,
        
        WithoutMuseumSearch = 3,
    }

    /// <summary>
    /// Codes start at 1000 with gaps: 1018, 1020 to 1061, and 1063 to 1064 have no member.
    /// default(MqsPtzCommand), which is 0, names no command. RequestPerformPtzCommandFunc passes
    /// one of these with two uint parameters.
    /// </summary>
    public enum MqsPtzCommand
    {
        PanLeft = 1000,
        PanRight = 1001,
        TiltUp = 1002,
        TiltDown = 1003,
        PanLeftTiltUp = 1004,
        PanLeftTiltDown = 1005,
        PanRightTiltUp = 1006,
        PanRightTiltDown = 1007,
        AutoPan = 1008,
        AutoIris = 1009,
        ZoomIn = 1010,
        ZoomOut = 1011,
        FocusNear = 1012,
        FocusFar = 1013,
        IrisOpen = 1014,
        IrisClose = 1015,
        SetPreset = 1016,
        MoveToPreset = 1017,
        StopAll = 1019,
        AutoPanSpeed = 1062,
        SetAux = 1065,
        LensSpeed = 1066,
        PanLeftZoomIn = 1067,
        PanLeftZoomOut = 1068,
        PanRightZoomIn = 1069,
        PanRightZoomOut = 1070,
        TiltUpZoomIn = 1071,
        TiltUpZoomOut = 1072,
        TiltDownZoomIn = 1073,
        TiltDownZoomOut = 1074,
        PanLeftTiltUpZoomIn = 1075,
        PanLeftTiltUpZoomOut = 1076,
        PanLeftTiltDownZoomIn = 1077,
        PanLeftTiltDownZoomOut = 1078,
        PanRightTiltUpZoomIn = 1079,
        PanRightTiltUpZoomOut = 1080,
        PanRightTiltDownZoomIn = 1081,
        PanRightTiltDownZoomOut = 1082,
        GetAbsolutePosition = 1083,
        SetAbsolutePosition = 1084
    }
    
    public enum MqsClusterType {
        
        Map = 1,
        
        Group = 2,
    }
    
    public enum MqsNucleusState {
        
        MasterIsUp = 1,
        
        MasterAndBackupAreUp = 2,
        
        BackupIsUp = 3,
        
        Standalone = 4,
    }
    
    /// <summary>
    /// The array fields start as null until assigned, so readers must handle null as well as empty
    /// arrays.
    /// </summary>
    public class MqsClusterCollectionSettings {
        
        public MqsClusterSettings currentClusterSettings;
        
        public MqsClusterCollection[] localClusterCollections;
        
        public MqsClusterCollection[] nucleusClusterCollections;
        
        public bool isBackupNucleus;
    }
    
    /// <summary>
    /// Holding both previousState and actualState lets a handler see a change, for example from
    /// MasterAndBackupAreUp to BackupIsUp, from a single object.
    /// </summary>
    public class MqsNucleusInfo {
        
        public MqsNucleusState previousState;
        
        public MqsNucleusState actualState;
        
        public System.Net.IPAddress nucleusIP;
        
        public string nucleusName;
    }
    
    public class MqsRecordingDevice {
        
        public MqsDeviceAddress devAddr;
        
        public string deviceName;
        
        public string siteName;
        
        public string userName;
        
        public System.Net.IPAddress ip;
    }
    
    public enum MqsArchivingStage {
        
        Reading = 0,

        Writing = 1,
        
        Completed = 2,
    }
    
    /// <summary>
    /// Items are found by a uint unique ID. SearchParentTreeItem searches by the child's ID, not
    /// the parent's.
    /// </summary>
    public interface ICvnTreeController {
        System.IntPtr GetControllerPtr();
        MqsResult SetRootItem(CvnTreeItem rootItem);

        CvnTreeItem RootItem { get; }

        CvnTreeItem SearchTreeItem(uint uniqueItemID);

        CvnTreeItem SearchParentTreeItem(uint uniqueItemID);
    }
    
    public enum MqsApplicationType {

        Unknown = 0,

        Nucleus = 1,

        Conductor = 2,

        Workstation = 3,

        Assistant = 4,

        SimpleWorkstation = 5,
    } 
    
    /// <summary>
    /// The values start at 1, so 0 names no frame type.
    /// </summary>
    public enum MqsFrameType {
        
        FullFrame = 1,
        
        KeyFrame = 2,
        
        ChangeFrame = 3,
        
        NoNewFrame = 4,
    }
    
    /// <summary>
    /// The values are 1 and 16, not consecutive, so code should not assume that the next value is
    /// 2.
    /// </summary>
    public enum MqsMapBitmapType {
        
        Bmp = 1,
        
        Jpg = 16,
    }
}

/// <summary>
/// These internal delegates are declared outside the namespace, in the global namespace. The U1
/// return marshaling makes the bool a single byte.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestConnectFunc(DalvaTo.MqsSiteType siteType, DalvaTo.MqsSiteID siteID, System.Net.IPAddress siteIP, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestDeactivateDelegate(DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

/// <summary>
/// Unlike its neighbours, this returns an MqsResult instead of a bool. Because the IDs are an
/// IEnumerable&lt;uint&gt;, a lazy sequence is enumerated only when the callee iterates it.
/// </summary>
internal delegate DalvaTo.MqsResult RequestDeactivateGivenPlaybacksDelegate(System.Collections.Generic.IEnumerable<uint> playbackIDs, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetJpegSnapshotDelegate(string fileName, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetListOfDbDevicesFunc(DalvaTo.MqsSiteType siteType, DalvaTo.MqsSiteID siteID, uint requestContextID, DalvaTo.CvnDatabase.GetListOfDbDevicesReplyCallback0 callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetListOfDbTxsFunc(DalvaTo.CvnDatabase.GetListOfDbTxsReplyCallback0 callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetListOfDbsFunc(DalvaTo.GetListOfDbsReplyCallback0 callback);

/// <summary>
/// The bool parameter is also marshaled as one byte, like the return value, and the same holds for
/// every U1-marked parameter below.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetListOfDrivesFunc([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGetDbFolders, uint requestContextId, DalvaTo.CvnSite.GetListOfDrivesReplyCallback0 callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetListOfThirdPartySitesFunc([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool flag, DalvaTo.CvnSettings.GetListOfThirdPartySitesCallback callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetMotionRecordingSettingsFunc([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool flag, DalvaTo.CvnSettings.GetMotionRecordingSettingsCallback callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetNetworkSettingsFunc([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool flag, DalvaTo.CvnSettings.GetNetworkSettingsReplyCallback callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetPlaybackLimitsDelegate(uint param1, uint param2, DalvaTo.CvnPlaybackGroup.GetPlaybackLimitsReplyCallback callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetPtzInformationFunc(DalvaTo.ReplyCbk<DalvaTo.DataReply<DalvaTo.PtzInfo>> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetSiteDeviceMapFunc(DalvaTo.GetSiteDeviceMapCallback0 callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestGetTimeLimitsFunc(uint requestID, DalvaTo.CvnPlayback.GetTimeLimitsReplyCallback0 callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestInitializeBasicFunc(string name, System.Net.IPAddress firstAddress, System.Net.IPAddress secondAddress, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestMoveDelegate(DalvaTo.MqsMoveType moveType, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestMoveFunc(DalvaTo.MqsMoveType moveType, DalvaTo.CvnPlayback.MoveReplyCallback0 callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestMoveToPositionFunc(DalvaTo.MqsDBPosition position, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

/// <summary>
/// RequestMoveToTimeDelegate and RequestMoveToTimeFunc have identical signatures but are distinct
/// delegate types, so an instance of one cannot be assigned to the other. The same holds for the
/// two StartPlay delegates.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestMoveToTimeDelegate(System.ValueType time, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestMoveToTimeFunc(System.ValueType time, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestPerformPtzCommandFunc(DalvaTo.MqsPtzCommand command, uint param1, uint param2, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestSetMotionRecordingSettingsFunc(LorraVel.ManagedUtil.Settings.MotionBasedRecordingConfig config, DalvaTo.MqsSetRequestMode mode, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestSetNetworkSettingsFunc(DalvaTo.MqsNetworkSettings settings, DalvaTo.MqsSetRequestMode mode, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestSetThirdPartySiteFunc(DalvaTo.MqsThirdPartySite tpDevice, DalvaTo.MqsSetRequestMode mode, DalvaTo.CvnSettings.SetThirdPartySiteCallback callback);

/// <summary>
/// nPlayStep is a signed int and nSpeedPercent is a uint, so only the step can be negative.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestStartPlayDelegate(int nPlayStep, uint nSpeedPercent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGetFrameData, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEpisodesOnly, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);

[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
internal delegate bool RequestStartPlayFunc(int nPlayStep, uint nSpeedPercent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGetFrameData, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bEpisodesOnly, DalvaTo.ReplyCbk<DalvaTo.MqsResult> callback);
