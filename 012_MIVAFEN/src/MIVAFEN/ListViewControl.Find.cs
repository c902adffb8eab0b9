using System;
using System.Windows.Forms;

namespace MIVAFEN
{
    public partial class ListViewControl
    {
        /// <summary>
        /// Returns the first row in [iFrom, iTo) whose text holds the search text of pFindSpec, or -1.
        /// The category at offset 4 picks the columns: 1 the original text, 2 the translation, any
        /// other value both.
        /// </summary>
        private unsafe int GetFitItem(s_FindSpecification* pFindSpec, int iFrom, int iTo)
        {
            int iCategory = *(int*)((byte*)pFindSpec + 4);
            for (int i = iFrom; i < iTo; i++)
            {
                ListViewItem item = m_listView.Items[i];
                for (int col = 0; col < item.SubItems.Count; col++)
                {
                    if ((iCategory == 1 && col != 0) || (iCategory == 2 && col != 1))
                        continue;
                    fixed (char* text = item.SubItems[col].Text)
                    {
                        if (global::Module1.IsContextIncluded(text, pFindSpec))
                            return i;
                    }
                }
            }
            return -1;
        }
    }
}
