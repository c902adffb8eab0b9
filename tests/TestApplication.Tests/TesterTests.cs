/*
 * Runs the tester's form as a user does, against a web API server started on loopback for the test
 * class. The fixture picks a free port by binding a listener to port 0 and releasing it, then
 * starts the server there. Each test gets a fresh form from Test.CreateFullTest, with the console
 * captured into a synchronized StringWriter. Click finds a row by its request type, types the
 * parameters, presses the button, and returns the result label and the console text written since.
 * Tests that need a session call Login first.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using WebApiStub;
using Xunit;

namespace TestApplication.Tests
{
    // Starts the stand-in web API server on a free port of 127.0.0.1 for the tests, and stops it after them.
    public class ServerFixture : IDisposable
    {
        public readonly WebApiServer Server;

        public ServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            // The probe is stopped so the server can bind the port it found.
            probe.Stop();
            Server = new WebApiServer(port);
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    // The tester's jobs, run as a user does: the form of CreateFullTest, its rows' buttons, the console.
    public class TesterTests : IClassFixture<ServerFixture>, IDisposable
    {
        readonly Form m_Form = new Form();
        readonly Test m_Test;
        readonly StringWriter m_Console = new StringWriter();
        readonly TextWriter m_OldConsole = Console.Out;
        /// <summary>
        /// The synchronized wrapper around m_Console; it is also the lock object for ConsoleText.
        /// </summary>
        TextWriter m_SyncConsole;

        // The console's text so far, read under the lock that the synchronized writer takes (the poll thread writes too).
        string ConsoleText()
        {
            lock (m_SyncConsole)
                return m_Console.ToString();
        }

        public TesterTests(ServerFixture fixture)
        {
            // Redirected before CreateFullTest, so everything the form writes is captured.
            Console.SetOut(m_SyncConsole = TextWriter.Synchronized(m_Console));
            m_Test = new Test(m_Form);
            m_Test.CreateFullTest("127.0.0.1:" + fixture.Server.Port);
            m_Test.LayoutTheControls(m_Form);
            m_Form.Show();
        }

        public void Dispose()
        {
            // Stops each row's activity, such as polling, before the form goes, so no thread
            // writes to a disposed form or to the restored console.
            foreach (var row in m_Form.Controls.OfType<AbstractWebRequestGuiControl>())
                row.StopActivity(true);
            m_Form.Dispose();
            Console.SetOut(m_OldConsole);
        }

        WebRequestGuiControl<T> Row<T>() where T : BaseRequest, new()
        {
            // Single fails when the form has no row of that request type or more than one.
            return m_Form.Controls.OfType<WebRequestGuiControl<T>>().Single();
        }

        // Clicks the row's button with the parameters typed in its box; returns the result label and the console since.
        (string result, string console) Click<T>(string parameters = null) where T : BaseRequest, new()
        {
            var row = Row<T>();
            if (parameters != null)
                row.Controls.OfType<TextBox>().Single().Text = parameters;
            // The start offset makes the returned console text only what this click wrote.
            int start = ConsoleText().Length;
            row.Controls.OfType<Button>().Single().PerformClick();
            // PerformClick raises Click synchronously, so the label already holds the result of
            // this request.
            return (row.Controls.OfType<Label>().Single().Text, ConsoleText().Substring(start));
        }

        SessionContext Session => Row<LoginRequest>().GlobalSessionContext;

        void Login()
        {
            // Login parameters are "|"-separated; a result starting with "0:" is success.
            Assert.StartsWith("0:", Click<LoginRequest>("integration|admin|").result);
        }

        [Fact]
        public void FormOpensWithOneRowPerRequest()
        {
            var names = m_Form.Controls.OfType<AbstractWebRequestGuiControl>().Select(r => r.Controls.OfType<Button>().Single().Text).ToArray();
            // The names are the rows' button texts in control order, so this also checks the
            // order.
            Assert.Equal(new[] { "login", "ack", "list-sites", "list-devices", "list-group-devices", "list-groups", "list-macros",
                "start-macro", "stop-macro", "list-playback-sites", "poll-valnebex-alarms", "add-event", "logout" }, names);
            Assert.Contains("127.0.0.1", m_Form.Text);
        }

        [Fact]
        public void LoginOpensSessionAndWrongUserIsRefused()
        {
            var refused = Click<LoginRequest>("integration|nobody|");
            Assert.StartsWith("1:", refused.result);
            // A refused login leaves the session without an id.
            Assert.Null(Session.SessionID);
            Login();
            Assert.NotNull(Session.SessionID);
            Assert.StartsWith("0:", Click<AckServer>().result);
        }

        [Fact]
        public void ListsSitesDevicesAndPlaybackSites()
        {
            Login();
            Assert.Contains("Name=\"Workstation_1\"", Click<ListOfSitesRequest>().console);
            var devices = Click<ListOfDevicesRequest>("Kollector_1");
            Assert.Contains("<PtzCamera Name=\"PtzCamera_2\"", devices.console);
            Assert.DoesNotContain("Gate", devices.console);
            // An unknown site gives result 4.
            Assert.StartsWith("4:", Click<ListOfDevicesRequest>("NoSuchSite").result);
            var playback = Click<GetListOfPlaybackSitesRequest>().console;
            Assert.Contains("Database_1", playback);
            Assert.DoesNotContain("Kollector_2", playback);
        }

        [Fact]
        public void ListsGroupsAndGroupDevices()
        {
            Login();
            Assert.Contains("<Group Name=\"Lobby\" Uri=\"group://2\"", Click<GetListOfGroupsRequest>().console);
            var devices = Click<GetGroupDevicesRequest>("group://1").console;
            Assert.Contains("Name=\"Gate\"", devices);
            Assert.DoesNotContain("Microphone_1", devices);
        }

        [Fact]
        public void StartsAndStopsMacro()
        {
            Login();
            Assert.Contains("Open_Gate", Click<ListOfMacrosRequest>().console);
            Assert.StartsWith("0:", Click<StartMacroRequest>("macro://2/1").result);
            // Start and stop without a macro URI give result 6.
            Assert.StartsWith("6:", Click<StartMacroRequest>().result);
            Assert.Contains("State=\"Running\"", Click<ListOfMacrosRequest>("net.tcp://127.0.0.1/IP/Service/2").console);
            Assert.StartsWith("0:", Click<StopMacroRequest>("macro://2/1").result);
            Assert.StartsWith("6:", Click<StopMacroRequest>().result);
        }

        [Fact]
        public void AddedEventArrivesByPollAndIllFormedBookmarkIsRefused()
        {
            Login();
            var bad = Click<AddEventsServer>("eventdb://1/1|bad|<Bookmark>");
            Assert.Contains("Ill-formed xml", bad.console);
            // No GET or POST line shows that the ill-formed bookmark was refused before any
            // request was sent.
            Assert.DoesNotContain("GET ", bad.console);
            Assert.DoesNotContain("POST ", bad.console);
            // Polling starts before the event is added, so the event arrives through the poll
            // thread.
            Click<PollEventsServer>();
            Assert.StartsWith("0:", Click<AddEventsServer>("eventdb://1/1|door & gate|<Bookmark><Note>A&amp;B</Note></Bookmark>").result);
            // Waits up to 100 × 50 ms = 5 s for the poll thread to print the alarm.
            for (int i = 0; i < 100 && !ConsoleText().Contains("<Alarms><Alarm"); i++)
                Thread.Sleep(50);
            // The description's "&" arrives escaped, while the bookmark XML arrives as sent.
            Assert.Contains("Description=\"door &amp; gate\"><Bookmark><Note>A&amp;B</Note></Bookmark></Alarm></Alarms>", ConsoleText());
        }

        [Fact]
        public void LogoutEndsSession()
        {
            Login();
            string old = Session.SessionID;
            Assert.StartsWith("0:", Click<LogoutRequest>().result);
            Assert.Null(Session.SessionID);
            // Sends a request with the old session id directly, past the row; result 2 shows the
            // server no longer accepts that session.
            using (var response = new ListOfSitesRequest { GlobalSessionContext = Session }.SendRequest(null, old))
            using (var reader = new StreamReader(response.GetResponseStream()))
                Assert.Equal(2, ResponseHelper.GetResponseFromString(reader.ReadToEnd()).Header.Result);
        }
    }
}
