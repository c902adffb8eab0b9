// Stand-in for the video server's web API, which is not in the tree: an HttpListener on 127.0.0.1 that answers
// the URL verbs that 016 (TestApplication) and 019 call, in the <Response><Header>..</Header><Data>..</Data></Response>
// XML, computed from the small system in WebApiData.xml. Login gives a session id (cookie "SessionID") that every
// later call must carry; logout ends it. The streaming verbs are in WebApiServer.Streams.cs.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebApiStub
{
    public partial class WebApiServer
    {
        // Header Result codes: 0 is success, as the clients check.
        public const int Ok = 0, LoginFailed = 1, NotLoggedIn = 2, BadParameter = 3, NotFound = 4, UnknownRequest = 5, WrongState = 6;
        const int PollWaitMs = 20000;
        // An event's alarm type in the stream of data: 019's AlarmType.AlarmExternalBookmark.
        const uint ExternalBookmarkAlarm = 12;
        // What 019's login sends for an empty password.
        const string EmptyPasswordPlaceholder = "DEFAULT_PASSWORD_PLACEHOLDER";

        partial class Session
        {
            public string User;
            public List<XElement> Alarms = new List<XElement>();
        }

        readonly HttpListener m_Listener = new HttpListener();
        readonly XElement m_Data;
        readonly Dictionary<string, Session> m_Sessions = new Dictionary<string, Session>();
        readonly HashSet<string> m_RunningMacros = new HashSet<string>();
        int m_EventCount;
        bool m_bStopped;

        public int Port { get; }

        // The port from the running program's settings (key WebApiPort), 18080 when it has none.
        public static int ConfiguredPort => int.Parse(ConfigurationManager.AppSettings["WebApiPort"] ?? "18080");

        public WebApiServer(int port, string dataFile = null)
        {
            Port = port;
            m_Data = XElement.Load(dataFile ?? Path.Combine(Path.GetDirectoryName(new Uri(typeof(WebApiServer).Assembly.CodeBase).LocalPath), "WebApiData.xml"));
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_Listener.Start();
            m_Listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            lock (m_Sessions)
            {
                m_bStopped = true;
                Monitor.PulseAll(m_Sessions);
                foreach (Session session in m_Sessions.Values)
                    session.End();
            }
            m_Listener.Close();
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = m_Listener.EndGetContext(ar);
                m_Listener.BeginGetContext(OnContext, null);
            }
            catch (Exception) // stopped
            {
                return;
            }
            XElement reply;
            try
            {
                reply = Answer(context.Request, context.Response);
                if (reply == null) // the stream of data, which answers on its own
                    return;
            }
            catch (Exception e) // a missing or ill-formed parameter
            {
                reply = Reply(BadParameter, e.Message);
            }
            if (context.Request.QueryString["context"] != null)
                reply.Element("Header").SetElementValue("Context", context.Request.QueryString["context"]);
            try
            {
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + reply.ToString(SaveOptions.DisableFormatting));
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception) // the client has gone
            {
            }
        }

        static XElement Reply(int result, string description, params object[] data)
        {
            return new XElement("Response",
                new XElement("Header", new XElement("Result", result), new XElement("Description", description), new XElement("Context", 0)),
                new XElement("Data", data));
        }

        XElement Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string verb = request.Url.AbsolutePath.Trim('/');
            var q = request.QueryString;
            if (verb == "login")
                return Login(q["username"], q["password"], response);
            Session session = null;
            string id = request.Cookies["SessionID"]?.Value;
            lock (m_Sessions)
                if (id == null || !m_Sessions.TryGetValue(id, out session))
                    return Reply(NotLoggedIn, "Not logged in, or the session has ended");
            switch (verb)
            {
                case "logout":
                    lock (m_Sessions)
                    {
                        m_Sessions.Remove(id);
                        Monitor.PulseAll(m_Sessions);
                    }
                    session.End();
                    return Reply(Ok, "OK");
                case "ack":
                    int streams = int.Parse(q["numberofstreams"] ?? "0");
                    for (int i = 1; i <= streams; i++)
                        if (q["stream" + i + "_context"] == null)
                            return Reply(BadParameter, "Missing stream" + i + "_context");
                    return Reply(Ok, "OK");
                case "list-sites":
                    return Reply(Ok, "OK", new XElement("Sites", Sites().Select(s => new XElement("Site", s.Attributes()))));
                case "list-devices":
                    XElement site = Sites().FirstOrDefault(s => (string)s.Attribute("Name") == q["sitename"]);
                    if (site == null)
                        return Reply(NotFound, "Unknown site " + q["sitename"]);
                    return Reply(Ok, "OK", new XElement("Devices", site.Elements().Where(IsDevice).Select(Device)));
                case "list-groups":
                    return Reply(Ok, "OK", m_Data.Elements("Cluster").Select(c => new XElement("ClusterCollection", c.Attributes(),
                        new XElement("Groups", c.Elements("Group").Select(g => new XElement("Group", g.Attributes()))))));
                case "list-group-devices":
                    XElement group = m_Data.Elements("Cluster").Elements("Group").FirstOrDefault(g => (string)g.Attribute("Uri") == q["groupuri"]);
                    if (group == null)
                        return Reply(NotFound, "Unknown group " + q["groupuri"]);
                    var uris = group.Elements("Device").Select(d => (string)d.Attribute("Uri")).ToList();
                    return Reply(Ok, "OK", new XElement("Devices", Sites().Elements().Where(d => IsDevice(d) && uris.Contains((string)d.Attribute("Uri"))).Select(Device)));
                case "list-macros":
                    var sites = Sites().Where(s => string.IsNullOrEmpty(q["siteuri"]) || (string)s.Attribute("Uri") == q["siteuri"]).ToList();
                    if (sites.Count == 0)
                        return Reply(NotFound, "Unknown site " + q["siteuri"]);
                    lock (m_RunningMacros)
                        return Reply(Ok, "OK", new XElement("Macros", sites.Elements("Macro").Select(m => new XElement("Macro", m.Attributes(),
                            new XAttribute("SiteName", (string)m.Parent.Attribute("Name")),
                            new XAttribute("State", m_RunningMacros.Contains((string)m.Attribute("Uri")) ? "Running" : "Stopped")))));
                case "start-macro":
                case "stop-macro":
                    string macro = q["macrouri"];
                    if (!Sites().Elements("Macro").Any(m => (string)m.Attribute("Uri") == macro))
                        return Reply(NotFound, "Unknown macro " + macro);
                    lock (m_RunningMacros)
                        if (verb == "start-macro" ? !m_RunningMacros.Add(macro) : !m_RunningMacros.Remove(macro))
                            return Reply(WrongState, "Macro " + macro + (verb == "start-macro" ? " is already running" : " is not running"));
                    return Reply(Ok, "OK");
                case "list-playback-sites":
                    return Reply(Ok, "OK", new XElement("Sites", Sites().Where(s => s.Element("Database") != null).Select(s =>
                        new XElement("Site", s.Attributes(), new XElement("Databases", s.Elements("Database"))))));
                case "add-event":
                    return AddEvent(q["eventdburi"], q["description"] ?? "", q["bookmark"]);
                case "poll-valnebex-alarms":
                    return Poll(id, session);
                case "read-stream-of-data":
                    session.ServeStreamOfData(response);
                    return null;
            }
            return AnswerStream(verb, q, session) ?? Reply(UnknownRequest, "Unknown request " + verb);
        }

        IEnumerable<XElement> Sites()
        {
            return m_Data.Elements("Site");
        }

        static bool IsDevice(XElement e)
        {
            return e.Name == "Camera" || e.Name == "PtzCamera" || e.Name == "Microphone";
        }

        static XElement Device(XElement d)
        {
            return new XElement(d.Name, d.Attributes(), new XAttribute("SiteName", (string)d.Parent.Attribute("Name")));
        }

        XElement Login(string user, string password, HttpListenerResponse response)
        {
            string plain;
            try
            {
                plain = Encoding.UTF8.GetString(Convert.FromBase64String(password ?? ""));
            }
            catch (FormatException)
            {
                plain = null;
            }
            if (plain == EmptyPasswordPlaceholder)
                plain = "";
            if (!m_Data.Elements("User").Any(u => (string)u.Attribute("Name") == user && (string)u.Attribute("Password") == plain))
                return Reply(LoginFailed, "Login failed: unknown user or wrong password");
            string id = Guid.NewGuid().ToString("N");
            lock (m_Sessions)
                m_Sessions[id] = new Session { User = user };
            response.AppendCookie(new Cookie("SessionID", id, "/"));
            return Reply(Ok, "OK", new XElement("User", user));
        }

        // An event (bookmark) goes to the alarms of every open session.
        XElement AddEvent(string dbUri, string description, string bookmark)
        {
            XElement db = Sites().Elements("EventDatabase").FirstOrDefault(d => (string)d.Attribute("Uri") == dbUri);
            if (db == null)
                return Reply(NotFound, "Unknown event database " + dbUri);
            XElement mark = string.IsNullOrEmpty(bookmark) ? null : XElement.Parse(bookmark);
            DateTime now = DateTime.Now;
            lock (m_Sessions)
            {
                var alarm = new XElement("Alarm", new XAttribute("AlarmType", "ExternalBookmark"), new XAttribute("AlarmValue", ++m_EventCount),
                    new XAttribute("SiteName", (string)db.Parent.Attribute("Name")), new XAttribute("DeviceName", ""),
                    new XAttribute("LocalTime", now.ToString("yyyy-MM-ddTHH:mm:ss.fff")), new XAttribute("RemoteTime", now.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fff")),
                    new XAttribute("TimeZoneId", 0), new XAttribute("Description", description), mark);
                byte[] record = StreamOfData.Alarm(ExternalBookmarkAlarm, m_EventCount, now, (string)db.Parent.Attribute("Name"), "", (string)db.Parent.Attribute("Uri"), "");
                foreach (Session s in m_Sessions.Values)
                {
                    s.Alarms.Add(alarm);
                    s.Send(record, true);
                }
                Monitor.PulseAll(m_Sessions);
                return Reply(Ok, "OK", alarm);
            }
        }

        // Waits until the session has alarms (at most PollWaitMs) and hands them over.
        XElement Poll(string id, Session session)
        {
            lock (m_Sessions)
            {
                DateTime end = DateTime.UtcNow.AddMilliseconds(PollWaitMs);
                TimeSpan left;
                while (session.Alarms.Count == 0 && !m_bStopped && m_Sessions.ContainsKey(id) && (left = end - DateTime.UtcNow) > TimeSpan.Zero)
                    Monitor.Wait(m_Sessions, left);
                var alarms = new XElement("Alarms", session.Alarms);
                session.Alarms.Clear();
                return Reply(Ok, "OK", alarms);
            }
        }
    }
}
