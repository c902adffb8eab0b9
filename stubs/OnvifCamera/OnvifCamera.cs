// Stand-in for an ONVIF network camera (a device, not rebuilt): a plain SOAP 1.2 server over HTTP on
// 127.0.0.1 at the port it is given, for 015's tests and example. Device service: device information,
// hostname, date and time, capabilities. Media: two profiles, stream URIs, adding a PTZ configuration.
// PTZ: one node and configuration, continuous move (the position follows the velocity until Stop or the
// timeout), presets (set, go to, remove). Imaging: continuous focus move and stop, settings. Events: the
// motion property, pull-point subscriptions (pull with long polling, renew, synchronization point,
// unsubscribe). With a user set, every request but GetSystemDateAndTime needs its WS-Security
// UsernameToken (digest or text); a wrong one is answered with the NotAuthorized fault.
// Run alone: OnvifCamera.exe PORT [USER PASSWORD] (it runs until killed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

public sealed class OnvifCamera : IDisposable
{
    public const string VideoSourceToken = "VideoSource_1";
    const string Namespaces =
        " xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:tt=\"http://www.onvif.org/ver10/schema\"" +
        " xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\" xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\"" +
        " xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\" xmlns:timg=\"http://www.onvif.org/ver20/imaging/wsdl\"" +
        " xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\" xmlns:wsnt=\"http://docs.oasis-open.org/wsn/b-2\"" +
        " xmlns:wstop=\"http://docs.oasis-open.org/wsn/t-1\" xmlns:wsa=\"http://www.w3.org/2005/08/addressing\"" +
        " xmlns:tns1=\"http://www.onvif.org/ver10/topics\" xmlns:ter=\"http://www.onvif.org/ver10/error\"";
    const float MoveUnitsPerSecond = 0.5f;

    class Profile
    {
        public string Token, Name, Encoding, Audio, PtzConfiguration;
        public int Width, Height, Fps, Bitrate;
        public float Quality;
    }

    class Preset
    {
        public string Token, Name;
        public float Pan, Tilt, Zoom;
    }

    class Subscription
    {
        public DateTime Termination;
        public readonly Queue<string> Messages = new Queue<string>();
    }

    class Fault : Exception
    {
        public readonly string Code, Subcode;
        public Fault(string code, string subcode, string reason) : base(reason) { Code = code; Subcode = subcode; }
    }

    readonly HttpListener listener_ = new HttpListener();
    readonly string user_, password_;
    readonly object lock_ = new object();
    readonly List<Profile> profiles_ = new List<Profile>
    {
        new Profile { Token = "Profile_1", Name = "MainStream", Encoding = "H264", Width = 1920, Height = 1080, Quality = 5, Fps = 25, Bitrate = 4096, Audio = "G711" },
        new Profile { Token = "Profile_2", Name = "SubStream", Encoding = "JPEG", Width = 640, Height = 480, Quality = 3, Fps = 10, Bitrate = 1024 },
    };
    readonly List<Preset> presets_ = new List<Preset> { new Preset { Token = "1", Name = "Home" } };
    readonly Dictionary<int, Subscription> subscriptions_ = new Dictionary<int, Subscription>();
    int nextToken_ = 2, nextSubscription_ = 1;
    float pan_, tilt_, zoom_, panSpeed_, tiltSpeed_, zoomSpeed_, focus_ = 0.5f, focusSpeed_;
    DateTime movedAt_ = DateTime.UtcNow, moveEnd_ = DateTime.MaxValue, focusedAt_ = DateTime.UtcNow;
    bool motion_;

    public float Brightness { get; private set; } = 50;
    public string AutoFocusMode { get; private set; } = "AUTO";

    public OnvifCamera(int port, string user = null, string password = null)
    {
        user_ = user;
        password_ = password;
        listener_.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener_.Start();
        Task.Run(() =>
        {
            while (listener_.IsListening)
            {
                HttpListenerContext context;
                try { context = listener_.GetContext(); } catch { return; }
                Task.Run(() => Serve(context));
            }
        });
    }

    public void Dispose()
    {
        listener_.Close();
    }

