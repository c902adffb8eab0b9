using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Stand-in for an HTTP camera (a device) on 127.0.0.1, holding its settings as name=value pairs (from a
/// file such as garnelio.txt or iqeye.txt beside it, or given in-process). It answers GET get?NAME with
/// "NAME=value" and get.oid?NAME with the value; set?NAME=V (setN?NAME=V for sensor N, stored as NAME.N)
/// and setreg?page=P&amp;reg=R&amp;val=V (stored as page.P.reg.R) change a setting and answer it back in
/// the get? form; stream.sdp answers a session description of its stream IP and RTP port. An unknown
/// name answers 404. Given a user and password, every request needs them as Basic authorization, else
/// 401. Each request is kept, as "path (user)", in Received. Start it in-process or as a program:
/// HttpCamera.exe PORT SETTINGS-FILE [USER PASSWORD].
/// </summary>
public sealed class HttpCamera : IDisposable
{
    private readonly HttpListener m_listener = new HttpListener();
    private readonly Dictionary<string, string> m_settings;
    private readonly List<string> m_received = new List<string>();
    private readonly string m_credentials;

    public int Port { get; }
    public string[] Received { get { lock (m_received) return m_received.ToArray(); } }
    public string this[string name] { get { lock (m_settings) return m_settings.TryGetValue(name, out string value) ? value : null; } }

    /// <summary>Port 0 takes a free port.</summary>
    public HttpCamera(int port, IDictionary<string, string> settings, string user = "", string password = "")
    {
        m_settings = new Dictionary<string, string>(settings);
        m_credentials = user != "" && password != "" ? user + ":" + password : null;
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Port = port;
        m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static Dictionary<string, string> ReadSettings(string path) =>
        File.ReadAllLines(path).Where(line => line.Contains('=')).ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));

    public void Dispose() => m_listener.Close();

    private void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_listener.GetContext(); } catch (Exception) { return; }
            string path = context.Request.Url.PathAndQuery.TrimStart('/');
            string user = Decode(context.Request.Headers["Authorization"]);
            lock (m_received) m_received.Add(path + " (" + (user == null ? "" : user.Substring(0, user.IndexOf(':'))) + ")");
            int status = 200;
            string body = m_credentials != null && user != m_credentials ? null : Answer(Uri.UnescapeDataString(path));
            if (body == null)
            {
                status = m_credentials != null && user != m_credentials ? 401 : 404;
                if (status == 401) context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"camera\"");
                body = status == 401 ? "unauthorized" : "unknown";
            }
            byte[] bytes = Encoding.ASCII.GetBytes(body);
            context.Response.StatusCode = status;
            try { context.Response.OutputStream.Write(bytes, 0, bytes.Length); context.Response.Close(); } catch (Exception) { }
        }
    }

    private static string Decode(string authorization)
    {
        if (authorization == null || !authorization.StartsWith("Basic ")) return null;
        try { string pair = Encoding.Default.GetString(Convert.FromBase64String(authorization.Substring(6))); return pair.Contains(':') ? pair : null; }
        catch (FormatException) { return null; }
    }

    private string Answer(string path)
    {
        int query = path.IndexOf('?');
        string command = query < 0 ? path : path.Substring(0, query), argument = query < 0 ? "" : path.Substring(query + 1);
        lock (m_settings)
        {
            if (command == "get" || command == "get.oid")
                return m_settings.TryGetValue(argument, out string value) ? (command == "get" ? argument + "=" + value : value) : null;
            if (command == "stream.sdp" && m_settings.ContainsKey("streamip") && m_settings.ContainsKey("rtpport"))
                return "v=0\r\nc=IN IP4 " + m_settings["streamip"] + "\r\nm=video " + m_settings["rtpport"] + " RTP/AVP 96\r\n";
            Dictionary<string, string> fields = argument.Split('&').Where(field => field.Contains('=')).ToDictionary(field => field.Substring(0, field.IndexOf('=')), field => field.Substring(field.IndexOf('=') + 1));
            string name = null;
            if (command == "setreg" && fields.ContainsKey("page") && fields.ContainsKey("reg") && fields.ContainsKey("val"))
                name = "page." + fields["page"] + ".reg." + fields["reg"];
            else if (command.StartsWith("set") && fields.Count == 1 && command.Substring(3).All(char.IsDigit))
                name = fields.Keys.First() + (command.Length > 3 ? "." + command.Substring(3) : "");
            if (name == null || (!m_settings.ContainsKey(name) && !m_settings.ContainsKey(name.Split('.')[0])))
                return null;
            m_settings[name] = command == "setreg" ? fields["val"] : fields.Values.First();
            return name + "=" + m_settings[name];
        }
    }

    public static void Main(string[] args)
    {
        string path = Path.IsPathRooted(args[1]) || File.Exists(args[1]) ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args[1]);
        using (var camera = new HttpCamera(int.Parse(args[0]), ReadSettings(path), args.Length > 3 ? args[2] : "", args.Length > 3 ? args[3] : ""))
        {
            Console.WriteLine("camera on 127.0.0.1:" + camera.Port + " with the settings of " + path);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
