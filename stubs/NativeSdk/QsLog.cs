using System;
using System.IO;

/// <summary>
/// Stand-in for the native SDK's log writer (ODS): lines go to the file that the environment
/// variable NATIVESDK_LOG names, else to the trace listeners.
/// </summary>
public static class QsLog
{
    private static readonly object s_lock = new object();

    public static void Write(uint level, string message, uint searchLevel, uint classId, int traceFlags, string systemId)
    {
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level,
            string.IsNullOrEmpty(systemId) ? "" : systemId + ": ", message);
        string path = Environment.GetEnvironmentVariable("NATIVESDK_LOG");
        lock (s_lock)
        {
            if (string.IsNullOrEmpty(path))
                System.Diagnostics.Trace.WriteLine(line);
            else
                File.AppendAllText(path, line + Environment.NewLine);
        }
    }
}
