/*
 * Login dialog that sends credentials to the recorder and closes when the asynchronous reply
 * arrives. The Login button, the Return key in a text box and the Guest button all lead to Login.
 * Login calls RequestLogin with OnReplyLogin as the callback and starts the wait animation only if
 * the request is accepted. OnReplyLogin stops the animation and sets DialogResult to true on OK.
 * An invalid user or password clears that field and keeps the dialog open, and any other result
 * closes it with false.
 */
using System.Windows;

using DalvaTo;

namespace ArchivePlayer
{
	/// <summary>
	/// Interaction logic for CapLogin.xaml
	/// </summary>
	public partial class CapLogin : CapWindowBase
	{
		private CvnRecorder m_Recorder;

		public CapLogin(CvnRecorder recorder)
		{
			InitializeComponent();

			m_Recorder = recorder;

			m_DialogHeader.Title = "Login";
			m_DialogHeader.Description = "Enter a user name and password";

			// The name is pre-filled and fully selected, so typing replaces it.
			m_txtUserName.Text = "admin";
			m_txtUserName.Select(0, m_txtUserName.Text.Length);
			m_txtUserName.Focus();
		}

		private void OnButtonLogin(object sender, RoutedEventArgs e)
		{
			// Only an empty string is rejected here, so a name made only of spaces still goes to
			// the recorder.
			if(m_txtUserName.Text == "")
			{
				CapMessageBox.Show("No user name", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
				return;
			}
			Login(m_txtUserName.Text, m_txtPassword.Password);
		}

		void OnReplyLogin(MqsResult eResult, MqsAuthorizationInfo info)
		{
			StopWaitAnimation();
			switch(eResult)
			{
				case MqsResult.OK:
				{
					this.DialogResult = true;
					this.Close();
					break;
				}
				case MqsResult.InvalidUser:
				{
					CapMessageBox.Show("User name is invalid", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
					m_txtUserName.Text = "";
					break;
				}
				case MqsResult.InvalidPassword:
				{
					CapMessageBox.Show("Password is invalid", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
					m_txtPassword.Password = "";
					break;
				}
				// Any result besides the three handled above ends the dialog instead of allowing a
				// retry.
				default:
				{
					CapMessageBox.Show("Login failed", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
					this.DialogResult = false;
					this.Close();
					break;
				}
			}
		}

		private void OnButtonGuest(object sender, RoutedEventArgs e)
		{
			Login("guest", "");
		}

		private void Login(string sUserName, string sPassword)
		{
			// The name is written back to the text box, so a guest login shows "guest" in the
			// field.
			m_txtUserName.Text = sUserName;
			bool bSuccess = m_Recorder.RequestLogin(m_txtUserName.Text, sPassword, new LoginReplyCallback(OnReplyLogin));

			// When the request is refused, no wait animation starts and the dialog stays open for
			// another try.
			if(!bSuccess)
			{
				CapMessageBox.Show("Failed to login", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Exclamation, this);
				return;
			}
			else
				StartWaitAnimation();
		}

		private void OnButtonExit(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		private void OnTextBoxKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if(e.Key == System.Windows.Input.Key.Return)
				OnButtonLogin(m_btnLogin, new RoutedEventArgs());
		}
	}
}
