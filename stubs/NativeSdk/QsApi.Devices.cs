using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

// Stand-in for the native SDK's requests on one device (live video and audio, PTZ) and on the
// other objects that are activated (database, device groups, getting status): each native object
// keeps its activation status (0 off, 2 on) as an int at the offset given when it is made (0
// unless its struct places it elsewhere).
public static unsafe partial class QsApi
{
    public const int StatusOff = 0, StatusOn = 2;

    public delegate void PtzInformationReply(e_CQ_RESULT result, s_QS_MoreInfoGetPtzInformation* pMoreInfo);

    public sealed class DeviceState
    {
        public RecorderCheck Recorder;
        public QsSystem.Device Device;
        public QsSystem.Database Database;
        public QsSystem.Group Group;
        public QsSystem.QsSite Site;
        public int StatusOffset;
        public uint StatusEventFlags;
        public System.Threading.Timer LiveFrames;
    }

    public static void* Device_Create(void* pRecorder, int size, int statusOffset = 0)
    {
        return NativeObject.New(size, new DeviceState { Recorder = new RecorderCheck(pRecorder), StatusOffset = statusOffset });
    }

    /// <summary>The activation status of an object made by Device_Create.</summary>
    public static int* Device_Status(void* p, DeviceState state)
    {
        return (int*)((byte*)p + state.StatusOffset);
    }

    public static DeviceState Device_GetState(void* p)
    {
        return NativeObject.State<DeviceState>(p);
    }

    /// <summary>
    /// Activates the object on the device: a user must be logged in (else eCQ_NOTAUTHORIZED) and
    /// the device must exist, of the given type when one is given (else eCQ_NOT_FOUND).
    /// </summary>
    public static bool Device_Activate(void* p, s_QS_DeviceAddress* pDev, int deviceType, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.Device d = QsSystem.FindDevice((int)dev.site.eSiteType, dev.site.SiteID.part1, dev.site.SiteID.part2, dev.eDeviceType, dev.nDeviceID);
            if (d == null || (deviceType != 0 && d.Type != deviceType)) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            state.Device = d;
            *Device_Status(p, state) = StatusOn;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public delegate void LiveFrameEvent(s_QS_MoreInfoLiveFrame* pMoreInfo);
    private const int LiveFrameMs = 250;

    /// <summary>
    /// Activates a live video on a camera (as Device_Activate). While it is on, the camera sends its picture
    /// (QsWindowVideo.DrawLive) four times a second on the SDK's thread: as a frame to onFrame and, with a
    /// converter, converted to onConvertedFrame.
    /// </summary>
    public static bool Live_Activate(void* p, s_QS_DeviceAddress* pDev, s_QS_ConvertToFrame* pConverter, ResultReply reply,
        LiveFrameEvent onFrame, QsFrame.ConvertedFrameEvent onConvertedFrame)
    {
        DeviceState state = Device_GetState(p);
        s_QS_ConvertToFrame? converter = pConverter == null ? (s_QS_ConvertToFrame?)null : *pConverter;
        return Device_Activate(p, pDev, 1, r =>
        {
            System.Threading.Timer frames = null;
            if (r == e_CQ_RESULT.isS_OK)
                frames = new System.Threading.Timer(_ => QsSystem.Post(() =>
                {
                    Bitmap picture = Device_GetState(p) == state && state.LiveFrames == frames ? QsWindowVideo.DrawLive(p) : null;
                    if (picture == null) { frames.Dispose(); return; }
                    s_QS_Time now;
                    PutTime(&now, DateTime.Now);
                    using (picture)
                    {
                        QsFrame.Send(picture, now, hFrame => { s_QS_MoreInfoLiveFrame mi; mi.hFrame = (int)hFrame; onFrame(&mi); });
                        if (converter.HasValue)
                            QsFrame.SendConverted(picture, converter.Value, now, onConvertedFrame);
                    }
                }), null, LiveFrameMs, LiveFrameMs);
            state.LiveFrames = frames;
            reply(r);
        });
    }

    /// <summary>Activates an object that needs only a logged-in user.</summary>
    public static bool Object_Activate(void* p, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            *Device_Status(p, state) = StatusOn;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    /// <summary>An object that is not active answers eCQ_NOT_VALID.</summary>
    public static bool Object_Deactivate(void* p, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            e_CQ_RESULT r = *Device_Status(p, state) == StatusOn ? e_CQ_RESULT.isS_OK : e_CQ_RESULT.eCQ_NOT_VALID;
            *Device_Status(p, state) = StatusOff;
            state.Device = null;
            state.Database = null;
            reply(r);
        });
        return true;
    }

    /// <summary>
    /// A request on an active object, answered by check from its state; an object that is not
    /// active answers eCQ_NOT_READY.
    /// </summary>
    public static bool Object_Request(void* p, Func<DeviceState, e_CQ_RESULT> check, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() => reply(*Device_Status(p, state) != StatusOn ? e_CQ_RESULT.eCQ_NOT_READY : check(state)));
        return true;
    }

    /// <summary>PTZ commands go to a PTZ camera only (else eCQ_UNSUPPORTED), which moves as they say (QsPtz).</summary>
    public static bool Ptz_Command(void* p, int command, ResultReply reply)
    {
        return Object_Request(p, s =>
        {
            if (!s.Device.Ptz) return e_CQ_RESULT.eCQ_UNSUPPORTED;
            if (command < 0) return e_CQ_RESULT.eCQ_PARAMERROR;
            QsPtz.Command(s.Device, command);
            return e_CQ_RESULT.isS_OK;
        }, reply);
    }

    public static bool Ptz_GetInformation(void* p, PtzInformationReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (*Device_Status(p, state) != StatusOn) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            if (!state.Device.Ptz) { reply(e_CQ_RESULT.eCQ_UNSUPPORTED, null); return; }
            s_QS_MoreInfoGetPtzInformation info;
            info.numOfPresets = 8;
            info.numAuxilliaries = 2;
            reply(e_CQ_RESULT.isS_OK, &info);
        });
        return true;
    }

    /// <summary>Draws the live camera's picture (its name and the time now) into a JPEG file.</summary>
    public static bool Live_GetJpegSnapshot(void* p, string file, ResultReply reply)
    {
        return Object_Request(p, s =>
        {
            try
            {
                using (var bmp = new Bitmap(320, 240))
                {
                    lock (QsPlayback.TextDrawLock)
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (var font = new Font(FontFamily.GenericSansSerif, 14))
                    {
                        g.Clear(Color.DarkBlue);
                        g.DrawString(s.Device.Name, font, Brushes.White, 10, 80);
                        g.DrawString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.Yellow, 10, 120);
                    }
                    bmp.Save(file, ImageFormat.Jpeg);
                }
                return e_CQ_RESULT.isS_OK;
            }
            catch (Exception)
            {
                return e_CQ_RESULT.eCQ_ERROR;
            }
        }, reply);
    }
}
