/*
 * The global alias lets any file in the project call BookmarkDbFieldType by the name
 * e_QS_BookmarkDbFieldType. The constructor builds the form, creates empty field lists and sets
 * the flag to fetch the configuration. When the accessibility reply arrives, the wait box closes.
 * Then either the dialog shows a message and closes, or the fields are loaded from XML and the
 * modified state is reset. Add, Edit and Delete go through EditField, which opens
 * CqwNewBookmarkFieldInput on the database named in the settings, or on the site's own, and
 * returns the edited field or null. The list and popup designers edit m_xDocument in place and
 * mark the form modified only on OK.
 */
global using e_QS_BookmarkDbFieldType = BookmarkDbFieldType;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// The rest of the bookmark database configuration dialog: it opens the settings, the bookmark
    /// database and its configuration, checks that the database is accessible and lists its fields;
    /// Add/Edit/Delete change the fields (through CqwNewBookmarkFieldInput), the list and popup
    /// designers change the bookmark settings; OK writes the configuration and the settings.
    /// </summary>
    public partial class CqwBookmarkDatabaseConfiguration
    {
        public unsafe CqwBookmarkDatabaseConfiguration(CqRecorder* pRecorder, VelverioAttributes hAttributes) :
            base(pRecorder, hAttributes, CqwStringTable.LoadString("IDS_EVENTS_DB_CONFIG"))
        {
            // If building the form throws, the partly built form is disposed before the exception
            // is rethrown.
            try
            {
                InitializeComponent();
                m_aDbFields = new List<BookmarkDbField>();
                m_aInitialIndexes = new List<BookmarkDbField>();
                m_bGetBookmarkDbConfig = true;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>The reply of the accessibility check, on the UI thread: the fields are listed once the database answers.</summary>
        private void OnPostIsBookmarkDbAccessible(e_CQ_RESULT eResult)
        {
            StopWaitBox();
            // On failure the dialog shows a message and closes, and the field list is left
            // untouched.
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
            {
                VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_DB_NOT_ACCESSIBLE"),
                                    CqwStringTable.LoadString("IDS_EVENTS_DB_CONFIG"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                CloseDialog();
                return;
            }
            m_bEnableDbConfig = true;
            // The list and the initial-index list are cleared before loading, so a repeated reply
            // does not add entries twice. DropModification then makes the freshly loaded state
            // count as unmodified.
            m_DbFieldsList.Items.Clear();
            m_aInitialIndexes.Clear();
            LoadFieldsFromXml();
            DropModification();
            SetButtonsState();
        }

        /// <summary>Opens the field editor over this dialog's database; the field it returns on OK.</summary>
        private unsafe BookmarkDbField EditField(BookmarkDbField pField)
        {
            e_QS_SiteType eSiteType;
            s_QS_SiteID siteID;
            // The BookmarkDatabase entry of the settings decides the site. When that read returns
            // false, this dialog's own site type and ID are used instead.
            if (!CqwBookmarkUtil.ReadBookmarkDbFromSettings(m_xDocument.OuterXml, &eSiteType, &siteID, null, null))
            {
                eSiteType = (e_QS_SiteType)m_siteParams.eSiteType;
                m_siteParams.siteID.Extract((IntPtr)(&siteID), sizeof(s_QS_SiteID));
            }
            // The copies are needed because a local whose address was taken with & cannot be
            // captured by the anonymous delegate below.
            e_QS_SiteType eDbSiteType = eSiteType;
            s_QS_SiteID dbSiteID = siteID;
            BookmarkDbField pResult = null;
            m_pNewBookmarkFieldInput = new CqwNewBookmarkFieldInput(m_pRecorder, m_hAttributes, m_aDbFields, pField);
            try
            {
                // Activate runs on Shown, so the editor's window exists before it opens its
                // database.
                m_pNewBookmarkFieldInput.Shown += delegate { m_pNewBookmarkFieldInput.Activate(eDbSiteType, dbSiteID); };
                if (m_pNewBookmarkFieldInput.ShowDialog(this) == DialogResult.OK)
                {
                    pResult = m_pNewBookmarkFieldInput.DbField;
                }
            }
            finally
            {
                // The reference is cleared even when ShowDialog throws.
                m_pNewBookmarkFieldInput = null;
            }
            return pResult;
        }

        private void OnButtonAdd(object sender, EventArgs e)
        {
            BookmarkDbField pField = EditField(null);
            // A null result means the editor did not return OK, so nothing changes.
            if (pField == null)
                return;
            // The new field is stored in m_aDbFields, in a list view item created by AddItem, and
            // through AddFieldToList; the new item is then selected.
            m_aDbFields.Add(pField);
            ListViewItem pItem = AddItem(pField);
            AddFieldToList(pField);
            pItem.Selected = true;
            DataHasBeenModified(false);
            SetButtonsState();
        }

        private void OnButtonEdit(object sender, EventArgs e)
        {
            if (m_DbFieldsList.SelectedItems.Count == 0)
                return;
            ListViewItem pItem = m_DbFieldsList.SelectedItems[0];
            BookmarkDbField pOld = (BookmarkDbField)pItem.Tag;
            // While the editor is open, m_aDbFields is replaced by a copy without the edited
            // field, so the editor sees every field except this one. The finally block restores
            // the full list even when an exception is thrown.
            List<BookmarkDbField> aOthers = m_aDbFields;
            m_aDbFields = new List<BookmarkDbField>(aOthers);
            m_aDbFields.Remove(pOld);
            BookmarkDbField pField;
            try
            {
                pField = EditField(pOld);
            }
            finally
            {
                m_aDbFields = aOthers;
            }
            if (pField == null)
                return;
            // The old field object is replaced at its own position, so the field order is kept;
            // the item's tag and text are updated to match.
            m_aDbFields[m_aDbFields.IndexOf(pOld)] = pField;
            pItem.Tag = pField;
            SetItemInfo(pItem);
            // A renamed field, or one no longer shown in the popup, is removed from the popup
            // dialog under its old definition.
            if (pField.sFieldName != pOld.sFieldName || !pField.bShowInPopup)
                RemoveFieldFromPopupDialog(pOld);
            DataHasBeenModified(false);
        }

        private void OnButtonDelete(object sender, EventArgs e)
        {
            if (m_DbFieldsList.SelectedItems.Count == 0)
                return;
            ListViewItem pItem = m_DbFieldsList.SelectedItems[0];
            BookmarkDbField pField = (BookmarkDbField)pItem.Tag;
            m_aDbFields.Remove(pField);
            m_DbFieldsList.Items.Remove(pItem);
            // A deleted field is also removed from the popup dialog and from the queries, as well
            // as from the list.
            RemoveFieldFromPopupDialog(pField);
            RemoveFieldFromQueries(pField);
            DataHasBeenModified(false);
            SetButtonsState();
        }

        private unsafe void OnButtonListDesigner(object sender, EventArgs e)
        {
            // The designer receives m_xDocument and edits it directly. OK only marks the form
            // modified, and the reference is cleared after the dialog closes.
            m_pBookmarkListFieldsSelection = new CqwBookmarkListFieldsSelection(m_pRecorder, m_hAttributes,
                GetDialogDescription(), m_xDocument, m_aDbFields);
            try
            {
                if (m_pBookmarkListFieldsSelection.ShowDialog(this) == DialogResult.OK)
                    DataHasBeenModified(false);
            }
            finally
            {
                m_pBookmarkListFieldsSelection = null;
            }
        }

        private unsafe void OnButtonPopupDesigner(object sender, EventArgs e)
        {
            // This works the same way as the list designer: the popup setup writes its PopupDialog
            // element into m_xDocument.
            m_pBookmarkPopupSetup = new CqwAddBookmarkSetup(m_hAttributes, GetDialogDescription(), m_xDocument, m_aDbFields);
            try
            {
                if (m_pBookmarkPopupSetup.ShowDialog(this) == DialogResult.OK)
                    DataHasBeenModified(false);
            }
            finally
            {
                m_pBookmarkPopupSetup = null;
            }
        }

        private string GetDialogDescription()
        {
            // Without site parameters the description is an empty string.
            return m_siteParams == null ? "" : m_siteParams.siteName;
        }
    }
}
