using System;

/// <summary>
/// Stand-in for the alarm distribution settings that the Nucleus keeps: the mail server that
/// alarms and event reports go through. It is this machine (127.0.0.1); the port comes from the
/// environment variable NATIVESDK_SMTP_PORT (25 when unset), so a test points it at its own server.
/// </summary>
public static class QsAlarmDistribution
{
    public static string SmtpServer = "127.0.0.1";
    public static string Sender = "events@nucleus.local";

    public static int SmtpPort
    {
        get
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("NATIVESDK_SMTP_PORT"), out port) ? port : 25;
        }
    }
}
