using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using OnvifWcfLib;
using OnvifWcfLib.DeviceMgmt;
using OnvifWcfLib.Event;
using OnvifWcfLib.Ptz;

// The driver's native functions that its managed code calls and whose bodies were not in the tree, written
// from their callers over the native layouts that the tree's accessors read (32-bit: pointers in int slots,
// all blocks from the native arena).
internal unsafe partial class Module1
{
    // std::string (std.cz), 28 bytes: the iterator proxy at 0, at 4 the text itself while the capacity at 24
    // is below 16, else a pointer to it, the length at 20.
    static sbyte* StringText(std.cz* s)
    {
        return *(uint*)((byte*)s + 24) >= 16u ? (sbyte*)*(int*)((byte*)s + 4) : (sbyte*)((byte*)s + 4);
    }

    internal static sbyte* bff(std.cz* s)
    {
        return StringText(s);
    }

    internal static sbyte* bfy(std.fb* s)
    {
        return StringText((std.cz*)s);
    }

    internal static nint dop(std.fb* s)
    {
        return (nint)StringText((std.cz*)s);
    }

    internal static uint bfr(std.cz* s)
    {
        return *(uint*)((byte*)s + 20);
    }

    /// <summary>Sets the length and ends the text there.</summary>
    internal static void bgm(std.cz* s, uint length)
    {
        *(uint*)((byte*)s + 20) = length;
        StringText(s)[length] = 0;
    }

    /// <summary>Makes room for length characters, keeping the text; a string never shrinks here.</summary>
    internal static void bgn(std.cz* s, uint length, bool trim)
    {
        uint capacity = *(uint*)((byte*)s + 24);
        if (length <= (capacity < 16u ? 15u : capacity))
            return;
        sbyte* text = (sbyte*)@new(length + 1);
        sbyte* old = StringText(s);
        for (uint i = 0; i < bfr(s); i++)
            text[i] = old[i];
        if (capacity >= 16u)
            delete(old);
        *(int*)((byte*)s + 4) = (int)text;
        *(uint*)((byte*)s + 24) = length;
    }

    static std.cz* AssignString(std.cz* s, sbyte* text, uint length)
    {
        bgn(s, length, false);
        Buffer.MemoryCopy(text, StringText(s), length, length);
        bgm(s, length);
        return s;
    }

    internal static std.cz* bfq(std.cz* s, sbyte* text)
    {
        uint length = 0;
        while (text[length] != 0)
            length++;
        return AssignString(s, text, length);
    }

    internal static void dos(std.cz* s, std.cz* other)
    {
        if (s != other)
            AssignString(s, StringText(other), bfr(other));
    }

    /// <summary>Copy constructor: s is raw memory.</summary>
    internal static void bfd(std.cz* s, std.cz* other)
    {
        *(int*)s = 0;
        *(uint*)((byte*)s + 24) = 15u;
        bgm(s, 0u);
        dos(s, other);
    }

