namespace WinFormEx
{
    /// <summary>
    /// One item of ItemSelection: its name, its image, and whether it stands in the selected
    /// (right) list. Moving it to the other list switches that state.
    /// </summary>
    public class SwitchableItem
    {
        private string m_strName;
        private int m_nImageIndex;
        private bool m_bSelected;

        public SwitchableItem(string strName, int nImageIndex, bool bSelected)
        {
            m_strName = strName;
            m_nImageIndex = nImageIndex;
            m_bSelected = bSelected;
        }

        public string Name()
        {
            return m_strName;
        }

        public int GetImageIndex()
        {
            return m_nImageIndex;
        }

        public bool IsSelected()
        {
            return m_bSelected;
        }

        public void SwitchItemState()
        {
            m_bSelected = !m_bSelected;
        }
    }
}
