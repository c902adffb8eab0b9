/*
 * Logs in by sending the user name and a Base64-encoded password as query parameters of an HTTP
 * GET to the login endpoint, then reports the outcome through two static events. TryLogin starts
 * the asynchronous request. HttpWebRequest_GetResponseCompleted parses the reply into a Response
 * and raises LoginSucceed when Header.Result is 0, or LoginFailed for any other value. Those
 * events are sent through a dispatcher synchronization context created in the static initializer.
 * If the request cannot be started, LoginFailed is raised directly on the caller's thread instead.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Services.Login
{
	public static class LoginService
	{
		/// <summary>
		/// Send is synchronous, so the response callback waits here until every handler on this
		/// context has returned.
		/// </summary>
		private static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();

		public static event EventHandler<LoginFailedEventArgs> LoginFailed;

		public static event EventHandler<LoginSucceedEventArgs> LoginSucceed;

		internal static void TryLogin(string user, string password)
		{
            // Only an exact empty string is swapped for the fixed substitute; a null password is
            // passed on unchanged.
            if (password == "")
            {
                password = "DEFAULT_PASSWORD_PLACEHOLDER";
            }

            var bytes = UTF8Encoding.UTF8.GetBytes(password);
            // For example, password "ab" becomes the bytes 0x61 0x62, then "YWI=", and
            // EscapeDataString below turns the "=" into "%3D".
            var encodedPasword = Convert.ToBase64String(bytes);

            var requestString = string.Format("{0}login?username={1}&password={2}", SourceHost.BasicUrl, Uri.EscapeDataString(user ?? string.Empty), Uri.EscapeDataString(encodedPasword));
			var request = (HttpWebRequest)WebRequest.Create(requestString);

			try
			{
				// The request object is passed as the async state so the callback can complete the
				// same request from the IAsyncResult.
				request.BeginGetResponse(HttpWebRequest_GetResponseCompleted, request);
			}
			catch
			{
				// A failure to start the request is caught for any exception type and reported
				// without going through the synchronization context.
				RaiseLoginFailedEvent(new LoginFailedEventArgs());
			}
		}

        private static void LoginTestReply(string sReply)
        {
            Response loginTestResponse = ResponseHelper.GetResponseFromString(sReply);

            if (loginTestResponse.Header.Result == 0)
            {
                _synchronizationContext.Send(a => RaiseLoginSuccessedEvent(new LoginSucceedEventArgs()), null);
            }
            else
            {
                _synchronizationContext.Send(a => RaiseLoginFailedEvent(new LoginFailedEventArgs()), null);
            }
        }

		private static void HttpWebRequest_GetResponseCompleted(IAsyncResult result)
		{
			string responseString = ResponseHelper.GetResponseString(result);
			Response loginResponse = ResponseHelper.GetResponseFromString(responseString);

			// Result 0 is the only success value; every nonzero code is reported the same way,
			// with no details.
			if (loginResponse.Header.Result == 0)
			{
				_synchronizationContext.Send(a => RaiseLoginSuccessedEvent(new LoginSucceedEventArgs()), null);
			}
			else
			{
				_synchronizationContext.Send(a => RaiseLoginFailedEvent(new LoginFailedEventArgs()), null);
			}
		}

		private static void RaiseLoginFailedEvent(LoginFailedEventArgs e)
		{
			// Handlers receive a null sender because the class is static.
			if (LoginFailed != null)
			{
				LoginFailed(null, e);
			}
		}

		private static void RaiseLoginSuccessedEvent(LoginSucceedEventArgs e)
		{
			if (LoginSucceed != null)
			{
				LoginSucceed(null, e);
			}
		}
	}
}
