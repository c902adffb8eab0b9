using System;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Collections;


namespace LorraVel.MessageCenter
{
    /// <summary>
    /// Summary description for SMTPMailer.
    /// 
    ///  Use this class to send mails.
    /// </summary>
    public partial class SmtpMailer : IDisposable
    {


        public SmtpMailer(string strHost, int nPort, bool bRequireAuthentication, string strUserName, string strPassword, string strSenderAddress)
        {
            LorraVel.ManagedUtil.Loader pLoader = null;

            m_strHost = strHost;
            m_nPort = nPort;
            m_strUserName = strUserName;
            m_strPassword = strPassword;
            m_strSenderAddress = strSenderAddress;
            m_nTimeout = 40; // 40 seconds

            //Create a mail client
            m_pClient = new SmtpClient(m_strHost, m_nPort);

            if (bRequireAuthentication)
            {
                m_pClient.Credentials = new NetworkCredential(m_strUserName, m_strPassword);
                // SSL is enabled only together with credentials, so the login is never sent over a
                // plain connection. Without authentication the connection stays unencrypted.
                m_pClient.EnableSsl = true;
            }


            // SmtpClient.Timeout is in milliseconds, so the default 40 seconds becomes 40000. It
            // is read only here, so later changes to OperationTimeout do not reach the client.
            m_pClient.Timeout = m_nTimeout * 1000;

            try
            {
            if (m_pClient.ServicePoint != null)
            {
                // An idle connection to the server is dropped after 1000 ms instead of being kept
                // for reuse.
                m_pClient.ServicePoint.MaxIdleTime = 1000; // 1s
            }
            }
            catch (NotImplementedException)
            {
                // Mono's SmtpClient has no ServicePoint; it keeps no idle connection anyway.
            }

            // An empty or malformed sender address makes MailAddress throw here, before the queue
            // is created.
            m_pSender = new System.Net.Mail.MailAddress(m_strSenderAddress);
            m_pMailsList = new ArrayList();
  
            // To avoid crashing, load resolver
            pLoader = LorraVel.ManagedUtil.Loader.Instance();
            pLoader.Load();
        }

        private void Close()
        {
            // To avoid crashing, unload resolver
            var pClient = null == m_pClient ? null : m_pClient as IDisposable;
            if ((pClient != null)) pClient.Dispose();

            LorraVel.ManagedUtil.Loader pLoader = null;
            pLoader = LorraVel.ManagedUtil.Loader.Instance();
            // Pairs with the Load call in the constructor.
            pLoader.Unload();
           
        }



        #region event


        // Operation end delegate
        public delegate void OperationEndDelegate(SmtpMailer Sender, e_QS_RESULT eResult);


        // Event to indicate the end of mail operation
        public event OperationEndDelegate OnOperationEnd;

        // Raise the operation end event
        protected void raise_OnOperationEnd(SmtpMailer pSender, e_QS_RESULT eResult)
        {
            // Copying the handler first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            OperationEndDelegate pHandler = OnOperationEnd;
            if (pHandler != null)
            {
                pHandler(pSender, eResult);
            }
        }
        #endregion event

        // Add a mail to mail list
        //
        // strTo        - Email address of the recipien
        // strDisplayname - Name that will be displayed in the inbox of recipien
        // strSubject    - Email subject
        // strBody    - Email body
        public void AddMailMessageToList(string strTo, string strDisplayName, string strSubject, string strBody)
        {
            MailMessage pMail = null;
            MailAddress pRecipien = null;

            // Create a recipien of the mail
            pRecipien = new MailAddress(strTo, strDisplayName);

            // Create new mail
            pMail = new MailMessage(m_pSender, pRecipien);

            // Add mail information
            pMail.Subject = strSubject;
            pMail.Body = strBody;

            // Add to the queue
            m_pMailsList.Add(pMail);
        }

        // Request to send all the mails in the queue
        // Call this function after adding all mails you need to send
        // This function will start an asynchronized thread that sent all of the mails in the queue
        public void RequestSendAllMessagesInQueue()
        {
            if (m_pSendingThread != null && m_pSendingThread.IsAlive)
            {
                // Last process have not finish yet
                return;
            }

            // Start a new asynchronized thread to send all mails
            m_pSendingThread = new Thread(new ThreadStart(Send));
            // A background thread does not keep the process alive, so mails still queued when the
            // application exits are not sent.
            m_pSendingThread.IsBackground = true;
            m_pSendingThread.Start();
        }

        // Operation timeout in seconds
        public int OperationTimeout
        {
            get
            {
                return m_nTimeout;
            }
            set
            {
                // Only the stored seconds change. The client timeout was already set from this
                // value in the constructor.
                m_nTimeout = value;
            }
        }

        // Macro ID that initialize this operation
        public UInt32 MacroId
        {
            get
            {
                return m_nMacroId;
            }
            set
            {
                m_nMacroId = value;
            }
        }

        // Session ptr
        public ValueType SessionPtr
        {
            get
            {
                return m_pPtrSession;
            }
            set
            {
                m_pPtrSession = value;
            }
        }

        #region private data section
        private Thread m_pSendingThread;
        private SmtpClient m_pClient;            // Email client
        private UInt32 m_nMacroId;               // Macro ID
        private ArrayList m_pMailsList;          // Pooling mails
        private string m_strHost;                // Smtp host
        private int m_nPort;                     // Port
        private string m_strUserName;            // Login user name
        private string   m_strPassword;          // Login password
        private string   m_strSenderAddress;     // Mail address of the sender
        private MailAddress m_pSender;           // Mail address of the sender
        private ValueType m_pPtrSession;            // Pointer to session
        private int m_nTimeout; // Seconds

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool bDisposing)
        {
            // False means a finalizer made the call, where other managed objects may already be
            // gone, so nothing is released.
            if (bDisposing)
            {
                // All we release here is resource that is used by
                // this class only. We don't interfere with others
                Close();
            }
            else
            {
                // The client has not called Dispose() or Close()
                // Do nothing
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
