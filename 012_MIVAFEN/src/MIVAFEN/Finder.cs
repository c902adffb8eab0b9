using Microsoft.Win32;

namespace MIVAFEN
{
    public partial class Finder
    {
        /// <summary>Where the find parameters are kept, as the application's profile keeps them.</summary>
        internal const string ParametersKey = @"Software\MIVAFEN\Find";
        const int HistoryLength = 10;

        /// <summary>The texts searched last (at most ten, the newest first) into the text's list.</summary>
        private void LoadParemeters()
        {
            m_cboContext.Items.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ParametersKey))
            {
                if (key == null) return;
                for (int i = 0; i < HistoryLength; i++)
                {
                    string text = key.GetValue("Context" + i) as string;
                    if (!string.IsNullOrEmpty(text)) m_cboContext.Items.Add(text);
                }
            }
        }

        /// <summary>The texts' list (the one searched now first) and the options chosen, for the next search.</summary>
        private void SaveParemeters()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ParametersKey))
            {
                for (int i = 0; i < HistoryLength; i++)
                {
                    if (i < m_cboContext.Items.Count) key.SetValue("Context" + i, m_cboContext.Items[i].ToString());
                    else key.DeleteValue("Context" + i, false);
                }
                key.SetValue("Category", m_cboCategory.SelectedIndex);
                key.SetValue("WholeWord", m_chkMatchWholeWord.Checked ? 1 : 0);
                key.SetValue("MatchCase", m_chkMatchCase.Checked ? 1 : 0);
                key.SetValue("All", m_chkAll.Checked ? 1 : 0);
            }
        }
    }
}
