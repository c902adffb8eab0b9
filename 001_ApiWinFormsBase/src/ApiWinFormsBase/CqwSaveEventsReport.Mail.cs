/*
 * Builds the events report dialog and mails it. The constructor keeps the bookmarks XML and
 * database fields, collapses the mail group to zero height after recording its full height, and
 * sets a 10 ms timer for OnSlideTimerTick. The alarm distribution reply stores the info block that
 * later supplies the sender, SMTP server and port. OnButtonSendMail turns that block, the address
 * boxes, the editor's text and every snapshot picture into one MailMessage and sends it
 * asynchronously. While a send is under way, m_pMailClient stays set and further sends are
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The report's construction, its mail settings (the alarm distribution's mail server, read as
	/// the dialog's record) and the mail send: the report text with the bookmarks' snapshots attached,
	/// to the To, Cc and Bcc addresses.
	/// </summary>
	public unsafe partial class CqwSaveEventsReport
	{
		public CqwSaveEventsReport(CqRecorder* pRecorder, VelverioAttributes hAttributes, string sBookmarksXml, List<BookmarkDbField> listOfDbFields)
			: base(pRecorder, false, true, hAttributes, CqwStringTable.LoadString("IDS_SAVE_EVENTS_REPORT"))
		{
			m_sBookmarksXml = sBookmarksXml;
			m_ListOfDbFields = listOfDbFields;
			InitializeComponent();
			// The full height is recorded before the group is collapsed to 0, because the designer
			// height is lost once it is overwritten.
			m_nInitialMailGroupHeight = m_grpMail.Height;
			m_grpMail.Height = 0;
			m_pSlideTimer = new Timer();
			m_pSlideTimer.Interval = 10;
			m_pSlideTimer.Tick += new EventHandler(OnSlideTimerTick);
			this.Load += new EventHandler(OnFormLoad);
			LoadBookmarks();
		}

		/// <summary>The report's text, as the editor holds it.</summary>
		public string ReportText
		{
			// This expects a RichTextBox somewhere under the editor; the search goes depth first
			// and takes the first one it finds.
			get { return FindRichTextBox(m_TextEditor).Text; }
		}

		private static RichTextBox FindRichTextBox(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				// The search checks the child itself first and then its descendants, so a
				// RichTextBox nested at any depth is found.
				RichTextBox rtb = c as RichTextBox ?? FindRichTextBox(c);
				if (rtb != null)
					return rtb;
			}
			return null;
		}

		public override void OnReplyGetAlarmDistribution(e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmDistribution* pMoreInfo)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED && pMoreInfo != null)
			{
				// The earlier reply's block is handed to Module1.qna before the pointer is
				// replaced. A failed or empty reply keeps the earlier block.
				if (m_pMoreInfoGetAlarmDistribution != null)
				{
					Module1.qna(m_pRecorder, 5910u, (void*)m_pMoreInfoGetAlarmDistribution);
				}
				m_pMoreInfoGetAlarmDistribution = pMoreInfo;
			}
			// OnGetRecord gets the result on failure as well as on success.
			OnGetRecord(eResult);
		}

		/// <summary>Sends the report through the alarm distribution's mail server; OnMailSent tells the outcome.</summary>
		private void OnButtonSendMail(object sender, EventArgs e)
		{
			// A send is refused when there is no server info yet, or when m_pMailClient shows that
			// a send is already in progress.
			if (m_pMoreInfoGetAlarmDistribution == null || m_pMoreInfoGetAlarmDistribution->pszSmtpServer == null || m_pMailClient != null)
			{
				return;
			}
			MailMessage message;
			try
			{
				message = new MailMessage();
				message.From = new MailAddress(new string(m_pMoreInfoGetAlarmDistribution->pszSender));
				AddAddresses(message.To, m_txtTo.Text);
				AddAddresses(message.CC, m_txtCc.Text);
				AddAddresses(message.Bcc, m_txtBcc.Text);
			}
			catch (FormatException)
			{
				OnSendMail(e_CQ_RESULT.eCQ_ERROR);
				return;
			}
			// If every address box is empty after splitting and trimming, the send is refused.
			if (message.To.Count + message.CC.Count + message.Bcc.Count == 0)
			{
				OnSendMail(e_CQ_RESULT.eCQ_ERROR);
				return;
			}
			message.Subject = m_txtSubject.Text;
			message.Body = ReportText;
			int nSnapshot = 0;
			foreach (Control c in m_PicturesPanel.Controls)
			{
				PictureBox picture = c as PictureBox;
				// Only picture boxes that have a background image are attached; they are numbered
				// from 1 in panel order, so two pictures give Snapshot1.jpg and Snapshot2.jpg.
				if (picture != null && picture.BackgroundImage != null)
				{
					System.IO.MemoryStream stream = new System.IO.MemoryStream();
					picture.BackgroundImage.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
					// The stream is rewound after Save so the attachment reads the JPEG from its
					// first byte.
					stream.Position = 0;
					message.Attachments.Add(new Attachment(stream, string.Format("Snapshot{0}.jpg", ++nSnapshot), "image/jpeg"));
				}
			}
			m_pMailClient = new SmtpClient(new string(m_pMoreInfoGetAlarmDistribution->pszSmtpServer), m_pMoreInfoGetAlarmDistribution->nSmtpPort);
			m_pMailClient.SendCompleted += new SendCompletedEventHandler(OnMailSent);
			StartWaitBox(VelverioWaitBox.Kind.WB_SETDATA);
			// The wait box opens before SendAsync, so OnMailSent sees it open.
			m_pMailClient.SendAsync(message, null);
		}

		private static void AddAddresses(MailAddressCollection addresses, string sAddresses)
		{
			foreach (string sAddress in sAddresses.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (sAddress.Trim().Length != 0)
					addresses.Add(sAddress.Trim());
			}
		}

		/// <summary>A bookmark's label or picture opens the bookmark's display.</summary>
		private void OnLabelDoubleClick(object sender, EventArgs e)
		{
			// The sender's Tag is cast to string, so a label must carry a string Tag. The picture
			// handler checks this first because a picture may have none.
			new CqwBookmarkDisplay(m_hAttributes, (string)((Control)sender).Tag).Show(this);
		}

		private void OnPictureBoxDoubleClick(object sender, EventArgs e)
		{
			if (((Control)sender).Tag is string)
			{
				OnLabelDoubleClick(sender, e);
			}
		}
	}
}
