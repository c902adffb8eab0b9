/*
 * Shows one bookmark in a popup laid out from the PopupDialog node of the bookmark settings
 * string, with its snapshots in a strip and every field listed in a details panel. On load, the
 * saved size and place are read from the current user's registry when asked, the layout is built
 * and FillBookmark fills it. EditBookmark switches to edit mode and shows the form modally. In
 * edit mode OK checks the required fields, builds the modified XML and passes it with the bookmark
 * ID to OnBookmarkModified before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The events popup: a bookmark shown in the layout that the bookmark settings keep
	/// (PopupDialog), its snapshots above, and its full details beside; in edit mode the manually
	/// entered fields can be filled in and OK raises OnBookmarkModified. The popup's size and
	/// place are kept in the registry when asked.
	/// </summary>
	public partial class CqwEventsPopupDialog
	{
		private const string RegistryKey = @"Software\ApiWinFormsBase\EventsPopupDialog";

		public unsafe CqwEventsPopupDialog(CqRecorder* pRecorder, VelverioAttributes hAttributes, string sBookmarkSettings, List<BookmarkDbField> listOfDbFields, bool bLoadLocationFromRegistry)
			: base(pRecorder, hAttributes)
		{
			m_sBookmarkSettings = sBookmarkSettings;
			// A null field list becomes an empty one, so FillBookmark and the popup control always
			// get a list.
			m_ListOfDbFields = listOfDbFields ?? new List<BookmarkDbField>();
			m_bLoadLocationFromRegistry = bLoadLocationFromRegistry;
			m_bEnableFullDetailsView = true;
			m_AppendedBookmarks = new List<BookmarkToPopup>();
			InitializeComponent();
			CreateTimers();
			if (m_pictureSlideLeft.Image != null && m_pictureSlideRight.Image != null)
			{
				CreateBitmaps();
			}
			this.Load += new EventHandler(OnFormLoad);
		}

		/// <summary>Shows the bookmark modally for its manually entered fields to be filled in; OK raises OnBookmarkModified.</summary>
		public void EditBookmark(string sBookmarkId, string sBookmarkToEdit, IWin32Window iOwner)
		{
			m_sBookmarkID = sBookmarkId;
			m_sBookmarkXml = sBookmarkToEdit;
			m_bEditMode = true;
			ShowDialog(iOwner);
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			if (m_bLoadLocationFromRegistry)
			{
				LoadSizeAndLocationFromRegistry();
			}
			XmlDocument xSettings = new XmlDocument();
			// A null or empty settings string is replaced by an empty root element, so LoadXml
			// does not fail on it and SelectSingleNode below finds no PopupDialog node.
			xSettings.LoadXml(string.IsNullOrEmpty(m_sBookmarkSettings) ? "<BookmarkSettings/>" : m_sBookmarkSettings);
			m_PopupControl.SetDbFields(m_ListOfDbFields);
			m_PopupControl.LoadDialogFromXml(xSettings.DocumentElement.SelectSingleNode("PopupDialog"));
			m_PopupControl.IsInDesignMode = false;
			FillBookmark();
			m_radioPopupDialogMode.Checked = true;
			m_radioFullDetailsMode.Enabled = m_bEnableFullDetailsView;
			OnButtonDialogMode(this, EventArgs.Empty);
			SetDialogLayout();
		}

		/// <summary>The bookmark's values go into the popup's controls (text boxes only for the fields entered by hand in edit mode), its snapshots into the strip and all its fields into the details.</summary>
		private void FillBookmark()
		{
			// The bookmark XML is parsed, the bookmark inside it is found, and its parsed form
			// feeds all three fillings below.
			XmlNode xBookmark = CqwBookmarkUtil.ParseBookmark(CqwBookmarkUtil.FindBookmarkInXml(LoadXml(m_sBookmarkXml)).DocumentElement);
			foreach (BookmarkDbField pField in m_ListOfDbFields)
			{
				Control pControl = m_PopupControl.FindControlByFieldName(pField.sFieldName);
				if (pControl == null)
				{
					continue;
				}
				XmlNode xValue = xBookmark.SelectSingleNode(pField.sFieldName);
				pControl.Text = xValue == null ? "" : xValue.InnerText;
				TextBox pTextBox = pControl as TextBox;
				if (pTextBox != null)
				{
					// A text box is writable only in edit mode and only for a field marked as
					// entered by hand; other controls just get their text.
					pTextBox.ReadOnly = !(m_bEditMode && pField.bManuallyEntered);
				}
			}
			int nLeft = 0;
			foreach (BookmarkSnapshot pSnapshot in CqwBookmarkUtil.GetBookmarkSnapshots(xBookmark.OuterXml))
			{
				Bitmap bmp = VelverioImageResources.ConvertBytesArrayToBitmap(pSnapshot.ImageBytes);
				// Each snapshot's data is released right after its bitmap is made, even when the
				// bitmap comes out null.
				pSnapshot.DestroyBookmarkSnapshot();
				if (bmp == null)
				{
					continue;
				}
				PictureBox pPicture = new PictureBox();
				pPicture.Size = new Size(120, 90);
				pPicture.Location = new Point(nLeft, 0);
				pPicture.BackgroundImage = bmp;
				pPicture.BackgroundImageLayout = ImageLayout.Stretch;
				m_SnapshotsPanel.Controls.Add(pPicture);
				// Pictures run left to right at 120 by 90 with a 5 pixel gap: the first at 0, the
				// second at 125, the third at 250.
				nLeft = pPicture.Right + 5;
			}
			m_SnapshotsPanel.Visible = m_SnapshotsPanel.Controls.Count != 0;
			// With no snapshots the strip is hidden and given no height, so it takes no space in
			// the layout.
			m_SnapshotsPanel.Height = m_SnapshotsPanel.Visible ? 90 : 0;
			int nTop = 5;
			foreach (XmlNode xField in xBookmark.ChildNodes)
			{
				// Text and other non-element nodes, and the snapshot elements, are left out of the
				// details list.
				if (xField.NodeType != XmlNodeType.Element || xField.Name == "BookmarkSnapshot")
				{
					continue;
				}
				Label pLabel = new Label();
				pLabel.AutoSize = true;
				pLabel.Location = new Point(5, nTop);
				pLabel.Text = CqwBookmarkUtil.GetFieldDisplayName(xField.Name) + " : " + xField.InnerText;
				m_FullDetailsPanel.Controls.Add(pLabel);
				nTop = pLabel.Bottom + 3;
			}
		}

		private static XmlDocument LoadXml(string sXml)
		{
			XmlDocument xDoc = new XmlDocument();
			xDoc.LoadXml(sXml);
			return xDoc;
		}

		private void OnButtonOk(object sender, EventArgs e)
		{
			// Outside edit mode, OK only closes the form with OK; nothing is checked or raised.
			if (m_bEditMode)
			{
				if (AreAnyMustFieldsEmpty())
				{
					VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_MUST_FIELDS_EMPTY"), CqwStringTable.LoadString("IDS_EVENTS_POPUP"),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
					return;
				}
				m_sModifiedXml = CreateModifiedXml();
				// The handler is copied before the null check so that an unsubscribe between the
				// check and the call cannot leave it null.
				BookmarkModifiedEventHandler handler = OnBookmarkModified;
				if (handler != null)
				{
					handler(m_sBookmarkID, m_sModifiedXml);
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnButtonCancel(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnPostSettingsDeactivated(e_CQ_RESULT eResult)
		{
			OnDeactivateEx(eResult);
		}

		public override void OnDeactivateEx(e_CQ_RESULT eResult)
		{
			Close();
		}

		public virtual void OnActivate(e_CQ_RESULT eResult)
		{
		}

		public virtual unsafe void OnReplyGetBookmarkSettings(e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null && pMoreInfo->pszXml != null)
			{
				m_sBookmarkSettings = new string(pMoreInfo->pszXml);
			}
		}

		private void SaveSizeAndLocationToRegistry(Point ptLocation, Size size)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
			{
				key.SetValue("Left", ptLocation.X);
				key.SetValue("Top", ptLocation.Y);
				key.SetValue("Width", size.Width);
				key.SetValue("Height", size.Height);
			}
		}

		private void LoadSizeAndLocationFromRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
			{
				// Nothing is applied when the key is missing or holds no Width, so the form keeps
				// its default start position.
				if (key == null || key.GetValue("Width") == null)
				{
					return;
				}
				StartPosition = FormStartPosition.Manual;
				// The values are cast straight to int, the type SaveSizeAndLocationToRegistry
				// writes; StartPosition is set to Manual first so that the location is used.
				DesktopLocation = new Point((int)key.GetValue("Left"), (int)key.GetValue("Top"));
				Size = new Size((int)key.GetValue("Width"), (int)key.GetValue("Height"));
			}
		}
	}
}
