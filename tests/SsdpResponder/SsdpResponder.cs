// Test helper: a small SSDP responder on 127.0.0.1 only. It answers a unicast M-SEARCH for upnp:rootdevice
// (or ssdp:all) with three root devices and serves their description XML over HTTP, also on 127.0.0.1: two
// cameras, and a third whose description answers 404. Run alone: SsdpResponder.exe PORT (UDP port).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Both listeners bind to the loopback address. The constructor starts them on two background
/// threads, and Dispose closes the sockets, which ends those threads through the exceptions they
/// catch.
/// </summary>
public class SsdpResponder : IDisposable
{
    /// <summary>
    /// Each entry is the path name and UDN id, the friendly name, and the manufacturer; the tests
    /// compare what is found against these.
    /// </summary>
    public static readonly string[][] Cameras =
    {
        new[] { "cam1", "Lobby Camera", "Acme Video" },
        new[] { "cam2", "Gate Camera", "Bolt Optics" },
    };

    private readonly UdpClient m_udp;
    private readonly TcpListener m_http;

    /// <summary>
    /// Reads the bound port, so a responder made with port 0 still reports where it listens.
    /// </summary>
    public int Port => ((IPEndPoint)m_udp.Client.LocalEndPoint).Port;
    public int HttpPort => ((IPEndPoint)m_http.LocalEndpoint).Port;

    public SsdpResponder(int port)
    {
        m_udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        // Port 0 lets the system pick a free port for the descriptions.
        m_http = new TcpListener(IPAddress.Loopback, 0);
        m_http.Start();
        new Thread(AnswerSearches) { IsBackground = true }.Start();
        new Thread(ServeDescriptions) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        m_udp.Close();
        m_http.Stop();
    }

    private void AnswerSearches()
    {
        try
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                // Receive blocks until a datagram arrives and fills in the sender, which the
                // replies go back to.
                string request = Encoding.ASCII.GetString(m_udp.Receive(ref from));
                // Ignores anything other than a discover M-SEARCH whose ST is upnp:rootdevice or
                // ssdp:all.
                if (!request.StartsWith("M-SEARCH * HTTP/1.1") || !request.Contains("\"ssdp:discover\"")
                    || !(request.Contains("ST: upnp:rootdevice") || request.Contains("ST: ssdp:all")))
                    continue;
                // "broken" is not in Cameras, so its description request gets a 404.
                foreach (string name in new[] { "cam1", "cam2", "broken" })
                {
                    string response = "HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\n"
                        + "LOCATION: http://127.0.0.1:" + HttpPort + "/" + name + ".xml\r\nSERVER: test/1.0 UPnP/1.0 responder/1.0\r\n"
                        + "ST: upnp:rootdevice\r\nUSN: uuid:" + name + "::upnp:rootdevice\r\n\r\n";
                    byte[] bytes = Encoding.ASCII.GetBytes(response);
                    // Each of the three replies goes back by unicast to the searching socket.
                    m_udp.Send(bytes, bytes.Length, from);
                }
            }
        }
        catch (ObjectDisposedException) { }
        catch (SocketException) { }
    }

    private void ServeDescriptions()
    {
        try
        {
            while (true)
            {
                // One request per connection, which the "Connection: close" header matches.
                using (TcpClient client = m_http.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var buffer = new byte[4096];
                    // The request comes from a single Read of up to 4096 bytes.
                    string request = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
                    // The second token of the request line is the path, e.g. "GET /cam1.xml
                    // HTTP/1.1" gives "/cam1.xml".
                    string path = request.Split(' ')[1];
                    string[] camera = Array.Find(Cameras, c => path == "/" + c[0] + ".xml");
                    string body = camera == null ? "" : "<?xml version=\"1.0\"?>\r\n<root xmlns=\"urn:schemas-upnp-org:device-1-0\">"
                        + "<specVersion><major>1</major><minor>0</minor></specVersion><device>"
                        + "<deviceType>urn:schemas-upnp-org:device:Basic:1</deviceType><friendlyName>" + camera[1] + "</friendlyName>"
                        + "<manufacturer>" + camera[2] + "</manufacturer><UDN>uuid:" + camera[0] + "</UDN>"
                        + "<presentationURL>/" + camera[0] + "/</presentationURL></device></root>";
                    // Content-Length counts the UTF-8 bytes, not the characters.
                    byte[] content = Encoding.UTF8.GetBytes(body);
                    byte[] head = Encoding.ASCII.GetBytes((camera == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                        + "\r\nContent-Type: text/xml\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                }
            }
        }
        catch (ObjectDisposedException) { }
        catch (SocketException) { }
        catch (InvalidOperationException) { }
    }

    public static void Main(string[] args)
    {
        using (var responder = new SsdpResponder(int.Parse(args[0])))
        {
            Console.WriteLine("SSDP responder on 127.0.0.1:" + responder.Port + ", descriptions on 127.0.0.1:" + responder.HttpPort);
            // Serves until the process is ended.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
