using System.Collections;
using System.Collections.Generic;

namespace DalvaTo
{
    /// <summary>
    /// The items of a tree range: the base item, then the range of each of its children.
    /// </summary>
    internal class TreeItemRange : IEnumerable<CvnTreeItem>
    {
        private readonly CvnTreeItem m_baseItem;

        public TreeItemRange(CvnTreeItem baseItem)
        {
            m_baseItem = baseItem;
        }

        public IEnumerator<CvnTreeItem> GetEnumerator()
        {
            return new TreeItemRangeEnumerator(m_baseItem);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
