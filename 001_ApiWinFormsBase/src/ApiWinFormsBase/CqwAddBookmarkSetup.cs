/*
 * Builds a fixed-size modal dialog around a CqwEventsPopupControl, loaded from the PopupDialog
 * element of the bookmark settings document it is given. The constructor lays out the control and
 * the OK and Cancel buttons, then gives the control the field list and the stored layout, and only
 * then turns on design mode. OK replaces the content of the PopupDialog element with what the
 * control writes. The document is edited in place, so the caller sees the change through its own
 * reference. Cancel leaves the document as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The popup designer of the bookmark database configuration: the fields shown in the popup
    /// of a new bookmark, placed in design mode; OK writes them into the PopupDialog element of the
    /// bookmark settings it was given (saved with the configuration).
    /// </summary>
    public class CqwAddBookmarkSetup : VelverioWinForm
    {
        private CqwEventsPopupControl m_PopupControl;
        private VelverioShadeButton m_btnOk;
        private VelverioShadeButton m_btnCancel;
        /// <summary>
        /// This is the caller's document, not a copy; OnButtonOk writes into it directly.
        /// </summary>
        private XmlDocument m_xSettingsDoc;

        public CqwAddBookmarkSetup(VelverioAttributes hAttributes, string sDlgDescription, XmlDocument xBookmarkSettingsDoc,
                                   List<BookmarkDbField> pListOfBookmarkFields) : base(hAttributes)
        {
            m_xSettingsDoc = xBookmarkSettingsDoc;
            m_PopupControl = new CqwEventsPopupControl();
            m_btnOk = new VelverioShadeButton();
            m_btnCancel = new VelverioShadeButton();
            m_PopupControl.Location = new Point(8, 8);
            m_PopupControl.Size = new Size(420, 300);
            m_PopupControl.BorderStyle = BorderStyle.FixedSingle;
            m_btnOk.Text = "OK";
            m_btnOk.Location = new Point(272, 316);
            m_btnOk.Name = "m_btnOk";
            m_btnOk.Click += new EventHandler(OnButtonOk);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Location = new Point(353, 316);
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.Click += new EventHandler(OnButtonCancel);
            ClientSize = new Size(436, 348);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Controls.Add(m_PopupControl);
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);
            SetDialogHeader(CqwStringTable.LoadString("IDS_EVENTS_POPUP"), sDlgDescription);

            // The fields are set before LoadDialogFromXml runs. When the settings have no
            // PopupDialog element yet, SelectSingleNode returns null and the control receives that
            // null.
            m_PopupControl.SetDbFields(pListOfBookmarkFields);
            m_PopupControl.LoadDialogFromXml(m_xSettingsDoc.DocumentElement.SelectSingleNode("PopupDialog"));
            m_PopupControl.IsInDesignMode = true;
        }

        private void OnButtonOk(object sender, EventArgs e)
        {
            XmlNode xPopup = m_xSettingsDoc.DocumentElement.SelectSingleNode("PopupDialog");
            // A missing PopupDialog element is created and appended to the root, so the write
            // below always has a target.
            if (xPopup == null)
                xPopup = m_xSettingsDoc.DocumentElement.AppendChild(m_xSettingsDoc.CreateElement("PopupDialog"));
            // RemoveAll clears the old children and attributes, so the control writes into an
            // empty element instead of adding to the previous layout.
            xPopup.RemoveAll();
            m_PopupControl.WriteDialogToXml(xPopup, m_xSettingsDoc);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnButtonCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
