/*
 * Tests a keypad host over loopback TCP. The constructor finds a free port with a probe listener,
 * starts KeypadHost printing to a synchronized StringWriter, and adds a Trace listener that
 * captures the log. Tests connect TcpClients, send XML built by Ptz, and poll the printed output
 * or the log with WaitFor, which fails after 5 s. Status messages the host sends back are read by
 * ReadStatus until enough closing tags have arrived.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Runs the example's host on 127.0.0.1 at a free port, with TcpClients as keypads; it reads what the
// host prints and what the SDK log (Trace) receives.
public class KeypadTcpTests : IDisposable
{
    /// <summary>
    /// Receives what the host prints. Tests read it only through Output.
    /// </summary>
    private readonly StringWriter m_output = new StringWriter();
    private readonly StringWriter m_log = new StringWriter();
    private readonly TextWriterTraceListener m_logListener;
    private readonly KeypadHost m_host;
    private readonly int m_nPort;

    public KeypadTcpTests()
    {
        m_logListener = new TextWriterTraceListener(TextWriter.Synchronized(m_log));
        Trace.Listeners.Add(m_logListener);
        // Port 0 makes the system choose a free port. The probe is stopped before the host starts,
        // so the host can bind that port itself.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        m_nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        m_host = new KeypadHost(TextWriter.Synchronized(m_output));
        Assert.True(m_host.Start(IPAddress.Loopback, m_nPort));
    }

    public void Dispose()
    {
        // Removing the Trace listener keeps later tests from writing into this instance's log.
        m_host.Stop();
        Trace.Listeners.Remove(m_logListener);
    }

    private string Output { get { lock (m_output) return m_output.ToString(); } }

    private static void WaitFor(Func<bool> condition, string what)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.ElapsedMilliseconds < 5000, "timed out waiting for " + what);
            Thread.Sleep(20);
        }
    }

    private void WaitForOutput(string text)
    {
        WaitFor(() => Output.Contains(text), text + " in\n" + Output);
    }

    private TcpClient Connect()
    {
        // Counts the "Connected: " lines already printed, so the wait below notices this
        // connection even when earlier keypads printed the same text.
        int nConnected = Regex.Matches(Output, "Connected: ").Count;
        TcpClient keypad = new TcpClient();
        keypad.Connect(IPAddress.Loopback, m_nPort);
        // With a receive timeout, a read in ReadStatus throws after 5 s instead of blocking
        // forever.
        keypad.ReceiveTimeout = 5000;
        WaitFor(() => Regex.Matches(Output, "Connected: ").Count > nConnected, "SocketConnected");
        return keypad;
    }

    private static void Send(TcpClient keypad, string sXml)
    {
        byte[] buffer = Encoding.Default.GetBytes(sXml);
        keypad.GetStream().Write(buffer, 0, buffer.Length);
    }

    private static string Ptz(string sBody, string sAttributes = "")
    {
        // sAttributes must begin with a space, as in " Sequence=\"5\" Vmc=\"true\"".
        return "<Control_Lorravel><PtzCommand" + sAttributes + ">" + sBody + "</PtzCommand></Control_Lorravel>";
    }

    private static string ReadStatus(TcpClient keypad, int nMessages)
    {
        string sReceived = string.Empty;
        byte[] buffer = new byte[4096];
        // Reads until nMessages closing tags have been seen, because messages can arrive split or
        // merged across reads. Everything read is returned, which can be more than nMessages if
        // more were sent together.
        while (Regex.Matches(sReceived, "</Lorravel_Control>").Count < nMessages)
        {
            int n = keypad.GetStream().Read(buffer, 0, buffer.Length);
            // Read returns 0 once the host closes the connection.
            Assert.True(n > 0, "keypad connection closed");
            sReceived += Encoding.Default.GetString(buffer, 0, n);
        }
        return sReceived;
    }

    [Fact]
    public void KeypadConnectionFiresSocketConnected()
    {
        using (TcpClient keypad = Connect())
        {
            Assert.Contains("Connected: 127.0.0.1", Output);
        }
    }

    /// <summary>
    /// The expected speeds are the sent ones halved and capped: PanSpeed 40 gives 20, TiltSpeed 60
    /// gives 30, 250 gives 100, 30 gives 15. TiltSpeed 0 gives 5. Commands without a speed carry 0
    /// 0, and preset and auxiliary numbers go in the first value. With Pan present, AutoPan is
    /// expected to give PAN_LEFT_SPEED, not AUTO_PAN.
    /// </summary>
    [Theory]
    [InlineData("<Pan><Direction>Left</Direction><PanSpeed>40</PanSpeed></Pan><Tilt><Direction>Up</Direction><TiltSpeed>60</TiltSpeed></Tilt><Zoom>In</Zoom>", "PTZ_COMMAND_PAN_TILT_ZOOM_LEFT_UP_IN 20 30")]
    [InlineData("<Pan><Direction>Right</Direction><PanSpeed>250</PanSpeed></Pan><Zoom>Out</Zoom>", "PTZ_COMMAND_PAN_RIGHT_ZOOM_OUT 100 0")]
    [InlineData("<Tilt><Direction>Down</Direction><TiltSpeed>0</TiltSpeed></Tilt>", "PTZ_COMMAND_TILT_DOWN 5 0")]
    [InlineData("<Zoom>In</Zoom>", "PTZ_COMMAND_ZOOM_IN 0 0")]
    [InlineData("<Pan><Direction>Left</Direction><PanSpeed>30</PanSpeed></Pan><AutoPan/>", "PTZ_COMMAND_PAN_LEFT_SPEED 15 0")]
    [InlineData("<AutoPan/>", "PTZ_COMMAND_AUTO_PAN 0 0")]
    [InlineData("<SetPreset>7</SetPreset>", "PTZ_COMMAND_SET_PRESET 7 0")]
    [InlineData("<CallPreset>3</CallPreset>", "PTZ_COMMAND_CALL_PRESET 3 0")]
    [InlineData("<Focus>Far</Focus>", "PTZ_COMMAND_FOCUS_FAR 0 0")]
    [InlineData("<Iris>Close</Iris>", "PTZ_COMMAND_IRIS_CLOSE 0 0")]
    [InlineData("<Auxiliary>2</Auxiliary>", "PTZ_COMMAND_CALL_AUXILIARY 2 0")]
    [InlineData("<AutoIris/>", "PTZ_COMMAND_AUTO_IRIS 0 0")]
    [InlineData("<LensSpeed/>", "PTZ_COMMAND_LENS_SPEED 0 0")]
    [InlineData("<Stop/>", "PTZ_COMMAND_STOP 0 0")]
    public void PtzMessageReachesRequestPerformPtzAction(string sBody, string sExpected)
    {
        using (TcpClient keypad = Connect())
        {
            // The monitor 3 and rectangle 2 set here are the ones the printed Ptz line must name.
            m_host.UpdateCurrentState(3, 2, 9, false);
            Send(keypad, Ptz(sBody));
            // Ending with NewLine makes the whole printed line match, not just a prefix.
            WaitForOutput("Ptz: monitor 3 rectangle 2 " + sExpected + Environment.NewLine);
        }
    }

    [Fact]
    public void StreamIsSplitIntoMessagesAndGarbageBeforeStartTagSkipped()
    {
        using (TcpClient keypad = Connect())
        {
            // The noise before the first start tag must be skipped. The second message is split
            // across two sends with a 100 ms pause between them, so the host has to join parts
            // that arrive apart.
            Send(keypad, "noise" + Ptz("<Stop/>") + "<Control_Lorravel><PtzCom");
            Thread.Sleep(100);
            Send(keypad, "mand><Zoom>Out</Zoom></PtzCommand></Control_Lorravel>");
            WaitForOutput("PTZ_COMMAND_ZOOM_OUT");
            // The Stop message is handled first, and its Ptz line is followed directly by a
            // keypress line.
            Assert.Contains("PTZ_COMMAND_STOP 0 0" + Environment.NewLine + "Keypress: ", Output);
        }
    }

    [Fact]
    public void KeypressIsEchoedThroughCommandKeypress()
    {
        using (TcpClient keypad = Connect())
        {
            Send(keypad, Ptz("<CallPreset>12</CallPreset>"));
            // The keypress line carries a time stamp of the form dd:dd:dd.ddd before the action
            // text.
            WaitFor(() => Regex.IsMatch(Output, @"Keypress: \d\d:\d\d:\d\d\.\d{3}:Call Preset: 12"), "keypress in\n" + Output);
        }
    }

    [Fact]
    public void UpdateCurrentStateSendsStatusToEveryKeypad()
    {
        using (TcpClient vmcKeypad = Connect())
        using (TcpClient keypad = Connect())
        {
            // The Sequence and Vmc attributes mark this keypad. Later status sent to it carries
            // Sequence 5 and includes a Monitor element.
            Send(vmcKeypad, Ptz("<Stop/>", " Sequence=\"5\" Vmc=\"true\""));
            WaitForOutput("PTZ_COMMAND_STOP");
            // With true, the status is expected to show DisplayMode Local; the Vmc keypad gets two
            // messages.
            m_host.UpdateCurrentState(4, 1, 17, true);
            Assert.Equal("<Lorravel_Control><CurrentStatus Sequence=\"5\"><Monitor>4</Monitor><Camera>17</Camera><Rectangle>1</Rectangle></CurrentStatus></Lorravel_Control>"
                + "<Lorravel_Control><CurrentStatus Sequence=\"5\"><DisplayMode>Local</DisplayMode></CurrentStatus></Lorravel_Control>", ReadStatus(vmcKeypad, 2));
            m_host.UpdateCurrentState(4, 1, 18, false);
            // The other keypad's status carries Sequence 0 and no Monitor. It is read only now, so
            // it holds both updates: camera 17 with Local, then camera 18 with Matrix for false.
            Assert.Equal("<Lorravel_Control><CurrentStatus Sequence=\"0\"><Camera>17</Camera><Rectangle>1</Rectangle></CurrentStatus></Lorravel_Control>"
                + "<Lorravel_Control><CurrentStatus Sequence=\"0\"><DisplayMode>Local</DisplayMode></CurrentStatus></Lorravel_Control>"
                + "<Lorravel_Control><CurrentStatus Sequence=\"0\"><Camera>18</Camera><Rectangle>1</Rectangle></CurrentStatus></Lorravel_Control>"
                + "<Lorravel_Control><CurrentStatus Sequence=\"0\"><DisplayMode>Matrix</DisplayMode></CurrentStatus></Lorravel_Control>", ReadStatus(keypad, 4));
        }
    }

    /// <summary>
    /// Three failures, each logged through Trace with the given text: XML that does not parse, a
    /// pan with no speed, and an unknown element.
    /// </summary>
    [Theory]
    [InlineData("<Control_Lorravel><PtzCommand><Pan></Control_Lorravel>", "Failed to parse xml")]
    [InlineData("<Control_Lorravel><PtzCommand><Pan><Direction>Left</Direction></Pan></PtzCommand></Control_Lorravel>", "Malformed pan command")]
    [InlineData("<Control_Lorravel><Reboot/></Control_Lorravel>", "Unknown message")]
    public void MalformedMessageIsLoggedAndConnectionStays(string sXml, string sLogged)
    {
        using (TcpClient keypad = Connect())
        {
            Send(keypad, sXml);
            // Reads the log under the same lock object used around m_log.
            WaitFor(() => { lock (m_log) return m_log.ToString().Contains(sLogged); }, sLogged);
            Send(keypad, Ptz("<Focus>Near</Focus>"));
            WaitForOutput("PTZ_COMMAND_FOCUS_NEAR");
            // The connection stays open after a bad message, and only the valid Focus message
            // produces a Ptz line.
            Assert.DoesNotContain("Disconnected", Output);
            Assert.Single(Regex.Matches(Output, "Ptz: "));
        }
    }

    [Fact]
    public void KeypadDisconnectFiresSocketDisconnected()
    {
        // Not in a using block, because the test closes it explicitly to cause the disconnect.
        TcpClient keypad = Connect();
        keypad.Close();
        WaitForOutput("Disconnected: 127.0.0.1");
        // The listener keeps serving the next keypad.
        using (TcpClient next = Connect())
        {
            Send(next, Ptz("<Stop/>"));
            WaitForOutput("PTZ_COMMAND_STOP");
        }
    }
}
