// Stand-in for OnvifWcfLib's service clients and messages (see OnvifWcfLib.cs): device management, media,
// PTZ, imaging and events, with the members the driver calls. Each operation writes its ONVIF request
// element, sends it through ServiceClient.Exchange and reads the reply element.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace OnvifWcfLib.DeviceMgmt
{
    /// <summary>
    /// Wraps ONVIF device, media, PTZ, imaging and event operations as client methods. Each method
    /// builds its request children as concatenated XML strings and sends them through the inherited
    /// Call or Exchange. It then reads the reply with the Child, Children, Text, Int, Float and
    /// Time helpers into plain data classes. The Async methods run that synchronous exchange inside
    /// Task.Run. Where the code tests a reply child for null, the matching nested object or
    /// DateTime is left null rather than filled in.
    /// </summary>
    public class HostnameInformation
    {
        public bool FromDHCP;
        public string Name;
    }

    public enum SetDateTimeType
    {
        Manual,
        NTP,
    }

    public class SystemDateTime
    {
        public SetDateTimeType DateTimeType;
        public bool DaylightSavings;
        public string TimeZone;
        public DateTime? UTCDateTime;
        public DateTime? LocalDateTime;
    }

    public class GetDeviceInformationRequest
    {
    }

    public class GetDeviceInformationResponse
    {
        public string Manufacturer;
        public string Model;
        public string FirmwareVersion;
        public string SerialNumber;
        public string HardwareId;
    }

    /// <summary>The address of each service the device offers; null where it offers none.</summary>
    public class Capabilities
    {
        public string Device;
        public string Events;
        public string Imaging;
        public string Media;
        public string PTZ;
    }

    public class GetCapabilitiesResponse
    {
        public Capabilities Capabilities;
    }

    public class DeviceClient : ServiceClient
    {
        const string Ns = "http://www.onvif.org/ver10/device/wsdl";

        XmlElement Call(string operation, string content = "")
        {
            return Call(Ns, "tds", operation, content);
        }

        public string GetDeviceInformation(out string model, out string firmwareVersion, out string serialNumber, out string hardwareId)
        {
            XmlElement r = Call("GetDeviceInformation");
            model = Text(r, "Model");
            firmwareVersion = Text(r, "FirmwareVersion");
            serialNumber = Text(r, "SerialNumber");
            hardwareId = Text(r, "HardwareId");
            return Text(r, "Manufacturer");
        }

        public Task<GetDeviceInformationResponse> GetDeviceInformationAsync(GetDeviceInformationRequest request)
        {
            return Task.Run(() =>
            {
                var response = new GetDeviceInformationResponse();
                response.Manufacturer = GetDeviceInformation(out response.Model, out response.FirmwareVersion, out response.SerialNumber, out response.HardwareId);
                return response;
            });
        }

        public Task<HostnameInformation> GetHostnameAsync()
        {
            return Task.Run(() =>
            {
                XmlElement info = Child(Call("GetHostname"), "HostnameInformation");
                return new HostnameInformation { FromDHCP = Text(info, "FromDHCP") == "true", Name = Text(info, "Name") };
            });
        }

        public Task<SystemDateTime> GetSystemDateAndTimeAsync()
        {
            return Task.Run(() =>
            {
                XmlElement info = Child(Call("GetSystemDateAndTime"), "SystemDateAndTime");
                return new SystemDateTime
                {
                    DateTimeType = Text(info, "DateTimeType") == "NTP" ? SetDateTimeType.NTP : SetDateTimeType.Manual,
                    DaylightSavings = Text(info, "DaylightSavings") == "true",
                    TimeZone = Text(Child(info, "TimeZone"), "TZ"),
                    UTCDateTime = ReadDateTime(Child(info, "UTCDateTime")),
                    LocalDateTime = ReadDateTime(Child(info, "LocalDateTime")),
                };
            });
        }

        static DateTime? ReadDateTime(XmlElement e)
        {
            if (e == null)
                return null;
            XmlElement date = Child(e, "Date"), time = Child(e, "Time");
            return new DateTime(Int(date, "Year"), Int(date, "Month"), Int(date, "Day"), Int(time, "Hour"), Int(time, "Minute"), Int(time, "Second"));
        }

        public Task<GetCapabilitiesResponse> GetCapabilitiesAsync()
        {
            return Task.Run(() =>
            {
                XmlElement c = Child(Call("GetCapabilities", "<tds:Category>All</tds:Category>"), "Capabilities");
                return new GetCapabilitiesResponse
                {
                    Capabilities = new Capabilities
                    {
                        Device = Text(Child(c, "Device"), "XAddr"),
                        Events = Text(Child(c, "Events"), "XAddr"),
                        Imaging = Text(Child(c, "Imaging"), "XAddr"),
                        Media = Text(Child(c, "Media"), "XAddr"),
                        PTZ = Text(Child(c, "PTZ"), "XAddr"),
                    },
                };
            });
        }
    }

    public interface Device
    {
    }
}

