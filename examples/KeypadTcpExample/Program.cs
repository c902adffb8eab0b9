// The keypad server's host (the matrix controller is not in the tree), doing only its part: it creates the
// listener on 127.0.0.1 at the port given as argument or by the KeypadPort setting, and prints the keypads'
// events and PTZ requests on standard output (the SDK log goes to standard error). Enter stops it.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;

public unsafe class KeypadHost : KeypadTcpListsner
{
    private readonly TextWriter m_output;

    public KeypadHost(TextWriter output) : base(null, true)
    {
        m_output = output;
        SocketConnected += (pControl, pszSocketIP) => m_output.WriteLine("Connected: " + new string(pszSocketIP));
        SocketDisconnected += (pControl, pszSocketIP) => m_output.WriteLine("Disconnected: " + new string(pszSocketIP));
        CommandKeypress += (pControl, pszKeypress) => m_output.WriteLine("Keypress: " + new string(pszKeypress));
    }

    public override void RequestPerformPtzAction(uint nMonitorId, uint nRectangle, e_QS_PtzCommand ePtzCommand, uint nParam1, uint nParam2)
    {
        m_output.WriteLine("Ptz: monitor {0} rectangle {1} {2} {3} {4}", nMonitorId, nRectangle, ePtzCommand, nParam1, nParam2);
    }

    public static int Main(string[] args)
    {
        int nPort = Convert.ToInt32(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["KeypadPort"]);
        Trace.Listeners.Add(new ConsoleTraceListener(true));
        KeypadHost host = new KeypadHost(Console.Out);
        if (!host.Start(IPAddress.Loopback, nPort))
        {
            return 1;
        }
        Console.WriteLine("Listening on 127.0.0.1:{0}", nPort);
        Console.ReadLine();
        host.Stop();
        return 0;
    }
}
