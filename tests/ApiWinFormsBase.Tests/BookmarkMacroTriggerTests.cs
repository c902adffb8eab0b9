/*
 * Walks a user through adding a macro trigger to the bookmark settings. The test opens the
 * bookmark macros dialog and clicks m_chkAdd. On the modal trigger wizard it checks that the
 * site's two macros follow the combo's first item, then fills the wizard and finishes with no
 * message box. It waits until the saved settings XML names the macro, closes with OK and puts the
 * settings back.
 */
using System.Linq;
using System.Windows.Forms;
using ApiWinFormsBase;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    public unsafe partial class BookmarkTests
    {
        [Fact]
        public void Trigger_wizard_offers_the_sites_macros_and_saves_a_macro_trigger()
        {
            string sSettingsBefore = QsSystem.BookmarkSettingsXml;
            var dialog = new CqwBookmarkMacros(Host.Recorder, Attributes());
            Open(dialog);
            WithModal<CqwBookmarkAlarmMacrosWizard>(w =>
            {
                ComboBox macros = Field<ComboBox>(w, "m_comboMacros");
                Assert.Equal(new[] { "Gate tour", "Parking sweep" }, macros.Items.Cast<object>().Skip(1).Select(o => o.ToString()));
                Field<TextBox>(w, "m_txtName").Text = "Gate macro";
                Field<RadioButton>(w, "m_radioTriggerMacro").Checked = true;
                // Index 1 is "Gate tour", since index 0 is the item the check above skips.
                macros.SelectedIndex = 1;
                Field<CheckBox>(w, "m_chkAllConditions").Checked = true;
                Assert.Equal(0, DismissMessageBoxes(w, () => Host.Click(Field<Control>(w, "m_btnFinish"))));
            }, () => Host.Click(Field<Control>(dialog, "m_chkAdd")));
            Assert.True(Host.Pump(() => QsSystem.BookmarkSettingsXml.Contains("<MacroName>Gate tour</MacroName>")));
            Host.Click(Field<Control>(dialog, "m_btnOk"));
            Assert.True(Host.Pump(() => dialog.IsDisposed));
            // The other trigger tests count the site's triggers from the start.
            QsSystem.BookmarkSettingsXml = sSettingsBefore;
        }
    }
}
