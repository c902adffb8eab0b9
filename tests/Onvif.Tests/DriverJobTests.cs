/*
 * Runs the ONVIF driver's jobs against an OnvifCamera served on a free loopback port, then checks
 * both what the driver reports and the state the camera ends in. The constructor picks the port,
 * starts the camera there and builds a native listener whose single vtable slot points at a
 * managed delegate. That callback stores the run's result and configuration and signals runDone_.
 * ReadSiteConfig starts SiteConfigAsyncUpdater.Run and blocks on that signal, so result_ and
 * config_ are read only after it returns. The PTZ and imaging doers each take a client process
 * from client_ and return an IAsyncResult that Wait blocks on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Onvif;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The driver's jobs as its host runs them, against the camera stand-in on 127.0.0.1.</summary>
public unsafe class DriverJobTests : IDisposable
{
    /// <summary>
    /// The signature of the listener's completion slot; the delegate is marshalled to a Cdecl
    /// function pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void RunCompleted(IRunListener* self, e_QSR_RESULT result, OnvifSiteConfig* config);

    readonly int port_;
    readonly OnvifCamera camera_;
    readonly s_DebugEntity* dbg_ = (s_DebugEntity*)NativeArena.Alloc(sizeof(s_DebugEntity));
    readonly UserCredentials* credentials_;
    /// <summary>
    /// Initialized in place by InitClientPtr and destroyed by DestroyClientPtr in Dispose.
    /// </summary>
    readonly std.jo* client_ = Module1.InitClientPtr((std.jo*)NativeArena.Alloc(8));
    readonly IRunListener* listener_ = (IRunListener*)NativeArena.Alloc(sizeof(IRunListener));
    /// <summary>
    /// Kept in a field so the delegate stays alive while native code holds its function pointer; a
    /// collected delegate would leave that pointer dangling.
    /// </summary>
    readonly RunCompleted onRunCompleted_;
    /// <summary>
    /// Auto-reset, so each WaitOne in ReadSiteConfig consumes one completion, and a later run waits
    /// for its own callback.
    /// </summary>
    readonly AutoResetEvent runDone_ = new AutoResetEvent(false);
    e_QSR_RESULT result_;
    OnvifSiteConfig* config_;

    public DriverJobTests()
    {
        // Binding to port 0 lets the OS choose a free port; the listener is stopped at once so
        // that the camera can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port_ = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        camera_ = new OnvifCamera(port_, "admin", "secret");
        credentials_ = Credentials("secret");
        onRunCompleted_ = (self, result, config) => { result_ = result; config_ = config; runDone_.Set(); };
        // A one-slot vtable whose slot 0 is the completion delegate.
        listener_->vtbl = (IntPtr*)NativeArena.Alloc(IntPtr.Size);
        listener_->vtbl[0] = Marshal.GetFunctionPointerForDelegate(onRunCompleted_);
    }

    public void Dispose()
    {
        camera_.Dispose();
        Module1.DestroyClientPtr(client_);
    }

    string Address(string service)
    {
        // Builds one service's URL under /onvif/ on the chosen port; the tests address
        // device_service, ptz, imaging and events.
        return "http://127.0.0.1:" + port_ + "/onvif/" + service;
    }

    static std.cz* Native(string text)
    {
        // Takes 28 fresh arena bytes and an arena copy of the text, and returns what bfq makes of
        // them.
        return Module1.bfq((std.cz*)NativeArena.Alloc(28), NativeArena.NewString(text));
    }

    static string Text(void* s)
    {
        // Reads a native value back as a managed string through bff; also used on configuration
        // fields at fixed offsets.
        return new string(Module1.bff((std.cz*)s));
    }

    static UserCredentials* Credentials(string password)
    {
        // Each call builds new credentials with the given password, and every other argument stays
        // the same.
        return Module1.InitUserCredentials((UserCredentials*)NativeArena.Alloc(64), NativeArena.NewString("admin"), NativeArena.NewString(password), true, 5);
    }

    e_QSR_RESULT ReadSiteConfig(SiteConfigAsyncUpdater updater, UserCredentials* credentials)
    {
        // Run must return true when it starts; the result only arrives later through the
        // listener's callback.
        Assert.True(updater.Run((std.basic_string*)Native(Address("device_service")), credentials, e_TransportProtocol.QS_TransportProtocol_RTSP, e_StreamType.QS_StreamType_RTP_Unicast, dbg_));
        // Waits up to 60 seconds for the callback, which sets config_ as well as result_.
        Assert.True(runDone_.WaitOne(TimeSpan.FromSeconds(60)));
        return result_;
    }

    static void Wait(IAsyncResult command)
    {
        // Waits up to 30 seconds for the command to complete, then sleeps a further 100 ms before
        // the test reads the camera's state.
        Assert.True(command.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(30)));
        Thread.Sleep(100);
    }

    // The updater reads device information, services, PTZ spaces and profiles into the native
    // configuration, giving the video profiles the default PTZ configuration on the way.
    [Fact]
    public void SiteConfigurationReadsDeviceProfilesAndPtzSpaces()
    {
        using (var updater = new SiteConfigAsyncUpdater(listener_))
        {
            Assert.Equal(e_QSR_RESULT.QSR_OK, ReadSiteConfig(updater, credentials_));
            // The configuration's first byte is the flag that the error test sees turn false after
            // a refused run.
            Assert.True(*(bool*)config_);
            Assert.Equal("Stand-in Optics", Text((byte*)config_ + 4));
            Assert.Equal("PTZ-100", Text((byte*)config_ + 32));
            Assert.Equal("standin-camera", Text((byte*)config_ + 144));
            Assert.True(*(bool*)((byte*)config_ + 1));
            var services = (std.pk*)((byte*)config_ + 176);
            Assert.Equal(5u, Module1.bxh(services));
            // The services entry at index 4 carries the PTZ service's address 28 bytes in.
            Assert.Equal(Address("ptz"), Text((byte*)Module1.bxi(services, 4) + 28));

            // The profile group's pointer is stored at offset 224; two profiles are expected, a
            // main one and a sub one.
            var group = (ProfileConfigsGroup*)*(int*)((byte*)config_ + 224);
            Assert.Equal(2u, Module1.bue(group));
            ProfileConfig* main = Module1.bug(group, 0), sub = Module1.bug(group, 1);
            Assert.Equal("Profile_1", Text(Module1.bul(main)));
            Assert.Equal("VideoSource_1", Text(Module1.bum(main)));
            Assert.Equal("rtsp://127.0.0.1:554/Profile_1?transport=RTSP", Text(Module1.bun(main)));
            Assert.Equal("PTZConfig_1", Text(Module1.buo(sub)));
            Assert.Equal(e_VideoStreamEncoding.e_VIDEO_ENCODING_H264, Module1.btt(Module1.bur(main)));
            Assert.Equal(1080, Module1.btv(Module1.bur(main)));
            Assert.Equal(e_VideoStreamEncoding.e_VIDEO_ENCODING_JPEG, Module1.btt(Module1.bur(sub)));
            Assert.Equal(e_AudioStreamEncoding.e_AUDIO_ENCODING_G711, Module1.btz(Module1.bus(main)));
            // The sub profile has no audio part, so that part is null.
            Assert.True(Module1.bus(sub) == null);

            byte* spaces = (byte*)config_ + 228;
            // The span at offset 228 runs from a start pointer at +4 to an end pointer at +8, and
            // the difference is checked in bytes.
            Assert.Equal(60, *(int*)(spaces + 8) - *(int*)(spaces + 4));
            var info = (PtzConfigSpaceInfo*)*(int*)(spaces + 4);
            Assert.Equal("PTZConfig_1", Text(info));
            Assert.Equal(-1.0, Module1.bta(Module1.btd(Module1.btk(info))));
            Assert.Equal(1.0, Module1.bsz(Module1.btf(Module1.btk(info))));
            Assert.Equal(0.0, Module1.bta(Module1.btg(Module1.btk(info))));
        }
    }

    // A wrong password ends the run as not authorized, leaving the configuration invalid; a camera that
    // does not answer ends it as failed. The synchronous probe reports the same through its result.
    [Fact]
    public void SiteConfigurationErrorsReachTheListener()
    {
        using (var updater = new SiteConfigAsyncUpdater(listener_))
        {
            // A good run comes first, so the false flag that follows comes from the refused run
            // and not from a configuration that was never filled.
            Assert.Equal(e_QSR_RESULT.QSR_OK, ReadSiteConfig(updater, credentials_));
            Assert.Equal(e_QSR_RESULT.QSR_NOT_AUTHORIZED, ReadSiteConfig(updater, Credentials("wrong")));
            Assert.False(*(bool*)config_);
            // 140 arena bytes for the device info that the synchronous cun call fills.
            var info = (OnvifDeviceInfo*)NativeArena.Alloc(140);
            Assert.Equal(e_QSR_RESULT.QSR_NOT_AUTHORIZED, Module1.cun(Native(Address("device_service")), 0, Credentials("wrong"), info));
            Assert.Equal(e_QSR_RESULT.QSR_OK, Module1.cun(Native(Address("device_service")), 0, credentials_, info));
            // Offset 84 of the info holds the text checked after a successful call.
            Assert.Equal("SN0015", Text((byte*)info + 84));
            // With the camera stopped, both the asynchronous run and cun report QSR_FAILED rather
            // than not authorized.
            camera_.Dispose();
            Assert.Equal(e_QSR_RESULT.QSR_FAILED, ReadSiteConfig(updater, credentials_));
            Assert.Equal(e_QSR_RESULT.QSR_FAILED, Module1.cun(Native(Address("device_service")), 0, credentials_, info));
        }
    }

    // The PTZ doers move the camera, stop it, and set, go to and remove presets; a removed preset is not
    // found any more, so the camera stays where it is.
    [Fact]
    public void PtzDoersMoveAndUsePresets()
    {
        // The site configuration is read first, and its result is checked before any PTZ command
        // is sent.
        using (var updater = new SiteConfigAsyncUpdater(listener_))
            Assert.Equal(e_QSR_RESULT.QSR_OK, ReadSiteConfig(updater, credentials_));
        // Each doer gets the PTZ service address and the profile token as native values.
        std.cz* ptz = Native(Address("ptz")), profile = Native("Profile_1");
        var speed = (OnvifPtzParam*)NativeArena.Alloc(24);
        // Three 8-byte speed values: two set to 0.5 and the third left unset, so the third
        // position stays 0 during the move.
        Module1.SetSingleParam((SingleParam*)speed, 0.5);
        Module1.SetSingleParam((SingleParam*)((byte*)speed + 8), 0.5);
        Module1.SetSingleParam((SingleParam*)((byte*)speed + 16), Module1.GetUnsetParamValue());
        // Every command takes a new client process from client_.
        Wait(Module1.BeginPtzContinuousMove(Module1.NewClientProcess(client_), ptz, profile, speed, credentials_, 10));
        // The move runs for about 500 ms before the stop is sent.
        Thread.Sleep(500);
        Wait(Module1.BeginPtzStop(Module1.NewClientProcess(client_), ptz, profile, credentials_));
        float[] moved = camera_.Position;
        // Both driven axes have moved off 0 by more than 0.05, and the unset axis has not moved.
        Assert.True(moved[0] > 0.05f && moved[1] > 0.05f && moved[2] == 0f);
        Thread.Sleep(300);
        // 300 ms after the stop the position is unchanged, so the stop held.
        Assert.Equal(moved, camera_.Position);

        Wait(Module1.BeginPtzSetPreset(Module1.NewClientProcess(client_), ptz, profile, NativeArena.NewString("Door"), credentials_));
        // The camera offers Home at all zeros, which is where Home puts it.
        Wait(Module1.BeginPtzGotoPreset(Module1.NewClientProcess(client_), ptz, profile, NativeArena.NewString("Home"), credentials_));
        Assert.Equal(new[] { 0f, 0f, 0f }, camera_.Position);
        Wait(Module1.BeginPtzGotoPreset(Module1.NewClientProcess(client_), ptz, profile, NativeArena.NewString("Door"), credentials_));
        Assert.Equal(moved, camera_.Position);
        Wait(Module1.BeginPtzRemovePreset(Module1.NewClientProcess(client_), ptz, profile, NativeArena.NewString("Door"), credentials_));
        Wait(Module1.BeginPtzGotoPreset(Module1.NewClientProcess(client_), ptz, profile, NativeArena.NewString("Home"), credentials_));
        // With Door removed, going to Door fails and the camera stays at Home's position.
        Wait(Module1.BeginPtzGotoPreset(Module1.NewClientProcess(client_), ptz, profile, NativeArena.NewString("Door"), credentials_));
        Assert.Equal(new[] { 0f, 0f, 0f }, camera_.Position);
        Assert.Equal(1, *(int*)(*(int*)((byte*)client_ + 4) + 4));
    }

    // The performer's "last command wins" runner sends the moves and presets in turn, and tracks whether
    // the camera took its credentials.
    [Fact]
    public void PtzRunnerMovesAndTracksAuthorization()
    {
        using (var updater = new SiteConfigAsyncUpdater(listener_))
            Assert.Equal(e_QSR_RESULT.QSR_OK, ReadSiteConfig(updater, credentials_));
        std.cz* ptz = Native(Address("ptz")), profile = Native("Profile_1");
        var speed = (OnvifPtzParam*)NativeArena.Alloc(24);
        // Only the third speed is set, to 1.0, so only the third position moves, as the first
        // Until and the assertion after it check.
        Module1.SetSingleParam((SingleParam*)speed, Module1.GetUnsetParamValue());
        Module1.SetSingleParam((SingleParam*)((byte*)speed + 16), 1.0);
        var performer = Module1.InitPtzPerformer((OnvifPtzPerformer*)NativeArena.Alloc(8), "test");
        // The runner is reached through the pointer stored at the start of the performer.
        PtzLastCommandRunner runner = Module1.GetLastCommandRunner(*(lr**)performer);
        Module1.StartContinuousMove(performer, ptz, profile, speed, credentials_, 10);
        // The performer's calls give no completion handle, so the test polls the camera instead.
        Until(() => camera_.Position[2] > 0.1f);
        Assert.Equal(0f, camera_.Position[0]);
        Module1.GotoPreset(performer, ptz, profile, NativeArena.NewString("Home"), credentials_);
        Until(() => camera_.Position[2] == 0f);

        Assert.True(runner.IsAuthorizationOk());
        // A stop sent with a wrong password turns the runner's flag false; a stop with the right
        // credentials turns it back to true.
        Module1.StopMove(performer, ptz, profile, Credentials("wrong"));
        Until(() => !runner.IsAuthorizationOk());
        Module1.StopMove(performer, ptz, profile, credentials_);
        Until(() => runner.IsAuthorizationOk());
        Module1.DestroyPtzPerformer(performer);
    }

    static void Until(Func<bool> condition)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        // Polls every 20 ms for up to 20 seconds, then asserts once more, so a condition that
        // becomes true right at the deadline still passes.
        while (!condition() && DateTime.UtcNow < end)
            Thread.Sleep(20);
        Assert.True(condition());
    }

    // The imaging doer moves the focus continuously until its stop.
    [Fact]
    public void ImagingDoerMovesFocus()
    {
        std.cz* imaging = Native(Address("imaging")), source = Native(OnvifCamera.VideoSourceToken);
        // A negative speed of -0.5; after about 400 ms and the stop, focus is expected to be below
        // 0.45.
        Wait(Module1.BeginMoveFocus(Module1.NewClientProcess(client_), imaging, source, -0.5f, credentials_));
        Thread.Sleep(400);
        Wait(Module1.BeginStopFocus(Module1.NewClientProcess(client_), imaging, source, credentials_));
        float focus = camera_.Focus;
        Assert.True(focus < 0.45f);
        Thread.Sleep(300);
        // 300 ms after the stop the focus is unchanged, so the stop held.
        Assert.Equal(focus, camera_.Focus);
    }

    // A pull-point subscription pulls the camera's motion notifications as event messages of the topic it
    // advertised; it is renewed and ended, and a pull on the ended subscription fails.
    [Fact]
    public void PullPointSubscriptionPullsMotionEvents()
    {
        std.cz* events = Native(Address("events"));
        var pullPoint = Module1.InitPullPointClient((WcfPullPointClient*)NativeArena.Alloc(sizeof(WcfPullPointClient)), credentials_, dbg_, 0, 0);
        // Fills pullPoint's propHolder from the events service before the subscription is created.
        Assert.True(Module1.GetEventPropertiesLight((std.NativeString*)events, credentials_, null, &pullPoint->propHolder));
        var created = Module1.CreatePullPointSubscriptionAsync(Module1.bff(events), credentials_);
        // The creation task's result must be QSR_OK before its completion is handed to pullPoint.
        Assert.Equal(e_QSR_RESULT.QSR_OK, Module1.CompleteRunnedTask(created));
        Assert.True(Module1.HandleCreatePullPointSubscriptionCompleted(pullPoint, created));
        Assert.StartsWith(Address("subscription/"), Module1.GetSubscriptionAddressText(pullPoint));
        // A fresh subscription is not yet due for renewal when asked with 10.
        Assert.False(Module1.IsRenewalDue(pullPoint, 10));

        var messages = new List<EventMessage>();
        // Motion is signalled before the pull, so the pull has a change to return.
        camera_.SignalMotion(true);
        var pulled = Module1.PullMessagesAsync(pullPoint, 2, 10);
        Module1.CompleteRunnedTask(pulled);
        Assert.True(Module1.HandlePullMessagesCompleted(pullPoint, pulled, messages));
        // The pull gives the initial state first and the change second.
        Assert.Equal(new[] { "Initialized", "Changed" }, messages.Select(m => m.PropertyOperation));
        EventMessage changed = messages[1];
        Assert.Equal(EventMessageKind.Motion, Module1.DetermineEventMessageKindByTopic(changed.Producer.TopicPath));
        Assert.Equal("http://www.onvif.org/ver10/topics", changed.Producer.TopicPath[0].Namespace);
        Assert.Equal(new List<string> { "true" }, changed.DataValue);

        Assert.Equal(e_QSR_RESULT.QSR_OK, Module1.RenewSubscription(pullPoint));
        Assert.Equal(e_QSR_RESULT.QSR_OK, Module1.UnsubscribeSubscription(pullPoint));
        // After the unsubscribe, a pull's completion is still handled, but the handler reports
        // false.
        pulled = Module1.PullMessagesAsync(pullPoint, 1, 10);
        Module1.CompleteRunnedTask(pulled);
        Assert.False(Module1.HandlePullMessagesCompleted(pullPoint, pulled, messages));
        Module1.ReleasePullPointClient(pullPoint);
    }
}
