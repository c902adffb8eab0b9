namespace ApiWinFormsBase
{
    public partial class CqwBookmarkAlarmMacrosWizard
    {
        /// <summary>The site's macros follow "(none)" in the macro list.</summary>
        private unsafe void FillMacrosCombo()
        {
            for (int i = 0; m_pMoreInfoListOfMacros != null && i < m_pMoreInfoListOfMacros->nMacros; i++)
                m_comboMacros.Items.Add(new string(m_pMoreInfoListOfMacros->pMacros[i].szName));
        }
    }
}
