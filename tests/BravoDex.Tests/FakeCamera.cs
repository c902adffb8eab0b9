using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// A camera on 127.0.0.1 that answers each request path and query with a fixed body; BravoDex.Tests and
/// IQeyeDriver.Tests (linked) ask it.
/// </summary>
static class FakeCamera
{
    public static HttpListener Start(out int port, Func<string, string> answer)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                byte[] body = Encoding.ASCII.GetBytes(answer(context.Request.Url.PathAndQuery));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return listener;
    }
}
