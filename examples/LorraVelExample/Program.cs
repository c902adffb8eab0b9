/*
 * Sends one queued mail and then one queued SMS, each started and then awaited through its
 * completion event for at most 30 s, all inside one Logger scope. It records the log file's length
 * beforehand, so afterwards it prints only what this run appended. The exit code is 0 only when
 * both results are QS_SUCCESS.
 */
using System;
using System.IO;
using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.MessageCenter;

// Logs through Logger, queues a mail and sends it through SmtpMailer to the SMTP server at the first
// argument (host:port), queues an SMS and sends it through SmsSender to GSM modem number n (the second
// argument), then prints both results and the lines the run added to its log file.
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.WriteLine("usage: LorraVelExample smtp-host:port modem-number phone-number");
            return 2;
        }
        string logFile = "";
        using (var files = new FileManipulation())
            files.GetLorravelFullPath(FileManipulation.MQS_PathType.MQS_PATHTYPE_LOGS, Debug.GetApplicationName() + ".log", ref logFile);
        // A missing log file counts as length 0, so the whole file is printed later.
        long logStart = File.Exists(logFile) ? new FileInfo(logFile).Length : 0;

        e_QS_RESULT mailResult, smsResult;
        using (var logger = new Logger())
        {
            logger.Warning("example started: a mail to " + args[0] + ", an SMS through modem " + args[1]);

            // Splits on the last ':', so any earlier colons stay in the host; with no ':' at all,
            // LastIndexOf gives -1 and Substring throws.
            string host = args[0].Substring(0, args[0].LastIndexOf(':'));
            int port = int.Parse(args[0].Substring(args[0].LastIndexOf(':') + 1));
            using (var mailer = new SmtpMailer(host, port, false, null, null, "vmc@site.example"))
            using (var mailSent = new ManualResetEvent(false))
            {
                // -1 marks that no result arrived: when WaitOne times out after 30 s, the value
                // stays -1 and is reported as not sent.
                mailResult = (e_QS_RESULT)(-1);
                mailer.OnOperationEnd += (sender, result) => { mailResult = result; mailSent.Set(); };
                mailer.AddMailMessageToList("guard@site.example", "Guard", "Alarm", "Motion on camera 3 at the gate");
                mailer.RequestSendAllMessagesInQueue();
                mailSent.WaitOne(30000);
            }
            Console.WriteLine("mail: {0}", mailResult == e_QS_RESULT.QS_SUCCESS ? "sent" : "not sent (result " + (int)mailResult + ")");

            using (var sms = new SmsSender(int.Parse(args[1])))
            using (var smsSent = new ManualResetEvent(false))
            {
                smsResult = (e_QS_RESULT)(-1);
                sms.OnOperationEnded += (sender, result) => { smsResult = result; smsSent.Set(); };
                sms.AddMessageToList(new SmsMessage { strPhoneNumber = args[2], strMessageText = "Alarm: motion on camera 3" });
                sms.RequestSendAllMessagesInQueue();
                smsSent.WaitOne(30000);
            }
            Console.WriteLine("SMS: {0}", smsResult == e_QS_RESULT.QS_SUCCESS ? "sent" : "not sent (result " + (int)smsResult + ")");
            logger.Warning("example ended: mail result " + (int)mailResult + ", SMS result " + (int)smsResult);
        }

        Console.WriteLine("log {0}:", logFile);
        // FileShare.ReadWrite lets this open succeed while another handle still writes the log;
        // reading starts at the length recorded before the run.
        using (var log = new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            log.Seek(logStart, SeekOrigin.Begin);
            Console.Write(new StreamReader(log).ReadToEnd());
        }
        return mailResult == e_QS_RESULT.QS_SUCCESS && smsResult == e_QS_RESULT.QS_SUCCESS ? 0 : 1;
    }
}