    /// <summary>The PTZ position now: pan and tilt in [-1, 1], zoom in [0, 1].</summary>
    public float[] Position
    {
        get { lock (lock_) { Settle(); return new[] { pan_, tilt_, zoom_ }; } }
    }

    /// <summary>The focus position now, in [0, 1].</summary>
    public float Focus
    {
        get { lock (lock_) { Settle(); return focus_; } }
    }

    /// <summary>The motion detector's state changes: each subscription gets the Changed notification.</summary>
    public void SignalMotion(bool state)
    {
        lock (lock_)
        {
            motion_ = state;
            foreach (Subscription s in subscriptions_.Values)
                s.Messages.Enqueue(MotionMessage("Changed"));
            System.Threading.Monitor.PulseAll(lock_);
        }
    }

    void Serve(HttpListenerContext context)
    {
        string reply;
        int status = 200;
        try
        {
            var doc = new XmlDocument();
            doc.Load(context.Request.InputStream);
            XmlElement header = Child(doc.DocumentElement, "Header"), body = Child(doc.DocumentElement, "Body");
            XmlElement request = body?.ChildNodes.OfType<XmlElement>().FirstOrDefault() ?? throw new Fault("Sender", "ter:InvalidArgs", "No request in the body");
            string service = context.Request.Url.AbsolutePath.TrimEnd('/');
            string host = "http://" + context.Request.Url.Authority;
            lock (lock_)
            {
                if (request.LocalName != "GetSystemDateAndTime")
                    CheckUser(header);
                Settle();
                reply = Answer(service, request.LocalName, request, host);
            }
        }
        catch (Fault f)
        {
            status = f.Code == "Sender" ? 400 : 500;
            reply = "<s:Fault><s:Code><s:Value>s:" + f.Code + "</s:Value><s:Subcode><s:Value>" + f.Subcode + "</s:Value></s:Subcode></s:Code>" +
                "<s:Reason><s:Text xml:lang=\"en\">" + SecurityElement.Escape(f.Message) + "</s:Text></s:Reason></s:Fault>";
        }
        catch (XmlException e)
        {
            status = 400;
            reply = "<s:Fault><s:Code><s:Value>s:Sender</s:Value></s:Code><s:Reason><s:Text xml:lang=\"en\">" + SecurityElement.Escape(e.Message) + "</s:Text></s:Reason></s:Fault>";
        }
        byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope" + Namespaces + "><s:Body>" + reply + "</s:Body></s:Envelope>");
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/soap+xml; charset=utf-8";
        context.Response.ContentLength64 = data.Length;
        try
        {
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
        catch (Exception)
        {
            // The client gave up waiting (a pull that outlived its timeout).
        }
    }

    void CheckUser(XmlElement header)
    {
        if (user_ == null)
            return;
        XmlElement token = Child(Child(header, "Security"), "UsernameToken");
        XmlElement password = Child(token, "Password");
        bool ok = token != null && Text(token, "Username") == user_ && password != null;
        if (ok && password.GetAttribute("Type").EndsWith("#PasswordDigest"))
        {
            byte[] text = Encoding.UTF8.GetBytes(Text(token, "Created") + password_);
            using (var sha1 = SHA1.Create())
                ok = password.InnerText == Convert.ToBase64String(sha1.ComputeHash(Convert.FromBase64String(Text(token, "Nonce") ?? "").Concat(text).ToArray()));
        }
        else if (ok)
            ok = password.InnerText == password_;
        if (!ok)
            throw new Fault("Sender", "ter:NotAuthorized", "Sender not Authorized");
    }

    string Answer(string service, string operation, XmlElement r, string host)
    {
        switch (service + "/" + operation)
        {
            case "/onvif/device_service/GetDeviceInformation":
                return "<tds:GetDeviceInformationResponse><tds:Manufacturer>Stand-in Optics</tds:Manufacturer><tds:Model>PTZ-100</tds:Model>" +
                    "<tds:FirmwareVersion>1.2.3</tds:FirmwareVersion><tds:SerialNumber>SN0015</tds:SerialNumber><tds:HardwareId>HW-1</tds:HardwareId></tds:GetDeviceInformationResponse>";
            case "/onvif/device_service/GetHostname":
                return "<tds:GetHostnameResponse><tds:HostnameInformation><tt:FromDHCP>false</tt:FromDHCP><tt:Name>standin-camera</tt:Name></tds:HostnameInformation></tds:GetHostnameResponse>";
            case "/onvif/device_service/GetSystemDateAndTime":
                DateTime now = DateTime.UtcNow;
                return "<tds:GetSystemDateAndTimeResponse><tds:SystemDateAndTime><tt:DateTimeType>NTP</tt:DateTimeType><tt:DaylightSavings>false</tt:DaylightSavings>" +
                    "<tt:TimeZone><tt:TZ>UTC0</tt:TZ></tt:TimeZone>" + DateTimeElement("UTCDateTime", now) + DateTimeElement("LocalDateTime", now) + "</tds:SystemDateAndTime></tds:GetSystemDateAndTimeResponse>";
            // Ignores the request's Category and returns the Device, Events, Imaging, Media and
            // PTZ addresses every time, where a device asked for one category answers with that
            // one alone.
            case "/onvif/device_service/GetCapabilities":
                return "<tds:GetCapabilitiesResponse><tds:Capabilities>" + XAddr("Device", host + "/onvif/device_service") + XAddr("Events", host + "/onvif/events") +
                    XAddr("Imaging", host + "/onvif/imaging") + XAddr("Media", host + "/onvif/media") + XAddr("PTZ", host + "/onvif/ptz") + "</tds:Capabilities></tds:GetCapabilitiesResponse>";
            case "/onvif/media/GetProfiles":
                return "<trt:GetProfilesResponse>" + string.Concat(profiles_.Select(ProfileElement)) + "</trt:GetProfilesResponse>";
            case "/onvif/media/GetStreamUri":
                Profile profile = FindProfile(Text(r, "ProfileToken"));
                string protocol = Text(Child(Child(r, "StreamSetup"), "Transport"), "Protocol");
                // The RTSP address on port 554 is text only: nothing here serves RTSP, so the URI
                // cannot be played. The request's Stream type is ignored, and its Protocol is just
                // copied into the query string.
                return "<trt:GetStreamUriResponse><trt:MediaUri><tt:Uri>rtsp://" + new Uri(host).Host + ":554/" + profile.Token + "?transport=" + protocol +
                    "</tt:Uri><tt:InvalidAfterConnect>false</tt:InvalidAfterConnect><tt:InvalidAfterReboot>false</tt:InvalidAfterReboot><tt:Timeout>PT0S</tt:Timeout></trt:MediaUri></trt:GetStreamUriResponse>";
            case "/onvif/media/AddPTZConfiguration":
                // Only the one advertised configuration token is accepted. No media call changes
                // the profiles' encoders, so the two profiles stay as built apart from this PTZ
                // link.
                if (Text(r, "ConfigurationToken") != "PTZConfig_1")
                    throw new Fault("Sender", "ter:InvalidArgVal", "No such PTZ configuration");
                FindProfile(Text(r, "ProfileToken")).PtzConfiguration = "PTZConfig_1";
                return "<trt:AddPTZConfigurationResponse/>";
            case "/onvif/ptz/GetNodes":
                return "<tptz:GetNodesResponse><tptz:PTZNode token=\"PTZNode_1\"><tt:Name>PTZ</tt:Name><tt:SupportedPTZSpaces>" +
                    "<tt:ContinuousPanTiltVelocitySpace><tt:URI>http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace</tt:URI>" + Range("XRange", -1, 1) + Range("YRange", -1, 1) + "</tt:ContinuousPanTiltVelocitySpace>" +
                    "<tt:ContinuousZoomVelocitySpace><tt:URI>http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace</tt:URI>" + Range("XRange", -1, 1) + "</tt:ContinuousZoomVelocitySpace>" +
                    "<tt:PanTiltSpeedSpace><tt:URI>http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace</tt:URI>" + Range("XRange", 0, 1) + "</tt:PanTiltSpeedSpace>" +
                    "</tt:SupportedPTZSpaces><tt:MaximumNumberOfPresets>16</tt:MaximumNumberOfPresets><tt:HomeSupported>true</tt:HomeSupported></tptz:PTZNode></tptz:GetNodesResponse>";
            case "/onvif/ptz/GetConfigurations":
                return "<tptz:GetConfigurationsResponse><tptz:PTZConfiguration token=\"PTZConfig_1\"><tt:Name>PTZ</tt:Name><tt:UseCount>" +
                    profiles_.Count(p => p.PtzConfiguration != null) + "</tt:UseCount><tt:NodeToken>PTZNode_1</tt:NodeToken></tptz:PTZConfiguration></tptz:GetConfigurationsResponse>";
            case "/onvif/ptz/ContinuousMove":
                PtzProfile(r);
                XmlElement velocity = Child(r, "Velocity");
                XmlElement panTilt = Child(velocity, "PanTilt"), zoom = Child(velocity, "Zoom");
                // The velocities are taken as given, with no check against the node's ranges and
                // no use of a space URI. Settle then moves the position by velocity × 0.5 per
                // second, so a pan velocity of 1 held for 2 seconds adds 1, clamped at 1.
                panSpeed_ = panTilt == null ? 0 : XmlConvert.ToSingle(panTilt.GetAttribute("x"));
                tiltSpeed_ = panTilt == null ? 0 : XmlConvert.ToSingle(panTilt.GetAttribute("y"));
                zoomSpeed_ = zoom == null ? 0 : XmlConvert.ToSingle(zoom.GetAttribute("x"));
                string timeout = Text(r, "Timeout");
                moveEnd_ = timeout == null ? DateTime.MaxValue : DateTime.UtcNow + XmlConvert.ToTimeSpan(timeout);
                return "<tptz:ContinuousMoveResponse/>";
            case "/onvif/ptz/Stop":
                PtzProfile(r);
                // Any text other than the literal false stops that axis. An xs:boolean written as
                // 0 therefore stops it too, although the schema reads 0 as false.
                if (Text(r, "PanTilt") != "false")
                    panSpeed_ = tiltSpeed_ = 0;
                if (Text(r, "Zoom") != "false")
                    zoomSpeed_ = 0;
                return "<tptz:StopResponse/>";
            case "/onvif/ptz/GetPresets":
                PtzProfile(r);
                return "<tptz:GetPresetsResponse>" + string.Concat(presets_.Select(p => "<tptz:Preset token=\"" + p.Token + "\"><tt:Name>" + SecurityElement.Escape(p.Name) +
                    "</tt:Name><tt:PTZPosition><tt:PanTilt x=\"" + Number(p.Pan) + "\" y=\"" + Number(p.Tilt) + "\"/><tt:Zoom x=\"" + Number(p.Zoom) + "\"/></tt:PTZPosition></tptz:Preset>")) + "</tptz:GetPresetsResponse>";
            case "/onvif/ptz/SetPreset":
                PtzProfile(r);
                string name = Text(r, "PresetName"), token = Text(r, "PresetToken");
                Preset preset = token == null ? null : presets_.FirstOrDefault(p => p.Token == token) ?? throw new Fault("Sender", "ter:NoToken", "No such preset");
                if (presets_.Any(p => p.Name == name && p != preset))
                    throw new Fault("Sender", "ter:PresetExist", "A preset of that name exists");
                // The node advertises at most 16 presets, but no limit is enforced here, so more
                // can be added without the fault that ONVIF defines for too many presets.
                if (preset == null)
                    presets_.Add(preset = new Preset { Token = (nextToken_++).ToString() });
                preset.Name = name;
                preset.Pan = pan_;
                preset.Tilt = tilt_;
                preset.Zoom = zoom_;
                return "<tptz:SetPresetResponse><tptz:PresetToken>" + preset.Token + "</tptz:PresetToken></tptz:SetPresetResponse>";
            case "/onvif/ptz/GotoPreset":
                PtzProfile(r);
                Preset target = FindPreset(Text(r, "PresetToken"));
                // The camera jumps to the preset at once and ignores any Speed in the request,
                // where a PTZ camera moves there over time. Any running continuous move is
                // cancelled as well.
                pan_ = target.Pan;
                tilt_ = target.Tilt;
                zoom_ = target.Zoom;
                panSpeed_ = tiltSpeed_ = zoomSpeed_ = 0;
                return "<tptz:GotoPresetResponse/>";
            case "/onvif/ptz/RemovePreset":
                PtzProfile(r);
                presets_.Remove(FindPreset(Text(r, "PresetToken")));
                return "<tptz:RemovePresetResponse/>";
            case "/onvif/imaging/Move":
                VideoSource(r);
                // Only continuous focus moves are served. The absolute and relative moves that the
                // Imaging service defines get a fault instead.
                XmlElement continuous = Child(Child(r, "Focus"), "Continuous") ?? throw new Fault("Sender", "ter:InvalidArgVal", "Only continuous focus moves are supported");
                focusSpeed_ = XmlConvert.ToSingle(Text(continuous, "Speed"));
                return "<timg:MoveResponse/>";
            case "/onvif/imaging/Stop":
                VideoSource(r);
                focusSpeed_ = 0;
                return "<timg:StopResponse/>";
            case "/onvif/imaging/SetImagingSettings":
                VideoSource(r);
                // Only Brightness and the focus mode are read; every other imaging setting in the
                // request is dropped without a fault. No GetImagingSettings is answered, so the
                // values can be read back only through the public properties.
                XmlElement settings = Child(r, "ImagingSettings");
                if (Text(settings, "Brightness") != null)
                    Brightness = XmlConvert.ToSingle(Text(settings, "Brightness"));
                AutoFocusMode = Text(Child(settings, "Focus"), "AutoFocusMode") ?? AutoFocusMode;
                return "<timg:SetImagingSettingsResponse/>";
            case "/onvif/events/GetEventProperties":
                return "<tev:GetEventPropertiesResponse><tev:TopicNamespaceLocation>http://www.onvif.org/onvif/ver10/topics/topicns.xml</tev:TopicNamespaceLocation>" +
                    "<wsnt:FixedTopicSet>true</wsnt:FixedTopicSet><wstop:TopicSet><tns1:VideoSource wstop:topic=\"true\"><tns1:MotionAlarm wstop:topic=\"true\">" +
                    "<tt:MessageDescription IsProperty=\"true\"><tt:Source><tt:SimpleItemDescription Name=\"Source\" Type=\"tt:ReferenceToken\"/></tt:Source>" +
                    "<tt:Data><tt:SimpleItemDescription Name=\"State\" Type=\"xs:boolean\"/></tt:Data></tt:MessageDescription></tns1:MotionAlarm></tns1:VideoSource></wstop:TopicSet>" +
                    "<wsnt:TopicExpressionDialect>http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet</wsnt:TopicExpressionDialect>" +
                    "<tev:MessageContentFilterDialect>http://www.onvif.org/ver10/tev/messageContentFilter/ItemFilter</tev:MessageContentFilterDialect>" +
                    "<tev:MessageContentSchemaLocation>http://www.onvif.org/onvif/ver10/schema/onvif.xsd</tev:MessageContentSchemaLocation></tev:GetEventPropertiesResponse>";
            case "/onvif/events/CreatePullPointSubscription":
                // Any Filter in the request is ignored, so every subscription gets every motion
                // notification.
                var created = new Subscription { Termination = Termination(Text(r, "InitialTerminationTime")) };
                created.Messages.Enqueue(MotionMessage("Initialized"));
                int id = nextSubscription_++;
                subscriptions_[id] = created;
                return "<tev:CreatePullPointSubscriptionResponse><tev:SubscriptionReference><wsa:Address>" + host + "/onvif/subscription/" + id +
                    "</wsa:Address></tev:SubscriptionReference>" + Times(created) + "</tev:CreatePullPointSubscriptionResponse>";
        }
        if (service.StartsWith("/onvif/subscription/"))
            return AnswerSubscription(service.Substring("/onvif/subscription/".Length), operation, r);
        throw new Fault("Sender", "ter:ActionNotSupported", "No operation " + operation + " at " + service);
    }

    string AnswerSubscription(string id, string operation, XmlElement r)
    {
        int key;
        Subscription s;
        if (!int.TryParse(id, out key) || !subscriptions_.TryGetValue(key, out s) || s.Termination < DateTime.UtcNow)
        {
            subscriptions_.Remove(key);
            throw new Fault("Sender", "ter:InvalidArgVal", "No such subscription: " + id);
        }
        switch (operation)
        {
            case "PullMessages":
                DateTime until = DateTime.UtcNow + XmlConvert.ToTimeSpan(Text(r, "Timeout"));
                for (TimeSpan left = until - DateTime.UtcNow; s.Messages.Count == 0 && left > TimeSpan.Zero; left = until - DateTime.UtcNow)
                    System.Threading.Monitor.Wait(lock_, left);
                int limit = Math.Max(1, XmlConvert.ToInt32(Text(r, "MessageLimit")));
                var messages = new StringBuilder();
                while (s.Messages.Count > 0 && limit-- > 0)
                    messages.Append(s.Messages.Dequeue());
                return "<tev:PullMessagesResponse>" + Times(s).Replace("wsnt:", "tev:") + messages + "</tev:PullMessagesResponse>";
            case "SetSynchronizationPoint":
                s.Messages.Enqueue(MotionMessage("Initialized"));
                return "<tev:SetSynchronizationPointResponse/>";
            case "Renew":
                s.Termination = Termination(Text(r, "TerminationTime"));
                return "<wsnt:RenewResponse><wsnt:TerminationTime>" + Time(s.Termination) + "</wsnt:TerminationTime><wsnt:CurrentTime>" + Time(DateTime.UtcNow) + "</wsnt:CurrentTime></wsnt:RenewResponse>";
            case "Unsubscribe":
                subscriptions_.Remove(key);
                return "<wsnt:UnsubscribeResponse/>";
        }
        throw new Fault("Sender", "ter:ActionNotSupported", "No operation " + operation + " on a subscription");
    }

    /// <summary>Brings the PTZ and focus positions up to now from their speeds.</summary>
    void Settle()
    {
        DateTime now = DateTime.UtcNow, end = now < moveEnd_ ? now : moveEnd_;
        float seconds = (float)Math.Max(0, (end - movedAt_).TotalSeconds) * MoveUnitsPerSecond;
        pan_ = Clamp(pan_ + panSpeed_ * seconds, -1);
        tilt_ = Clamp(tilt_ + tiltSpeed_ * seconds, -1);
        zoom_ = Clamp(zoom_ + zoomSpeed_ * seconds, 0);
        if (now >= moveEnd_)
            panSpeed_ = tiltSpeed_ = zoomSpeed_ = 0;
        movedAt_ = now;
        focus_ = Clamp(focus_ + focusSpeed_ * (float)(now - focusedAt_).TotalSeconds * MoveUnitsPerSecond, 0);
        focusedAt_ = now;
    }

    static float Clamp(float value, float min)
    {
        return Math.Max(min, Math.Min(1, value));
    }

    Profile FindProfile(string token)
    {
        return profiles_.FirstOrDefault(p => p.Token == token) ?? throw new Fault("Sender", "ter:NoProfile", "No such profile: " + token);
    }

    void PtzProfile(XmlElement r)
    {
        if (FindProfile(Text(r, "ProfileToken")).PtzConfiguration == null)
            throw new Fault("Sender", "ter:NoPTZProfile", "The profile has no PTZ configuration");
    }

    Preset FindPreset(string token)
    {
        return presets_.FirstOrDefault(p => p.Token == token) ?? throw new Fault("Sender", "ter:NoToken", "No such preset: " + token);
    }

    static void VideoSource(XmlElement r)
    {
        if (Text(r, "VideoSourceToken") != VideoSourceToken)
            throw new Fault("Sender", "ter:NoSource", "No such video source");
    }

    static DateTime Termination(string value)
    {
        return value == null ? DateTime.UtcNow.AddMinutes(1) : value.StartsWith("P") ? DateTime.UtcNow + XmlConvert.ToTimeSpan(value) : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc);
    }

