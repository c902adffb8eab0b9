using System.Collections;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// Orders the items of the two lists of ItemSelection by their text, ignoring case.
    /// </summary>
    public class SortClass : IComparer
    {
        public int Compare(object x, object y)
        {
            return string.Compare(((ListViewItem)x).Text, ((ListViewItem)y).Text, true);
        }
    }
}
