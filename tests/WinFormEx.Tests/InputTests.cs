/*
 * Tests for the input controls. A numeric input control should reject letters, offer an operator
 * list that changes with its field type, and show a second value box only for a range. A control
 * builder should write its input controls to XML and rebuild them from it. The activity-time
 * control should read and write its days and times through an unmanaged struct. Each test shows
 * its control in a form from Ui, drives it, and checks the result.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace WinFormEx.Tests
{
    public class InputTests
    {
        const int WM_CHAR = 0x0102;

        /// <summary>
        /// Sends one WM_CHAR message per character straight to the box's window handle, so every
        /// character goes through the box's own key handling. It then pumps the message queue so
        /// the handlers have run before the caller asserts.
        /// </summary>
        static void Type(Control box, string strText)
        {
            foreach (char c in strText)
                Win32Util.SendMessage(box.Handle, WM_CHAR, (IntPtr)c, IntPtr.Zero);
            Ui.Pump();
        }

        [Fact]
        public void InputControlOffersTheOperatorsOfItsFieldType()
        {
            VelverioInputControl input = new VelverioInputControl(Ui.Attributes());
            input.SetBounds(10, 10, 400, 30);
            using (Form form = Ui.Show(input))
            {
                input.FieldName = "Speed";
                // The type is switched from alpha to numeric, so the five operators asserted below
                // are the ones set by the change to numeric.
                input.AllowedInput = VelverioInputControl.InputType.eAlpha;
                input.AllowedInput = VelverioInputControl.InputType.eNumeric;
                ComboBox op = Ui.Find<ComboBox>(input, c => c.Name == "m_comboOperator");
                TextBox value = Ui.Find<TextBox>(input, t => t.Name == "m_TextBox");
                TextBox second = Ui.Find<TextBox>(input, t => t.Name == "m_TextBox2");

                Assert.Equal(new[] { "Equals", "Not equals", "Smaller than", "Bigger than", "Is within range" }, op.Items.Cast<string>());
                Assert.Equal("Speed", input.FieldName);
                // Index 3 of the list asserted above is "Bigger than", which is expected to map to
                // eBiggerThan.
                op.SelectedIndex = 3;
                Assert.Equal(VelverioInputControl.OperatorType.eBiggerThan, input.Operator);

                int nValueChanges = 0, nOperatorChanges = 0;
                input.FieldValueChanged += delegate { nValueChanges++; };
                input.OperatorChanged += delegate { nOperatorChanges++; };

                // Letters do not reach a numeric field.
                Type(value, "4x2");
                Assert.Equal("42", input.FieldValue);
                // Of the three characters only '4' and '2' are taken, and the event counter shows
                // one change for each accepted character.
                Assert.Equal(2, nValueChanges);

                // Index 4 is "Is within range"; choosing it should raise one OperatorChanged and
                // show the second value box.
                op.SelectedIndex = 4;
                Assert.Equal(1, nOperatorChanges);
                Assert.Equal(VelverioInputControl.OperatorType.eWithinRange, input.Operator);
                Assert.True(second.Visible);

                // Going back to alpha replaces the list with three text operators. The range
                // operator is no longer offered, so the selection falls back to eEquals and the
                // second box is hidden.
                input.AllowedInput = VelverioInputControl.InputType.eAlpha;
                Assert.Equal(new[] { "Equals", "Not equals", "Contains" }, op.Items.Cast<string>());
                Assert.Equal(VelverioInputControl.OperatorType.eEquals, input.Operator);
                Assert.False(second.Visible);
            }
        }

        [Fact]
        public void ControlBuilderRebuildsItsInputControlsFromXml()
        {
            VelverioAttributes attributes = Ui.Attributes();
            VelverioUserControlBuilder builder = new VelverioUserControlBuilder(attributes);
            builder.SetBounds(10, 10, 400, 200);
            VelverioInputControl input = new VelverioInputControl(attributes);
            input.SetBounds(5, 20, 380, 30);
            using (Form form = Ui.Show(builder))
            {
                builder.Controls.Add(input);
                input.FieldName = "Camera";
                input.AllowedInput = VelverioInputControl.InputType.eNumeric;
                input.FieldValue = "7";
                input.Operator = VelverioInputControl.OperatorType.eBiggerThan;

                XmlDocument xDoc = new XmlDocument();
                // ToXml builds the builder's node in xDoc, and appending it makes it the document
                // element asserted below.
                xDoc.AppendChild(builder.ToXml(xDoc));

                VelverioUserControlBuilder copy = new VelverioUserControlBuilder(attributes);
                form.Controls.Add(copy);
                // The copy is rebuilt from the root element only; its single input control must
                // come back with the same name, value, type, operator and bounds.
                copy.FromXml(xDoc.DocumentElement);
                VelverioInputControl restored = copy.Controls.OfType<VelverioInputControl>().Single();

                Assert.Equal("VelverioUserControlBuilder", xDoc.DocumentElement.Name);
                Assert.Equal("Camera", restored.FieldName);
                Assert.Equal("7", restored.FieldValue);
                Assert.Equal(VelverioInputControl.InputType.eNumeric, restored.AllowedInput);
                Assert.Equal(VelverioInputControl.OperatorType.eBiggerThan, restored.Operator);
                Assert.Equal(input.Bounds, restored.Bounds);

                // A node of another control is not loaded.
                VelverioUserControlBuilder other = new VelverioUserControlBuilder(attributes);
                // The root's first child is passed instead of the builder's own node, and it must
                // add no input control.
                other.FromXml(xDoc.DocumentElement.FirstChild);
                Assert.Empty(other.Controls.OfType<VelverioInputControl>());
            }
        }

        [Fact]
        public void ActivityTimeRoundTripsDaysAndTimes()
        {
            VelverioActivityTime activity = new VelverioActivityTime(Ui.Attributes());
            activity.SetBounds(10, 10, 340, 105);
            using (Form form = Ui.Show(activity))
            {
                s_QS_ActivationTime time = new s_QS_ActivationTime();
                unsafe
                {
                    // pFrom overlays the start of the struct and pTo overlays it from wMonth, so
                    // each start and end time is written as an s_QS_Time at those offsets.
                    s_QS_Time* pFrom = (s_QS_Time*)&time;
                    s_QS_Time* pTo = (s_QS_Time*)&time.wMonth;
                    // The 64-bit tick count is split into two 32-bit halves. For 22 hours the
                    // count is 792,000,000,000, which is above 2^32, so u_hi is 184 and not zero.
                    pFrom->u_lo = (uint)TimeSpan.FromHours(22).Ticks; pFrom->u_hi = (uint)(TimeSpan.FromHours(22).Ticks >> 32);
                    pTo->u_lo = (uint)TimeSpan.FromHours(6).Ticks; pTo->u_hi = (uint)(TimeSpan.FromHours(6).Ticks >> 32);
                    time.wWeek = 0x2A; // Mon, Wed, Fri
                    activity.SetData(&time);
                }
                Label day = Ui.Find<Label>(activity, l => l.Name == "m_txtDay");
                CheckBox sun = Ui.Find<CheckBox>(activity, c => c.Name == "m_chkSun");

                // The end, 06:00, lies before the start, 22:00, and for this the day label is
                // expected to read "Next day".
                Assert.Equal("Next day", day.Text);
                Assert.False(sun.Checked);
                Assert.True(activity.IsActivityTimeDefined());

                sun.Checked = true;
                s_QS_ActivationTime result = new s_QS_ActivationTime();
                unsafe
                {
                    activity.GetData(&result);
                    s_QS_Time* pFrom = (s_QS_Time*)&result;
                    // The two halves are put back together as (hi << 32) | lo, which should give
                    // the 22-hour tick count written in.
                    Assert.Equal(TimeSpan.FromHours(22).Ticks, (long)(((ulong)pFrom->u_hi << 32) | pFrom->u_lo));
                }
                // 0x2B is 0x2A with the lowest bit set. Checking Sunday adds bit 0 and keeps the
                // three days already set.
                Assert.Equal(0x2B, result.wWeek);

                // After Clear the control reports that no activity time is defined.
                activity.Clear(false);
                Assert.False(activity.IsActivityTimeDefined());
            }
        }
    }
}