    string MotionMessage(string operation)
    {
        return "<wsnt:NotificationMessage><wsnt:Topic Dialect=\"http://www.onvif.org/ver10/tev/topicExpression/ConcreteSet\">tns1:VideoSource/MotionAlarm</wsnt:Topic>" +
            "<wsnt:Message><tt:Message UtcTime=\"" + Time(DateTime.UtcNow) + "\" PropertyOperation=\"" + operation + "\"><tt:Source><tt:SimpleItem Name=\"Source\" Value=\"" + VideoSourceToken +
            "\"/></tt:Source><tt:Data><tt:SimpleItem Name=\"State\" Value=\"" + XmlConvert.ToString(motion_) + "\"/></tt:Data></tt:Message></wsnt:Message></wsnt:NotificationMessage>";
    }

    static string Times(Subscription s)
    {
        return "<wsnt:CurrentTime>" + Time(DateTime.UtcNow) + "</wsnt:CurrentTime><wsnt:TerminationTime>" + Time(s.Termination) + "</wsnt:TerminationTime>";
    }

    static string ProfileElement(Profile p)
    {
        return "<trt:Profiles token=\"" + p.Token + "\" fixed=\"true\"><tt:Name>" + p.Name + "</tt:Name><tt:VideoSourceConfiguration token=\"VideoSourceConfig_1\"><tt:Name>Video</tt:Name>" +
            "<tt:SourceToken>" + VideoSourceToken + "</tt:SourceToken></tt:VideoSourceConfiguration><tt:VideoEncoderConfiguration token=\"Encoder_" + p.Token + "\"><tt:Name>" + p.Name +
            "</tt:Name><tt:Encoding>" + p.Encoding + "</tt:Encoding><tt:Resolution><tt:Width>" + p.Width + "</tt:Width><tt:Height>" + p.Height + "</tt:Height></tt:Resolution><tt:Quality>" +
            Number(p.Quality) + "</tt:Quality><tt:RateControl><tt:FrameRateLimit>" + p.Fps + "</tt:FrameRateLimit><tt:EncodingInterval>1</tt:EncodingInterval><tt:BitrateLimit>" + p.Bitrate +
            "</tt:BitrateLimit></tt:RateControl></tt:VideoEncoderConfiguration>" +
            (p.Audio == null ? "" : "<tt:AudioEncoderConfiguration token=\"Audio_1\"><tt:Name>Audio</tt:Name><tt:Encoding>" + p.Audio + "</tt:Encoding><tt:Bitrate>64</tt:Bitrate><tt:SampleRate>8</tt:SampleRate></tt:AudioEncoderConfiguration>") +
            (p.PtzConfiguration == null ? "" : "<tt:PTZConfiguration token=\"" + p.PtzConfiguration + "\"><tt:Name>PTZ</tt:Name><tt:NodeToken>PTZNode_1</tt:NodeToken></tt:PTZConfiguration>") + "</trt:Profiles>";
    }

