/*
 * Holds the settings shared by every request control in a session: session ID, server host, SSL
 * choice and certificate trust. Setting SessionID calls the change hook with the new value,
 * including null. Test uses this hook to lock and unlock its SSL toggle. The constructor installs
 * this instance's certificate check into the process-wide ServicePointManager. The most recently
 * created context therefore decides certificate acceptance for all HTTPS connections in the
 * process.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;

namespace TestApplication
{
    public class SessionContext
    {
        public delegate void SessionIDChangedDelegate(string sessionid);

        protected SessionIDChangedDelegate m_SessionIDChangedHook;
        protected string m_SessionID;
        protected string m_NucleusIP;
        /// <summary>
        /// Defaults to true, so certificates whose issuer names the vendor are accepted unless this
        /// is turned off.
        /// </summary>
        protected bool m_bTrustValnebexCertificates = true;
        protected bool m_bSecureConnection;

        public SessionIDChangedDelegate SessionIDChangedHook
        {
            get { return m_SessionIDChangedHook; }
            set { m_SessionIDChangedHook = value; }
        }
        public string SessionID
        {
            get { return m_SessionID; }
            set {
                m_SessionID = value;
                // The hook fires on every assignment, even when the value is unchanged.
                if (m_SessionIDChangedHook != null)
                    m_SessionIDChangedHook(m_SessionID);
                }
        }

        public string NucleusIP
        {
            get { return m_NucleusIP; }
            set { m_NucleusIP = value; }
        }
        public bool TrustValnebexCertificates
        {
            get { return m_bTrustValnebexCertificates; }
            set { m_bTrustValnebexCertificates = value; }
        }
        public bool SecureConnection
        {
            get { return m_bSecureConnection; }
            set { m_bSecureConnection = value; }
        }

        public SessionContext()
        {
            // The check replaces any previously installed callback and keeps this instance
            // reachable from static state.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
        }
        /// <summary>
        /// Implements a simple check for the "validity" of an ssl certificate
        /// </summary>
        public bool RemoteCertificateValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts at once when there are no policy errors. Otherwise the result depends on the
            // trust flag and a substring match on the issuer name.
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;
            // otherwise accept only certificates from the trusted issuer
            return m_bTrustValnebexCertificates && certificate != null && certificate.Issuer.Contains("Valnebex Industries Ltd.");
        }
    }
}
