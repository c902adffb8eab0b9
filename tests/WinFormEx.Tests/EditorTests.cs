using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WinFormEx.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Answers the file dialog titled strTitle with the file name, as a user typing it.
        /// </summary>
        static void AnswerFileDialog(string strTitle, string strPath)
        {
            // The file dialog is found by its title among open forms. Of its combo boxes, the name
            // box is the one whose text has no "*." filter pattern.
            Ui.WhenOpen<Form>(f => f.Text == strTitle, dialog =>
            {
                ComboBox name = dialog.Controls.OfType<ComboBox>().First(c => !c.Text.Contains("*."));
                name.Text = strPath;
                // The accept button's text is the title's first word: "Save" for "Save As", "Open"
                // for "Open".
                dialog.Controls.OfType<Button>().First(b => b.Text == strTitle.Split(' ')[0]).PerformClick();
            });
        }

        [Fact]
        public void TextEditorSavesAndOpensAFile()
        {
            // A unique temp name keeps parallel runs from sharing a file.
            string strPath = Path.Combine(Path.GetTempPath(), "p026-editor-" + Guid.NewGuid().ToString("N") + ".rtf");
            VelverioWinForm form = new VelverioWinForm(Ui.Attributes());
            // The form's Name becomes the caption of the editor's prompts, as "Editor: Save
            // changes?" in the test below shows.
            form.Name = "Editor";
            VelverioTextEditor editor = new VelverioTextEditor();
            form.Controls.Add(editor);
            form.Show();
            Ui.Pump();
            try
            {
                RichTextBox text = Ui.Find<RichTextBox>(editor, r => true);
                text.Text = "Camera 1 went offline";

                // The answer is registered before the click that opens the modal dialog.
                AnswerFileDialog("Save As", strPath);
                Ui.Find<VelverioShadeButton>(editor, b => b.Name == "m_btnSave").PerformClick();
                Assert.True(File.Exists(strPath));

                // Nothing changed since the save, so New asks nothing.
                Ui.Find<VelverioShadeButton>(editor, b => b.Name == "m_btnNew").PerformClick();
                Assert.Equal("", text.Text);

                AnswerFileDialog("Open", strPath);
                Ui.Find<VelverioShadeButton>(editor, b => b.Name == "m_btnOpen").PerformClick();
                // A trailing newline from reloading the RTF is ignored.
                Assert.Equal("Camera 1 went offline", text.Text.TrimEnd('\n'));
            }
            finally
            {
                form.Close();
                // File.Delete does not throw when the file is missing, so a failed save does not
                // hide the real failure.
                File.Delete(strPath);
            }
        }

        [Fact]
        public void TextEditorAsksBeforeDroppingUnsavedText()
        {
            VelverioWinForm form = new VelverioWinForm(Ui.Attributes());
            form.Name = "Editor";
            VelverioTextEditor editor = new VelverioTextEditor();
            form.Controls.Add(editor);
            form.Show();
            Ui.Pump();
            try
            {
                RichTextBox text = Ui.Find<RichTextBox>(editor, r => true);
                text.Text = "Unsaved notes";
                // A save cancelled in its file dialog leaves the text unsaved.
                Ui.WhenOpen<Form>(f => f.Text == "Save As", dialog => dialog.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick());
                // This save opens Save As, which the handler above cancels.
                Ui.Find<VelverioShadeButton>(editor, b => b.Name == "m_btnSave").PerformClick();
                string strCaption = null;
                // Answering No drops the text without saving and without another file dialog.
                Ui.WhenOpen<VelverioMsgBox>(box =>
                {
                    strCaption = box.Caption + ": " + box.Message;
                    Ui.Find<VelverioShadeButton>(box, b => b.Text == "No").PerformClick();
                });

                Ui.Find<VelverioShadeButton>(editor, b => b.Name == "m_btnNew").PerformClick();

                // The caption comes from the form's Name set above.
                Assert.Equal("Editor: Save changes?", strCaption);
                Assert.Equal("", text.Text);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
