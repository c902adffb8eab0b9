using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public unsafe class CameraQueryTests
{
    // A camera on 127.0.0.1 that answers each request path and query with a fixed body.
    static HttpListener StartCamera(out int port, Func<string, string> answer)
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

    [Fact]
    public void GetModel_AsksTheCameraAndKeepsTheDigitsOfItsAnswer()
    {
        var listener = StartCamera(out int port, path => path == "/get?model" ? "model=M1365-D" : "");
        try
        {
            CqhGarnelioHttpClient client = default;
            byte[] address = Encoding.ASCII.GetBytes("127.0.0.1:" + port);
            for (int i = 0; i < address.Length; i++) client.m_strServerAddr[i] = (sbyte)address[i];
            client.m_nTimeOut = 5000;
            BravoDex.Module1.initm_ptOldSokDebugEntity(&client.m_ptOldSokDebugEntity, null);

            Assert.Equal(1365u, Module1.GetModel(&client));

            BravoDex.Module1.resetm_ptOldSokDebugEntity(&client.m_ptOldSokDebugEntity);
        }
        finally { listener.Close(); }
    }
}
