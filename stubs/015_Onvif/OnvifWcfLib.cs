// Stand-in for OnvifWcfLib, the WCF proxy library of the ONVIF web services (device management, media, PTZ,
// imaging, events) and its helpers, which the driver calls and which is not in this tree. Only the members
// that the driver calls. No camera is here: each service call fails as an unreachable device does, with
// EndpointNotFoundException (the asynchronous calls return a task faulted with it).
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;

namespace OnvifWcfLib
{
    public enum SecurityKind
    {
        UsernameMessage,
        WsSecurity,
    }

    public class WcfCredentials
    {
        public readonly SecurityKind Kind;
        public readonly string Username;
        public readonly string Password;
        public readonly long MaxClockSkewMinutes;

        public WcfCredentials()
        {
        }

        public WcfCredentials(SecurityKind kind, string username, string password) : this(kind, username, password, 0)
        {
        }

        public WcfCredentials(SecurityKind kind, string username, string password, long maxClockSkewMinutes)
        {
            Kind = kind;
            Username = username;
            Password = password;
            MaxClockSkewMinutes = maxClockSkewMinutes;
        }
    }

    static class NoDevice
    {
        internal static Exception Fail(string address)
        {
            return new EndpointNotFoundException("No ONVIF device answers at " + address);
        }

        internal static Task<T> FailAsync<T>(string address)
        {
            var source = new TaskCompletionSource<T>();
            source.SetException(Fail(address));
            return source.Task;
        }
    }

    /// <summary>A service client of type TClient for the service at one address, with credentials and a timeout.</summary>
    public class ServiceEntry<TClient, TChannel> : IDisposable where TClient : ServiceClient, new()
    {
        public readonly TClient Client;

        public ServiceEntry(string uri, WcfCredentials credentials, int timeoutSeconds)
        {
            Client = new TClient();
            Client.Address = uri;
        }

        public ServiceEntry(string uri, WcfCredentials credentials, int timeoutSeconds, AddressingVersion addressingVersion) : this(uri, credentials, timeoutSeconds)
        {
        }

        public ServiceEntry(EndpointAddress address, WcfCredentials credentials, int timeoutSeconds) : this(address.Uri.ToString(), credentials, timeoutSeconds)
        {
        }

        public ServiceEntry(Event.EndpointReferenceType address, WcfCredentials credentials, int timeoutSeconds) : this(address.Address.Value, credentials, timeoutSeconds)
        {
        }

        public void Dispose()
        {
        }
    }

    public class ServiceClient
    {
        public string Address;
    }

    public class BaseNotificationGate
    {
    }

    public class MediaProfileInfo
    {
    }

    public class PtzSpaceConfiguration
    {
    }

    /// <summary>Asynchronous media and PTZ requests to the services at one address.</summary>
    public class OnvifAsyncRequester
    {
        readonly string uri_;

        public OnvifAsyncRequester(string uri, WcfCredentials credentials, int timeoutSeconds)
        {
            uri_ = uri;
        }

        public Task<List<MediaProfileInfo>> GetProfileInfosAsync(Media.StreamSetup streamSetup)
        {
            return NoDevice.FailAsync<List<MediaProfileInfo>>(uri_);
        }

        public Task<int> ProvideProfilesWithPtzAsync(string ptzConfigurationToken)
        {
            return NoDevice.FailAsync<int>(uri_);
        }

        public Task<PtzSpaceConfiguration> GetPtzSpaceConfiguration()
        {
            return NoDevice.FailAsync<PtzSpaceConfiguration>(uri_);
        }
    }

