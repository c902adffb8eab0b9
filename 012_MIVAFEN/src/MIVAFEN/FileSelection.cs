using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MIVAFEN
{
    public partial class FileSelection
    {
        /// <summary>The workstation's assembly whose version is the installation's (its managed main library).</summary>
        internal const string WorkstationAssembly = "VirtualMatrixWinFormsLibrary";

        private const uint MB_ICONEXCLAMATION = 0x30;

        /// <summary>The cultures to translate into, and the button's text: Open a translation, or Create one.</summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            m_btnCloseOK.Text = m_bOpen ? "Open" : "Create";
            m_cboCultures.BeginUpdate();
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures | CultureTypes.SpecificCultures))
                if (culture.Name.Length != 0) m_cboCultures.Items.Add(culture.Name);
            m_cboCultures.EndUpdate();
            // The path is also typed (the shell's folder dialog of OnBrowse is Windows'): its versions follow it.
            m_edPath.TextChanged += delegate { ChangeDllVersion(); };
            UseWaitCursor = false;
        }

        /// <summary>A folder picked from the shell's folder dialog becomes the path, with its version.</summary>
        private void OnBrowse(object sender, EventArgs e)
        {
            BrowseForFolderEx browser = new BrowseForFolderEx();
            browser.Description = m_lblPath.Text;
            browser.SelectedPath = m_edPath.Text;
            if (browser.ShowDialog(this) == DialogResult.OK)
            {
                m_edPath.Text = browser.SelectedPath;
                ChangeDllVersion();
            }
        }

        /// <summary>
        /// The versions of the workstation in the path and of the chosen culture's resource DLL (the satellite of
        /// the workstation's assembly in the culture's folder), and OK enabled when there is something to open or
        /// a culture to create a translation for.
        /// </summary>
        private void ChangeDllVersion()
        {
            m_VersionExe = GetVersion(Path.Combine(m_edPath.Text, WorkstationAssembly + ".dll"), m_txtCurrentVersion);
            string culture = m_cboCultures.SelectedItem as string;
            m_strDllName = culture == null ? null : Path.Combine(culture, WorkstationAssembly + ".resources.dll");
            m_VersionDll = m_strDllName == null ? 0 : GetVersion(Path.Combine(m_edPath.Text, m_strDllName), m_txtTranslatedVersion);
            m_btnCloseOK.Enabled = culture != null && (!m_bOpen || m_VersionDll != 0);
        }

        /// <summary>
        /// The assembly's version (major and minor, with the high bit set: a version can be 0.0) shown in the
        /// label; 0 where there is no such assembly.
        /// </summary>
        private static uint GetVersion(string file, Label label)
        {
            label.Text = "";
            if (!File.Exists(file)) return 0;
            Version version;
            try { version = AssemblyName.GetAssemblyName(file).Version; }
            catch (BadImageFormatException) { return 0; }
            label.Text = version.ToString();
            return 0x80000000u | (uint)(version.Major << 16 | version.Minor & 0xFFFF) & 0x7FFFFFFFu;
        }

        /// <summary>
        /// Checks what the choice opens: a workstation in the path; to open, the culture's translation of the
        /// same version; to create, none yet. Each failure is told, and the dialog stays.
        /// </summary>
        private void OnCreateOrOpen(object sender, EventArgs e)
        {
            ChangeDllVersion();
            uint uIDString = 0;
            if (m_VersionExe == 0) uIDString = global::Module1.IDS_NO_WORKSTATION;
            else if (m_bOpen && m_VersionDll != m_VersionExe) uIDString = global::Module1.IDS_OTHER_VERSION;
            else if (!m_bOpen && m_VersionDll != 0) uIDString = global::Module1.IDS_TRANSLATION_EXISTS;
            if (uIDString != 0)
            {
                global::Module1.MessageError(this, uIDString, MB_ICONEXCLAMATION);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
