using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace WinFormEx.Tests
{
    /// <summary>
    /// Mono prints, print previews included, only to an installed printer: this starts a private
    /// CUPS scheduler on a unix socket in a temporary folder with one printer that writes to
    /// /dev/null, and stops it afterwards.
    /// </summary>
    public sealed class CupsPrinterFixture : IDisposable
    {
        private readonly string m_strRoot;
        private readonly Process m_Scheduler;

        public CupsPrinterFixture()
        {
            // A fresh GUID folder per fixture keeps parallel runs, and leftovers of killed runs,
            // apart.
            m_strRoot = Path.Combine(Path.GetTempPath(), "p026-cups-" + Guid.NewGuid().ToString("N"));
            foreach (string dir in new[] { "spool", "cache", "log", "state", "ppd" })
                Directory.CreateDirectory(Path.Combine(m_strRoot, dir));
            string strSocket = Path.Combine(m_strRoot, "cups.sock");
            // The scheduler listens only on the unix socket and asks for no authentication, so
            // lpadmin and print jobs need no credentials.
            File.WriteAllText(Path.Combine(m_strRoot, "cupsd.conf"),
                "Listen " + strSocket + "\nLogLevel warn\nDefaultAuthType None\n" +
                "<Location />\n  Order allow,deny\n  Allow all\n</Location>\n" +
                "<Policy default>\n  <Limit All>\n    Order deny,allow\n  </Limit>\n</Policy>\n");
            File.WriteAllText(Path.Combine(m_strRoot, "cups-files.conf"),
                "FileDevice Yes\nServerRoot " + m_strRoot + "\nRequestRoot " + m_strRoot + "/spool\n" +
                "CacheDir " + m_strRoot + "/cache\nStateDir " + m_strRoot + "/state\nTempDir " + m_strRoot + "/spool\n" +
                "ErrorLog " + m_strRoot + "/log/error_log\nAccessLog " + m_strRoot + "/log/access_log\n" +
                "PageLog " + m_strRoot + "/log/page_log\nServerBin /usr/lib/cups\nDataDir /usr/share/cups\n" +
                "User lp\nGroup lp\n");
            // The scheduler runs as lp, which must be able to read the config files and enter the
            // folders.
            Run("chmod", "-R a+rX " + m_strRoot);

            // -f keeps cupsd in the foreground, so this Process is the scheduler itself and Kill
            // stops it.
            m_Scheduler = Process.Start(new ProcessStartInfo("cupsd",
                "-f -c " + m_strRoot + "/cupsd.conf -s " + m_strRoot + "/cups-files.conf") { UseShellExecute = false });
            // The wait ends after at most 100 × 50 ms = 5 s, or as soon as the socket exists.
            for (int i = 0; i < 100 && !File.Exists(strSocket); i++)
                Thread.Sleep(50);

            // -E enables the printer and lets it accept jobs.
            Run("lpadmin", "-h " + strSocket + " -p WinFormExTest -E -v file:///dev/null");
            // This is set last, so the CUPS client in this process is pointed at the scheduler
            // only once the printer exists.
            Environment.SetEnvironmentVariable("CUPS_SERVER", strSocket);
        }

        private static void Run(string strFile, string strArgs)
        {
            using (Process p = Process.Start(new ProcessStartInfo(strFile, strArgs) { UseShellExecute = false }))
            {
                // A helper that hangs is killed after 10 s.
                if (!p.WaitForExit(10000))
                    p.Kill();
            }
        }

        public void Dispose()
        {
            if (!m_Scheduler.HasExited)
                m_Scheduler.Kill();
            // The scheduler must have exited before its folder is deleted.
            m_Scheduler.WaitForExit(5000);
            Directory.Delete(m_strRoot, true);
        }
    }
}
