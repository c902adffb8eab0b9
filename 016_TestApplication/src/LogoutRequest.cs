/*
 * Sends logout and, on a response, clears the shared session ID, which fires the session-change
 * hook.
 */
using System.Net;

namespace TestApplication
{
    class LogoutRequest : BaseRequest
    {
        public LogoutRequest() : base(
            "logout"
        ) { }
        public override HttpWebResponse SendRequest(string[] url_params, string session_id)
        {
            HttpWebResponse response = base.SendRequest(url_params, session_id);
            // A null response counts as failure, and the session ID is kept.
            if (response == null) return null;
            // success!
            if (GlobalSessionContext != null)
                GlobalSessionContext.SessionID = null;
            return response;
        }
    }
}
