using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("TestApplication.Tests")]

namespace TestApplication
{
    static class Program
    {
        // Argument: the host of the web server, with its port where it is not the default one.
        [STAThread]
        static void Main(string[] args)
        {
            // a console for TestConsole; elsewhere than on Windows the program's terminal is it
            bool bConsole = Environment.OSVersion.Platform == PlatformID.Win32NT && Win32.AllocConsole();
            Form form = new Form();
            Test test = new Test(form);
            test.CreateFullTest(args.Length > 0 ? args[0] : null);
            test.LayoutTheControls(form);
            Application.Run(form);
            test.Terminate();
            if (bConsole)
                Win32.FreeConsole();
        }
    }
}
