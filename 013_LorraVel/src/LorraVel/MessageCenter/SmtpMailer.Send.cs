using System;
using System.Net.Mail;

namespace LorraVel.MessageCenter
{
    public partial class SmtpMailer
    {
        // Thread body of RequestSendAllMessagesInQueue: sends every queued mail, drops it from the
        // queue whether it went or not, then reports success only if all of them went.
        private void Send()
        {
            e_QS_RESULT eResult = e_QS_RESULT.QS_SUCCESS;
            object[] pMails;
            lock (m_pMailsList.SyncRoot)
            {
                pMails = m_pMailsList.ToArray();
                m_pMailsList.Clear();
            }

            foreach (MailMessage pMail in pMails)
            {
                try
                {
                    m_pClient.Send(pMail);
                }
                catch (Exception ex) when (ex is SmtpException || ex is InvalidOperationException)
                {
                    Module1.ODS_BASIC(1, string.Format("SmtpMailer::Send[{0}:{1}; {2}] - {3}\n", m_strHost, m_nPort, pMail.To, ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException), 0, 0, 0, 0);
                    eResult = e_QS_RESULT.QS_RESULT_FAILURE;
                }
                finally
                {
                    pMail.Dispose();
                }
            }

            raise_OnOperationEnd(this, eResult);
        }
    }
}