namespace OnvifWcfLib.Media
{
    public enum TransportProtocol
    {
        UDP,
        TCP,
        RTSP,
        HTTP,
    }

    public enum StreamType
    {
        RTPUnicast,
        RTPMulticast,
        RTP_Unicast = RTPUnicast,
        RTP_Multicast = RTPMulticast,
    }

    public class Transport
    {
        public TransportProtocol Protocol;
    }

    public class StreamSetup
    {
        public StreamType Stream;
        public Transport Transport;
    }

    public class MediaUri
    {
        public string Uri;
    }

    public class VideoEncoderConfiguration
    {
        public string token;
        public string Encoding;
        public int Width;
        public int Height;
        public float Quality;
        public int FrameRateLimit;
        public int EncodingInterval;
        public int BitrateLimit;
    }

    public class AudioEncoderConfiguration
    {
        public string Encoding;
        public int Bitrate;
        public int SampleRate;
    }

    public class PTZConfiguration
    {
        public string token;
    }

    public class Profile
    {
        public string token;
        public string Name;
        public string VideoSourceToken;
        public VideoEncoderConfiguration VideoEncoderConfiguration;
        public AudioEncoderConfiguration AudioEncoderConfiguration;
        public PTZConfiguration PTZConfiguration;
    }

    public class MediaClient : ServiceClient
    {
        const string Ns = "http://www.onvif.org/ver10/media/wsdl";

        XmlElement Call(string operation, string content)
        {
            return Call(Ns, "trt", operation, content);
        }

        public MediaUri GetStreamUri(StreamSetup streamSetup, string profileToken)
        {
            string stream = streamSetup.Stream == StreamType.RTPMulticast ? "RTP-Multicast" : "RTP-Unicast";
            XmlElement r = Call("GetStreamUri", "<trt:StreamSetup><tt:Stream>" + stream + "</tt:Stream><tt:Transport><tt:Protocol>" +
                streamSetup.Transport.Protocol + "</tt:Protocol></tt:Transport></trt:StreamSetup>" + Element("trt", "ProfileToken", profileToken));
            return new MediaUri { Uri = Text(Child(r, "MediaUri"), "Uri") };
        }

        public Profile[] GetProfiles()
        {
            return Children(Call("GetProfiles", ""), "Profiles").Select(p =>
            {
                XmlElement video = Child(p, "VideoEncoderConfiguration"), audio = Child(p, "AudioEncoderConfiguration"), ptz = Child(p, "PTZConfiguration");
                XmlElement resolution = Child(video, "Resolution"), rate = Child(video, "RateControl");
                return new Profile
                {
                    token = p.GetAttribute("token"),
                    Name = Text(p, "Name"),
                    VideoSourceToken = Text(Child(p, "VideoSourceConfiguration"), "SourceToken"),
                    VideoEncoderConfiguration = video == null ? null : new VideoEncoderConfiguration
                    {
                        token = video.GetAttribute("token"),
                        Encoding = Text(video, "Encoding"),
                        Width = Int(resolution, "Width"),
                        Height = Int(resolution, "Height"),
                        Quality = Float(video, "Quality"),
                        FrameRateLimit = Int(rate, "FrameRateLimit"),
                        EncodingInterval = Int(rate, "EncodingInterval"),
                        BitrateLimit = Int(rate, "BitrateLimit"),
                    },
                    AudioEncoderConfiguration = audio == null ? null : new AudioEncoderConfiguration { Encoding = Text(audio, "Encoding"), Bitrate = Int(audio, "Bitrate"), SampleRate = Int(audio, "SampleRate") },
                    PTZConfiguration = ptz == null ? null : new PTZConfiguration { token = ptz.GetAttribute("token") },
                };
            }).ToArray();
        }

        public void AddPTZConfiguration(string profileToken, string configurationToken)
        {
            Call("AddPTZConfiguration", Element("trt", "ProfileToken", profileToken) + Element("trt", "ConfigurationToken", configurationToken));
        }
    }

    public interface Media
    {
    }
}

namespace OnvifWcfLib.Ptz
{
    public class Vector2D
    {
        public float x;
        public float y;
    }

    public class Vector1D
    {
        public float x;
    }

