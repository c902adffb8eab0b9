namespace MIVAFEN {

        using System;
        using System.Windows.Forms;

        /// <summary>
        /// Represents a Comparer used comparing two ListViewItem, but compare sub items using Ids.
        /// </summary>
        internal partial class ItemComparerByIntID : System.Collections.IComparer
        {
            /// <summary>
            /// Compare comes from the other part of this partial class.
            /// </summary>
            public ItemComparerByIntID()
            {
            }
        }

        /// <summary>
        /// Represents a Comparer used comparing two ListViewItem, but compare sub items using Ids.
        /// </summary>
        internal class ItemComparerByStringID : System.Collections.IComparer  
        {
            /// <summary>
            /// Sorts by the string kept in each item's Tag.
            /// </summary>
            public ItemComparerByStringID()
            {
            }

            /// <summary>
            /// Method compares two ListViewItem by Ids.
            /// </summary>
            /// <param name="x">A ListViewItem.</param>
            /// <param name="y">A ListViewItem.</param>
            public virtual int Compare(Object x, Object y) 
            {
                string strTagX, strTagY;
                Object tmpTagX, tmpTagY;

                tmpTagX = null;
                tmpTagY = null;
                strTagY = null;
                strTagX = null;

                tmpTagX = (x as ListViewItem).Tag;
                tmpTagY = (y as ListViewItem).Tag;

                // A Tag that is not a string becomes null, and String.Compare puts null before any
                // string.
                strTagX = tmpTagX as string;
                strTagY = tmpTagY as string;

                return String.Compare(strTagX, strTagY);
            }
        }

        /// <summary>
        /// Represents a Comparer used comparing two ListViewItem, but compare sub items using text.
        /// </summary>
        internal class ItemComparerByText : System.Collections.IComparer
        {
            /// <summary>
            /// Sub-item index to compare; every item must have a sub-item at this index.
            /// </summary>
            private int m_iCol;
            private bool m_bAsc;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="column">The index of sub item.</param>
            /// <param name="bAsc">Set descend or ascend.</param>
            public ItemComparerByText(int column, bool bAsc)
            {
                m_iCol = column; 
                m_bAsc = bAsc;
            }

            /// <summary>
            /// Constructor
            /// </summary>
            public ItemComparerByText()
            {
                m_iCol = 0;
                m_bAsc = true;
            }

            /// <summary>
            /// Method compares two ListViewItem by text.
            /// </summary>
            /// <param name="x">A ListViewItem.</param>
            /// <param name="y">A ListViewItem.</param>
            public virtual int Compare(Object x, Object y) 
            {
                int iRetVal;
                
                // Descending order comes from swapping the arguments, not from negating the
                // result.
                if (m_bAsc)
                {    
                    // Culture-sensitive and case-sensitive comparison of the column text.
                    iRetVal = String.Compare(((ListViewItem)x).SubItems[m_iCol].Text, ((ListViewItem)y).SubItems[m_iCol].Text);
                }
                else
                {    
                    iRetVal = String.Compare(((ListViewItem)y).SubItems[m_iCol].Text, ((ListViewItem)x).SubItems[m_iCol].Text);
                }
                return iRetVal;
            }
        }
}
