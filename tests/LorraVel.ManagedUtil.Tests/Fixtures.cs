/*
 * Holds the shared fixtures: TempRoot gives each test its own LorraVel root through LORRAVEL_ROOT,
 * plus a reader for the application log under it, and Helper starts an external process and waits
 * until a caller-given check reports it ready. Subclasses of TempRoot add their own variables and
 * helpers on top and clean them up before the root is deleted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The tests share the environment variables that point LorraVel at its root and serial ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorraVel.ManagedUtil.Tests
{
    /// <summary>A fresh LorraVel root (LORRAVEL_ROOT) for each test.</summary>
    public class TempRoot : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit builds a new test class instance for each test, so no two
        /// tests share a root.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lorravel-" + Guid.NewGuid().ToString("N"));

        public TempRoot()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("LORRAVEL_ROOT", Root);
        }

        /// <summary>
        /// Reads Logs/&lt;application name&gt;.log under the root, or returns an empty string when
        /// nothing has been logged yet.
        /// </summary>
        public string LogText()
        {
            string log = Path.Combine(Root, "Logs", Debug.GetApplicationName() + ".log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>
        /// Virtual so subclasses can clear their own variables first and then call this.
        /// </summary>
        public virtual void Dispose()
        {
            Environment.SetEnvironmentVariable("LORRAVEL_ROOT", null);
            // Read-only files, such as the one FileManipulationTests marks, would make the
            // recursive delete fail, so their attributes are reset first.
            foreach (string f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
                File.SetAttributes(f, FileAttributes.Normal);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>A helper process on 127.0.0.1 (SMTP server, modem), stopped on Dispose.</summary>
    public sealed class Helper : IDisposable
    {
        readonly Process m_process;

        public static string Python
        {
            // Uses the system interpreter when present, otherwise leaves python3 to the PATH
            // lookup.
            get { return File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3"; }
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS pick an unused port, which is read back and released
            // so the helper can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string Here(string file)
        {
            // CodeBase: where the test assembly was built, not its shadow copy.
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Helper).Assembly.CodeBase).LocalPath), file);
        }

        /// <summary>Starts the program and waits (at most 10 s) until ready() holds.</summary>
        public Helper(string program, string args, Func<Process, bool> ready)
        {
            var psi = new ProcessStartInfo(program, args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            m_process = Process.Start(psi);
            var deadline = DateTime.UtcNow.AddSeconds(10);
            // Polls every 50 ms; a process that exits or is not ready within 10 s is killed, its
            // standard error goes into the exception message and the process object is disposed.
            while (!ready(m_process))
            {
                if (m_process.HasExited || DateTime.UtcNow > deadline)
                {
                    if (!m_process.HasExited)
                        m_process.Kill();
                    string error = m_process.StandardError.ReadToEnd();
                    Dispose();
                    throw new InvalidOperationException(program + " " + args + " did not start: " + error);
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            try
            {
                // Kill on a process that exited in the meantime throws InvalidOperationException,
                // which is ignored so the process object is still disposed.
                if (!m_process.HasExited)
                {
                    m_process.Kill();
                    m_process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            m_process.Dispose();
        }
    }
}