    public class PTZSpeed
    {
        public Vector2D PanTilt;
        public Vector1D Zoom;
    }

    public class PTZPreset
    {
        public string Name;
        public string token;
    }

    public class FloatRange
    {
        public float Min;
        public float Max;
    }

    public class PTZNode
    {
        public string token;
        public FloatRange PanVelocity;
        public FloatRange TiltVelocity;
        public FloatRange ZoomVelocity;
        public FloatRange PanTiltSpeed;
    }

    public class PTZConfiguration
    {
        public string token;
        public string Name;
        public string NodeToken;
    }

    public class PTZClient : ServiceClient
    {
        const string Ns = "http://www.onvif.org/ver20/ptz/wsdl";

        XmlElement Call(string operation, string content)
        {
            return Call(Ns, "tptz", operation, content);
        }

        static string Speed(string name, PTZSpeed speed)
        {
            if (speed == null)
                return "";
            string panTilt = speed.PanTilt == null ? "" : "<tt:PanTilt x=\"" + Number(speed.PanTilt.x) + "\" y=\"" + Number(speed.PanTilt.y) + "\"/>";
            string zoom = speed.Zoom == null ? "" : "<tt:Zoom x=\"" + Number(speed.Zoom.x) + "\"/>";
            return "<tptz:" + name + ">" + panTilt + zoom + "</tptz:" + name + ">";
        }

        public void ContinuousMove(string profileToken, PTZSpeed velocity, string timeout)
        {
            Call("ContinuousMove", Element("tptz", "ProfileToken", profileToken) + Speed("Velocity", velocity) + Element("tptz", "Timeout", timeout));
        }

        public void Stop(string profileToken, bool panTilt, bool zoom)
        {
            Call("Stop", Element("tptz", "ProfileToken", profileToken) + Element("tptz", "PanTilt", XmlConvert.ToString(panTilt)) + Element("tptz", "Zoom", XmlConvert.ToString(zoom)));
        }

        public PTZPreset[] GetPresets(string profileToken)
        {
            return Children(Call("GetPresets", Element("tptz", "ProfileToken", profileToken)), "Preset")
                .Select(p => new PTZPreset { token = p.GetAttribute("token"), Name = Text(p, "Name") }).ToArray();
        }

        public void SetPreset(string profileToken, string presetName, ref string presetToken)
        {
            XmlElement r = Call("SetPreset", Element("tptz", "ProfileToken", profileToken) + Element("tptz", "PresetName", presetName) + Element("tptz", "PresetToken", presetToken));
            presetToken = Text(r, "PresetToken");
        }

        public void GotoPreset(string profileToken, string presetToken, PTZSpeed speed)
        {
            Call("GotoPreset", Element("tptz", "ProfileToken", profileToken) + Element("tptz", "PresetToken", presetToken) + Speed("Speed", speed));
        }

        public void RemovePreset(string profileToken, string presetToken)
        {
            Call("RemovePreset", Element("tptz", "ProfileToken", profileToken) + Element("tptz", "PresetToken", presetToken));
        }

        public PTZNode[] GetNodes()
        {
            return Children(Call("GetNodes", ""), "PTZNode").Select(n =>
            {
                XmlElement spaces = Child(n, "SupportedPTZSpaces"), panTilt = Child(spaces, "ContinuousPanTiltVelocitySpace");
                return new PTZNode
                {
                    token = n.GetAttribute("token"),
                    PanVelocity = Range(panTilt, "XRange"),
                    TiltVelocity = Range(panTilt, "YRange"),
                    ZoomVelocity = Range(Child(spaces, "ContinuousZoomVelocitySpace"), "XRange"),
                    PanTiltSpeed = Range(Child(spaces, "PanTiltSpeedSpace"), "XRange"),
                };
            }).ToArray();
        }

        static FloatRange Range(XmlElement space, string name)
        {
            XmlElement range = Child(space, name);
            return range == null ? null : new FloatRange { Min = Float(range, "Min"), Max = Float(range, "Max") };
        }

        public PTZConfiguration[] GetConfigurations()
        {
            return Children(Call("GetConfigurations", ""), "PTZConfiguration")
                .Select(c => new PTZConfiguration { token = c.GetAttribute("token"), Name = Text(c, "Name"), NodeToken = Text(c, "NodeToken") }).ToArray();
        }
    }

    public interface PTZ
    {
    }
}

namespace OnvifWcfLib.Imaging
{
    public class FocusConfiguration20
    {
        public string AutoFocusMode;
    }

    public class ImagingSettings20
    {
        public float? Brightness;
        public FocusConfiguration20 Focus;
    }

