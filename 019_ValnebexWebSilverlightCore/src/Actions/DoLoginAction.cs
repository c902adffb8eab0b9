/*
 * Runs a login from the current login screen when its trigger fires. It saves or clears the
 * remembered-credential cookies, marks the model as trying, and calls LoginService.TryLogin. It
 * listens for the service's two outcome events, and each handler unsubscribes both. On success,
 * the application's current master view model is replaced by a MainViewModel for the logged-in
 * user. On failure, the login model is flagged as failed.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.Services.Login;
using Valnebex.Web.Silverlight.Core.System.Cookies;

namespace Valnebex.Web.Silverlight.Core.Actions
{
  using global::System;

  using Interactivity;
  using global::System.Reflection;

  // Specify an action to describe a behavior that is 
  // not reusable enough to make a reusable action.
  /// <summary>
  /// A custom action for responding to doing a login.
  /// </summary>
  public sealed class DoLoginAction : TriggerAction<Control>
  {
    protected override void Invoke(object parameter)
    {
      // Does nothing unless the login screen is the current master view model.
      if (ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel is LoginViewModel)
      {
        LoginViewModel loginModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel as LoginViewModel;
        // Ignores the trigger while an attempt is pending, so a second click neither starts
        // another request nor subscribes the handlers twice.
        if (!loginModel.TryingLoggin)
        {
          // Keeps the cookies in step with the checkbox: all three values are written when it is
          // on and deleted when it is off.
          if (loginModel.RememberCredentials)
          {
            CookiesManager.SetCookie(LoginViewModel.UserNameCookieName, loginModel.User);
            CookiesManager.SetCookie(LoginViewModel.PasswordCookieName, loginModel.Password);
            CookiesManager.SetCookie(LoginViewModel.AutoLoginCookieName, loginModel.LoginAutomatically.ToString());
          }
          else
          {
            CookiesManager.DeleteCookie(LoginViewModel.UserNameCookieName);
            CookiesManager.DeleteCookie(LoginViewModel.PasswordCookieName);
            CookiesManager.DeleteCookie(LoginViewModel.AutoLoginCookieName);
          }

          loginModel.IsLoginFailed = false;
          loginModel.TryingLoggin = true;

          // Subscribes before TryLogin, so an outcome raised during the call is still caught.
          LoginService.LoginSucceed += LoginService_LoginSucceed;
          LoginService.LoginFailed += LoginService_LoginFailed;
          LoginService.TryLogin(loginModel.User, loginModel.Password);
        }
      }
    }

    void LoginService_LoginSucceed(object sender, LoginSucceedEventArgs e)
    {
      // Assumes the login screen is still current; the cast throws if something else replaced it
      // meanwhile.
      LoginViewModel loginModel = (LoginViewModel)ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

      // Both handlers unsubscribe from both events, so no stale handler fires on a later attempt.
      LoginService.LoginSucceed -= LoginService_LoginSucceed;
      LoginService.LoginFailed -= LoginService_LoginFailed;

      loginModel.TryingLoggin = false;
      loginModel.IsLoginFailed = false;

      MainViewModel mainViewModel = new MainViewModel()
      {
        LoggedInUserName = loginModel.User,
      };

      // Switching the master view model navigates away from the login screen.
      ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel = mainViewModel;
    }

    void LoginService_LoginFailed(object sender, LoginFailedEventArgs e)
    {
      LoginViewModel loginModel = (LoginViewModel)ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

      LoginService.LoginSucceed -= LoginService_LoginSucceed;
      LoginService.LoginFailed -= LoginService_LoginFailed;

      loginModel.TryingLoggin = false;
      loginModel.IsLoginFailed = true;
    }
  }
}
