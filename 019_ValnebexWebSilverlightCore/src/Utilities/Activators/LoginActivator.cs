using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Services.Ack;
using Valnebex.Web.Silverlight.Core.Services.Login;

namespace Valnebex.Web.Silverlight.Core.Utilities.Activators
{
    /// <summary>
    /// Logs in; once logged in, the session's stream of data and its acknowledgements start, as they
    /// do for the main view after its login.
    /// </summary>
    public class LoginActivator : Activator
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public override void Activate()
        {
            LoginService.LoginSucceed += OnLoginSucceed;
            LoginService.LoginFailed += OnLoginFailed;
            LoginService.TryLogin(UserName, Password);
        }

        private void OnLoginSucceed(object sender, LoginSucceedEventArgs e)
        {
            Unsubscribe();
            StreamsAckManagementService asi = StreamsAckManagementService.Instance;
            EventsManager.Instance.Initialize();
            RaiseActivated(true);
        }

        private void OnLoginFailed(object sender, LoginFailedEventArgs e)
        {
            Unsubscribe();
            RaiseActivated(false);
        }

        private void Unsubscribe()
        {
            LoginService.LoginSucceed -= OnLoginSucceed;
            LoginService.LoginFailed -= OnLoginFailed;
        }
    }
}
