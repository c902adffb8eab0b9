using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Client;

// Does the control-driver host's part: the version handshake, a control instance whose parameters name
// the PLC controller (the stand-in, started here on 127.0.0.1 at the ControllerPort setting; the driver
// is given the port of the first argument, if any), then two PLC commands, each handed to the instance
// and ticked with QSC_TimePassed until the driver has dispatched the controller's reply.
internal static unsafe class Program
{
    private static int Main(string[] args)
    {
        int controllerPort = int.Parse(ConfigurationManager.AppSettings["ControllerPort"]);
        int driverVersion;
        int versions = Module1.QSC_GetVersions(258, 1, &driverVersion);
        Console.WriteLine("version handshake: result {0}, driver version {1}", versions, driverVersion);
        if (versions != 0)
            return 1;

        using (var controller = new PlcController(controllerPort))
        {
            var control = (s_QSC_ControlInstance*)Marshal.AllocHGlobal(sizeof(s_QSC_ControlInstance));
            *control = default(s_QSC_ControlInstance);
            byte[] parameters = Encoding.ASCII.GetBytes("127.0.0.1," + (args.Length > 0 ? args[0] : controllerPort.ToString()));
            Marshal.Copy(parameters, 0, (IntPtr)control->szParameters, parameters.Length);
            control->hWnd = 1; // the host's dialog, where the driver shows the last command

            bool answered = Send(control, 6, 2 << 8 | 5) && Send(control, 3, 128);
            Console.WriteLine("host: monitor {0}, rect {1}, command from control {2}", control->nMonitorNumber, control->nRectNumber, control->sCommandFromControl.nCommand);
            Console.WriteLine("controller received: {0}; shows monitor {1} rect {2}, speed {3}", string.Join(", ", controller.Received), controller.Monitor, controller.Rect, controller.Speed);
            Marshal.FreeHGlobal((IntPtr)control);
            return answered ? 0 : 1;
        }
    }

    private static bool Send(s_QSC_ControlInstance* control, int code, int parameter)
    {
        Module1.QSC_InitializeCommand((CPlcCommand*)control->aCommand);
        control->aCommand[0] = code;
        control->aCommand[1] = parameter;
        for (int tick = 0; tick < 100 && control->aCommand[0] != 0; tick++)
        {
            Module1.QSC_TimePassed(control);
            Thread.Sleep(50);
        }
        sbyte* text = stackalloc sbyte[256];
        Module1.GetWindowTextA(Module1.GetDlgItem((HWND__*)control->hWnd, 1023), text, 256);
        Console.WriteLine("command {0} ({1}): reply {2}, dialog shows \"{3}\"", code, parameter, control->aCommand[2], new string(text));
        return control->aCommand[2] != -1;
    }
}
