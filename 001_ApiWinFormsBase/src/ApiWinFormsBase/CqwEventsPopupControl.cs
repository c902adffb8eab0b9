/*
 * Builds an editable layout of caption and value controls for bookmark database fields, restores
 * it from XML and writes it back in the same shape. LoadDialogFromXml first rebuilds the pairs
 * stored in a PopupControlsPair node, then appends a row for each field flagged bShowInPopup that
 * has no pair yet. SetDbFields should be called before loading, since that fill step reads the
 * field list. Each pair is held in m_listFieldsNamsLabels and linked both ways through Tag: the
 * caption's Tag holds the value control, and the value control's Tag holds the caption. Any size
 * or location change on a registered control raises OnDataChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;

using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// This custom control is used to edit popup properties for bookmarks-dependend objects (when new events are added or properties are changed).
    /// This is the class which does actualy the work of parsing, constructing and converting to/from xml control hierarchies.
    /// </summary>
    public class CqwEventsPopupControl : VelverioControlsDesigner
    {
        /// <summary>
        /// Starts empty, so a load before SetDbFields adds no generated rows.
        /// </summary>
        private List<BookmarkDbField> m_listDbFields = new List<BookmarkDbField>();
        /// <summary>
        /// One entry per caption, in load order; the lookups below return the first entry whose
        /// name matches.
        /// </summary>
        private List<FieldNameLabel> m_listFieldsNamsLabels = new List<FieldNameLabel>();

        public CqwEventsPopupControl ()
        {
            
        }

        //----------------------------------------------------------------------------------------------------
        // Events

        public delegate void DataChangeEventHandler();

        public event DataChangeEventHandler OnDataChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected void RaiseOnDataChanged()
        {
            DataChangeEventHandler pHandler = OnDataChanged;
            if (pHandler != null)
                pHandler();
        }

        //----------------------------------------------------------------------------------------------------
        // Public Methods

        public void SetDbFields(List<BookmarkDbField> listDbFields)
        {
            // Keeps the caller's list itself rather than a copy, so later changes to it are seen
            // by the next load; a null list makes the fill step throw.
            m_listDbFields = listDbFields;
        }

        /// <summary>
        /// Clearing both the child controls and the pair list first keeps the lookups in step with
        /// what is shown; a null node yields only generated rows.
        /// </summary>
        public void LoadDialogFromXml(XmlNode xPopupDlgNode)
        {
            Controls.Clear();
            m_listFieldsNamsLabels.Clear();
            if (xPopupDlgNode != null)
                ParseDialogFromXml(xPopupDlgNode);
            FillMissingControls();
        }

        /// <summary>
        /// Appends one PopupControlsPair per entry, caption first and bound control second, which
        /// is the order ParseDialogFromXml reads back; an unbound caption is written alone.
        /// </summary>
        public void WriteDialogToXml(XmlNode xPopupDlgNode, XmlDocument xDoc)
        {
            XmlNode xPairNode = null;
            XmlAttribute xNameAttr = null;
            XmlNode xLabelNode = null;
            XmlNode xControlNode = null;
            Control pFieldControl = null;

            IsInDesignMode = false;

            foreach (FieldNameLabel pFieldLabel in m_listFieldsNamsLabels)
            {
                xPairNode = xDoc.CreateElement("PopupControlsPair");
                xNameAttr = xDoc.CreateAttribute("PopupControlsPairName");
                xNameAttr.InnerText = pFieldLabel.sFieldName;
                xPairNode.Attributes.Append(xNameAttr);

                xLabelNode = VelverioUtil.ControlToXml(xDoc, pFieldLabel.pFieldLabel);
                xPairNode.AppendChild(xLabelNode);

                // A caption whose Tag is null was loaded without a bound control, so only its
                // label is written.
                if (pFieldLabel.pFieldLabel.Tag != null)
                {
                    pFieldControl = (Control)pFieldLabel.pFieldLabel.Tag;
                    xControlNode = VelverioUtil.ControlToXml(xDoc, pFieldControl);
                    xPairNode.AppendChild(xControlNode);
                }
                xPopupDlgNode.AppendChild(xPairNode);
            }
        }

        /// <summary>
        /// Returns the bound control of the first pair with this name; this is null both for an
        /// unknown name and for an unbound caption.
        /// </summary>
        public Control FindControlByFieldName(string sFieldName)
        {
            foreach (FieldNameLabel pFieldLabel in m_listFieldsNamsLabels)
            {
                if (pFieldLabel.sFieldName == sFieldName)
                    return (Control)pFieldLabel.pFieldLabel.Tag;
            }
            return null;
        }

        /// <summary>
        /// Matches by reference against each caption's Tag and returns an empty string when nothing
        /// matches.
        /// </summary>
        public string GetFieldNameOfRelatedControl(Control pRelatedControl)
        {
            Control pFieldControl = null;

            foreach (FieldNameLabel pFieldLabel in m_listFieldsNamsLabels)
            {
                pFieldControl = (Control)pFieldLabel.pFieldLabel.Tag;
                if (pFieldControl == pRelatedControl)
                    return pFieldLabel.sFieldName;
            }
            return "";
        }

        //----------------------------------------------------------------------------------------------------
        // Protected Methods

        protected override void OnDesignerControlSelected(Control c)
        {
            // Marks in red the caption whose bound control is the selected one and resets every
            // other caption to the configured text colour, so only one caption is highlighted at a
            // time.
            foreach (FieldNameLabel pFieldLabel in m_listFieldsNamsLabels)
            {
                if (pFieldLabel.pFieldLabel.Tag == (object)c)
                    pFieldLabel.pFieldLabel.ForeColor = Color.Red;
                else
                    pFieldLabel.pFieldLabel.ForeColor = m_hAttributes.m_textColor;
            }
        }

        /// <summary>
        /// Returns the lowest control in an array of controls (Used to determine where to place the next control).
        /// </summary>
        protected Control GetLowestControl ()
        {
            // Stays null when there are no child controls, which the fill step treats as an empty
            // surface.
            Control cLowest = null;
            Control cCurrent = null;

            // Loop through all the elements in the collection
            foreach (Control c in this.Controls)
            {
                cCurrent = (Control) c;

                // If we have no lowest control, make the current control the lowest control
                if (cLowest == null)
                {
                    cLowest = cCurrent;
                }
                else // If we have a lower control make the current control the lowest control
                {
                    // The strict comparison keeps the earlier control on ties: with bottoms 30, 50
                    // and 50, the first control with bottom 50 is returned.
                    if (cCurrent.Bottom > cLowest.Bottom)
                    {
                        cLowest = cCurrent;
                    }
                }
            }
            return cLowest;
        }

        /// <summary>
        /// Fill control with controls for missing fields (the ones which have bShowInPopup == true and are not displayed in current popup control).
        /// </summary>
        protected void FillMissingControls ()
        {
            System.Windows.Forms.Label pNameLabel = null;
            System.Windows.Forms.Label pValueLabel = null;
            System.Windows.Forms.TextBox pValueTextBox = null;
            Point ptCurrLocation = new Point();
            Control cLowestControl = null;

            // New rows go 10 pixels below the lowest existing control, or at (10, 10) on an empty
            // surface.
            cLowestControl = GetLowestControl();
            if (cLowestControl == null)
                ptCurrLocation = new Point(10, 10);
            else
                ptCurrLocation = new Point(10, cLowestControl.Bottom + 10);

            foreach (BookmarkDbField pDbField in m_listDbFields)
            {
                if (pDbField.bShowInPopup == false)
                    continue;

                // check is control for this field already exists
                if (FindFieldNameLabel(pDbField.sFieldName) != null)
                    continue;

                // field name label
                pNameLabel = new System.Windows.Forms.Label();
                pNameLabel.Text = string.Format("{0} : ", CqwBookmarkUtil.GetFieldDisplayName(pDbField.sFieldName));
                pNameLabel.Location = ptCurrLocation;
                Controls.Add(pNameLabel);
                // Captions are registered under the raw field name, while their text shows the
                // display name.
                m_listFieldsNamsLabels.Add(new FieldNameLabel(pDbField.sFieldName, pNameLabel));
                RegisterChangeEvents(pNameLabel);

                // Manually entered fields get an editable text box; every other field gets a
                // read-only placeholder label.
                if (pDbField.bManuallyEntered)
                {
                    // value text box (for manual entry)
                    pValueTextBox = new System.Windows.Forms.TextBox();
                    pValueTextBox.MaxLength = 0; // We will not enforce one as there are dependencies on this class which we don't know.
                    Point ptValueLocation = new Point(pNameLabel.Right + 10, pNameLabel.Top);
                    pValueTextBox.Location = ptValueLocation;
                    pValueTextBox.KeyPress += new KeyPressEventHandler(this.OnTextBoxKeyPress);
                    Controls.Add(pValueTextBox);
                    RegisterChangeEvents(pValueTextBox);

                    pNameLabel.Tag = pValueTextBox;
                    pValueTextBox.Tag = pNameLabel;
                }
                else
                {
                    // value label (for dynamic: dependent entries)
                    pValueLabel = new System.Windows.Forms.Label();
                    pValueLabel.Text = string.Format("{0} info will appear here... ", CqwBookmarkUtil.GetFieldDisplayName(pDbField.sFieldName));
                    // The text is measured to size the placeholder label; the float width is
                    // truncated by the cast, so one pixel is added to avoid clipping the last
                    // character.
                    using (Graphics cg = pValueLabel.CreateGraphics())
                    {
                        SizeF szCurrText = cg.MeasureString(pValueLabel.Text, pValueLabel.Font);
                        pValueLabel.Width = (int)szCurrText.Width + 1;
                    }
                    pValueLabel.Left = pNameLabel.Right + 10;
                    pValueLabel.Top = pNameLabel.Top;
                    Controls.Add(pValueLabel);
                    RegisterChangeEvents(pValueLabel);

                    pNameLabel.Tag = pValueLabel;
                    pValueLabel.Tag = pNameLabel;
                }
                // The next row starts 10 pixels below this caption: a 23-pixel-high caption at
                // Y=10 puts the next row at Y=43.
                ptCurrLocation.Y = pNameLabel.Bottom + 10;
            }
        }

        /// <summary>
        /// Parse control hierarchy from xml tree.
        /// </summary>
        protected void ParseDialogFromXml (XmlNode xPopupDialogNode)
        {
            string sFieldName = "";
            System.Windows.Forms.Label pFieldNameLabel = null;
            Control pFieldControl = null;

            // Only direct PopupControlsPair children are read, in document order.
            XmlNodeList lstCtrlPairs = xPopupDialogNode.SelectNodes("PopupControlsPair");
            foreach (XmlNode xCtrlPair in lstCtrlPairs)
            {
                XPathNavigator navPair = xCtrlPair.CreateNavigator();
                // A pair without the name attribute gets an empty field name, which no real field
                // name will match during the fill step.
                if (navPair.MoveToAttribute("PopupControlsPairName", ""))
                    sFieldName = navPair.Value;
                else
                    sFieldName = "";

                // The caption is expected as the first child and the bound control as the second.
                // A pair with fewer than two children, or with an element name other than Label or
                // TextBox, gives a null control. A pair without a caption is skipped, and a caption
                // without a bound control is kept unbound.
                pFieldNameLabel = ParseControlFromXml(xCtrlPair.ChildNodes[0]) as System.Windows.Forms.Label;
                pFieldControl = ParseControlFromXml(xCtrlPair.ChildNodes[1]);
                if (pFieldNameLabel == null)
                    continue;

                // Change events are hooked before the controls are added, so placing them on the
                // surface can already raise OnDataChanged.
                RegisterChangeEvents(pFieldNameLabel);
                if (pFieldControl != null)
                    RegisterChangeEvents(pFieldControl);

                this.Controls.Add(pFieldNameLabel);
                if (pFieldControl != null)
                    this.Controls.Add(pFieldControl);

                // The pair is recorded even when unbound, so the fill step still treats this field
                // as present.
                m_listFieldsNamsLabels.Add(new FieldNameLabel(sFieldName, pFieldNameLabel));
                pFieldNameLabel.Tag = pFieldControl;
                if (pFieldControl != null)
                    pFieldControl.Tag = pFieldNameLabel;
            }
        }

        /// <summary>
        /// Only elements named Label or TextBox produce a control, each filled from the node's
        /// content; any other element name or a null node gives null.
        /// </summary>
        protected Control ParseControlFromXml(XmlNode xControlNode)
        {
            Control newControl;

            if (xControlNode == null)
                return null;

            if (xControlNode.Name == typeof(System.Windows.Forms.Label).Name)
            {
                System.Windows.Forms.Label newLabel = new System.Windows.Forms.Label();
                VelverioUtil.ControlFromXml(xControlNode, newLabel);
                newControl = newLabel;
            }
            else if (xControlNode.Name == typeof(System.Windows.Forms.TextBox).Name)
            {
                System.Windows.Forms.TextBox newTextBox = new System.Windows.Forms.TextBox();
                VelverioUtil.ControlFromXml(xControlNode, newTextBox);
                newControl = newTextBox;
            }
            else
            {
                newControl = null;
            }
            return newControl;
        }

        /// <summary>
        /// Same first-match rule as FindControlByFieldName, but returns the caption rather than the
        /// bound control.
        /// </summary>
        protected System.Windows.Forms.Label FindFieldNameLabel(string sFieldName)
        {
            System.Windows.Forms.Label pFieldNameLabel = null;

            foreach (FieldNameLabel pFieldLabel in m_listFieldsNamsLabels)
            {
                if (pFieldLabel.sFieldName == sFieldName)
                {
                    pFieldNameLabel = pFieldLabel.pFieldLabel;
                    return pFieldNameLabel;
                }
            }
            return null;
        }

        /// <summary>
        /// Each call adds another pair of handlers, so a control registered twice would raise
        /// OnDataChanged twice per change.
        /// </summary>
        protected void RegisterChangeEvents(Control pControlToRegister)
        {
            pControlToRegister.SizeChanged += new EventHandler(this.OnDesignerControlChanged);
            pControlToRegister.LocationChanged += new EventHandler(this.OnDesignerControlChanged);
        }

        //----------------------------------------------------------------------------------------------------
        // Event Handlers

        protected void OnDesignerControlChanged(object sender, System.EventArgs e)
        {
            // Size and location changes of registered controls are reported to subscribers without
            // saying which control changed.
            RaiseOnDataChanged();
        }

        protected void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox pTextBox = null;

            pTextBox = (TextBox)sender;
        }

        //----------------------------------------------------------------------------------------------------
        // Nested Types

        private class FieldNameLabel
        {
            public string sFieldName;
            public System.Windows.Forms.Label pFieldLabel;

            public FieldNameLabel(string sName, System.Windows.Forms.Label pLabel)
            {
                sFieldName = sName;
                pFieldLabel = pLabel;
            }
        }
    }
}
