/*
 * Reads the bookmark reaction settings from the XML settings document into the dialog's controls,
 * and handles changes to those controls. LoadData takes each setting from the root element and
 * leaves a control as it is when its element is missing or its value is out of range. The handlers
 * either re-lay out the text panel or update the state of the group they govern and then mark the
 * settings modified.
 */
using System;
using System.Xml;

namespace ApiWinFormsBase
{
	/// <summary>How a bookmark's arrival is shown: the add form and the popup, each shown or suppressed.</summary>
	[Flags]
	public enum CQW_BOOKMARK_MESSAGE_FLAGS : uint
	{
		/// <summary>
		/// The values are powers of two, so they combine with bitwise OR; each pair gives a display
		/// choice and a suppress choice for one of the two views.
		/// </summary>
		eDISPLAY_ADD_FORM = 1,
		eSUPPRESS_ADD_FORM = 2,
		eDISPLAY_POPUP = 4,
		eSUPPRESS_POPUP = 8
	}

	/// <summary>
	/// Reading the reaction settings back (the inverse of SaveData) and the controls' handlers:
	/// each change marks the settings modified and updates the groups it governs.
	/// </summary>
	public unsafe partial class CqwBookmarkReactionSetup
	{
		private void LoadData()
		{
			XmlNode xRoot = m_xDocument.DocumentElement;
			XmlNode xType = xRoot.SelectSingleNode("BookmarkNotificationType");
			// A missing BookmarkNotificationType element means eDoNothing; the number in the
			// element is cast to the enum, so a value matching none of the four compared below
			// leaves all four radio buttons unchecked.
			BookmarkReaction eType = xType == null ? BookmarkReaction.eDoNothing : (BookmarkReaction)Convert.ToInt32(xType.InnerText);
			m_radioDontDisplay.Checked = eType == BookmarkReaction.eDoNothing;
			m_radioDisplayPopup.Checked = eType == BookmarkReaction.eDisplayFadingDialog;
			m_radioDisplayList.Checked = eType == BookmarkReaction.eDisplayList;
			m_radioDisplayAddForm.Checked = eType == BookmarkReaction.eDisplayPopupDialog;
			XmlNode xTime = xRoot.SelectSingleNode("TimeToDisplayBookmark");
			if (xTime != null)
			{
				// The combo is set only when the element exists; otherwise it keeps its current
				// selection.
				m_comboDisplayTime.SelectedIndex = TimeToIndex(Convert.ToInt32(xTime.InnerText));
			}
			m_chkDisplayTextOnVideo.Checked = CqwBookmarkUtil.IsDisplayTextDefinedInSettings(xRoot.OuterXml);
			XmlNode xDuration = xRoot.SelectSingleNode("TimeToDisplayBookmarkTextOnVideo");
			if (xDuration != null)
			{
				// The stored duration in seconds is added to today's midnight so it fits the time
				// picker, e.g. 90 becomes 00:01:30 today; a value outside MinDate..MaxDate is
				// skipped, because assigning it to Value would throw.
				DateTime dtToday = DateTime.Now.Date;
				DateTime dtTime = dtToday.AddSeconds(Convert.ToUInt32(xDuration.InnerText));
				if (dtTime >= m_pickerTime.MinDate && dtTime <= m_pickerTime.MaxDate)
				{
					m_pickerTime.Value = dtTime;
				}
			}
			bool bBorder = CqwBookmarkUtil.IsBorderAroundTextDefinedInSettings(xRoot.OuterXml);
			// Both radio buttons are set explicitly so that exactly one is checked, whatever their
			// previous state.
			m_radioDisplayBorder.Checked = bBorder;
			m_radioDontDisplayBorder.Checked = !bBorder;
			foreach (FieldAlignment pField in m_aFieldAlignments)
			{
				// Each alignment slot shows its stored field through its display name; an empty
				// name, or a display name not among the combo's items (IndexOf gives -1), selects
				// the first item.
				string sFieldName = CqwBookmarkUtil.GetFieldNameForTextOnVideo(xRoot.OuterXml, pField.eAlignment);
				int nIndex = string.IsNullOrEmpty(sFieldName) ? 0 : pField.pRelatedCombo.Items.IndexOf(Module1.GetBookmarkFieldDisplayName(sFieldName));
				pField.pRelatedCombo.SelectedIndex = nIndex < 0 ? 0 : nIndex;
			}
		}

		/// <summary>
		/// Border changes only mark the data modified; the three video size radios only re-lay out
		/// the text panel and do not mark anything.
		/// </summary>
		private void OnRadioDontDisplayBorder(object sender, EventArgs e) { DataHasBeenModified(false); }
		private void OnRadioDisplayBorder(object sender, EventArgs e) { DataHasBeenModified(false); }
		private void OnRadioSmallVideo(object sender, EventArgs e) { SetTextPanelLayout(); }
		private void OnRadioMediumVideo(object sender, EventArgs e) { SetTextPanelLayout(); }
		private void OnRadioBigVideo(object sender, EventArgs e) { SetTextPanelLayout(); }

		private void OnCheckDisplayTextOnVideo(object sender, EventArgs e)
		{
			// The text group is enabled or disabled before the change is recorded.
			SetTextGroupState();
			DataHasBeenModified(false);
		}

		private void OnCheckDisplayBookmarkList(object sender, EventArgs e) { OnNotificationChanged(); }
		private void OnCheckDisplayAddBookmarkDialog(object sender, EventArgs e) { OnNotificationChanged(); }
		private void OnCheckDontDisplayBookmarkNotification(object sender, EventArgs e) { OnNotificationChanged(); }
		private void OnCheckDisplayBookmarkNotification(object sender, EventArgs e) { OnNotificationChanged(); }

		/// <summary>
		/// All four notification controls share this step: it refreshes the notification group's
		/// state and then marks the settings modified with false.
		/// </summary>
		private void OnNotificationChanged()
		{
			SetNotificationGroupState();
			DataHasBeenModified(false);
		}
	}
}
