/*
 * Pairs a WinForms control with the list view column it sits in, a horizontal alignment and a
 * stretch flag, all fixed at construction and read back through getters. Each constructor reduces
 * any alignment to MiddleLeft, MiddleCenter or MiddleRight, and uses MiddleCenter when no
 * alignment is given. VelverioListViewEx reads these values when laying out attached controls: a
 * nonzero Stretch makes the control fill its column's width, and otherwise Alignment picks the
 * control's left offset inside the column.
 */
using System.Windows.Forms;

namespace WinFormEx
{
    public class ListViewItemControl
    {
        private Control m_cAssociatedControl;
        /// <summary>
        /// Not range-checked here; the list view skips any control whose index is negative or not
        /// below its column count.
        /// </summary>
        private int m_nColumnIndex;
        /// <summary>
        /// Holds only MiddleLeft, MiddleCenter or MiddleRight, since every constructor either maps
        /// its argument onto one of these or sets MiddleCenter.
        /// </summary>
        private System.Drawing.ContentAlignment m_eAlignment;
        private bool m_bStretch;

        /// <summary>
        /// C'tor 
        /// </summary>
        /// <param name="cAssociatedControl">Associated Control</param>
        /// <param name="nColumn">Column index</param>
        /// <param name="eAlignment">Content alignment</param>
        /// <param name="bStretch">Stretch my width</param>
        public ListViewItemControl(Control cAssociatedControl,
                                    int nColumn,
                                    System.Drawing.ContentAlignment eAlignment,
                                    bool bStretch) 
        {
            m_cAssociatedControl = cAssociatedControl;
            
            m_nColumnIndex = nColumn;

            m_bStretch = bStretch;
            // Only the horizontal part of the alignment is kept: TopLeft and BottomLeft become
            // MiddleLeft, and TopCenter and BottomCenter become MiddleCenter. Every other value
            // falls to MiddleRight, including the right-hand values and any number that is not a
            // named member.
            switch ( eAlignment )
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.BottomLeft:
                    m_eAlignment = System.Drawing.ContentAlignment.MiddleLeft;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.MiddleCenter:
                case System.Drawing.ContentAlignment.BottomCenter:
                    m_eAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                    break;
                default:
                    m_eAlignment = System.Drawing.ContentAlignment.MiddleRight;
                    break;
            }
        }

        /// <summary>
        /// C'tor without stretch
        /// </summary>
        /// <param name="cAssociatedControl">Associated Control</param>
        /// <param name="nColumn">Column index</param>
        /// <param name="eAlignment">Content alignment</param>
        public ListViewItemControl(Control cAssociatedControl,
                                    int nColumn,
                                    System.Drawing.ContentAlignment eAlignment)
        {
            m_cAssociatedControl = cAssociatedControl;

            m_nColumnIndex = nColumn;

            m_bStretch = false;
            // Same mapping as the four-argument constructor, with stretching off.
            switch (eAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.BottomLeft:
                    m_eAlignment = System.Drawing.ContentAlignment.MiddleLeft;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.MiddleCenter:
                case System.Drawing.ContentAlignment.BottomCenter:
                    m_eAlignment = System.Drawing.ContentAlignment.MiddleCenter;
                    break;
                default:
                    m_eAlignment = System.Drawing.ContentAlignment.MiddleRight;
                    break;
            }
        }

        /// <summary>
        /// C'tor com stretch
        /// </summary>
        /// <param name="cAssociatedControl">Associated Control</param>
        /// <param name="nColumn">Column index</param>
        /// <param name="bStretch">Stretch my width</param>        
        public ListViewItemControl(Control cAssociatedControl,
                                    int nColumn,
                                    bool bStretch)
        {
            m_cAssociatedControl = cAssociatedControl;

            m_nColumnIndex = nColumn;

            // Without an alignment argument, the control is centred in its column.
            m_eAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            m_bStretch = bStretch;
        }

        /// <summary>
        /// C'tor for legacy syntax
        /// </summary>
        /// <param name="cAssociatedControl">Associated Control</param>
        /// <param name="nColumn">Column index</param>
        public ListViewItemControl(Control cAssociatedControl,
                                    int nColumn)
        {
            m_cAssociatedControl = cAssociatedControl;

            m_nColumnIndex = nColumn;

            m_eAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            m_bStretch = false;
        }

       
        #region Accessors

        public Control AssociatedControl
        {
            get
            {
                return m_cAssociatedControl;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return m_nColumnIndex;
            }
        }

        /// <summary>
        /// Exposed as 1 or 0 rather than bool, and the layout code only tests it against 0. When it
        /// is nonzero, the control's Left and Width come from the column, and Alignment is ignored.
        /// </summary>
        public int Stretch
        {
            get
            {
                int n;
                if ( m_bStretch )
                    n = 1;
                else
                    n = 0;
                return n;
            }
        }

        /// <summary>
        /// In layout, MiddleCenter adds half the column width minus half the control width, and
        /// MiddleRight adds the column width minus the control width. MiddleLeft adds nothing, so
        /// the control stays at the column's left edge.
        /// </summary>
        public System.Drawing.ContentAlignment Alignment
        {
            get
            {
                return m_eAlignment;
            }
        }
        #endregion
    }
}
