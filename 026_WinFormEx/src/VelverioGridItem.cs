using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// One row of VelverioGridCtrl. A row may hold child rows (Nodes), which the grid shows below it
    /// while it is expanded; its cells are VelverioGridSubItem.
    /// </summary>
    public class VelverioGridItem : ListViewItem
    {
        /// <summary>
        /// One cell of a grid row: its row, its background colour and the image drawn instead of
        /// text (-1 draws the text).
        /// </summary>
        public class VelverioGridSubItem : ListViewItem.ListViewSubItem
        {
            private VelverioGridItem m_pOwnerItem;

            public Color SubItemBackGroundColor = Color.White;
            public int ImageIndex = -1;

            public VelverioGridSubItem(VelverioGridItem pOwnerItem, string strText)
                : base(pOwnerItem, strText)
            {
                m_pOwnerItem = pOwnerItem;
            }

            public VelverioGridItem OwnerItem
            {
                get { return m_pOwnerItem; }
            }
        }

        private readonly List<VelverioGridItem> m_Nodes = new List<VelverioGridItem>();
        private VelverioGridItem m_pParent;

        public bool IsExpanded;

        /// <summary>
        /// A row with a parent joins the parent's Nodes and is indented one expander glyph (16 px,
        /// the grid draws IndentCount in pixels) further.
        /// </summary>
        public VelverioGridItem(string strText, VelverioGridItem pParent)
            : base(strText)
        {
            m_pParent = pParent;
            if (pParent != null)
            {
                pParent.m_Nodes.Add(this);
                IndentCount = pParent.IndentCount + 16;
            }
        }

        public List<VelverioGridItem> Nodes
        {
            get { return m_Nodes; }
        }

        public VelverioGridItem Parent
        {
            get { return m_pParent; }
        }

        public bool HasChildren
        {
            get { return m_Nodes.Count > 0; }
        }
    }
}
