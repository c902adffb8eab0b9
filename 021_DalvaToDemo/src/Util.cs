/*
 * Provides static error helpers that show message boxes. ErrorExit shows the text, asks WinForms
 * to exit, then kills the process, so it does not return normally. MyAssert calls ErrorExit when
 * its condition is false. Assure only shows the message and returns the condition.
 */
using System.Windows.Forms;
using System.Diagnostics;

namespace DalvaToDemo {
		public abstract class Util {
				public static void ErrorExit(string errorDescription) {
						string msg = errorDescription + "\nApplication is to be terminated...";

						MessageBox.Show(msg, "Error Exit", MessageBoxButtons.OK, MessageBoxIcon.Error);

						Application.Exit();
						Process.GetCurrentProcess().Kill();
				}

				public static void MyAssert(bool condition, string errorDescription) {
						if(!condition) {
								ErrorExit(errorDescription);
						}
				}

				public static bool Assure(bool condition, string errorDescription) {
						if(!condition) {
								MessageBox.Show(errorDescription, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
						}
						return true;
				}
		}
}