    internal static void bfe(std.cz* s)
    {
        if (*(uint*)((byte*)s + 24) >= 16u)
            delete(StringText(s));
        *(uint*)((byte*)s + 24) = 15u;
        bgm(s, 0u);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool cex(std.cz* s, std.cz* other)
    {
        return bfr(s) == bfr(other) && bsk(StringText(s), StringText(other), bfr(s)) == 0;
    }

    /// <summary>Stores the answer's text, an absent one as the empty string.</summary>
    internal static void GetValidString(string value, std.cz* s)
    {
        byte[] bytes = Encoding.Default.GetBytes(value ?? "");
        fixed (byte* text = bytes)
            AssignString(s, (sbyte*)text, (uint)bytes.Length);
    }

    // std::vector: the iterator proxy at 0, then the first element, past the last one and past the storage.
    static byte* VectorAppend(void* v, int elementSize)
    {
        int first = *(int*)((byte*)v + 4), last = *(int*)((byte*)v + 8), end = *(int*)((byte*)v + 12);
        if (last == end)
        {
            int capacity = Math.Max(4, 2 * (end - first) / elementSize);
            byte* storage = (byte*)@new((uint)(capacity * elementSize));
            Buffer.MemoryCopy((void*)first, storage, capacity * elementSize, last - first);
            if (first != 0)
                delete((void*)first);
            last = (int)storage + (last - first);
            first = (int)storage;
            *(int*)((byte*)v + 4) = first;
            *(int*)((byte*)v + 12) = first + capacity * elementSize;
        }
        *(int*)((byte*)v + 8) = last + elementSize;
        for (int i = 0; i < elementSize; i++)
            ((byte*)last)[i] = 0;
        return (byte*)last;
    }

    static void VectorFree(void* v)
    {
        if (*(int*)((byte*)v + 4) != 0)
            delete((void*)*(int*)((byte*)v + 4));
        *(int*)((byte*)v + 4) = *(int*)((byte*)v + 8) = *(int*)((byte*)v + 12) = 0;
    }

    /// <summary>Detaches every iterator registered with the container's proxy.</summary>
    internal static void dlj(std._Container_base12* d)
    {
        int proxy = *(int*)d;
        if (proxy == 0)
            return;
        for (int iterator = *(int*)(proxy + 4); iterator != 0; iterator = *(int*)(iterator + 4))
            *(int*)iterator = 0;
        *(int*)(proxy + 4) = 0;
    }

    internal static int* bxa(std.mk* d, uint index)
    {
        return (int*)(*(int*)((byte*)d + 4) + 4 * (int)index);
    }

    internal static std.cz* bxi(std.pk* d, uint index)
    {
        return (std.cz*)(*(int*)((byte*)d + 4) + 56 * (int)index);
    }

    internal static void bwp(OnvifServiceParam* p)
    {
        bfe((std.cz*)p);
        bfe((std.cz*)((byte*)p + 28));
    }

    internal static void bzh(std.pk* d, int first, int last)
    {
        for (int p = first; p != last; p += 56)
            bwp((OnvifServiceParam*)p);
    }

    internal static void bzw(std.ox* d, int first, int last)
    {
        for (int p = first; p != last; p += 28)
            bvl((OnvifVideoSource*)p);
    }

    internal static void cal(std.oy* d, int first, int last)
    {
        for (int p = first; p != last; p += 28)
            bvp((OnvifAudioSource*)p);
    }

    internal static void cba(std.pl* d, int first, int last)
    {
        for (int p = first; p != last; p += 60)
            bwu((PtzConfigSpaceInfo*)p);
    }

    internal static void dmh(VideoStreamCfg* cfg)
    {
        bfe((std.cz*)cfg);
    }

    /// <summary>Deletes the profile group with its profiles and their stream configurations.</summary>
    internal static void dmn(ProfileConfigsGroup* group)
    {
        for (uint i = 0; i < bue(group); i++)
        {
            ProfileConfig* profile = bug(group, i);
            foreach (int offset in new[] { 12, 40, 72, 100, 128 })
                bfe((std.cz*)((byte*)profile + offset));
            if (bur(profile) != null)
                DestroyStreamCfgObject(bur(profile), 1u);
            delete(bus(profile));
            delete(profile);
        }
        VectorFree(group);
        delete(group);
    }

    /// <summary>Destructor of OnvifSiteConfig: its contents are cleared (bvb), then its storage freed.</summary>
    internal static void buw(OnvifSiteConfig* d)
    {
        bvb(d);
        for (int offset = 4; offset <= 144; offset += 28)
            bfe((std.cz*)((byte*)d + offset));
        foreach (int offset in new[] { 176, 192, 208, 228 })
            VectorFree((byte*)d + offset);
    }

    internal static void UtlDeallocate(OnvifSiteConfig* d)
    {
        crc(d, 1u);
    }

    const string DeviceNs = "http://www.onvif.org/ver10/device/wsdl", EventsNs = "http://www.onvif.org/ver10/events/wsdl",
        ImagingNs = "http://www.onvif.org/ver20/imaging/wsdl", MediaNs = "http://www.onvif.org/ver10/media/wsdl", PtzNs = "http://www.onvif.org/ver20/ptz/wsdl";

    /// <summary>One OnvifServiceParam (namespace at 0, address at 28) per service that the device offers.</summary>
    internal static e_QSR_RESULT BuildOnvifServiceParams(GetCapabilitiesResponse response, std.pk* services)
    {
        Capabilities c = response.Capabilities;
        var offered = new[] { new[] { DeviceNs, c.Device }, new[] { EventsNs, c.Events }, new[] { ImagingNs, c.Imaging }, new[] { MediaNs, c.Media }, new[] { PtzNs, c.PTZ } };
        foreach (string[] service in offered.Where(s => s[1] != null))
        {
            byte* param = VectorAppend(services, 56);
            GetValidString(service[0], (std.cz*)param);
            GetValidString(service[1], (std.cz*)(param + 28));
        }
        return c.Media != null ? e_QSR_RESULT.QSR_OK : e_QSR_RESULT.QSR_NOT_SUPPORTED;
    }

    /// <summary>
    /// OnvifSysDateTime: the date-time type at 0, daylight saving at 4, the time zone at 8, the UTC time at
    /// 36 and the local time at 60 (each unset when the device gives none).
    /// </summary>
    internal static e_QSR_RESULT BuildOnvifSysDateTime(SystemDateTime time, OnvifSysDateTime* d)
    {
        *(int*)d = (int)time.DateTimeType;
        *(bool*)((byte*)d + 4) = time.DaylightSavings;
        GetValidString(time.TimeZone, bsr(d));
        SetOnvifDateTime((OnvifDateTime*)((byte*)d + 36), time.UTCDateTime);
        SetOnvifDateTime((OnvifDateTime*)((byte*)d + 60), time.LocalDateTime);
        return bsq(d) ? e_QSR_RESULT.QSR_OK : e_QSR_RESULT.QSR_FAILED;
    }

    static void SetOnvifDateTime(OnvifDateTime* d, DateTime? value)
    {
        if (value == null)
            cql(d);
        else
            cql(d, value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, value.Value.Second);
    }

    /// <summary>
    /// A ProfileConfig per media profile: its stream configurations at 4 and 8, and the profile token at 12,
    /// its name at 40, the video source token at 72, the stream URI at 100 and the PTZ configuration token
    /// at 128. The result is OK when at least one profile streams video.
    /// </summary>
    internal static ProfileConfigsGroup* BuildGroupFromProfileInfos(List<MediaProfileInfo> infos, e_QSR_RESULT* result)
    {
        var group = (ProfileConfigsGroup*)@new(16);
        *result = e_QSR_RESULT.QSR_FAILED;
        foreach (MediaProfileInfo info in infos)
        {
            OnvifWcfLib.Media.Profile profile = info.Profile;
            var config = (ProfileConfig*)@new(156);
            GetValidString(profile.token, bul(config));
            GetValidString(profile.Name, bup(config));
            GetValidString(profile.VideoSourceToken, bum(config));
            GetValidString(info.StreamUri, bun(config));
            GetValidString(profile.PTZConfiguration?.token, buo(config));
            OnvifWcfLib.Media.VideoEncoderConfiguration video = profile.VideoEncoderConfiguration;
            if (video != null)
            {
                var stream = (VideoStreamCfg*)@new(56);
                GetValidString(video.token, (std.cz*)stream);
                *(int*)((byte*)stream + 28) = (int)ToVideoEncoding(video.Encoding);
                *(int*)((byte*)stream + 32) = video.Width;
                *(int*)((byte*)stream + 36) = video.Height;
                *(float*)((byte*)stream + 40) = video.Quality;
                bex(btx(stream), video.FrameRateLimit, video.EncodingInterval, video.BitrateLimit);
                *(int*)((byte*)config + 4) = (int)stream;
                if (ctn(stream))
                    *result = e_QSR_RESULT.QSR_OK;
            }
            OnvifWcfLib.Media.AudioEncoderConfiguration audio = profile.AudioEncoderConfiguration;
            if (audio != null)
            {
                var stream = (AudioStreamCfg*)@new(12);
                bty(stream, ToAudioEncoding(audio.Encoding), audio.Bitrate, audio.SampleRate);
                *(int*)((byte*)config + 8) = (int)stream;
            }
            *(int*)VectorAppend(group, 4) = (int)config;
        }
        return group;
    }

    static e_VideoStreamEncoding ToVideoEncoding(string encoding)
    {
        switch (encoding)
        {
            case "JPEG": return e_VideoStreamEncoding.e_VIDEO_ENCODING_JPEG;
            case "MPEG4": return e_VideoStreamEncoding.e_VIDEO_ENCODING_MPEG4;
            case "H264": return e_VideoStreamEncoding.e_VIDEO_ENCODING_H264;
            default: return e_VideoStreamEncoding.e_VIDEO_ENCODING_UNKNOWN;
        }
    }

    static e_AudioStreamEncoding ToAudioEncoding(string encoding)
    {
        switch (encoding)
        {
            case "G711": return e_AudioStreamEncoding.e_AUDIO_ENCODING_G711;
            case "G726": return e_AudioStreamEncoding.e_AUDIO_ENCODING_G726;
            case "AAC": return e_AudioStreamEncoding.e_AUDIO_ENCODING_AAC;
            default: return e_AudioStreamEncoding.e_AUDIO_ENCODING_UNKNOWN;
        }
    }

    /// <summary>
    /// A PtzConfigSpaceInfo per PTZ configuration: its token, then its PtzSpace of pan, tilt and zoom velocity
    /// ranges and the pan-tilt speed range (a range the node does not give stays unset).
    /// </summary>
    internal static e_QSR_RESULT BuildPtzConfigSpaceInfo(PtzSpaceConfiguration configuration, std.pl* infos)
    {
        foreach (PtzConfigurationSpaces spaces in configuration.Configurations)
        {
            var info = (PtzConfigSpaceInfo*)VectorAppend(infos, 60);
            GetValidString(spaces.Token, (std.cz*)info);
            var ranges = (DoubleRange*)btk(info);
            FloatRange[] given = { spaces.PanVelocity, spaces.TiltVelocity, spaces.ZoomVelocity, spaces.PanTiltSpeed };
            for (int i = 0; i < given.Length; i++)
            {
                if (given[i] == null)
                    bsw(ranges + i);
                else
                    bsw(ranges + i, given[i].Min, given[i].Max);
            }
        }
        return e_QSR_RESULT.QSR_OK;
    }

    /// <summary>The pan/tilt pair and the zoom that are set in the native PTZ parameter.</summary>
    internal static PTZSpeed BuildPTZSpeed(OnvifPtzParam* param)
    {
        var speed = new PTZSpeed();
        if (IsPairParamSet((PairParam*)param))
        {
            SingleParam x, y;
            GetPairFirstParam((PairParam*)param, &x);
            GetPairSecondParam((PairParam*)param, &y);
            speed.PanTilt = new Vector2D { x = (float)GetSingleParamValue(&x), y = (float)GetSingleParamValue(&y) };
        }
        SingleParam* zoom = GetZoomParamOrNull(param);
        if (zoom != null)
            speed.Zoom = new Vector1D { x = (float)GetSingleParamValue(zoom) };
        return speed;
    }

    /// <summary>Destructor of the PTZ command runner holder (its gcroot at 4): the runner drops what is queued.</summary>
    internal static void bqp(lr* d)
    {
        GetLastCommandRunner(d).Close();
        FreeRunnerRoot((ls*)((byte*)d + 4));
    }

    // The shared pointer to a WcfOnvifClient (std.jo: the client at 0, its count block at 4). A count block
    // holds the uses at 4, the weak references at 8 and the client at 12.
    internal static void bkh(std._Ref_count_base* rep)
    {
        System.Threading.Interlocked.Increment(ref *(int*)((byte*)rep + 4));
    }

    internal static void bki(std._Ref_count_base* rep)
    {
        if (System.Threading.Interlocked.Decrement(ref *(int*)((byte*)rep + 4)) != 0)
            return;
        var client = (WcfOnvifClient*)*(int*)((byte*)rep + 12);
        ctz(client);
        delete(client);
        if (System.Threading.Interlocked.Decrement(ref *(int*)((byte*)rep + 8)) == 0)
            delete(rep);
    }

    /// <summary>Destructor of the weak reference that a WcfOnvifClient keeps to itself.</summary>
    internal static void cwy(std.jt* d)
    {
        var rep = (std._Ref_count_base*)*(int*)((byte*)d + 4);
        if (rep != null && System.Threading.Interlocked.Decrement(ref *(int*)((byte*)rep + 8)) == 0)
            delete(rep);
    }

    /// <summary>The encoder-server-error flag (high half) and the time it was last cleared (low half).</summary>
    internal static void cua(WcfOnvifClient* d, bool flag, int time)
    {
        *(long*)((byte*)d + 8) = ((flag ? 1L : 0L) << 32) | (uint)time;
    }

    // The doers hold an IfpClientProcess* that is their own copy of the shared pointer to the client.
    internal static IfpClientProcess* bls(IfpClientProcess* p)
    {
        return (IfpClientProcess*)GetClient((std.jo*)p);
    }

    internal static void* cpz(IfpClientProcess* p, uint flags)
    {
        return cpz((std.jo*)p, flags);
    }

    internal static void cud(IfpClientProcess* p)
    {
        cud((WcfOnvifClient*)p);
    }

    // EventPropertiesInfoHolder (ep): its gcroot at 4.
    internal static void SetEventPropertiesInfo(EventPropertiesInfoSlot* slot, EventPropertiesInfo info)
    {
        SetHolderData((ep*)slot, info);
    }

    internal static EventPropertiesInfo GetEventPropertiesInfo(EventPropertiesInfoHolder* holder)
    {
        return GetHolderData((ep*)holder);
    }

    internal static void bln(ep* d)
    {
        FreeInfoRoot((fq*)((byte*)d + 4));
    }

    /// <summary>Logs each failure of a pull-point request with the subscription's address.</summary>
    internal static void HandlePullPointFault(WcfPullPointClient* d, AggregateException fault)
    {
        string address = *(int*)&d->psmSvcAddress != 0 ? GetSubscriptionAddressText(d) : "?";
        foreach (Exception e in fault.Flatten().InnerExceptions)
            HandleWcfResponseException(e, address, "PullPoint");
    }

    /// <summary>
    /// The subscription's time of end (in local time) and the span that, added to the local clock, gives
    /// the device's, which IsRenewalDue compares.
    /// </summary>
    static void SetSubscriptionTimes(WcfPullPointClient* d, DateTime terminationTime, DateTime? currentTime)
    {
        SetDateTimeHolder(&d->subscriptionRenewTime, terminationTime.ToLocalTime());
        if (currentTime != null)
            SetTimeSpanHolder(&d->subscriptionDurationTs, currentTime.Value.ToUniversalTime() - DateTime.UtcNow);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HandleCreatePullPointSubscriptionCompleted(WcfPullPointClient* d, Task<CreatePullPointSubscriptionResponse> task)
    {
        if (task.IsFaulted)
        {
            HandlePullPointFault(d, task.Exception);
            return false;
        }
        CreatePullPointSubscriptionResponse response = task.Result;
        InitEndpointAddressHolder(&d->psmSvcAddress, response.SubscriptionReference);
        InitDateTimeHolder(&d->subscriptionRenewTime, DateTime.Now);
        InitTimeSpanHolder(&d->subscriptionDurationTs, TimeSpan.Zero);
        SetSubscriptionTimes(d, response.TerminationTime, response.CurrentTime);
        return true;
    }

    /// <summary>Adds the event message of each notification pulled to messages.</summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HandlePullMessagesCompleted(WcfPullPointClient* d, Task<PullMessagesResponse> task, List<EventMessage> messages)
    {
        if (task.IsFaulted)
        {
            HandlePullPointFault(d, task.Exception);
            return false;
        }
        PullMessagesResponse response = task.Result;
        SetSubscriptionTimes(d, response.TerminationTime, response.CurrentTime);
        foreach (NotificationMessageHolderType notification in response.NotificationMessage)
        {
            EventMessage message = BuildEventMessageFromNotification(d, notification);
            if (message != null)
                messages.Add(message);
        }
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HandleRenewCompleted(WcfPullPointClient* d, Task<RenewResponse1> task)
    {
        if (task.IsFaulted)
        {
            HandlePullPointFault(d, task.Exception);
            return false;
        }
        SetSubscriptionTimes(d, task.Result.TerminationTime, task.Result.CurrentTime);
        return true;
    }

    /// <summary>Releases what the pull-point client holds: its subscription's handles, event properties and credentials.</summary>
    internal static void ReleasePullPointClientResources(WcfPullPointClient* d)
    {
        if (*(int*)&d->psmSvcAddress != 0)
        {
            FreeEndpointAddressHolder(&d->psmSvcAddress);
            FreeDateTimeHolder(&d->subscriptionRenewTime);
            FreeTimeSpanHolder(&d->subscriptionDurationTs);
        }
        DestroyEventPropertiesInfoHolder(&d->propHolder);
        bfe((std.cz*)((byte*)&d->credentials + 4));
        bfe((std.cz*)((byte*)&d->credentials + 32));
    }
}
