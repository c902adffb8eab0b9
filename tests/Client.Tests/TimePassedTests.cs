/*
 * Drives the controller client through QSC_TimePassed against a local PlcController, and through a
 * listener that never answers or has been stopped. NewControl fills an instance with "host,port"
 * parameters and a dialog handle. Send writes a command code and parameter, then keeps calling
 * QSC_TimePassed until the driver clears the code slot. It returns the text the driver left in the
 * dialog. aCommand[2] carries the command's result, and it is -1 when the controller refused the
 * command, was silent or could not be reached.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Client;
using Xunit;

public unsafe class TimePassedTests
{
    static s_QSC_ControlInstance* NewControl(int port)
    {
        // AllocHGlobal memory is not zeroed, so the struct is cleared before any field is set.
        var control = (s_QSC_ControlInstance*)Marshal.AllocHGlobal(sizeof(s_QSC_ControlInstance));
        *control = default(s_QSC_ControlInstance);
        byte[] parameters = Encoding.ASCII.GetBytes("127.0.0.1," + port);
        Marshal.Copy(parameters, 0, (IntPtr)control->szParameters, parameters.Length);
        // The handle that Send later reads the dialog text back from.
        control->hWnd = 7;
        return control;
    }

    // Hands the command to the instance and lets time pass until the driver has ended it; returns the dialog's text.
    static string Send(s_QSC_ControlInstance* control, int code, int parameter)
    {
        // Resets the command block before the code and parameter go into its first two slots.
        Module1.QSC_InitializeCommand((CPlcCommand*)control->aCommand);
        control->aCommand[0] = code;
        control->aCommand[1] = parameter;
        // The driver clears slot 0 once the command has ended; the loop allows at most 200 ticks
        // of 25 ms each, about 5 s.
        for (int tick = 0; tick < 200 && control->aCommand[0] != 0; tick++)
        {
            Module1.QSC_TimePassed(control);
            Thread.Sleep(25);
        }
        // new string(sbyte*) reads up to the first zero byte, so the buffer holds at most 255
        // characters of text.
        sbyte* text = stackalloc sbyte[256];
        Module1.GetWindowTextA(Module1.GetDlgItem((HWND__*)control->hWnd, 1023), text, 256);
        return new string(text);
    }

    [Fact]
    public void TimePassed_SendsTheCommandsAndDispatchesTheControllersReplies()
    {
        using (var controller = new PlcController(0))
        {
            s_QSC_ControlInstance* control = NewControl(controller.Port);

            // The parameter packs the monitor in the high byte and the rectangle in the low byte:
            // 3 << 8 | 7 = 775, which is sent as "6 775".
            Assert.Equal("START MONITORING 3,7", Send(control, 6, 3 << 8 | 7));
            Assert.Equal(3 << 8 | 7, control->aCommand[2]);
            Assert.Equal(3, control->nMonitorNumber);
            Assert.Equal(7, control->nRectNumber);
            Assert.Equal(6, control->sCommandFromControl.nCommand);
            // 17 << 8 | 1 = 4353; the controller refuses this one, so the result is -1.
            Assert.Equal("COMMAND 6 REFUSED", Send(control, 6, 17 << 8 | 1));
            Assert.Equal(-1, control->aCommand[2]);
            Assert.Equal("SPEED 100%", Send(control, 3, 255));
            Assert.Equal(100, control->aCommand[2]);
            Assert.Equal(new[] { "6 775", "6 4353", "3 255" }, controller.Received);
            // The refused command left the controller's monitor at 3.
            Assert.Equal(3, controller.Monitor);
            Marshal.FreeHGlobal((IntPtr)control);
        }
    }

    [Fact]
    public void TimePassed_ReportsAControllerThatDoesNotAnswerOrIsNotThere()
    {
        // Port 0 lets the system pick a free port; the listener accepts no connection, so nothing
        // ever answers.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        int port = ((IPEndPoint)silent.LocalEndpoint).Port;
        s_QSC_ControlInstance* control = NewControl(port);

        Assert.Equal("CONTROLLER DOES NOT ANSWER", Send(control, 3, 128));
        Assert.Equal(-1, control->aCommand[2]);
        // Once the listener is stopped the connection fails, and the text names the host, the port
        // and the error number.
        silent.Stop();
        Assert.Equal("NO CONTROLLER AT 127.0.0.1:" + port + " (ERROR 10061)", Send(control, 3, 128));
        Assert.Equal(-1, control->aCommand[2]);
        Marshal.FreeHGlobal((IntPtr)control);
    }
}
