/*
 * Sends SMS messages through SmsSender to a modem script behind a pseudo-terminal and checks what
 * reached it, read back from the outbox file the script writes. LORRAVEL_COM_PORT_FORMAT maps port
 * 5 to ROOT/COM5, where socat links the pseudo-terminal; SendAll queues the messages, requests
 * sending and waits for the operation-ended event. Without a started modem that path is missing,
 * which is the last test's failure case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LorraVel.MessageCenter;
using Xunit;

namespace LorraVel.ManagedUtil.Tests
{
    public class SmsSenderTests : TempRoot
    {
        readonly string m_outbox;

        public SmsSenderTests()
        {
            m_outbox = Path.Combine(Root, "outbox.jsonl");
            // The {0} takes the port number, so SmsSender(5) opens Root/COM5.
            Environment.SetEnvironmentVariable("LORRAVEL_COM_PORT_FORMAT", Path.Combine(Root, "COM{0}"));
        }

        public override void Dispose()
        {
            // Cleared before the base class deletes the root.
            Environment.SetEnvironmentVariable("LORRAVEL_COM_PORT_FORMAT", null);
            base.Dispose();
        }

        // The modem stand-in behind a pseudo-terminal that socat links to ROOT/COM5.
        Helper StartModem(string extra)
        {
            string port = Path.Combine(Root, "COM5");
            // The helper counts as ready once socat has created the link at the port path; extra
            // options get a separating space only when given.
            return new Helper("socat", string.Format("pty,raw,echo=0,link=\"{0}\" EXEC:\"{1} {2} --outbox {3}{4}\",pty,raw,echo=0",
                port, Helper.Python, Helper.Here("modem.py"), m_outbox, extra == "" ? "" : " " + extra), p => File.Exists(port));
        }

        static e_QS_RESULT SendAll(params SmsMessage[] messages)
        {
            using (var sender = new SmsSender(5))
            {
                var done = new ManualResetEvent(false);
                // Starts outside the results the tests expect until the handler overwrites it; the
                // wait fails the test after 30 s.
                e_QS_RESULT result = (e_QS_RESULT)(-1);
                sender.OnOperationEnded += (s, r) => { result = r; done.Set(); };
                foreach (SmsMessage m in messages)
                    sender.AddMessageToList(m);
                sender.RequestSendAllMessagesInQueue();
                Assert.True(done.WaitOne(30000), "OnOperationEnded not raised");
                return result;
            }
        }

        static SmsMessage Sms(string number, string text)
        {
            return new SmsMessage { strPhoneNumber = number, strMessageText = text };
        }

        // The modem's outbox: one JSON object a line, read with the fields the modem writes.
        List<Dictionary<string, object>> Outbox()
        {
            var list = new List<Dictionary<string, object>>();
            // A modem that never accepted a message leaves no outbox file, which reads as an empty
            // list.
            if (!File.Exists(m_outbox))
                return list;
            var json = new System.Web.Script.Serialization.JavaScriptSerializer();
            foreach (string line in File.ReadAllLines(m_outbox))
                list.Add(json.Deserialize<Dictionary<string, object>>(line));
            return list;
        }

        [Fact]
        public void QueuedMessagesReachTheModemAsGsm7Pdus()
        {
            using (StartModem(""))
            {
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, SendAll(Sms("+4912345", "Alarm 7"), Sms("0501234567", "Door [3] open" + Environment.NewLine + "at 10:15")));
            }
            var sent = Outbox();
            Assert.Equal(2, sent.Count);
            Assert.Equal("+4912345", sent[0]["number"]);
            Assert.Equal("Alarm 7", sent[0]["text"]);
            Assert.Equal("0501234567", sent[1]["number"]);
            // Environment.NewLine in the text arrives as a single line feed.
            Assert.Equal("Door [3] open\nat 10:15", sent[1]["text"]);
        }

        [Fact]
        public void LongUnicodeMessageGoesInConcatenatedUcs2Parts()
        {
            // 60 + 9 + 40 = 109 characters, Cyrillic, so UCS-2 is needed; one UCS-2 message holds
            // 70 characters and a concatenated part 67, so the text needs two parts.
            string text = new string('Ж', 60) + " тревога " + new string('щ', 40);
            using (StartModem(""))
            {
                Assert.Equal(e_QS_RESULT.QS_SUCCESS, SendAll(Sms("+972501234567", text)));
            }
            var sent = Outbox();
            Assert.Equal(2, sent.Count);
            Assert.Equal(2, sent[1]["parts"]);
            Assert.Equal(2, sent[1]["part"]);
            // Joining the parts' texts in order gives back the whole message.
            Assert.Equal(text, (string)sent[0]["text"] + (string)sent[1]["text"]);
        }

        [Fact]
        public void ModemAnsweringErrorEndsTheOperationWithFailure()
        {
            // The modem answers ERROR to the send command, so nothing reaches the outbox and
            // SmsSender logs the failed command.
            using (StartModem("--error-on AT+CMGS"))
            {
                Assert.Equal(e_QS_RESULT.QS_RESULT_FAILURE, SendAll(Sms("+4912345", "Alarm")));
            }
            Assert.Empty(Outbox());
            Assert.Contains("SmsSender::SendCommand[AT+CMGS=", LogText());
        }

        [Fact]
        public void MissingSerialPortEndsTheOperationWithFailure()
        {
            // No modem is started, so the port path does not exist and the failure log names it.
            Assert.Equal(e_QS_RESULT.QS_RESULT_FAILURE, SendAll(Sms("+4912345", "Alarm")));
            Assert.Contains("SmsSender::Send[" + Path.Combine(Root, "COM5"), LogText());
        }
    }
}
