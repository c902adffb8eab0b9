namespace MIVAFEN {

        using System;
        using System.Windows.Forms;

        internal partial class ItemComparerByIntID
        {
            /// <summary>
            /// Method compares two ListViewItem by the integer Ids kept in their Tags; a Tag that
            /// is not an int counts as 0.
            /// </summary>
            public virtual int Compare(Object x, Object y)
            {
                object tagX = (x as ListViewItem).Tag;
                object tagY = (y as ListViewItem).Tag;
                int idX = tagX is int ? (int)tagX : 0;
                int idY = tagY is int ? (int)tagY : 0;
                return idX.CompareTo(idY);
            }
        }
}