    public class ContinuousFocus
    {
        public float Speed;
    }

    public class FocusMove
    {
        public ContinuousFocus Continuous;
    }

    public class ImagingPortClient : ServiceClient
    {
        const string Ns = "http://www.onvif.org/ver20/imaging/wsdl";

        XmlElement Call(string operation, string content)
        {
            return Call(Ns, "timg", operation, content);
        }

        public void Move(string videoSourceToken, FocusMove focus)
        {
            string continuous = focus.Continuous == null ? "" : "<tt:Continuous><tt:Speed>" + Number(focus.Continuous.Speed) + "</tt:Speed></tt:Continuous>";
            Call("Move", Element("timg", "VideoSourceToken", videoSourceToken) + "<timg:Focus>" + continuous + "</timg:Focus>");
        }

        public void Stop(string videoSourceToken)
        {
            Call("Stop", Element("timg", "VideoSourceToken", videoSourceToken));
        }

        public void SetImagingSettings(string videoSourceToken, ImagingSettings20 settings, bool forcePersistence)
        {
            string brightness = settings.Brightness == null ? "" : Element("tt", "Brightness", Number(settings.Brightness.Value));
            string focus = settings.Focus == null ? "" : "<tt:Focus>" + Element("tt", "AutoFocusMode", settings.Focus.AutoFocusMode) + "</tt:Focus>";
            Call("SetImagingSettings", Element("timg", "VideoSourceToken", videoSourceToken) + "<timg:ImagingSettings>" + brightness + focus +
                "</timg:ImagingSettings>" + Element("timg", "ForcePersistence", XmlConvert.ToString(forcePersistence)));
        }
    }

    public interface ImagingPort
    {
    }
}

namespace OnvifWcfLib.Event
{
    public class AttributedURIType
    {
        public string Value;
    }

    public class EndpointReferenceType
    {
        public AttributedURIType Address;
    }

    public class TopicExpressionType
    {
        public XmlNode[] Any;
    }

    public class NotificationMessageHolderType
    {
        public TopicExpressionType Topic;
        public XmlElement Message;
    }

    public class TopicSetType
    {
        public XmlElement[] Any;
    }

    public class FilterType
    {
    }

    public class CreatePullPointSubscriptionSubscriptionPolicy
    {
    }

    public class GetEventPropertiesRequest
    {
    }

    public class GetEventPropertiesResponse
    {
        public string[] TopicNamespaceLocation;
        public bool FixedTopicSet;
        public TopicSetType TopicSet;
    }

    public class CreatePullPointSubscriptionRequest
    {
        public FilterType Filter;
        public string InitialTerminationTime;
        public CreatePullPointSubscriptionSubscriptionPolicy SubscriptionPolicy;
        public XmlElement[] Any;
    }

    public class CreatePullPointSubscriptionResponse
    {
        public EndpointReferenceType SubscriptionReference;
        public DateTime CurrentTime;
        public DateTime TerminationTime;
    }

    public class PullMessagesRequest
    {
        public string Timeout;
        public int MessageLimit;
        public XmlElement[] Any;
    }

    public class PullMessagesResponse
    {
        public DateTime CurrentTime;
        public DateTime TerminationTime;
        public NotificationMessageHolderType[] NotificationMessage;
    }

    public class SetSynchronizationPointResponse
    {
    }

    public class UnsubscribeResponse1
    {
    }

    public class Renew
    {
        public string TerminationTime;
    }

    public class RenewRequest
    {
        public Renew Renew;
    }

    public class RenewResponse1
    {
        public DateTime TerminationTime;
        public DateTime? CurrentTime;
    }

    public class Unsubscribe
    {
    }

    public class UnsubscribeRequest
    {
        public Unsubscribe Unsubscribe;
    }

    /// <summary>The event service's requests: the request element in the events namespace.</summary>
    public class EventServiceClient : ServiceClient
    {
        internal const string Ns = "http://www.onvif.org/ver10/events/wsdl";
        internal const string Wsnt = "http://docs.oasis-open.org/wsn/b-2";

        internal XmlElement Call(string port, string operation, string ns, string content)
        {
            string prefix = ns == Ns ? "tev" : "wsnt";
            return Exchange(Ns + "/" + port + "/" + operation + "Request", "<" + prefix + ":" + operation + " xmlns:tev=\"" + Ns +
                "\" xmlns:wsnt=\"" + Wsnt + "\">" + content + "</" + prefix + ":" + operation + ">");
        }
    }

