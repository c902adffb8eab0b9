using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// Extended ListViewItem, which can hold attached 
    /// port/list/table that are alligned to the columns
    /// </summary>
    public class ListViewItemEx : ListViewItem
    {
        /// <summary>
        /// Holds all of the controls that are attached to this
        /// list control
        /// </summary>
        private List<ListViewItemControl> m_listAttahcedControls;

        /// <summary>
        /// Is this item Three state?
        /// </summary>
        bool m_bThreeState;

        /// <summary>
        /// The three-state value kept alongside the base Checked flag, which can only hold two
        /// states.
        /// </summary>
        System.Windows.Forms.CheckState m_eCheckState;

        /// <summary>
        /// The value this item had before its last CheckState read or write, so a handler can tell
        /// what changed.
        /// </summary>
        System.Windows.Forms.CheckState m_ePreviousCheckState;

        /// <summary>
        /// C'tor (align with other FW list constructors)
        /// </summary>
        /// <param name="aItemTexts">Each item's sub texts</param>
        /// <param name="nImageIndex">Image index</param>
        /// <param name="pAttachedControls">Port/List/Table associated with this item, can be null</param>
        public ListViewItemEx(string[] aItemTexts, int nImageIndex, List<ListViewItemControl> pAttachedControls)
            : base(aItemTexts, nImageIndex)
        {
            // Items start two-state; ThreeState must be set before Indeterminate can be stored.
            m_bThreeState = false;

            //Update our CheckState variable
            if (Checked)
                m_eCheckState = System.Windows.Forms.CheckState.Checked;
            else
                m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
            // Previous and current start equal, so no change is reported before the first update.
            m_ePreviousCheckState = m_eCheckState;

            // The list is created before AddControls, which appends to it; a null argument leaves
            // it empty.
            m_listAttahcedControls = new List<ListViewItemControl>();
            AddControls(pAttachedControls);
        }

        /// <summary>
        /// C'tor (align with other FW list constructors)
        /// </summary>
        /// <param name="aItemTexts">Each item's sub texts</param>
        /// <param name="pAttachedControls">Port/List/Table associated with this item, can be null</param>
        public ListViewItemEx(string[] aItemTexts, List<ListViewItemControl> pAttachedControls)
            : base(aItemTexts)
        {
            m_bThreeState = false;

            //Update our CheckState variable
            if (Checked)
                m_eCheckState = System.Windows.Forms.CheckState.Checked;
            else
                m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
            m_ePreviousCheckState = m_eCheckState;

            m_listAttahcedControls = new List<ListViewItemControl>();
            AddControls(pAttachedControls);
        }

        /// <summary>
        /// C'tor (align with other FW list constructors)
        /// </summary>
        /// <param name="aItemTexts">Each item's sub texts</param>
        /// <param name="pAttachedControl">Port/List/Table associated with this item, can be null</param>
        public ListViewItemEx(string[] aItemTexts, ListViewItemControl pAttachedControl)
            : base(aItemTexts)
        {
            m_bThreeState = false;

            //Update our CheckState variable
            if (Checked)
                m_eCheckState = System.Windows.Forms.CheckState.Checked;
            else
                m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
            m_ePreviousCheckState = m_eCheckState;

            // The single control is wrapped in a list so it goes through the same AddControls
            // path; a null control gives an empty list.
            List<ListViewItemControl> listAttachedControls = null;

            m_listAttahcedControls = new List<ListViewItemControl>();
            listAttachedControls = new List<ListViewItemControl>();
            if (pAttachedControl != null)
                listAttachedControls.Add(pAttachedControl);
            AddControls(listAttachedControls);
        }

        /// <summary>
        /// C'tor (align with other FW list constructors)
        /// </summary>
        /// <param name="sItemText">Item's text</param>
        /// <param name="nImageIndex">Image index</param>
        /// <param name="pAttachedControls">Port/List/Table associated with this item, can be null</param>
        public ListViewItemEx(string sItemText, int nImageIndex, List<ListViewItemControl> pAttachedControls)
            : base(sItemText, nImageIndex)
        {
            m_bThreeState = false;
            
            //Update our CheckState variable
            if (Checked)
                m_eCheckState = System.Windows.Forms.CheckState.Checked;
            else
                m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
            m_ePreviousCheckState = m_eCheckState;

            m_listAttahcedControls = new List<ListViewItemControl>();
            AddControls(pAttachedControls);
        }

        /// <summary>
        /// C'tor (align with other FW list constructors)
        /// </summary>
        /// <param name="sItemText">Item's text</param>
        /// <param name="pAttachedControls">Port/List/Table associated with this item, can be null</param>
        public ListViewItemEx(string sItemText, List<ListViewItemControl> pAttachedControls)
            : base(sItemText)
        {
            m_bThreeState = false;
            
            //Update our CheckState variable
            if (Checked)
                m_eCheckState = System.Windows.Forms.CheckState.Checked;
            else
                m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
            m_ePreviousCheckState = m_eCheckState;

            m_listAttahcedControls = new List<ListViewItemControl>();
            AddControls(pAttachedControls);
        }

        /// <summary>
        /// C'tor (align with other FW list constructors)
        /// </summary>
        /// <param name="sItemText">Item's text</param>
        /// <param name="pAttachedControl">Port/List/Table associated with this item, can be null</param>
        public ListViewItemEx(string sItemText, ListViewItemControl pAttachedControl)
            : base(sItemText)
        {
            m_bThreeState = false;

            //Update our CheckState variable
            if (Checked)
                m_eCheckState = System.Windows.Forms.CheckState.Checked;
            else
                m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
            m_ePreviousCheckState = m_eCheckState;

            List<ListViewItemControl> listAttachedControls = null;

            m_listAttahcedControls = new List<ListViewItemControl>();
            listAttachedControls = new List<ListViewItemControl>();
            if (pAttachedControl != null)
                listAttachedControls.Add(pAttachedControl);
            AddControls(listAttachedControls);
        }

        #region Accessors

        /// <summary>
        /// The live list is returned, so controls added here after the item is in the list view are
        /// never placed in Controls by AddItem.
        /// </summary>
        public List<ListViewItemControl> AttachedControls
        {
            get
            {
                return m_listAttahcedControls;
            }
        }

        /// <summary>
        /// Changing this does not change the stored state; the next CheckState read brings it back
        /// in line with Checked.
        /// </summary>
        public bool ThreeState
        {
            get
            {
                return m_bThreeState;
            }
            set
            {
                m_bThreeState = value;
            }
        }
        #endregion

        /// <summary>
        /// Adds the specified controls to our list
        /// </summary>
        /// <param name="pAttachedControls"></param>
        private void AddControls(List<ListViewItemControl> pAttachedControls)
        {
            // Copies the entries in order and keeps duplicates; a null list adds nothing.
            ListViewItemControl pControl = null;
            if (pAttachedControls != null)
            {
                foreach (ListViewItemControl iterControl in pAttachedControls)
                {
                    pControl = iterControl;
                    Control cControl = pControl.AssociatedControl;
                    m_listAttahcedControls.Add(pControl);
                }
            }
        }

        /// <summary>
        /// Check state of this item, honoring the three state mode
        /// </summary>
        public System.Windows.Forms.CheckState CheckState   
        {
            // Reading the state can change the previous state, so two reads in a row can give
            // different PreviousCheckState values.
            get
            {
                // In three-state mode Checked true cannot tell Checked from Indeterminate, so a
                // stored Checked or Indeterminate value is kept. A cleared Checked, for example from
                // the user clicking the box, forces Unchecked; a set Checked over Unchecked gives Checked.
                if (m_bThreeState == true)
                {
                    if (Checked == false)
                    {
                        //Set the previous check state
                        m_ePreviousCheckState = m_eCheckState;
                        m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
                    }
                    else if (m_eCheckState == System.Windows.Forms.CheckState.Unchecked)
                    {
                        //Set the previous check state
                        m_ePreviousCheckState = m_eCheckState;
                        m_eCheckState = System.Windows.Forms.CheckState.Checked;
                    }
                }
                else
                {
                    //Set the previous check state
                    m_ePreviousCheckState = m_eCheckState;                    
                    // In two-state mode the stored value is rebuilt from Checked on every read, so
                    // Indeterminate can never be returned.
                    if (Checked == true)
                        m_eCheckState = System.Windows.Forms.CheckState.Checked;
                    else
                        m_eCheckState = System.Windows.Forms.CheckState.Unchecked;

                }

                return m_eCheckState;
            }
            set
            {
                //Check if this item is in a 2 state or three state
                if (m_bThreeState == true)
                {
                    //Set the previous check state
                    m_ePreviousCheckState = m_eCheckState;
                    // Any non-zero state, including Indeterminate, sets the base Checked flag, so
                    // the box shows as checked while this value keeps the third state.
                    m_eCheckState = value;

                    //0 = System.Windows.Forms.CheckState.Unchecked
                    //1 = System.Windows.Forms.CheckState.Checked
                    //2 = System.Windows.Forms.CheckState.Indeterminate

                    if (Convert.ToInt32(m_eCheckState) == 0)
                    {
                        //Set the actual underlying check state
                        Checked = false;
                    }
                    else
                    {
                        //Set the actual underlying check state
                        Checked = true;
                    }
                }
                else
                {
                    //Set the previous check state
                    m_ePreviousCheckState = m_eCheckState;                                        

                    // Without three-state mode, Indeterminate is stored as Checked.
                    if (Convert.ToInt32(value) == 0)
                        m_eCheckState = System.Windows.Forms.CheckState.Unchecked;
                    else
                        m_eCheckState = System.Windows.Forms.CheckState.Checked;

                    if (Convert.ToInt32( m_eCheckState ) == 0)
					{
						Checked = false;
					}
					else
					{
						Checked = true;
					}                    
                }
            }
        }

        /// <summary>
        /// Updated by every CheckState get and set, not only by real changes.
        /// </summary>
        public System.Windows.Forms.CheckState PreviousCheckState
        {
            get
            {
                return m_ePreviousCheckState;
            }
        }
    }
}
