using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFormEx;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtualMatrixWinFormsLibrary.Tests
{
    public class JobTests
    {
        [UiFact]
        public void MacroPauseEditorKeepsTheDurationAndRefusesAZeroPause()
        {
            VelverioAttributes attributes = new VelverioAttributes();
            attributes.m_pButtonProp.m_strFontName = "Arial";
            attributes.m_pButtonProp.m_nFontSize = 8;
            using (Form form = new Form())
            using (MacroPause editor = new MacroPause(attributes))
            {
                form.Controls.Add(editor);
                form.Show();
                // DoEvents lets the shown form create its controls before the editor is filled.
                Application.DoEvents();

                MacroCmdPause pause = new MacroCmdPause();
                pause.nDuration = 3725000;
                editor.SetCommandData(pause);
                Assert.Null(editor.CheckForIncorrectness());
                // The duration must survive the round trip through the editor's controls
                // unchanged.
                Assert.Equal(3725000u, editor.GetCommandData().nDuration);

                editor.ClearCommandData();
                // A cleared editor holds no pause duration, and that is refused with this message.
                Assert.Equal("Enter a pause duration.", editor.CheckForIncorrectness());
            }
        }

        [UiFact]
        public void SettingsSummaryExportFolderIsKeptInTheRegistry()
        {
            // A new GUID names the folder, so the value read back can only come from this save.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (CqwRegistrySettingsSummary summary = new CqwRegistrySettingsSummary())
            {
                summary.m_sExportDirectory = folder;
                summary.SaveData();
            }
            using (CqwRegistrySettingsSummary summary = new CqwRegistrySettingsSummary())
            {
                summary.LoadData();
                Assert.Equal(folder, summary.m_sExportDirectory);
            }
        }
    }
}
