using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace WinFormEx.Tests
{
    public class ButtonAndEditTests
    {
        /// <summary>
        /// These are the standard Win32 mouse message ids.
        /// </summary>
        const int WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202, WM_RBUTTONDOWN = 0x0204;

        /// <summary>
        /// The four text colours differ, so ForeColor shows which state the button is in: out,
        /// hover, pressed or disabled.
        /// </summary>
        static VelverioAttributes ButtonAttributes(VelverioAttributes.eAttributesStyle eStyle)
        {
            VelverioAttributes attributes = Ui.Attributes();
            attributes.m_eStyle = eStyle;
            attributes.m_pButtonProp.m_textColorOut = Color.Black;
            attributes.m_pButtonProp.m_textColorIn = Color.Blue;
            attributes.m_pButtonProp.m_textColorPressed = Color.Red;
            attributes.m_pButtonProp.m_textColorDisabled = Color.Gray;
            return attributes;
        }

        static void Press(Control control)
        {
            // Mouse messages carry the client point in lParam, x in the low word and y in the high
            // word. The centre keeps the point inside the control.
            IntPtr lParam = Win32Util.MakeWparam(control.Width / 2, control.Height / 2);
            // A wParam of 1 is the left-button-down flag. The button-up message carries no flags.
            Win32Util.SendMessage(control.Handle, WM_LBUTTONDOWN, (IntPtr)1, lParam);
            Win32Util.SendMessage(control.Handle, WM_LBUTTONUP, IntPtr.Zero, lParam);
            // Messages posted by the press, and repaints, are handled before the caller asserts.
            Ui.Pump();
        }

        static Color Face(Control control)
        {
            using (Bitmap bmp = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                // The pixel is 3 from the left edge at mid height: inside the face, clear of the
                // centred caption.
                return bmp.GetPixel(3, control.Height / 2);
            }
        }

        [Fact]
        public void ShadeButtonClicksAndShowsTheSkinOfItsStyle()
        {
            VelverioShadeButton regular = new VelverioShadeButton(ButtonAttributes(VelverioAttributes.eAttributesStyle.eGeneralStyle));
            VelverioShadeButton settings = new VelverioShadeButton(ButtonAttributes(VelverioAttributes.eAttributesStyle.eSettingsStyle));
            regular.SetBounds(10, 10, 75, 23);
            settings.SetBounds(100, 10, 75, 23);
            int nClicks = 0;
            regular.Click += delegate { nClicks++; };
            using (Form form = Ui.Show(regular, settings))
            {
                // Colours are compared by ToArgb because Color equality also compares whether a
                // colour is named.
                Assert.Equal(Color.FromArgb(0xD4, 0xD0, 0xC8).ToArgb(), Face(regular).ToArgb());
                Assert.Equal(Color.FromArgb(0xC8, 0xD4, 0xE4).ToArgb(), Face(settings).ToArgb());

                Press(regular);

                Assert.Equal(1, nClicks);
                // After the button-up the button must not stay pressed.
                Assert.False(regular.IsPressed);
            }
        }

        [Fact]
        public void DisabledShadeButtonShowsTheDisabledSkin()
        {
            VelverioShadeButton button = new VelverioShadeButton(ButtonAttributes(VelverioAttributes.eAttributesStyle.eGeneralStyle));
            button.SetBounds(10, 10, 75, 23);
            using (Form form = Ui.Show(button))
            {
                button.Enabled = false;
                Ui.Pump();

                Assert.Equal(Color.Gray, button.ForeColor);
                Assert.Equal(Color.FromArgb(0xA0, 0xA0, 0xA0).ToArgb(), Face(button).ToArgb());

                button.Enabled = true;
                Ui.Pump();

                Assert.Equal(Color.Black, button.ForeColor);
                Assert.Equal(Color.FromArgb(0xD4, 0xD0, 0xC8).ToArgb(), Face(button).ToArgb());
            }
        }

        [Fact]
        public void CheckBoxAndRadioButtonsToggleWhenClicked()
        {
            VelverioAttributes attributes = ButtonAttributes(VelverioAttributes.eAttributesStyle.eGeneralStyle);
            VelverioCheckBox check = new VelverioCheckBox(attributes);
            check.Appearance = Appearance.Button;
            check.SetBounds(10, 10, 75, 23);
            VelverioRadioButton first = new VelverioRadioButton(attributes);
            VelverioRadioButton second = new VelverioRadioButton(attributes);
            // Both radio buttons share one attributes object and one parent form, so they form one
            // group.
            first.Appearance = second.Appearance = Appearance.Button;
            first.SetBounds(10, 40, 75, 23);
            second.SetBounds(100, 40, 75, 23);
            // The first radio button starts checked, so pressing the second must uncheck it.
            first.Checked = true;
            using (Form form = Ui.Show(check, first, second))
            {
                Press(check);
                Press(second);

                Assert.True(check.Checked);
                Assert.True(second.Checked);
                Assert.False(first.Checked);
                // A checked radio button shown as a button keeps the pressed text colour.
                Assert.Equal(Color.Red, second.ForeColor);

                Press(check);

                Assert.False(check.Checked);
            }
        }

        [Fact]
        public void SearchBoxShowsItsPlaceholderOnlyWhileEmptyAndUnfocused()
        {
            VelverioSearchEditBox search = new VelverioSearchEditBox();
            TextBox other = new TextBox();
            search.SetBounds(10, 10, 120, 20);
            other.SetBounds(10, 40, 120, 20);
            using (Form form = Ui.Show(other, search))
            {
                // Focus starts in the other box, so the search box starts empty and unfocused and
                // must show its placeholder.
                other.Focus();
                Ui.Pump();
                Assert.Equal("Search", search.Text);

                search.Focus();
                Ui.Pump();
                // Gaining focus clears the placeholder, so the user does not type after it.
                Assert.Equal("", search.Text);
                search.Text = "Camera";
                other.Focus();
                Ui.Pump();
                // Real text survives losing focus.
                Assert.Equal("Camera", search.Text);

                search.Focus();
                search.Text = "";
                other.Focus();
                Ui.Pump();
                Assert.Equal("Search", search.Text);
                Assert.Equal(Color.Gray, search.ForeColor);
            }
        }

        [Fact]
        public void EditBoxesDropRightClicksWhenLeftClickOnly()
        {
            VelverioEditBox edit = new VelverioEditBox();
            VelverioSearchEditBox search = new VelverioSearchEditBox();
            edit.SetBounds(10, 10, 120, 20);
            search.SetBounds(10, 40, 120, 20);
            int nRight = 0;
            edit.MouseDown += (s, e) => { if (e.Button == MouseButtons.Right) nRight++; };
            search.MouseDown += (s, e) => { if (e.Button == MouseButtons.Right) nRight++; };
            using (Form form = Ui.Show(edit, search))
            {
                // A wParam of 2 is the right-button-down flag. Without LeftClickOnly the right
                // click reaches MouseDown.
                Win32Util.SendMessage(edit.Handle, WM_RBUTTONDOWN, (IntPtr)2, Win32Util.MakeWparam(5, 5));
                Assert.Equal(1, nRight);

                edit.LeftClickOnly = true;
                search.LeftClickOnly = true;
                Win32Util.SendMessage(edit.Handle, WM_RBUTTONDOWN, (IntPtr)2, Win32Util.MakeWparam(5, 5));
                Win32Util.SendMessage(search.Handle, WM_RBUTTONDOWN, (IntPtr)2, Win32Util.MakeWparam(5, 5));
                // With LeftClickOnly set, neither box raises MouseDown, so the count stays at 1.
                Assert.Equal(1, nRight);
            }
        }
    }
}
