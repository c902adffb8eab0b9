// Stand-ins for 015's own native C++ classes (the driver's data model, holders, eventers) and its obfuscated
// gcroot/lambda holder types, which the native half of the driver defines and which are not in this tree.
// Opaque blocks: the managed code reaches them only through pointers and Module1 accessors at the byte
// offsets it reads, so each block is given at least the size those offsets need; enums hold the members
// that the code names.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AbsoluteFocusInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AbsoluteFocusMoveOptionsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AsyncUpdaterHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AudioStreamCfg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AuthorizationState { }
internal enum AutoFocusModeEnum { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ContinuousFocusInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ContinuousFocusMoveOptionsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DateTimeHolder { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DoubleRange { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EndpointAddressHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EventMessageHandler { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct EventPropertiesInfoHolder { } // its gcroot at 4 is written as a native int
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EventPropertiesInfoRef { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ExposureInfo { }
internal enum ExposureModeEnum { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ExposureOptionsInfo { }
internal enum ExposurePriorityEnum { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ExposureWindow { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FloatOption { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FocusConfig { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FocusMoveOptionsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FocusOptionsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IOnvifEventer { }
/// <summary>The native listener that a configuration run tells when it ends: its first field points to its table of
/// virtual functions, whose first is OnRunCompleted(this, result, config).</summary>
internal unsafe struct IRunListener
{
    public System.IntPtr* vtbl;
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IfpClientProcess { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ImagingOptionsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ImagingSettingsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IntRange { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeStringGetter { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifAudioSource { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifBaseNotifEventer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifDateTime { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifDeviceInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifEventerRunner { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct OnvifPtzParam { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifPtzPerformer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifPullPointEventer { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifServiceParam { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifSiteConfig { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifSiteConfigReceiver { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifSysDateTime { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OnvifVideoSource { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct PairParam { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PeriodicWaiter { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ProfileConfig { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ProfileConfigsGroup { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PtzCommandRunnerHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PtzConfigSpaceInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PtzSpace { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PullPointSubscriptionInfoHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PullPointSubscriptionInfoRef { }
internal struct PullPointSubscriptionInfoStore
{
    public PullPointSubscriptionInfoRef info;
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct RelativeFocusInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct RelativeFocusMoveOptionsInfo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ResolutionRect { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct SingleParam { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TimePassChecker { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TimePassCheckerRef { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TimeSpanHolder { }
[StructLayout(LayoutKind.Explicit, Size = 64)]
internal struct UserCredentials
{
    [FieldOffset(4)] public std.cz username;
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct VideoRateControl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct VideoStreamCfg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct WcfOnvifClient { }
internal unsafe struct WcfPullPointClient
{
    public UserCredentials credentials;
    public EndpointAddressHolder psmSvcAddress;
    public TimeSpanHolder subscriptionDurationTs;
    public DateTimeHolder subscriptionRenewTime;
    public EventPropertiesInfoHolder propHolder;
    public s_DebugEntity* maxEventsCacheSize; // handed on as the debug entity of the messages built
    public int maxTimeoutParamSecs;
    public int maxMessageLimit;
}
internal struct c { internal struct __l3 { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kv { } } }
internal enum e_AudioStreamEncoding
{
    e_AUDIO_ENCODING_UNKNOWN,
    e_AUDIO_ENCODING_G711,
    e_AUDIO_ENCODING_G726,
    e_AUDIO_ENCODING_AAC,
}
internal enum e_StreamType
{
    QS_StreamType_RTP_Multicast,
    QS_StreamType_RTP_Unicast,
    e_STREAM_RTP_MULTICAST = QS_StreamType_RTP_Multicast,
    e_STREAM_RTP_UNICAST = QS_StreamType_RTP_Unicast,
}

internal enum e_TransportProtocol
{
    QS_TransportProtocol_HTTP,
    QS_TransportProtocol_RTSP,
    QS_TransportProtocol_TCP,
    QS_TransportProtocol_UDP,
    e_TRANSPORT_HTTP = QS_TransportProtocol_HTTP,
    e_TRANSPORT_RTSP = QS_TransportProtocol_RTSP,
    e_TRANSPORT_TCP = QS_TransportProtocol_TCP,
    e_TRANSPORT_UDP = QS_TransportProtocol_UDP,
}

internal enum e_VideoStreamEncoding
{
    e_VIDEO_ENCODING_UNKNOWN,
    e_VIDEO_ENCODING_JPEG,
    e_VIDEO_ENCODING_MPEG4,
    e_VIDEO_ENCODING_H264,
}
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ep { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct eq { }
internal struct f { internal struct __l57 { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct og { } } internal struct __l61 { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct oh { } } }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fq { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jq { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct js { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ky { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lr { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ls { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct rm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct rn { }[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct er { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EventPropertiesInfoSlot { }
