/*
 * Builds an HTTP GET or POST from a format URL and its parameters, and sends it synchronously to
 * the session context's host. SendRequest formats the path, optionally escapes the parameters and
 * adds the session cookie. It also keeps the live request in m_Request so that Abort, called from
 * another thread, can cancel it. Send failures and bad parameters are written to the TestConsole.
 */
using System;
using System.Net;

namespace TestApplication
{
    class BaseRequest
    {
        public enum RequestType
        {
            Get,
            Post
        }

        protected string m_Url;
        protected string m_UrlRequest;
        protected string m_Help;
        protected bool m_bEscapeParams;
        protected RequestType m_Type;
        /// <summary>
        /// In milliseconds, as HttpWebRequest.Timeout takes them: 100 seconds.
        /// </summary>
        protected int m_Timeout = 100000;
        protected HttpWebRequest m_Request;

        public SessionContext GlobalSessionContext { get; set; }
        // the verb of the request, e.g. "list-sites"
        public string Name
        {
            // Only the part before the first '?': for "list-sites?id={0}", Name is "list-sites".
            get { return m_Url.Split('?')[0]; }
        }
        public string Help
        {
            get { return m_Url + "\n" + m_Help; }
        }

        public BaseRequest(string url) : this(url, false, RequestType.Get, "") { }
        public BaseRequest(string url, string help) : this(url, false, RequestType.Get, help) { }
        public BaseRequest(string url, bool bEscapeParams, RequestType type, string help)
        {
            m_Url = url;
            m_bEscapeParams = bEscapeParams;
            m_Type = type;
            m_Help = help;
        }

        protected virtual bool FormatParametersInRequest(ref string[] url_params)
        {
            try
            {
                // A null parameter array formats as no arguments; a placeholder with no matching
                // parameter throws FormatException, which is reported as a bad request.
                m_UrlRequest = String.Format(m_Url, url_params ?? new string[0]);
            }
            catch
            {
                BadParameterRequestMessage();
                return false;
            }
            return true;
        }

        // Sends the request to the host of the session context; without a session id, the context's one is used.
        // Returns null when the request could not be formatted or the server did not answer.
        public virtual HttpWebResponse SendRequest(string[] url_params, string session_id)
        {
            if (!FormatParametersInRequest(ref url_params))
                return null;
            // The path is formatted again with each parameter percent-escaped, so the unescaped
            // pass above only checks that the parameters fit; a null parameter is escaped as the
            // empty string.
            if (m_bEscapeParams && url_params != null)
                m_UrlRequest = String.Format(m_Url, Array.ConvertAll(url_params, p => Uri.EscapeDataString(p ?? "")));
            SessionContext context = GlobalSessionContext;
            if (session_id == null && context != null)
                session_id = context.SessionID;
            bool bSecure = context != null && context.SecureConnection;
            string host = context != null && context.NucleusIP != null ? context.NucleusIP : "localhost";
            Uri uri = new Uri(String.Format("{0}://{1}/{2}", bSecure ? "https" : "http", host, m_UrlRequest));
            TestConsole.Write(String.Format("{0} {1}", m_Type == RequestType.Post ? "POST" : "GET", uri), TestConsole.StringType.eDefault);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = m_Type == RequestType.Post ? "POST" : "GET";
            request.Timeout = m_Timeout;
            // Each request gets a fresh cookie container, so the SessionID cookie is the only one
            // sent.
            request.CookieContainer = new CookieContainer();
            if (session_id != null)
                request.CookieContainer.Add(uri, new Cookie("SessionID", session_id));
            if (m_Type == RequestType.Post)
                request.ContentLength = 0;
            // Stored here so that Abort, called from another thread, can cancel the request while
            // GetResponse blocks.
            m_Request = request;
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                TestConsole.Write(e.Message, TestConsole.StringType.eError);
                // An error status still yields the server's response for the caller to read; a
                // timeout or failed connection has none, which gives null.
                return e.Response as HttpWebResponse;
            }
            finally
            {
                // Cleared whether GetResponse returns or throws, so a later Abort does not reach a
                // finished request.
                m_Request = null;
            }
        }

        public void Abort()
        {
            // The field is read once into a local, because SendRequest's finally may set it to
            // null between the check and the call.
            HttpWebRequest request = m_Request;
            if (request != null)
                request.Abort();
        }

        protected void BadParameterRequestMessage()
        {
            BadRequestMessage(String.Format("Wrong parameters used in url request: {0}\nSee help on using this request.", m_Url));
        }

        protected void BadRequestMessage(string message)
        {
            TestConsole.Write(message, TestConsole.StringType.eError);
        }
    }
}
