/*
 * Logs in. It requires exactly three parameters and base64-encodes the password before the base
 * class formats the URL. After sending, it copies the SessionID cookie of the reply into the
 * shared session context, where later requests read the session id.
 */
using System;
using System.Net;
using System.Text;

namespace TestApplication
{
    class LoginRequest : BaseRequest
    {
        public LoginRequest(): base(
            "login?type={0}&username={1}&password={2}",
            true,
            BaseRequest.RequestType.Get,
            "Logs in and opens a session.\nParameters: type, username, password.") { }
        protected override bool FormatParametersInRequest(ref string[] url_params)
        {
            if (url_params == null || url_params.Length != 3)
            {
                BadParameterRequestMessage();
                return false;
            }
            // the server takes the password in base64
            url_params = new string[] { url_params[0], url_params[1], Convert.ToBase64String(Encoding.UTF8.GetBytes(url_params[2])) };
            return base.FormatParametersInRequest(ref url_params);
        }
        public override HttpWebResponse SendRequest(string[] url_params, string session_id)
        {
            HttpWebResponse response = base.SendRequest(url_params, session_id);
            if (response == null) return null;
            // the server gives the session id in a cookie on success
            Cookie cookie = response.Cookies["SessionID"];
            // A reply without the cookie, or a request without a context, leaves the stored
            // session id as it was.
            if (cookie != null && GlobalSessionContext != null)
                GlobalSessionContext.SessionID = cookie.Value;
            return response;
        }
    }
}