    /// <summary>Reads a SOAP fault out of the HTTP error response that a ProtocolException carries.</summary>
    public static class Util
    {
        public static FaultException ParseProtocolExceptionAsFault(ProtocolException pe)
        {
            var response = (pe.InnerException as System.Net.WebException)?.Response;
            if (response == null)
                return null;
            try
            {
                using (var reader = XmlReader.Create(response.GetResponseStream()))
                {
                    var fault = MessageFault.CreateFault(Message.CreateMessage(reader, int.MaxValue, MessageVersion.Soap12WSAddressing10), int.MaxValue);
                    return new FaultException(fault.Reason, fault.Code);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class OnvifWcfLibTester
    {
        public static void TestEventService1()
        {
            throw NoDevice.Fail("the test event service");
        }
    }
}

namespace OnvifWcfLib.DeviceMgmt
{
    public class HostnameInformation
    {
        public string Name;
    }

    public class SystemDateTime
    {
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

    public class GetCapabilitiesResponse
    {
    }

    public class DeviceClient : ServiceClient
    {
        public string GetDeviceInformation(out string model, out string firmwareVersion, out string serialNumber, out string hardwareId)
        {
            throw NoDevice.Fail(Address);
        }

        public Task<GetDeviceInformationResponse> GetDeviceInformationAsync(GetDeviceInformationRequest request)
        {
            return NoDevice.FailAsync<GetDeviceInformationResponse>(Address);
        }

        public Task<HostnameInformation> GetHostnameAsync()
        {
            return NoDevice.FailAsync<HostnameInformation>(Address);
        }

        public Task<SystemDateTime> GetSystemDateAndTimeAsync()
        {
            return NoDevice.FailAsync<SystemDateTime>(Address);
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

    public class Profile
    {
        public string token;
        public object VideoEncoderConfiguration;
        public object PTZConfiguration;
    }

    public class MediaClient : ServiceClient
    {
        public MediaUri GetStreamUri(StreamSetup streamSetup, string profileToken)
        {
            throw NoDevice.Fail(Address);
        }

        public Profile[] GetProfiles()
        {
            throw NoDevice.Fail(Address);
        }

        public void AddPTZConfiguration(string profileToken, string configurationToken)
        {
            throw NoDevice.Fail(Address);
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

    public class PTZClient : ServiceClient
    {
        public void ContinuousMove(string profileToken, PTZSpeed velocity, string timeout)
        {
            throw NoDevice.Fail(Address);
        }

        public void Stop(string profileToken, bool panTilt, bool zoom)
        {
            throw NoDevice.Fail(Address);
        }

        public PTZPreset[] GetPresets(string profileToken)
        {
            throw NoDevice.Fail(Address);
        }

        public void SetPreset(string profileToken, string presetName, ref string presetToken)
        {
            throw NoDevice.Fail(Address);
        }

        public void GotoPreset(string profileToken, string presetToken, PTZSpeed speed)
        {
            throw NoDevice.Fail(Address);
        }

        public void RemovePreset(string profileToken, string presetToken)
        {
            throw NoDevice.Fail(Address);
        }
    }

    public interface PTZ
    {
    }
}

namespace OnvifWcfLib.Imaging
{
    public class ImagingSettings20
    {
    }

    public class FocusMove
    {
    }

    public class ImagingPortClient : ServiceClient
    {
        public void Move(string videoSourceToken, FocusMove focus)
        {
            throw NoDevice.Fail(Address);
        }

        public void Stop(string videoSourceToken)
        {
            throw NoDevice.Fail(Address);
        }

        public void SetImagingSettings(string videoSourceToken, ImagingSettings20 settings, bool forcePersistence)
        {
            throw NoDevice.Fail(Address);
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
    }

    public class PullMessagesRequest
    {
        public string Timeout;
        public int MessageLimit;
        public XmlElement[] Any;
    }

    public class PullMessagesResponse
    {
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
    }

    public class Unsubscribe
    {
    }

    public class UnsubscribeRequest
    {
        public Unsubscribe Unsubscribe;
    }

    public class EventPortTypeClient : ServiceClient
    {
        public string[] GetEventProperties(out bool fixedTopicSet, out TopicSetType topicSet, out string[] topicExpressionDialect, out string[] messageContentFilterDialect, out string[] producerPropertiesFilterDialect, out string[] messageContentSchemaLocation, out XmlElement[] any)
        {
            throw NoDevice.Fail(Address);
        }

        public Task<GetEventPropertiesResponse> GetEventPropertiesAsync(GetEventPropertiesRequest request)
        {
            return NoDevice.FailAsync<GetEventPropertiesResponse>(Address);
        }

        public Task<CreatePullPointSubscriptionResponse> CreatePullPointSubscriptionAsync(CreatePullPointSubscriptionRequest request)
        {
            return NoDevice.FailAsync<CreatePullPointSubscriptionResponse>(Address);
        }
    }

    public interface EventPortType
    {
    }

    public class PullPointSubscriptionClient : ServiceClient
    {
        public Task<PullMessagesResponse> PullMessagesAsync(PullMessagesRequest request)
        {
            return NoDevice.FailAsync<PullMessagesResponse>(Address);
        }

        public Task<SetSynchronizationPointResponse> SetSynchronizationPointAsync()
        {
            return NoDevice.FailAsync<SetSynchronizationPointResponse>(Address);
        }
    }

    public interface PullPointSubscription
    {
    }

    public class SubscriptionManagerClient : ServiceClient
    {
        public Task<RenewResponse1> RenewAsync(RenewRequest request)
        {
            return NoDevice.FailAsync<RenewResponse1>(Address);
        }

        public Task<UnsubscribeResponse1> UnsubscribeAsync(UnsubscribeRequest request)
        {
            return NoDevice.FailAsync<UnsubscribeResponse1>(Address);
        }
    }

    public interface SubscriptionManager
    {
    }
}
