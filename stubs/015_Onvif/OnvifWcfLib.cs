// Stand-in for OnvifWcfLib, the WCF proxy library of the ONVIF web services (device management, media, PTZ,
// imaging, events) and its helpers, which the driver calls and which is not in this tree. Only the members
// that the driver calls. Each call sends its ONVIF SOAP 1.2 request over HTTP to the address it was given
// (with a WS-Security UsernameToken when credentials are set) and reads the reply; failures come back as
// WCF reports them: EndpointNotFoundException when nothing listens, TimeoutException, FaultException with
// the SOAP fault's code and subcode, ProtocolException for other HTTP errors. The asynchronous calls run
// the same exchange on the thread pool.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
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

    /// <summary>A service client of type TClient for the service at one address, with credentials and a timeout.</summary>
    public class ServiceEntry<TClient, TChannel> : IDisposable where TClient : ServiceClient, new()
    {
        public readonly TClient Client;

        public ServiceEntry(string uri, WcfCredentials credentials, int timeoutSeconds) : this(uri, credentials, timeoutSeconds, AddressingVersion.None)
        {
        }

        public ServiceEntry(string uri, WcfCredentials credentials, int timeoutSeconds, AddressingVersion addressingVersion)
        {
            Client = new TClient();
            Client.Address = uri;
            Client.Credentials = credentials;
            Client.TimeoutSeconds = timeoutSeconds;
            Client.Addressing = addressingVersion != AddressingVersion.None;
        }

        public ServiceEntry(EndpointAddress address, WcfCredentials credentials, int timeoutSeconds) : this(address.Uri.ToString(), credentials, timeoutSeconds)
        {
        }

        public ServiceEntry(Event.EndpointReferenceType address, WcfCredentials credentials, int timeoutSeconds) : this(address.Address.Value, credentials, timeoutSeconds, AddressingVersion.WSAddressing10)
        {
        }

        // Each call is one HTTP exchange: nothing stays open between calls.
        public void Dispose()
        {
        }
    }

    /// <summary>One SOAP 1.2 exchange over HTTP, and the readers of the reply.</summary>
    public class ServiceClient
    {
        internal const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        internal const string Schema = "http://www.onvif.org/ver10/schema";
        const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        const string TokenProfile = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0";

        public string Address;
        internal WcfCredentials Credentials;
        internal int TimeoutSeconds;
        internal bool Addressing;

        /// <summary>Sends body (one element, with its namespace declarations) and returns the reply's body element.</summary>
        internal XmlElement Exchange(string action, string body)
        {
            string header = SecurityHeader();
            if (Addressing)
                header += "<wsa:Action>" + action + "</wsa:Action><wsa:To>" + SecurityElement.Escape(Address) + "</wsa:To>";
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"" + Soap12 +
                "\" xmlns:wsa=\"http://www.w3.org/2005/08/addressing\" xmlns:tt=\"" + Schema + "\"><s:Header>" + header +
                "</s:Header><s:Body>" + body + "</s:Body></s:Envelope>";
            var request = (HttpWebRequest)WebRequest.Create(Address);
            request.Method = "POST";
            request.Proxy = null;
            request.ContentType = "application/soap+xml; charset=utf-8; action=\"" + action + "\"";
            request.Timeout = request.ReadWriteTimeout = (TimeoutSeconds > 0 ? TimeoutSeconds : 60) * 1000;
            byte[] data = Encoding.UTF8.GetBytes(envelope);
            try
            {
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
                using (var response = (HttpWebResponse)request.GetResponse())
                    return ReadBody(response.GetResponseStream());
            }
            catch (WebException e)
            {
                var response = e.Response as HttpWebResponse;
                if (e.Status == WebExceptionStatus.Timeout)
                    throw new TimeoutException("The request to " + Address + " timed out after " + TimeoutSeconds + " s", e);
                // Every failure other than a timeout that brings no HTTP response becomes
                // EndpointNotFoundException in this stub; WCF raises that only when the host
                // cannot be resolved or reached, and reports other failures, such as a failed TLS
                // handshake, as other CommunicationException types.
                if (response == null)
                    throw new EndpointNotFoundException("There was no endpoint listening at " + Address, e);
                if (response.ContentType != null && response.ContentType.StartsWith("application/soap+xml", StringComparison.OrdinalIgnoreCase))
                    ReadBody(response.GetResponseStream());
                // Any HTTP error whose reply is not a SOAP fault becomes ProtocolException in this
                // stub, whatever its status; WCF instead reports 404 as EndpointNotFoundException,
                // 503 as ServerTooBusyException, and 401 or 403 as MessageSecurityException.
                throw new ProtocolException("The server at " + Address + " answered HTTP " + (int)response.StatusCode + " " + response.StatusDescription, e);
            }
        }

        /// <summary>Sends the operation's request element, in namespace ns under prefix, with its content.</summary>
        internal XmlElement Call(string ns, string prefix, string operation, string content)
        {
            return Exchange(ns + "/" + operation, "<" + prefix + ":" + operation + " xmlns:" + prefix + "=\"" + ns + "\">" + content + "</" + prefix + ":" + operation + ">");
        }

        string SecurityHeader()
        {
            if (Credentials == null || string.IsNullOrEmpty(Credentials.Username))
                return "";
            string created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            string password = Credentials.Password ?? "", type = "#PasswordText", nonce = "";
            if (Credentials.Kind == SecurityKind.WsSecurity)
            {
                byte[] nonceBytes = Guid.NewGuid().ToByteArray();
                nonce = "<wsse:Nonce EncodingType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary\">" + Convert.ToBase64String(nonceBytes) + "</wsse:Nonce>";
                password = PasswordDigest(nonceBytes, created, password);
                type = "#PasswordDigest";
            }
            return "<wsse:Security s:mustUnderstand=\"1\" xmlns:wsse=\"" + Wsse + "\" xmlns:wsu=\"" + Wsu + "\"><wsse:UsernameToken><wsse:Username>" +
                SecurityElement.Escape(Credentials.Username) + "</wsse:Username><wsse:Password Type=\"" + TokenProfile + type + "\">" +
                SecurityElement.Escape(password) + "</wsse:Password>" + nonce + "<wsu:Created>" + created + "</wsu:Created></wsse:UsernameToken></wsse:Security>";
        }

        /// <summary>Base64(SHA-1(nonce + created + password)), the UsernameToken profile's digest.</summary>
        public static string PasswordDigest(byte[] nonce, string created, string password)
        {
            byte[] text = Encoding.UTF8.GetBytes(created + password);
            using (var sha1 = SHA1.Create())
                return Convert.ToBase64String(sha1.ComputeHash(nonce.Concat(text).ToArray()));
        }

        static XmlElement ReadBody(Stream stream)
        {
            var doc = new XmlDocument();
            doc.Load(stream);
            XmlElement body = Child(doc.DocumentElement, "Body");
            XmlElement content = body?.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (content != null && content.LocalName == "Fault" && content.NamespaceURI == Soap12)
                throw Fault(content);
            return content;
        }

        static FaultException Fault(XmlElement fault)
        {
            XmlElement code = Child(fault, "Code");
            string reason = Text(Child(fault, "Reason"), "Text") ?? "SOAP fault";
            return new FaultException(new FaultReason(reason), ReadCode(code, fault));
        }

        static FaultCode ReadCode(XmlElement code, XmlElement scope)
        {
            if (code == null)
                return null;
            string value = Text(code, "Value") ?? "";
            int colon = value.IndexOf(':');
            string ns = colon > 0 ? scope.GetNamespaceOfPrefix(value.Substring(0, colon)) : "";
            return new FaultCode(value.Substring(colon + 1), ns, ReadCode(Child(code, "Subcode"), scope));
        }

        internal static XmlElement Child(XmlElement e, string localName)
        {
            return e?.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => c.LocalName == localName);
        }

        internal static XmlElement[] Children(XmlElement e, string localName)
        {
            return e == null ? new XmlElement[0] : e.ChildNodes.OfType<XmlElement>().Where(c => c.LocalName == localName).ToArray();
        }

        internal static string Text(XmlElement e, string localName)
        {
            return Child(e, localName)?.InnerText;
        }

        internal static int Int(XmlElement e, string localName)
        {
            string text = Text(e, localName);
            return text == null ? 0 : XmlConvert.ToInt32(text);
        }

        internal static float Float(XmlElement e, string localName)
        {
            string text = Text(e, localName);
            return text == null ? 0f : XmlConvert.ToSingle(text);
        }

        internal static DateTime Time(XmlElement e, string localName)
        {
            return XmlConvert.ToDateTime(Text(e, localName), XmlDateTimeSerializationMode.Utc);
        }

        internal static string Element(string prefix, string name, string value)
        {
            return value == null ? "" : "<" + prefix + ":" + name + ">" + SecurityElement.Escape(value) + "</" + prefix + ":" + name + ">";
        }

        internal static string Number(float value)
        {
            return XmlConvert.ToString(value);
        }
    }

    public class BaseNotificationGate
    {
    }

    /// <summary>A media profile as GetProfiles gives it, with the URI of its stream.</summary>
    public class MediaProfileInfo
    {
        public Media.Profile Profile;
        public string StreamUri;
    }

    /// <summary>The continuous-move spaces of one PTZ configuration, read from the PTZ node it names.</summary>
    public class PtzConfigurationSpaces
    {
        public string Token;
        public string Name;
        public Ptz.FloatRange PanVelocity;
        public Ptz.FloatRange TiltVelocity;
        public Ptz.FloatRange ZoomVelocity;
        public Ptz.FloatRange PanTiltSpeed;
    }

    /// <summary>The PTZ configurations of a device and their spaces.</summary>
    public class PtzSpaceConfiguration
    {
        public List<PtzConfigurationSpaces> Configurations = new List<PtzConfigurationSpaces>();
    }

    /// <summary>Asynchronous media and PTZ requests to the services at one address.</summary>
    public class OnvifAsyncRequester
    {
        readonly string uri_;
        readonly WcfCredentials credentials_;
        readonly int timeoutSeconds_;

        public OnvifAsyncRequester(string uri, WcfCredentials credentials, int timeoutSeconds)
        {
            uri_ = uri;
            credentials_ = credentials;
            timeoutSeconds_ = timeoutSeconds;
        }

        /// <summary>The media profiles, each with the URI of its stream for streamSetup.</summary>
        public Task<List<MediaProfileInfo>> GetProfileInfosAsync(Media.StreamSetup streamSetup)
        {
            return Task.Run(() =>
            {
                var media = new ServiceEntry<Media.MediaClient, Media.Media>(uri_, credentials_, timeoutSeconds_).Client;
                return media.GetProfiles().Select(p => new MediaProfileInfo { Profile = p, StreamUri = media.GetStreamUri(streamSetup, p.token).Uri }).ToList();
            });
        }

        /// <summary>Adds the PTZ configuration to each video profile that has none; answers how many profiles have PTZ then.</summary>
        public Task<int> ProvideProfilesWithPtzAsync(string ptzConfigurationToken)
        {
            return Task.Run(() =>
            {
                var media = new ServiceEntry<Media.MediaClient, Media.Media>(uri_, credentials_, timeoutSeconds_).Client;
                int count = 0;
                foreach (Media.Profile profile in media.GetProfiles())
                {
                    if (profile.VideoEncoderConfiguration != null && profile.PTZConfiguration == null)
                        media.AddPTZConfiguration(profile.token, ptzConfigurationToken);
                    if (profile.VideoEncoderConfiguration != null || profile.PTZConfiguration != null)
                        count++;
                }
                return count;
            });
        }

        public Task<PtzSpaceConfiguration> GetPtzSpaceConfiguration()
        {
            return Task.Run(() =>
            {
                var ptz = new ServiceEntry<Ptz.PTZClient, Ptz.PTZ>(uri_, credentials_, timeoutSeconds_).Client;
                Ptz.PTZNode[] nodes = ptz.GetNodes();
                var result = new PtzSpaceConfiguration();
                foreach (Ptz.PTZConfiguration configuration in ptz.GetConfigurations())
                {
                    Ptz.PTZNode node = nodes.FirstOrDefault(n => n.token == configuration.NodeToken) ?? new Ptz.PTZNode();
                    result.Configurations.Add(new PtzConfigurationSpaces
                    {
                        Token = configuration.token,
                        Name = configuration.Name,
                        PanVelocity = node.PanVelocity,
                        TiltVelocity = node.TiltVelocity,
                        ZoomVelocity = node.ZoomVelocity,
                        PanTiltSpeed = node.PanTiltSpeed,
                    });
                }
                return result;
            });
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
        // The library's own self-test needs a device of its maker's lab; no address for one is given here.
        public static void TestEventService1()
        {
            throw new EndpointNotFoundException("OnvifWcfLibTester: no test event service address is configured");
        }
    }
}
