using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using VirtualMatrixWinFormsLibrary;
using Xunit;

namespace VirtualMatrixWorkstation.Tests
{
    // The workstation's start, its main dialog and its monitors, its shutdown, a refused login.
    public unsafe class StartTests
    {
        [Fact]
        public void ACameraDraggedFromTheSiteTreeOntoAMonitorIsSwitchedLive()
        {
            Workstation ws = Workstation.Instance;
            VirtualMatrixMonitor monitor = ws.DragOntoMonitor("North parking", Workstation.Device(300, 6, 2));

            Assert.True(Workstation.Wait(() => Workstation.State(Workstation.Device(300, 6, 2)).aStreamTypes[0] == MQS_StreamType.LIVEVIDEO), "the VMC's monitor shows no live camera");
            Assert.True(Workstation.Wait(() => ws.OnUi(() => monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL) != null && monitor.GetStreamAt(MQS_MonitorRect.MONITORRECT_ALL).devAddr.Equals(Workstation.Device(100, 1, 2)))));
        }

        private static string[] Windows()
        {
            return Workstation.XDoTool("search --onlyvisible --name \"^Virtual Matrix Workstation$\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // The program run as a user runs it, and its window (the main dialog, or the message box of a refused start:
        // both bear its name), told from this process's windows of that name.
        private static Process Run(string arguments, string log, out string window)
        {
            Workstation.Instance.ToString();
            string[] mine = Windows();
            Process p = Workstation.Start(arguments, log);
            string found = null;
            Assert.True(Workstation.Wait(() => (found = Windows().FirstOrDefault(w => !mine.Contains(w))) != null, 60), "no window came");
            Thread.Sleep(2000);
            window = found;
            return p;
        }

        [Fact]
        public void TheExitButtonEndsTheVmcAndTheProgram()
        {
            string log = Path.GetTempFileName();
            string window;
            using (Process p = Run("/user:admin /password:admin", log, out window))
            {
                // The Exit button (1002, 8, 90 x 28 in the dialog's template).
                Workstation.XDoTool("mousemove --window " + window + " 1047 22 click 1");
                Assert.True(p.WaitForExit(30000), "the program is still running");
                // 0: the VMC's terminate answered OK (a failed or timed-out shutdown ends with 2).
                Assert.Equal(0, p.ExitCode);
            }
            File.Delete(log);
        }

        [Fact]
        public void ALoginThatTheStandInRefusesIsReportedAndTheProgramEnds()
        {
            string log = Path.GetTempFileName();
            string window;
            using (Process p = Run("/user:admin /password:wrong", log, out window))
            {
                Workstation.XDoTool("windowfocus " + window + " key Return");
                Assert.True(p.WaitForExit(30000), "the program is still running");
                Assert.Equal(1, p.ExitCode);
            }
            Assert.Contains("The login was refused: the user name or the password is wrong.", File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
