/*
 * Tests three controls on their own. They cover the macro pause editor's round trip of a duration
 * and its refusal of an empty one, the orientation control's response to a real mouse drag sent
 * through xdotool, and the registry settings summary's saving and loading of its export folder.
 * Each control is placed on a shown Form, and messages are pumped before any input, so the control
 * has a handle and a screen position. The assembly attribute runs the tests one at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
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
            // Only the button font is filled in; every other attribute keeps its default.
            VelverioAttributes attributes = new VelverioAttributes();
            attributes.m_pButtonProp.m_strFontName = "Arial";
            attributes.m_pButtonProp.m_nFontSize = 8;
            using (Form form = new Form())
            using (MacroPause editor = new MacroPause(attributes))
            {
                form.Controls.Add(editor);
                form.Show();
                // Pumps messages once so that the editor's handle and child controls exist before
                // data is set.
                Application.DoEvents();

                MacroCmdPause pause = new MacroCmdPause();
                // The duration read back must equal the one set, so the editor must keep the full
                // value.
                pause.nDuration = 3725000;
                editor.SetCommandData(pause);
                Assert.Null(editor.CheckForIncorrectness());
                Assert.Equal(3725000u, editor.GetCommandData().nDuration);

                // After ClearCommandData, the check returns the message instead of null.
                editor.ClearCommandData();
                Assert.Equal("Enter a pause duration.", editor.CheckForIncorrectness());
            }
        }

        [UiFact]
        public void DraggingTheOrientationSightMovesTheVisibleLayoutArea()
        {
            using (Form form = new Form())
            using (VirtualMatrixLayoutOrientation orientation = new VirtualMatrixLayoutOrientation())
            {
                orientation.Size = new Size(200, 100);
                form.Controls.Add(orientation);
                form.Show();
                Application.DoEvents();
                // A 400 x 200 view at the start of a 1600 x 800 layout: the sight is 50 x 25 at the corner.
                orientation.CreateOrientation(new Rectangle(0, 0, 400, 200), new Rectangle(0, 0, 1600, 800));

                // The sight dragged by the mouse 100 right and 50 down: the view goes 800 right and 400 down.
                Point from = orientation.PointToScreen(new Point(10, 10)), to = orientation.PointToScreen(new Point(110, 60));
                // Each xdotool call pumps messages afterwards, so the control sees press, move and
                // release as separate events.
                ClusterSetsAndTextBoxTests.Xdotool($"mousemove {from.X} {from.Y} mousedown 1");
                ClusterSetsAndTextBoxTests.Xdotool($"mousemove {to.X} {to.Y}");
                ClusterSetsAndTextBoxTests.Xdotool("mouseup 1");
                // m_visibleRect is private and is read by reflection. Only the origin moves; the
                // size stays 400 x 200.
                Assert.Equal(new Rectangle(800, 400, 400, 200), typeof(VirtualMatrixLayoutOrientation)
                    .GetField("m_visibleRect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(orientation));
            }
        }

        [UiFact]
        public void SettingsSummaryExportFolderIsKeptInTheRegistry()
        {
            // A fresh GUID name keeps an earlier saved value from matching by chance.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            using (CqwRegistrySettingsSummary summary = new CqwRegistrySettingsSummary())
            {
                summary.m_sExportDirectory = folder;
                summary.SaveData();
            }
            // A second instance is used so that the folder is read back from the registry, not
            // from the first object's field.
            using (CqwRegistrySettingsSummary summary = new CqwRegistrySettingsSummary())
            {
                summary.LoadData();
                Assert.Equal(folder, summary.m_sExportDirectory);
            }
        }
    }
}
