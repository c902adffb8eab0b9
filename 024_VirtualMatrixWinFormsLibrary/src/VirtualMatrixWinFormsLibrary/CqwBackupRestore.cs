/*
 * Backs up and restores the workstation's registry settings under HKEY_CURRENT_USER. Backup calls
 * Collect, which walks the root key and its subkeys depth first and writes a key path relative to
 * the root, then the value name and the value as text, for each value. Restore reads the file
 * back, creates keys as needed and writes each value as a string. Both return how many values they
 * handled, or -1 on a file access error, and Report turns that count into the label's text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The settings hub's backup and restore of the workstation's own settings: what CqwDataRegistry keeps under
    /// HKEY_CURRENT_USER\Software\LorraVel is written to a file (one "key, name, value" line each, tab-separated)
    /// and read back from one.
    /// </summary>
    public class CqwBackupRestore : Form
    {
        /// <summary>
        /// A path relative to HKEY_CURRENT_USER; every key in the file is read and written below
        /// it.
        /// </summary>
        public const string RootKey = @"Software\LorraVel";

        private readonly TextBox m_txtPath = new TextBox();
        private readonly Button m_btnBackup = new Button();
        private readonly Button m_btnRestore = new Button();
        private readonly Button m_btnClose = new Button();
        private readonly Label m_lblResult = new Label();

        public CqwBackupRestore()
        {
            Text = "Backup and restore";
            ClientSize = new Size(420, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "File:", Bounds = new Rectangle(12, 16, 40, 20) });
            m_txtPath.Bounds = new Rectangle(56, 12, 350, 22);
            // The default file lives in the user's Personal (Documents) folder.
            m_txtPath.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WorkstationSettings.txt");
            m_btnBackup.Text = "Backup";
            m_btnBackup.Bounds = new Rectangle(56, 48, 100, 28);
            m_btnRestore.Text = "Restore";
            m_btnRestore.Bounds = new Rectangle(166, 48, 100, 28);
            m_btnClose.Text = "Close";
            m_btnClose.Bounds = new Rectangle(306, 48, 100, 28);
            m_lblResult.Bounds = new Rectangle(12, 92, 396, 30);
            Controls.AddRange(new Control[] { m_txtPath, m_btnBackup, m_btnRestore, m_btnClose, m_lblResult });
            m_btnBackup.Click += delegate { m_lblResult.Text = Report("backed up to", Backup(m_txtPath.Text)); };
            m_btnRestore.Click += delegate { m_lblResult.Text = Report("restored from", Restore(m_txtPath.Text)); };
            m_btnClose.Click += delegate { Close(); };
        }

        private string Report(string what, int nValues)
        {
            // Example: 12 gives "12 settings backed up to " followed by the path; any negative
            // count gives the failure text.
            return nValues < 0 ? "The file cannot be used: " + m_txtPath.Text : nValues + " settings " + what + " " + m_txtPath.Text;
        }

        /// <summary>Writes every value under the root key to the file; answers how many, or -1 when it cannot write.</summary>
        public int Backup(string path)
        {
            List<string> lines = new List<string>();
            using (RegistryKey root = Registry.CurrentUser.OpenSubKey(RootKey))
                if (root != null) Collect(root, "", lines);
            try { File.WriteAllLines(path, lines.ToArray()); }
            catch (IOException) { return -1; }
            catch (UnauthorizedAccessException) { return -1; }
            return lines.Count;
        }

        /// <summary>Writes the file's values back under the root key; answers how many, or -1 when the file cannot be read.</summary>
        public int Restore(string path)
        {
            string[] lines;
            try { lines = File.ReadAllLines(path); }
            catch (IOException) { return -1; }
            catch (UnauthorizedAccessException) { return -1; }
            int n = 0;
            foreach (string line in lines)
            {
                string[] parts = line.Split('\t');
                // Lines that do not split into exactly three tab-separated parts, such as blank
                // lines, are skipped and not counted.
                if (parts.Length != 3) continue;
                // An empty key path means the root itself; "Display\Main" means
                // Software\LorraVel\Display\Main. CreateSubKey opens the key or makes it.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(parts[0].Length == 0 ? RootKey : RootKey + "\\" + parts[0]))
                    key.SetValue(parts[1], parts[2]);
                n++;
            }
            return n;
        }

        private static void Collect(RegistryKey key, string path, List<string> lines)
        {
            foreach (string name in key.GetValueNames())
                lines.Add(path + "\t" + name + "\t" + Convert.ToString(key.GetValue(name)));
            foreach (string sub in key.GetSubKeyNames())
                using (RegistryKey child = key.OpenSubKey(sub))
                    Collect(child, path.Length == 0 ? sub : path + "\\" + sub, lines);
        }
    }
}
