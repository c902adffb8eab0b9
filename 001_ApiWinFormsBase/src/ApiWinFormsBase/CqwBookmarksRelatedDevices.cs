/*
 * Shows one check box for whether new bookmarks add related devices, and keeps its state in the
 * bookmark settings XML under RelatedDevices/AddRelatedDevices as the text "True" or "False". When
 * the base dialog reports that the settings were read, the box is set from that node and the
 * modified mark is dropped; if the read fails, the dialog closes. Saving writes the node, creating
 * either element when it is absent, and then hands over to the base record request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The related-devices setting of the bookmark settings hub: whether a new bookmark carries
    /// the devices related to its device (the bookmarks' RelatedDevices field), kept as
    /// RelatedDevices/AddRelatedDevices in the bookmark settings; OK saves it.
    /// </summary>
    public class CqwBookmarksRelatedDevices : CqwBookmarkSettingsDialog
    {
        private CheckBox m_chkAddRelatedDevices;
        private VelverioShadeButton m_btnOk;
        private VelverioShadeButton m_btnCancel;

        public unsafe CqwBookmarksRelatedDevices(CqRecorder* pRecorder, VelverioAttributes hAttributes) :
            base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_EVENTS_RELATED_DEVICES"))
        {
            m_chkAddRelatedDevices = new CheckBox { Name = "m_chkAddRelatedDevices", Location = new Point(12, 12), AutoSize = true,
                                                    Text = CqwStringTable.LoadString("IDS_ADD_RELATED_DEVICES") };
            m_btnOk = new VelverioShadeButton { Name = "m_btnOk", Text = "OK", Location = new Point(60, 48) };
            m_btnCancel = new VelverioShadeButton { Name = "m_btnCancel", Text = "Cancel", Location = new Point(140, 48) };
            // Every toggle marks the data modified, including one caused by loading the value,
            // which is why activation drops the mark afterwards.
            m_chkAddRelatedDevices.CheckedChanged += delegate { DataHasBeenModified(false); };
            m_btnOk.Click += new EventHandler(OnButtonOk);
            m_btnCancel.Click += new EventHandler(OnButtonCancel);
            ClientSize = new Size(230, 84);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { m_chkAddRelatedDevices, m_btnOk, m_btnCancel });
        }

        protected override void OnActivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
            {
                CloseDialog();
                return;
            }
            XmlNode xNode = m_xDocument.DocumentElement.SelectSingleNode("RelatedDevices/AddRelatedDevices");
            // Only the exact text "True" checks the box; a missing node, "true" or any other text
            // leaves it unchecked.
            m_chkAddRelatedDevices.Checked = xNode != null && xNode.InnerText == "True";
            // Setting Checked above may have fired CheckedChanged; dropping the mark here keeps a
            // freshly loaded value from counting as an edit.
            DropModification();
        }

        protected override void OnDeactivateBookmarkSettingsDialog(e_CQ_RESULT eResult)
        {
            Close();
        }

        protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
        {
            // Both levels are created on demand, so a settings document without RelatedDevices
            // gains it here; the document is changed before the base request runs.
            XmlNode xRelated = m_xDocument.DocumentElement.SelectSingleNode("RelatedDevices")
                               ?? m_xDocument.DocumentElement.AppendChild(m_xDocument.CreateElement("RelatedDevices"));
            XmlNode xAdd = xRelated.SelectSingleNode("AddRelatedDevices") ?? xRelated.AppendChild(m_xDocument.CreateElement("AddRelatedDevices"));
            xAdd.InnerText = m_chkAddRelatedDevices.Checked ? "True" : "False";
            return base.RequestSetRecord(bPreviousRecord, eSetRequest);
        }
    }
}
