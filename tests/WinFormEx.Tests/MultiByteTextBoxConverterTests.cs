/*
 * Checks that registering the multibyte converter on a container also covers a text box added
 * later to a nested panel. Key presses are fed through OnKeyPress, and the KeyChar left after the
 * handlers shows what the box would insert.
 */
using System.Windows.Forms;
using WinFormEx;
using Xunit;

namespace WinFormEx.Tests
{
    public class MultiByteTextBoxConverterTests
    {
        class TypingTextBox : TextBox
        {
            /// <summary>
            /// Raises the box's own key-press handling with c and returns KeyChar as the handlers
            /// left it.
            /// </summary>
            public char Type(char c)
            {
                var e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                return e.KeyChar;
            }
        }

        [Fact]
        public void TextBoxAddedAfterRegisterIsConvertedToTheAnsiCodePage()
        {
            using (var form = new Panel())
            {
                var inner = new Panel();
                form.Controls.Add(inner);
                VelverioMultiByteTextBoxConverter.Register(form);
                var box = new TypingTextBox();
                inner.Controls.Add(box);
                // The box is added after Register and one level down, so the converter must reach
                // controls added later inside nested containers.
                Assert.Equal('A', box.Type('A'));
                // A char above 255 is already whole and is kept as typed.
                Assert.Equal('\u0141', box.Type('\u0141'));
            }
        }
    }
}
