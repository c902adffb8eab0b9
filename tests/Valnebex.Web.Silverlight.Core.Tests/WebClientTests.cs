/*
 * Runs the client library's request and reply classes against a local web API server in xUnit
 * tests. WebApiFixture is shared by every test of the class through IClassFixture: it picks a free
 * loopback port, starts the server, sets the base URL that all requests are appended to, and sends
 * the library's log into a memory stream. Requests go out as plain GET strings through Get, and
 * ResponseHelper turns each XML reply into a typed response whose Header.Result code the tests
 * check. Tests that need the stream of data call StartSession. It logs in and registers a Receiver
 * with EventsManager, which puts frames, end events and alarms into blocking queues that the test
 * drains with timeouts. When the class is done, the fixture destroys EventsManager before it stops
 * the server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.PlaybackVideo;
using Valnebex.Web.Silverlight.Core.Services.PtzCameraManagement;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;
using Valnebex.Web.Silverlight.Core.Streams;
using WebApiStub;
using Xunit;

namespace Valnebex.Web.Silverlight.Core.Tests
{
    // Starts the stand-in web API server on a free port of 127.0.0.1 and points 019 at it; 019's log goes to Log.
    public class WebApiFixture : IDisposable
    {
        public readonly WebApiServer Server;
        /// <summary>
        /// Handed to LogService wrapped in Stream.Synchronized, so writes from other threads go
        /// through one lock. The tests poll the raw stream with ToArray to find a logged line.
        /// </summary>
        public readonly MemoryStream Log = new MemoryStream();

        public WebApiFixture()
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // that the server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Mono frees a connection only when its response is closed, and 019 reads its replies to the end
            // without closing them; the browser's stack had no such limit of 2 connections a host.
            ServicePointManager.DefaultConnectionLimit = 50;
            Server = new WebApiServer(port);
            Server.Start();
            // The web API's address as 009's controls take it: the origin of the page's .xap, which the host gives.
            Environment.SetEnvironmentVariable("SilverlightHostSource", "http://127.0.0.1:" + port + "/ClientBin/ElleTor.Controls.Tester.xap");
            SourceHost.BasicUrl = new Uri(new global::System.Windows.SilverlightHost().Source, "..").AbsoluteUri;
            LogService.SetStreamForLogs(global::System.IO.Stream.Synchronized(Log));
        }

        public void Dispose()
        {
            // EventsManager.Instance is shared by all the tests of the class, and it is destroyed
            // here before the server stops.
            EventsManager.Destroy();
            Server.Stop();
        }
    }

    // What EventsManager reads from the stream of data for the watched contexts: frames and alarms.
    class Receiver : IFrameHandler, IEventHandler
    {
        /// <summary>
        /// Context ids that EventsManager asks for through GetContextIds. StartSession adds to this
        /// list. GetContextIds returns a copy, so later additions don't change an array already
        /// handed out.
        /// </summary>
        public readonly List<ulong> Contexts = new List<ulong>();
        /// <summary>
        /// Frames and end events share one queue. End events carry their context, time 0 and no
        /// bytes. Frames carry context 0, their timestamp and a kind text such as "JPEG 320x240" or
        /// "PCM &lt;rate&gt;".
        /// </summary>
        public readonly BlockingCollection<(ulong context, ulong time, byte[] bytes, string kind)> Frames = new BlockingCollection<(ulong, ulong, byte[], string)>();
        public readonly BlockingCollection<Alarm> Alarms = new BlockingCollection<Alarm>();

        public IEnumerable<ulong> GetContextIds() { return Contexts.ToArray(); }
        public void OnEventEndOfFile(ulong nContextId) { Frames.Add((nContextId, 0, null, "EOF")); }
        public void OnEventEndOfStream(ulong nContextId) { Frames.Add((nContextId, 0, null, "EOS")); }
        public void OnEventUnsupportedFormat(ulong nContextId) { }
        public void HandleNewVideoFrame(byte[] aFrameBytes, VideoFormat format, ulong timeStamp, int width, int height)
        {
            Frames.Add((0, timeStamp, aFrameBytes, format + " " + width + "x" + height));
        }
        public void HandleNewAudioFrame(byte[] aFrameBytes, int sampleRate, ulong timeStamp) { Frames.Add((0, timeStamp, aFrameBytes, "PCM " + sampleRate)); }
        public void HandleNewAlarm(Alarm alarm) { Alarms.Add(alarm); }

        public (ulong context, ulong time, byte[] bytes, string kind) Next()
        {
            // Fails the test after 10 s without a frame instead of blocking forever.
            Assert.True(Frames.TryTake(out var frame, 10000), "no frame");
            return frame;
        }

        // Drops what has come, then waits; true when nothing more came.
        public bool StaysQuiet(int ms)
        {
            // The 300 ms sleep lets frames that are already on their way arrive before the drain.
            // With ms 0 the call only empties the queue, which is how the PTZ test uses it.
            Thread.Sleep(300);
            while (Frames.TryTake(out _)) { }
            // TryTake with a timeout returns false only when nothing arrived within ms
            // milliseconds.
            return !Frames.TryTake(out _, ms);
        }
    }

    // The jobs of 007's and 009's App that reach the web API, run with those of 019's request and reply classes
    // that load under Mono: Response, GetListOfSitesRespose, StartLiveCameraResponseData, EventsManager (the
    // stream of data), PtzCameraManagementService and PlaybackVideoService. LoginService, GroupsTreeService and
    // the Stream classes need WPF (PresentationFramework, PresentationCore), so their requests are sent here as
    // they write them.
    public class WebClientTests : IClassFixture<WebApiFixture>, IDisposable
    {
        readonly WebApiFixture m_Fixture;
        readonly Receiver m_Receiver = new Receiver();

        public WebClientTests(WebApiFixture fixture)
        {
            m_Fixture = fixture;
        }

        public void Dispose()
        {
            // The receiver was registered once as each interface, so it is unregistered from both.
            // xUnit builds a new test class instance, and so a new receiver, for every test.
            EventsManager.Instance.Unregister((IFrameHandler)m_Receiver);
            EventsManager.Instance.Unregister((IEventHandler)m_Receiver);
        }

        static string Get(string request)
        {
            using (var response = WebRequest.Create(SourceHost.BasicUrl + request).GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        static T Get<T>(string request) where T : class
        {
            // The cast throws if ResponseHelper returns an object of some other type.
            return (T)ResponseHelper.GetResponseFromString(Get(request), typeof(T));
        }

        static int Result(string request)
        {
            // Only the header's result code is kept; in these tests a request that succeeds
            // returns 0.
            return Get<Response>(request).Header.Result;
        }

        // LoginService's request: an empty password is sent as its placeholder, base64-encoded.
        static int Login(string user, string password)
        {
            // A non-empty password is sent as its own UTF-8 bytes in base64. EscapeDataString is
            // needed because base64 text can contain '+', '/' and '='.
            string sent = Convert.ToBase64String(Encoding.UTF8.GetBytes(password == "" ? "DEFAULT_PASSWORD_PLACEHOLDER" : password));
            return Result(string.Format("login?username={0}&password={1}", user, Uri.EscapeDataString(sent)));
        }

        // Logs in as 009's controls do (admin, empty password), and reads the session's stream of data, as
        // LoginActivator does.
        void StartSession(params ulong[] contexts)
        {
            // A failed login fails the test before any handler is registered.
            Assert.Equal(0, Login("admin", ""));
            m_Receiver.Contexts.AddRange(contexts);
            // Destroy followed by Instance gives a fresh manager, so no handler from an earlier
            // test is kept. The contexts and both registrations are in place before Initialize
            // starts reading.
            EventsManager.Destroy();
            EventsManager.Instance.Register((IFrameHandler)m_Receiver);
            EventsManager.Instance.Register((IEventHandler)m_Receiver);
            Assert.True(EventsManager.Instance.Initialize());
        }

        static long Milliseconds(DateTime time)
        {
            // ToFileTimeUtc counts 100 ns ticks since the Windows file-time epoch, so dividing by
            // 10000 gives milliseconds. That is the scale the frame timestamps are compared on.
            return time.ToFileTimeUtc() / 10000;
        }

        // The red mark of a PTZ camera's picture: the mean x of its red pixels.
        static double RedMarkX(byte[] jpeg)
        {
            using (var bitmap = new Bitmap(new MemoryStream(jpeg)))
            {
                var xs = new List<int>();
                // Only every second pixel in each direction is sampled, a quarter of the picture.
                // A pixel counts as red when R > 150 while G and B are both below 90.
                for (int y = 0; y < bitmap.Height; y += 2)
                    for (int x = 0; x < bitmap.Width; x += 2)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        if (c.R > 150 && c.G < 90 && c.B < 90)
                            xs.Add(x);
                    }
                // Guards Average, which throws on an empty list, and fails the test when the frame
                // has no red mark at all.
                Assert.NotEmpty(xs);
                return xs.Average();
            }
        }

        [Fact]
        public void LoginWithEmptyPasswordListsSitesAndGroups()
        {
            Assert.Equal(1, Login("admin", "wrong"));
            Assert.Equal(0, Login("admin", ""));
            // The sites must come in exactly this order, with ids 1 to 6 in the same order.
            var sites = Get<GetListOfSitesRespose>("list-sites").Data.Sites;
            Assert.Equal(new[] { "Kollector_1", "Kollector_2", "Workstation_1", "LAB-SERVER1", "VFT", "KS-359153" }, sites.Select(s => s.Name));
            Assert.Equal(new ulong[] { 1, 2, 3, 4, 5, 6 }, sites.Select(s => s.Id));
            string groups = Get("list-groups");
            // The groups reply is parsed without a type only for its header. The group names are
            // read straight from the Group elements of the XML.
            Assert.Equal(0, ResponseHelper.GetResponseFromString(groups).Header.Result);
            Assert.Equal(new[] { "Entrance", "Lobby" }, XElement.Parse(groups).Descendants("Group").Select(g => (string)g.Attribute("Name")));
        }

        [Fact]
        public void LiveStreamSendsDrawnFramesUntilStopped()
        {
            ulong context = ContextIdManager.Instance.GenerateContextId();
            StartSession(context);
            var started = Get<StartLiveCameraResponseData>("start-live-video-stream?uri=device%3A%2F%2F4%2F1&quality=0&mode=134&fps=10&cameracontext=" + context);
            Assert.Equal(0, started.Header.Result);
            var first = m_Receiver.Next();
            var second = m_Receiver.Next();
            Assert.Equal("JPEG 320x240", first.kind);
            using (var picture = new Bitmap(new MemoryStream(second.bytes)))
                Assert.Equal(new Size(320, 240), picture.Size);
            // Timestamps grow from frame to frame. The first one lies within the last 5 s of the
            // clock, on the same millisecond scale that Milliseconds gives.
            Assert.True(second.time > first.time);
            Assert.InRange((long)first.time, Milliseconds(DateTime.Now) - 5000, Milliseconds(DateTime.Now));
            Assert.Equal(6, Result("start-live-video-stream?uri=device%3A%2F%2F4%2F1&quality=0&mode=134&fps=10&cameracontext=" + context));
            Assert.Equal(6, Result("start-live-video-stream?uri=device%3A%2F%2F1%2F3&quality=0&mode=134&fps=10&cameracontext=102"));
            Assert.Equal(0, Result("stop-stream?streamcontext=" + context));
            // After the stop, no frame comes for 500 ms. A second stop of the same context then
            // returns 4.
            Assert.True(m_Receiver.StaysQuiet(500));
            Assert.Equal(4, Result("stop-stream?streamcontext=" + context));
        }

        [Fact]
        public void PtzMoveTurnsTheCameraAndBadContextIsLogged()
        {
            ulong context = ContextIdManager.Instance.GenerateContextId();
            StartSession(context);
            Assert.Equal(0, Result("start-live-video-stream?uri=device%3A%2F%2F5%2F1&quality=0&mode=134&fps=10&cameracontext=" + context));
            // Before the move, the red mark's mean x lies between 150 and 170.
            Assert.InRange(RedMarkX(m_Receiver.Next().bytes), 150, 170);
            // The camera is sent PanLeft with 40 and 0, runs for 500 ms, and is then sent StopAll.
            Assert.True(PtzCameraManagementService.Instance.RequestPerformPtzAction(context, PtzCommandEnum.PanLeft, 40, 0));
            Thread.Sleep(500);
            Assert.True(PtzCameraManagementService.Instance.RequestPerformPtzAction(context, PtzCommandEnum.StopAll, 0, 0));
            // Drops the frames drawn before the stop, so the next frame shows the mark after the
            // move, at x 185 or more.
            m_Receiver.StaysQuiet(0);
            Assert.InRange(RedMarkX(m_Receiver.Next().bytes), 185, 320);
            // Context 998 has no stream. The service only logs the refusal, so the loop below
            // polls the log every 50 ms, at most 100 times (5 s).
            PtzCameraManagementService.Instance.RequestPerformPtzAction(998, PtzCommandEnum.PanLeft, 40, 0);
            const string refusal = "PtzCameraManagementService::OnReplyPerformPtzAction: No stream 998";
            for (int i = 0; i < 100 && !Encoding.UTF8.GetString(m_Fixture.Log.ToArray()).Contains(refusal); i++)
                Thread.Sleep(50);
            Assert.Contains(refusal, Encoding.UTF8.GetString(m_Fixture.Log.ToArray()));
        }

        [Fact]
        public void PlaybackPausesAndPlaysBackwardsFaster()
        {
            ulong context = ContextIdManager.Instance.GenerateContextId();
            StartSession(context);
            long start = Milliseconds(DateTime.Now.AddHours(-1));
            string request = "start-playback-stream?deviceuri=device%3A%2F%2F6%2F1&assistanturi=KS-359153&streamcontext=" + context + "&starttime=";
            // A start 49 hours back returns 3, while the start one hour back returns 0.
            Assert.Equal(3, Result(request + Milliseconds(DateTime.Now.AddHours(-49))));
            Assert.Equal(0, Result(request + start));
            ulong first = m_Receiver.Next().time; // frames come once the stream of data is read
            // Frame times fall on start plus a whole multiple of 100 ms, and consecutive frames
            // are exactly 100 apart.
            Assert.Equal(0UL, (first - (ulong)start) % 100);
            Assert.Equal(first + 100, m_Receiver.Next().time);

            var paused = new BlockingCollection<(bool, ulong)>();
            // The completion events are static on PlaybackVideoService, so the handlers are
            // removed in finally and can't reach later tests.
            PlaybackVideoService.PauseCompletedEventHandler onPause = (ok, context) => paused.Add((ok, context));
            PlaybackVideoService.PauseCompleted += onPause;
            var played = new BlockingCollection<(bool, int)>();
            PlaybackVideoService.PlayCompletedEventHandler onPlay = (ok, context, step, speed) => played.Add((ok, step));
            PlaybackVideoService.PlayCompleted += onPlay;
            try
            {
                // Pausing the playing context reports (true, context) and stops the frames.
                // Pausing context 999 still sends its request (the call returns true), but the
                // reply reports false with 999.
                Assert.True(PlaybackVideoService.RequestPausePlayback(context));
                Assert.True(paused.TryTake(out var pause, 10000));
                Assert.Equal((true, context), pause);
                Assert.True(m_Receiver.StaysQuiet(500));
                Assert.True(PlaybackVideoService.RequestPausePlayback(999));
                Assert.True(paused.TryTake(out pause, 10000));
                Assert.Equal((false, 999UL), pause);

                // Speed -21 with 100 and the start time plays backwards from start. The first two
                // frames are at start and at start - 2100, where 2100 is 21 × 100.
                Assert.True(PlaybackVideoService.RequestChangePlaybackSpeed(context, -21, 100, (ulong)start));
                Assert.True(played.TryTake(out var play, 10000));
                Assert.Equal((true, -21), play);
                var backwards = new[] { m_Receiver.Next().time, m_Receiver.Next().time };
                Assert.Equal(new[] { (ulong)start, (ulong)start - 2100 }, backwards);
            }
            finally
            {
                PlaybackVideoService.PauseCompleted -= onPause;
                PlaybackVideoService.PlayCompleted -= onPlay;
            }
        }

        [Fact]
        public void AddedEventReachesTheAlarmHandler()
        {
            StartSession();
            Assert.Equal(0, Result("add-event?eventdburi=eventdb%3A%2F%2F1%2F1&description=door&bookmark="));
            Assert.True(m_Receiver.Alarms.TryTake(out var alarm, 10000));
            Assert.Equal(AlarmType.AlarmExternalBookmark, alarm.AlarmType);
            Assert.Equal("Kollector_1", alarm.SiteName);
            Assert.Equal("net.tcp://127.0.0.1/IP/Service/1", alarm.SiteUri);
        }
    }
}
