/*
 * Sends mail through SmtpMailer to a local SMTP server script and checks what it stores, one .eml
 * file per received message, numbered from 1. Each test instance takes its own free port;
 * StartServer starts the script on it and waits for its ready line, and SendAll requests sending
 * of the queued mails and waits for the operation-end event. The last test serves TLS with a
 * self-signed certificate and tries a wrong login, then the right one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using LorraVel.MessageCenter;
using Xunit;

namespace LorraVel.ManagedUtil.Tests
{
    public class SmtpMailerTests : TempRoot
    {
        readonly string m_outDir;
        /// <summary>
        /// Chosen once per test instance, so the server and all mailers of one test use the same
        /// port.
        /// </summary>
        readonly int m_port = Helper.FreePort();

        public SmtpMailerTests()
        {
            m_outDir = Path.Combine(Root, "mail");
            Directory.CreateDirectory(m_outDir);
        }

        Helper StartServer(string extra)
        {
            // The script counts as ready when its first output line reads ready; extra options are
            // appended as given.
            return new Helper(Helper.Python, string.Format("\"{0}\" --port {1} --outdir \"{2}\" {3}", Helper.Here("smtp_server.py"), m_port, m_outDir, extra),
                p => p.StandardOutput.ReadLine() == "ready");
        }

        static e_QS_RESULT SendAll(SmtpMailer mailer)
        {
            var done = new ManualResetEvent(false);
            // Stays -1 unless the handler runs; a missing event fails the test after 20 s.
            e_QS_RESULT result = (e_QS_RESULT)(-1);
            mailer.OnOperationEnd += (sender, r) => { result = r; done.Set(); };
            mailer.RequestSendAllMessagesInQueue();
            Assert.True(done.WaitOne(20000), "OnOperationEnd not raised");
            return result;
        }

        [Fact]
        public void QueuedMailsAreSentOnTheThreadThenOperationEndIsRaised()
        {
            using (StartServer(""))
            using (var mailer = new SmtpMailer("127.0.0.1", m_port, false, null, null, "vmc@site.example"))
            {
                mailer.AddMailMessageToList("guard@site.example", "Guard", "Alarm", "Motion on camera 3");
                mailer.AddMailMessageToList("chief@site.example", "Chief", "Alarm", "Door open");
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, SendAll(mailer));
            }
            // Files are numbered in arrival order, so 1.eml holds the first queued mail, and the
            // stored text begins with its recipient address.
            string first = File.ReadAllText(Path.Combine(m_outDir, "1.eml"));
            Assert.StartsWith("guard@site.example", first);
            Assert.Contains("Subject: Alarm", first);
            Assert.Contains("Motion on camera 3", first);
            Assert.Contains("Door open", File.ReadAllText(Path.Combine(m_outDir, "2.eml")));
        }

        [Fact]
        public void ARequestWhileSendingStartsNoSecondSend()
        {
            int ends = 0;
            using (StartServer(""))
            using (var mailer = new SmtpMailer("127.0.0.1", m_port, false, null, null, "vmc@site.example"))
            {
                mailer.OnOperationEnd += (sender, r) => Interlocked.Increment(ref ends);
                mailer.AddMailMessageToList("guard@site.example", "Guard", "Alarm", "Motion on camera 3");
                // This request starts the send; SendAll's own request then arrives while it may
                // still be running.
                mailer.RequestSendAllMessagesInQueue();
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, SendAll(mailer));
                // Gives a second operation end, if one were raised, time to be counted.
                Thread.Sleep(500);
            }
            // Both requests together raised only one operation end.
            Assert.Equal(1, ends);
        }

        [Fact]
        public void RefusedLoginEndsTheOperationWithFailure()
        {
            string cert = Path.Combine(Root, "cert.pem"), key = Path.Combine(Root, "key.pem");
            // Creates a self-signed certificate for the loopback address and its unencrypted key
            // in the root, for the server's TLS.
            var openssl = Process.Start(new ProcessStartInfo("openssl",
                string.Format("req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -keyout \"{0}\" -out \"{1}\"", key, cert))
                { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to its end before waiting, so a full pipe cannot stall
            // openssl.
            openssl.StandardError.ReadToEnd();
            Assert.True(openssl.WaitForExit(20000));

            System.Net.Security.RemoteCertificateValidationCallback trustTestServer = (s, c, ch, e) => true;
            // The callback is process-wide and accepts any certificate, so the self-signed one
            // passes; the finally block removes it again even when an assertion fails.
            ServicePointManager.ServerCertificateValidationCallback += trustTestServer;
            try
            {
                using (StartServer(string.Format("--cert \"{0}\" --key \"{1}\" --user vmc --password right", cert, key)))
                {
                    using (var mailer = new SmtpMailer("127.0.0.1", m_port, true, "vmc", "wrong", "vmc@site.example"))
                    {
                        mailer.AddMailMessageToList("guard@site.example", "Guard", "Alarm", "Motion");
                        // The wrong password ends the operation with failure, stores no mail and
                        // logs the server and port.
                        Assert.Equal(e_QS_RESULT.QS_RESULT_FAILURE, SendAll(mailer));
                    }
                    Assert.Empty(Directory.GetFiles(m_outDir));
                    Assert.Contains("SmtpMailer::Send[127.0.0.1:" + m_port, LogText());

                    // The same server takes the right login over TLS.
                    using (var mailer = new SmtpMailer("127.0.0.1", m_port, true, "vmc", "right", "vmc@site.example"))
                    {
                        mailer.AddMailMessageToList("guard@site.example", "Guard", "Alarm", "Motion");
                        Assert.Equal(e_QS_RESULT.QS_SUCCESS, SendAll(mailer));
                    }
                    // Only the mail sent with the right login was stored.
                    Assert.Single(Directory.GetFiles(m_outDir));
                }
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback -= trustTestServer;
            }
        }

    }
}
