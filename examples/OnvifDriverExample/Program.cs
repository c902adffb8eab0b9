/*
 * Drives the ONVIF driver's objects against the device named in the app settings, building native
 * memory with NativeArena and string objects through Module1 helpers. A site-configuration run
 * reports through a hand-built listener whose one-slot vtable points at OnRunCompleted, which
 * stores the result and the config in statics and signals s_runDone, so only one run may be in
 * flight at a time. The first profile and the service addresses from that config then feed PTZ,
 * focus and event calls, each awaited before the next, while the OnvifCamera object is read to
 * show their effect. The last two runs show the results for bad credentials and for a camera that
 * has been disposed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Onvif;

// Does the driver host's part: starts the camera stand-in at the device address of the settings, creates
// the ONVIF driver's objects for that camera and runs its jobs: the site configuration (device
// information, profiles, PTZ spaces), a PTZ move and presets, a focus move, and an event subscription whose
// pulled notifications become event messages. Then the configuration read with a wrong password, and again
// once the camera is gone: the driver's own error handling reports both (its log goes to the console).
internal static unsafe class Program
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void RunCompleted(IRunListener* self, e_QSR_RESULT result, OnvifSiteConfig* config);

    static readonly ManualResetEvent s_runDone = new ManualResetEvent(false);
    /// <summary>
    /// Held in a static field, so the delegate behind the function pointer in the listener's vtable
    /// stays reachable for the whole process.
    /// </summary>
    static readonly RunCompleted s_onRunCompleted = OnRunCompleted;
    static e_QSR_RESULT s_result;
    static OnvifSiteConfig* s_config;

    /// <summary>
    /// Stores the config pointer as given; it is read only after s_runDone is set.
    /// </summary>
    static void OnRunCompleted(IRunListener* self, e_QSR_RESULT result, OnvifSiteConfig* config)
    {
        s_result = result;
        s_config = config;
        s_runDone.Set();
    }

    static std.cz* NativeString(string text)
    {
        // 28 bytes per string object, the same stride ServiceAddress uses between the two strings
        // of a service entry.
        return Module1.bfq((std.cz*)NativeArena.Alloc(28), NativeArena.NewString(text));
    }

    static string Text(void* s)
    {
        return new string(Module1.bff((std.cz*)s));
    }

    /// <summary>One run of the configuration updater; its listener tells the result.</summary>
    static e_QSR_RESULT ReadSiteConfig(SiteConfigAsyncUpdater updater, string address, UserCredentials* credentials, s_DebugEntity* dbg)
    {
        // Reset must come before Run, or a signal left over from the previous run would let
        // WaitOne return at once with stale s_result and s_config.
        s_runDone.Reset();
        updater.Run((std.basic_string*)NativeString(address), credentials, e_TransportProtocol.QS_TransportProtocol_RTSP, e_StreamType.QS_StreamType_RTP_Unicast, dbg);
        // No timeout: the call returns only after the listener has fired.
        s_runDone.WaitOne();
        return s_result;
    }

    static string ServiceAddress(OnvifSiteConfig* config, string service)
    {
        // The service list sits at byte 176 of the config. An entry matches when its first string
        // contains the given text, and its second string, 28 bytes further on, is returned; the
        // result is null when no entry matches.
        var services = (std.pk*)((byte*)config + 176);
        for (uint i = 0; i < Module1.bxh(services); i++)
            if (Text(Module1.bxi(services, i)).Contains(service))
                return Text((byte*)Module1.bxi(services, i) + 28);
        return null;
    }

    static void PrintConfig(OnvifSiteConfig* config)
    {
        // Device fields are read at fixed offsets, 28 bytes apart from +4 to +88; the int at +172
        // is printed with an explicit sign.
        Console.WriteLine("Device: {0} {1}, firmware {2}, serial {3}; host name {4}; clock {5:+0;-0} s from ours",
            Text((byte*)config + 4), Text((byte*)config + 32), Text((byte*)config + 60), Text((byte*)config + 88), Text((byte*)config + 144), *(int*)((byte*)config + 172));
        // The int at +224 is taken as the profile group's address, which holds only where pointers
        // are 32 bits.
        var group = (ProfileConfigsGroup*)*(int*)((byte*)config + 224);
        for (uint i = 0; i < Module1.bue(group); i++)
        {
            ProfileConfig* profile = Module1.bug(group, i);
            VideoStreamCfg* video = Module1.bur(profile);
            Console.WriteLine("Profile {0} ({1}): {2} {3}x{4}, PTZ configuration '{5}', stream {6}", Text(Module1.bul(profile)), Text(Module1.bup(profile)),
                Module1.btt(video), Module1.btu(video), Module1.btv(video), Text(Module1.buo(profile)), Text(Module1.bun(profile)));
        }
        var spaces = (byte*)config + 228;
        // Walks the begin and end pointers at +4 and +8 of the block at +228, 60 bytes per
        // element; for example, begin 1000 and end 1120 visit the entries at 1000 and 1060.
        for (int p = *(int*)(spaces + 4); p != *(int*)(spaces + 8); p += 60)
        {
            PtzSpace* space = Module1.btk((PtzConfigSpaceInfo*)p);
            DoubleRange* pan = Module1.btd(space), zoom = Module1.btf(space);
            Console.WriteLine("PTZ configuration {0}: pan velocity {1}..{2}, zoom velocity {3}..{4}", Text((void*)p), Module1.bta(pan), Module1.bsz(pan), Module1.bta(zoom), Module1.bsz(zoom));
        }
    }

    static void Wait(IAsyncResult command)
    {
        // Blocks until the command's async result completes, then adds a fixed 100 ms pause.
        command.AsyncWaitHandle.WaitOne();
        Thread.Sleep(100);
    }

    static void PrintEvents(List<EventMessage> messages)
    {
        // Names and values are paired by position; Zip stops at the shorter list, so any extra
        // names or values are left out.
        foreach (EventMessage message in messages)
            Console.WriteLine("Event {0} ({1}) {2} at {3:HH:mm:ss} UTC: {4}", string.Join("/", message.Producer.TopicPath.Select(t => t.Name)),
                Module1.DetermineEventMessageKindByTopic(message.Producer.TopicPath), message.PropertyOperation, message.UtcTime.ToUniversalTime(),
                string.Join(", ", message.Producer.DataName.Zip(message.DataValue, (n, v) => n + "=" + v)));
    }

    static int Main()
    {
        string address = ConfigurationManager.AppSettings["OnvifDeviceServiceUri"];
        string user = ConfigurationManager.AppSettings["OnvifUserName"], password = ConfigurationManager.AppSettings["OnvifPassword"];
        Trace.Listeners.Add(new ConsoleTraceListener());
        var dbg = (s_DebugEntity*)NativeArena.Alloc(sizeof(s_DebugEntity));
        var credentials = Module1.InitUserCredentials((UserCredentials*)NativeArena.Alloc(64), NativeArena.NewString(user), NativeArena.NewString(password), true, 5);
        var listener = (IRunListener*)NativeArena.Alloc(sizeof(IRunListener));
        listener->vtbl = (IntPtr*)NativeArena.Alloc(IntPtr.Size);
        // The listener's single vtable slot holds OnRunCompleted's function pointer.
        listener->vtbl[0] = Marshal.GetFunctionPointerForDelegate(s_onRunCompleted);
        var client = Module1.InitClientPtr((std.jo*)NativeArena.Alloc(8));
        // Built from the port of the configured address; its Position and Focus are read after
        // commands, and disposing it sets up the final run.
        var camera = new OnvifCamera(new Uri(address).Port, user, password);
        using (var updater = new SiteConfigAsyncUpdater(listener))
        {
            Console.WriteLine("== Site configuration of " + address);
            e_QSR_RESULT result = ReadSiteConfig(updater, address, credentials, dbg);
            Console.WriteLine("Result: " + result);
            // Without a successful first run there is no config, so the run ends with exit code 1.
            if (result != e_QSR_RESULT.QSR_OK)
                return 1;
            PrintConfig(s_config);
            // Every later command uses the first profile, so the group must hold at least one.
            ProfileConfig* first = Module1.bug((ProfileConfigsGroup*)*(int*)((byte*)s_config + 224), 0);
            std.cz* profile = NativeString(Text(Module1.bul(first))), videoSource = NativeString(Text(Module1.bum(first)));
            std.cz* ptz = NativeString(ServiceAddress(s_config, "ptz")), imaging = NativeString(ServiceAddress(s_config, "imaging"));
            std.cz* events = NativeString(ServiceAddress(s_config, "events"));

            Console.WriteLine("== PTZ on profile " + Text(profile));
            var speed = (OnvifPtzParam*)NativeArena.Alloc(24);
            // Three 8-byte parameters: pan 0.4, tilt -0.2, and a third left at the unset value.
            Module1.SetSingleParam((SingleParam*)speed, 0.4);
            Module1.SetSingleParam((SingleParam*)((byte*)speed + 8), -0.2);
            Module1.SetSingleParam((SingleParam*)((byte*)speed + 16), Module1.GetUnsetParamValue());
            // Each command gets a new client process from the same client; the stop follows the
            // move after 1 s.
            Wait(Module1.BeginPtzContinuousMove(Module1.NewClientProcess(client), ptz, profile, speed, credentials, 10));
            Thread.Sleep(1000);
            Wait(Module1.BeginPtzStop(Module1.NewClientProcess(client), ptz, profile, credentials));
            Console.WriteLine("After a continuous move of 1 s (pan 0.4, tilt -0.2) and stop: position " + string.Join(", ", camera.Position));
            // Door is stored where the move ended, then Home is visited and Door revisited, so the
            // first and third printed positions can be compared.
            Wait(Module1.BeginPtzSetPreset(Module1.NewClientProcess(client), ptz, profile, NativeArena.NewString("Door"), credentials));
            Wait(Module1.BeginPtzGotoPreset(Module1.NewClientProcess(client), ptz, profile, NativeArena.NewString("Home"), credentials));
            Console.WriteLine("Preset Door set there; at preset Home: position " + string.Join(", ", camera.Position));
            Wait(Module1.BeginPtzGotoPreset(Module1.NewClientProcess(client), ptz, profile, NativeArena.NewString("Door"), credentials));
            Console.WriteLine("At preset Door: position " + string.Join(", ", camera.Position));

            Console.WriteLine("== Focus of video source " + Text(videoSource));
            // Read before the move, so the printed pair shows the change over about 0.5 s of focus
            // movement.
            float focus = camera.Focus;
            Wait(Module1.BeginMoveFocus(Module1.NewClientProcess(client), imaging, videoSource, 0.5f, credentials));
            Thread.Sleep(500);
            Wait(Module1.BeginStopFocus(Module1.NewClientProcess(client), imaging, videoSource, credentials));
            Console.WriteLine("Focus moved from {0} to {1}", focus, camera.Focus);

            Console.WriteLine("== Events");
            var pullPoint = Module1.InitPullPointClient((WcfPullPointClient*)NativeArena.Alloc(sizeof(WcfPullPointClient)), credentials, dbg, 0, 0);
            Console.WriteLine("Event properties read: " + Module1.GetEventPropertiesLight((std.NativeString*)events, credentials, null, &pullPoint->propHolder));
            var created = Module1.CreatePullPointSubscriptionAsync(Module1.bff(events), credentials);
            // Each task is completed with CompleteRunnedTask before its Handle call reads it.
            Module1.CompleteRunnedTask(created);
            Console.WriteLine("Subscribed: {0} at {1}", Module1.HandleCreatePullPointSubscriptionCompleted(pullPoint, created), Module1.GetSubscriptionAddressText(pullPoint));
            var messages = new List<EventMessage>();
            var pulled = Module1.PullMessagesAsync(pullPoint, 5, 10);
            Module1.CompleteRunnedTask(pulled);
            Module1.HandlePullMessagesCompleted(pullPoint, pulled, messages);
            // The first pull runs before motion is signalled and the second after it; both append
            // to the same list.
            camera.SignalMotion(true);
            pulled = Module1.PullMessagesAsync(pullPoint, 5, 10);
            Module1.CompleteRunnedTask(pulled);
            Module1.HandlePullMessagesCompleted(pullPoint, pulled, messages);
            PrintEvents(messages);
            Console.WriteLine("Renewed: {0}; unsubscribed: {1}", Module1.RenewSubscription(pullPoint), Module1.UnsubscribeSubscription(pullPoint));
            Module1.ReleasePullPointClient(pullPoint);

            Console.WriteLine("== Site configuration with a wrong password");
            // A separate credentials object with the same user, so the valid one stays usable for
            // the final run.
            var wrong = Module1.InitUserCredentials((UserCredentials*)NativeArena.Alloc(64), NativeArena.NewString(user), NativeArena.NewString("wrong"), true, 5);
            Console.WriteLine("Result: " + ReadSiteConfig(updater, address, wrong, dbg));

            Console.WriteLine("== Site configuration once the camera is gone");
            camera.Dispose();
            Console.WriteLine("Result: " + ReadSiteConfig(updater, address, credentials, dbg));
            // Sent after the camera is disposed; Wait returns once the async result completes,
            // whatever its outcome.
            Wait(Module1.BeginPtzStop(Module1.NewClientProcess(client), ptz, profile, credentials));
        }
        // Released only after the updater's using block has disposed it.
        Module1.DestroyClientPtr(client);
        return 0;
    }
}