    static string XAddr(string service, string address)
    {
        return "<tt:" + service + "><tt:XAddr>" + address + "</tt:XAddr></tt:" + service + ">";
    }

    static string Range(string name, float min, float max)
    {
        return "<tt:" + name + "><tt:Min>" + Number(min) + "</tt:Min><tt:Max>" + Number(max) + "</tt:Max></tt:" + name + ">";
    }

    static string DateTimeElement(string name, DateTime t)
    {
        return "<tt:" + name + "><tt:Time><tt:Hour>" + t.Hour + "</tt:Hour><tt:Minute>" + t.Minute + "</tt:Minute><tt:Second>" + t.Second + "</tt:Second></tt:Time><tt:Date><tt:Year>" +
            t.Year + "</tt:Year><tt:Month>" + t.Month + "</tt:Month><tt:Day>" + t.Day + "</tt:Day></tt:Date></tt:" + name + ">";
    }

    static string Time(DateTime t)
    {
        return XmlConvert.ToString(t, XmlDateTimeSerializationMode.Utc);
    }

    static string Number(float value)
    {
        return XmlConvert.ToString(value);
    }

    static XmlElement Child(XmlElement e, string localName)
    {
        return e?.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => c.LocalName == localName);
    }

    static string Text(XmlElement e, string localName)
    {
        return Child(e, localName)?.InnerText;
    }

    static int Main(string[] args)
    {
        if (args.Length != 1 && args.Length != 3)
        {
            Console.Error.WriteLine("usage: OnvifCamera.exe PORT [USER PASSWORD]");
            return 2;
        }
        using (new OnvifCamera(int.Parse(args[0]), args.Length == 3 ? args[1] : null, args.Length == 3 ? args[2] : null))
        {
            Console.WriteLine("ONVIF camera stand-in at http://127.0.0.1:" + args[0] + "/onvif/device_service");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
        return 0;
    }
}
