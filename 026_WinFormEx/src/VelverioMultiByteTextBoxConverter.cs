using System;
using System.Text;
using System.Windows.Forms;

namespace WinFormEx
{
	/// <summary>
	/// Attaches a key-press converter to every TextBox in a control tree, including controls added
	/// later.
	/// </summary>
	public class VelverioMultiByteTextBoxConverter
	{
        public static void Register(Control containerControl)
        {
            // Subscribing to ControlAdded on every control makes controls added at any depth after
            // registration get converted too.
            containerControl.ControlAdded += new ControlEventHandler(OnContainerControlAdded);

            TextBox tb = containerControl as TextBox;
            if (tb != null)
            {
                tb.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);
            }

            foreach (Control control in containerControl.Controls)
                Register(control);

        }
        private static void OnTextBoxKeyPress(
            object sender,
            KeyPressEventArgs e
            )
        {
            // A typed char up to 255 is taken as a single byte and decoded as the ANSI code page of the
            // current input language; a char above 255 is already a full character and is left as is.
            if (e.KeyChar > (char)255)
                return;
            Encoding encoding = Encoding.GetEncoding(InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage);
            byte[] bytes = new byte[2];
            bytes[0] = (byte)e.KeyChar;
            // The trailing zero byte makes sure the decoded string is never empty, so st[0] always
            // exists.
            bytes[1] = (byte)0;
            String st = encoding.GetString(bytes);
            e.KeyChar = st[0];
        }
        private static void OnContainerControlAdded(object sender, ControlEventArgs e)
        {
            Register(e.Control);
        }
	}
}