    public class EventPortTypeClient : EventServiceClient
    {
        public string[] GetEventProperties(out bool fixedTopicSet, out TopicSetType topicSet, out string[] topicExpressionDialect, out string[] messageContentFilterDialect, out string[] producerPropertiesFilterDialect, out string[] messageContentSchemaLocation, out XmlElement[] any)
        {
            XmlElement r = Call("EventPortType", "GetEventProperties", Ns, "");
            fixedTopicSet = Text(r, "FixedTopicSet") == "true";
            topicSet = new TopicSetType { Any = Child(r, "TopicSet")?.ChildNodes.OfType<XmlElement>().ToArray() ?? new XmlElement[0] };
            topicExpressionDialect = Children(r, "TopicExpressionDialect").Select(e => e.InnerText).ToArray();
            messageContentFilterDialect = Children(r, "MessageContentFilterDialect").Select(e => e.InnerText).ToArray();
            producerPropertiesFilterDialect = Children(r, "ProducerPropertiesFilterDialect").Select(e => e.InnerText).ToArray();
            messageContentSchemaLocation = Children(r, "MessageContentSchemaLocation").Select(e => e.InnerText).ToArray();
            any = new XmlElement[0];
            return Children(r, "TopicNamespaceLocation").Select(e => e.InnerText).ToArray();
        }

        public Task<GetEventPropertiesResponse> GetEventPropertiesAsync(GetEventPropertiesRequest request)
        {
            return Task.Run(() =>
            {
                var response = new GetEventPropertiesResponse();
                response.TopicNamespaceLocation = GetEventProperties(out response.FixedTopicSet, out response.TopicSet, out _, out _, out _, out _, out _);
                return response;
            });
        }

        public Task<CreatePullPointSubscriptionResponse> CreatePullPointSubscriptionAsync(CreatePullPointSubscriptionRequest request)
        {
            return Task.Run(() =>
            {
                XmlElement r = Call("EventPortType", "CreatePullPointSubscription", Ns, Element("tev", "InitialTerminationTime", request.InitialTerminationTime));
                return new CreatePullPointSubscriptionResponse
                {
                    SubscriptionReference = new EndpointReferenceType { Address = new AttributedURIType { Value = Text(Child(r, "SubscriptionReference"), "Address") } },
                    CurrentTime = Time(r, "CurrentTime"),
                    TerminationTime = Time(r, "TerminationTime"),
                };
            });
        }
    }

    public interface EventPortType
    {
    }

    public class PullPointSubscriptionClient : EventServiceClient
    {
        public Task<PullMessagesResponse> PullMessagesAsync(PullMessagesRequest request)
        {
            return Task.Run(() =>
            {
                XmlElement r = Call("PullPointSubscription", "PullMessages", Ns, Element("tev", "Timeout", request.Timeout) + Element("tev", "MessageLimit", XmlConvert.ToString(request.MessageLimit)));
                return new PullMessagesResponse
                {
                    CurrentTime = Time(r, "CurrentTime"),
                    TerminationTime = Time(r, "TerminationTime"),
                    NotificationMessage = Children(r, "NotificationMessage").Select(n => new NotificationMessageHolderType
                    {
                        Topic = new TopicExpressionType { Any = Child(n, "Topic").ChildNodes.Cast<XmlNode>().ToArray() },
                        Message = Child(n, "Message")?.ChildNodes.OfType<XmlElement>().FirstOrDefault(),
                    }).ToArray(),
                };
            });
        }

        public Task<SetSynchronizationPointResponse> SetSynchronizationPointAsync()
        {
            return Task.Run(() =>
            {
                Call("PullPointSubscription", "SetSynchronizationPoint", Ns, "");
                return new SetSynchronizationPointResponse();
            });
        }
    }

    public interface PullPointSubscription
    {
    }

    public class SubscriptionManagerClient : EventServiceClient
    {
        public Task<RenewResponse1> RenewAsync(RenewRequest request)
        {
            return Task.Run(() =>
            {
                XmlElement r = Call("SubscriptionManager", "Renew", Wsnt, Element("wsnt", "TerminationTime", request.Renew.TerminationTime));
                return new RenewResponse1 { TerminationTime = Time(r, "TerminationTime"), CurrentTime = Child(r, "CurrentTime") == null ? (DateTime?)null : Time(r, "CurrentTime") };
            });
        }

        public Task<UnsubscribeResponse1> UnsubscribeAsync(UnsubscribeRequest request)
        {
            return Task.Run(() =>
            {
                Call("SubscriptionManager", "Unsubscribe", Wsnt, "");
                return new UnsubscribeResponse1();
            });
        }
    }

    public interface SubscriptionManager
    {
    }
}
