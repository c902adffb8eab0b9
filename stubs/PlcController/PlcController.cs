using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Stand-in for the PLC controller (a device) that 008's control driver connects to, on 127.0.0.1 at the
/// port it is given. It reads the driver's command frames (0x7E, header length 5, data length, command
/// code, header checksum, data, data checksum), carries out the two commands the driver dispatches and
/// answers each in the same framing: start monitoring (6; parameter monitor * 256 + rect, monitors 1 to
/// 16, rects 0 to 64) answers the monitor and rect now shown, PTZ speed (3; 0 to 255) the speed now set.
/// Anything else, or a value out of range, is answered with no data (refused). Start it in-process or as
/// a program: PlcController.exe PORT.
/// </summary>
public sealed class PlcController : IDisposable
{
    public const int Monitors = 16;

    private readonly TcpListener m_listener;
    private readonly List<string> m_received = new List<string>();

    public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;
    public int Monitor { get; private set; }
    public int Rect { get; private set; }
    public int Speed { get; private set; }

    /// <summary>The commands received, in order, as "code parameter".</summary>
    public string[] Received { get { lock (m_received) return m_received.ToArray(); } }

    public PlcController(int port)
    {
        m_listener = new TcpListener(IPAddress.Loopback, port);
        m_listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public void Dispose() => m_listener.Stop();

    private void Accept()
    {
        while (true)
        {
            TcpClient client;
            try { client = m_listener.AcceptTcpClient(); } catch (Exception) { return; }
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var buffer = new List<byte>();
            byte[] chunk = new byte[256];
            int n;
            try
            {
                while ((n = stream.Read(chunk, 0, chunk.Length)) > 0)
                {
                    for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                    int start;
                    while ((start = buffer.IndexOf(0x7E)) >= 0 && buffer.Count - start >= 6 && buffer.Count - start >= 6 + buffer[start + 2])
                    {
                        byte[] frame = buffer.GetRange(start, 6 + buffer[start + 2]).ToArray();
                        buffer.RemoveRange(0, start + frame.Length);
                        byte[] reply = Answer(frame);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (Exception) { }
        }
    }

    private byte[] Answer(byte[] frame)
    {
        int code = frame[3], parameter = 0;
        bool valid = frame[1] == 5 && frame[4] == ((frame[0] + frame[1] + frame[2] + frame[3]) & 127);
        for (int i = Math.Min((int)frame[2], 4) - 1; i >= 0; i--) parameter = parameter << 8 | frame[5 + i];
        lock (m_received) m_received.Add(code + " " + parameter);
        byte[] data = new byte[0];
        if (valid && code == 6 && parameter >> 8 >= 1 && parameter >> 8 <= Monitors && (parameter & 255) <= 64)
        {
            Monitor = parameter >> 8;
            Rect = parameter & 255;
            data = new[] { (byte)Monitor, (byte)Rect };
        }
        else if (valid && code == 3 && parameter >= 0 && parameter <= 255)
        {
            Speed = parameter;
            data = new[] { (byte)Speed };
        }
        byte[] reply = new byte[6 + data.Length];
        reply[0] = 0x7E; reply[1] = 5; reply[2] = (byte)data.Length; reply[3] = (byte)code;
        reply[4] = (byte)((reply[0] + reply[1] + reply[2] + reply[3]) & 127);
        int sum = 0;
        for (int i = 0; i < data.Length; i++) { reply[5 + i] = data[i]; sum += data[i]; }
        reply[5 + data.Length] = (byte)(sum & 127);
        return reply;
    }

    public static void Main(string[] args)
    {
        using (var controller = new PlcController(int.Parse(args[0])))
        {
            Console.WriteLine("PLC controller on 127.0.0.1:" + controller.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
