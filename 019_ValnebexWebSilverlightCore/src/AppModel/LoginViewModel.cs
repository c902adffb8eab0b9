/*
 * View model of the login page. It reads the remembered credentials and the auto-login flag from
 * cookies once, at construction. It exposes them, with the state of the attempt, as properties
 * that each raise PropertyChanged under their own name for the login template's bindings.
 */
using System;
using Valnebex.Web.Silverlight.Core.Presentation;
using Valnebex.Web.Silverlight.Core.System.Cookies;

namespace Valnebex.Web.Silverlight.Core.AppModel
{
    /// <summary>
    /// The login page: the credentials, the remembered ones read back from the cookies that
    /// DoLoginAction writes, and the state of the attempt.
    /// </summary>
    [DataTemplate("LoginViewTemplate")]
    public class LoginViewModel : MasterViewModel
    {
        /// <summary>
        /// Cookie names the constructor reads; the code writing the cookies must use the same
        /// strings.
        /// </summary>
        public const string UserNameCookieName = "UserName";
        public const string PasswordCookieName = "Password";
        public const string AutoLoginCookieName = "AutoLogin";

        private string _user;
        private string _password;
        private bool _rememberCredentials;
        private bool _loginAutomatically;
        private bool _tryingLoggin;
        private bool _isLoginFailed;
        private bool _wasAlreadyLoggedIn;

        public LoginViewModel()
        {
            _user = CookiesManager.GetCookie(UserNameCookieName);
            _password = CookiesManager.GetCookie(PasswordCookieName);
            // Remember is ticked only when a user name cookie exists and is not empty; the
            // password cookie plays no part.
            _rememberCredentials = !String.IsNullOrEmpty(_user);
            // TryParse leaves false on a missing or unparsable cookie: "True" gives true, and null
            // gives false.
            Boolean.TryParse(CookiesManager.GetCookie(AutoLoginCookieName), out _loginAutomatically);
        }

        public string User
        {
            get { return _user; }
            // Each setter raises PropertyChanged even when the value is unchanged.
            set { _user = value; OnPropertyChanged("User"); }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; OnPropertyChanged("Password"); }
        }

        public bool RememberCredentials
        {
            get { return _rememberCredentials; }
            set { _rememberCredentials = value; OnPropertyChanged("RememberCredentials"); }
        }

        public bool LoginAutomatically
        {
            get { return _loginAutomatically; }
            set { _loginAutomatically = value; OnPropertyChanged("LoginAutomatically"); }
        }

        public bool TryingLoggin
        {
            get { return _tryingLoggin; }
            set { _tryingLoggin = value; OnPropertyChanged("TryingLoggin"); }
        }

        public bool IsLoginFailed
        {
            get { return _isLoginFailed; }
            set { _isLoginFailed = value; OnPropertyChanged("IsLoginFailed"); }
        }

        public bool WasAlreadyLoggedIn
        {
            get { return _wasAlreadyLoggedIn; }
            set { _wasAlreadyLoggedIn = value; OnPropertyChanged("WasAlreadyLoggedIn"); }
        }
    }
}
