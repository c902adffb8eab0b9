/*
 * Shows an events report dialog with a text editor, a panel of bookmark captions and snapshot
 * thumbnails built from an XML string, and a mail group that slides open and closed. LoadBookmarks
 * parses m_sBookmarksXml and stacks controls down the pictures panel by carrying one Y position
 * from each control to the next. The mail button sets m_bShowingMail and starts m_pSlideTimer,
 * whose ticks resize the mail group and shift the editor by 3 pixels per step. Completion of an
 * asynchronous mail send arrives in OnMailSent, which hands the result to OnSendMail on the UI
 * thread through BeginInvoke. Dispose passes the m_pMoreInfoGetAlarmDistribution pointer to
 * Module1.qna before disposing the components.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
    public unsafe partial class CqwSaveEventsReport : CqwSettings
    {
        #region - Private Members -

        private System.ComponentModel.Container components;
        private VelverioShadeButton m_btnClose;
        private VelverioShadeButton m_btnMail;
        private VelverioShadeButton m_btnSendMail;
        private VelverioTextEditor m_TextEditor;
        private GroupBox m_grpSnapshots;
        private VelverioUserControl m_PicturesPanel;
        private GroupBox m_grpMail;
        private Label m_lblTo;
        private TextBox m_txtTo;
        private Label m_lblCc;
        private TextBox m_txtCc;
        private TextBox m_txtBcc;
        private Label m_lblBcc;
        private TextBox m_txtSubject;
        private Label m_lblSubject;
        /// <summary>
        /// Unmanaged pointer; while it is non-null, ReleaseResources hands it to Module1.qna and
        /// then clears it.
        /// </summary>
        private s_QS_MoreInfoGetAlarmDistribution* m_pMoreInfoGetAlarmDistribution;
        private string m_sBookmarksXml;
        private Timer m_pSlideTimer;
        /// <summary>
        /// Slide direction read by OnSlideTimerTick: true grows the mail group, false shrinks it to
        /// zero.
        /// </summary>
        private bool m_bShowingMail;
        /// <summary>
        /// Target height for the mail group when fully open; OnSlideTimerTick stops growing once
        /// this is reached.
        /// </summary>
        private int m_nInitialMailGroupHeight;
        private System.Net.Mail.SmtpClient m_pMailClient;
        private List<BookmarkDbField> m_ListOfDbFields;

        #endregion

        /// <summary>
        /// Nulls the pointer after handing it off, so a second call skips Module1.qna instead of
        /// passing the same pointer again.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_pMoreInfoGetAlarmDistribution != null)
            {
                Module1.qna(m_pRecorder, 5910u, (void*)m_pMoreInfoGetAlarmDistribution);
                m_pMoreInfoGetAlarmDistribution = null;
            }
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The finally block makes base.Dispose(true) run even if ReleaseResources throws; when
        /// disposing is false only the base class is disposed and the pointer is left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Nothing is fetched for a list, so success is reported to OnGetList at once and returned.
        /// </summary>
        protected override e_CQ_RESULT RequestGetList()
        {
            OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
            return e_CQ_RESULT.eCQ_SUCCEED;
        }

        /// <summary>
        /// Passes m_pCqxSettings and true to Module1.nnh and returns its result unchanged;
        /// bReadOnly is not passed on.
        /// </summary>
        protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
        {
            e_CQ_RESULT result = Module1.nnh(m_pCqxSettings, true);
            return result;
        }

        protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
        {
            // do nothing
            // we do not present any browsing capablities in this panel
            OnSetRecord(e_CQ_RESULT.eCQ_SUCCEED);
            return e_CQ_RESULT.eCQ_SUCCEED;
        }

        /// <summary>
        /// The form closes whatever result the deactivation produced.
        /// </summary>
        protected override void OnDeactivateEx(e_CQ_RESULT result)
        {
            Close();
        }

        private void LoadBookmarks()
        {
            XmlDocument xmlDoc = null;

            XmlNode bookmarkNode = null;
            XmlNode bookmarkObject = null;
            List<BookmarkSnapshot> bookmarkSnapshots = null;
            string sBookmarkName = null;
            string sSiteName = null;
            string sLocalTime = null;
            Label lblBookmarkInfo = null;
            Graphics g = null;
            string sTip = null;
            BookmarkSnapshot bookmarkSnapshot = null;
            Bitmap bmp = null;
            PictureBox picture = null;
            ToolTip tooltip = null;
            string sToolipText = null;
            // Layout starts 5 pixels in from the panel's top-left; every control added below sets
            // the next Y to its own Bottom plus a 5-pixel gap.
            Point nPicturePos = new Point(5, 5);

            xmlDoc = new XmlDocument();
            // LoadXml throws XmlException if m_sBookmarksXml is not well-formed XML, so no
            // controls are added in that case.
            xmlDoc.LoadXml(m_sBookmarksXml);

            foreach (XmlNode item in xmlDoc.DocumentElement.ChildNodes)
            {
                bookmarkNode = item;
                bookmarkObject = CqwBookmarkUtil.ParseBookmark(bookmarkNode);
                bookmarkSnapshots = CqwBookmarkUtil.GetBookmarkSnapshots(bookmarkObject.OuterXml);
                sBookmarkName = CqwBookmarkUtil.GetFieldValueFromXml(bookmarkObject.OuterXml, "DeviceName");
                sSiteName = CqwBookmarkUtil.GetFieldValueFromXml(bookmarkObject.OuterXml, "SiteName");
                sLocalTime = CqwBookmarkUtil.GetFieldValueFromXml(bookmarkObject.OuterXml, "LocalTime");
                // A caption label is added only when at least one of the three fields has text;
                // otherwise the bookmark's thumbnails start at the current Y.
                if (!String.IsNullOrEmpty(sBookmarkName)
                        || !String.IsNullOrEmpty(sSiteName)
                        || !String.IsNullOrEmpty(sLocalTime))
                {
                    // calculate label height based on number of displayed lines
                    float nHeight = 2;

                    // used a label instead of pictureBox because
                    // if PictureBox has no image,
                    // it doesnt expand the contents
                    lblBookmarkInfo = new Label();
                    lblBookmarkInfo.AutoSize = false;

                    // The Graphics object measures text in the label's own font and is disposed at
                    // the end of this block.
                    g = lblBookmarkInfo.CreateGraphics();

                    // truncate string to fit label width without "..." cut off
                    lblBookmarkInfo.Width = m_PicturesPanel.Width - 10;
                    sLocalTime = VelverioStringTable.MakeShortString(sLocalTime, g, lblBookmarkInfo.Font, lblBookmarkInfo.Width);
                    sBookmarkName = VelverioStringTable.MakeShortString(sBookmarkName, g, lblBookmarkInfo.Font, lblBookmarkInfo.Width);
                    sSiteName = VelverioStringTable.MakeShortString(sSiteName, g, lblBookmarkInfo.Font, lblBookmarkInfo.Width);

                    // Lines are joined in the order time, site, name, with a newline only between
                    // non-empty parts.
                    sTip = "";
                    if (!String.IsNullOrEmpty(sLocalTime))
                    {
                        SizeF szf = g.MeasureString(sLocalTime, lblBookmarkInfo.Font);
                        nHeight += (float)szf.Height + 1;
                        sTip += sLocalTime;
                    }
                    if (!String.IsNullOrEmpty(sSiteName))
                    {
                        SizeF szf = g.MeasureString(sSiteName, lblBookmarkInfo.Font);
                        nHeight += (float)szf.Height + 1;
                        if (sTip != "")
                        {
                            sTip += Environment.NewLine;
                        }
                        sTip += sSiteName;

                    }
                    if (!String.IsNullOrEmpty(sBookmarkName))
                    {
                        SizeF szf = g.MeasureString(sBookmarkName, lblBookmarkInfo.Font);
                        nHeight += (float)szf.Height + 1;
                        if (sTip != "")
                        {
                            sTip += Environment.NewLine;
                        }
                        sTip += sBookmarkName;
                    }
                    lblBookmarkInfo.DoubleClick += new EventHandler(OnLabelDoubleClick);
                    lblBookmarkInfo.Text = sTip;
                    // The label's Tag holds the whole bookmark's OuterXml.
                    lblBookmarkInfo.Tag = bookmarkObject.OuterXml;
                    // The float height is truncated to whole pixels, so 30.7 becomes 30.
                    lblBookmarkInfo.Height = (int)nHeight;
                    lblBookmarkInfo.Location = nPicturePos;
                    lblBookmarkInfo.Cursor = Cursors.Hand;
                    m_PicturesPanel.Controls.Add(lblBookmarkInfo);


                    // reset y value
                    nPicturePos.Y = lblBookmarkInfo.Bottom + 5;

                    g.Dispose();

                }

                foreach (BookmarkSnapshot bS in bookmarkSnapshots)
                {
                    bookmarkSnapshot = bS;
                    bmp = VelverioImageResources.ConvertBytesArrayToBitmap(bookmarkSnapshot.ImageBytes);
                    // A snapshot whose bytes do not convert to a bitmap is destroyed and skipped,
                    // so Y does not advance for it.
                    if (bmp == null)
                    {
                        bookmarkSnapshot.DestroyBookmarkSnapshot();
                        continue;
                    }
                    picture = new PictureBox();
                    // Every thumbnail gets a fixed 90 by 68 box, and the Stretch layout scales the
                    // image to fill it whatever its aspect.
                    Size picSize = new Size(90, 68);
                    picture.Size = picSize;
                    picture.BackgroundImage = bmp;
                    picture.BackgroundImageLayout = ImageLayout.Stretch;
                    picture.Location = nPicturePos;
                    picture.Cursor = Cursors.Hand;
                    m_PicturesPanel.Controls.Add(picture);

                    // reset y value
                    nPicturePos.Y = picture.Bottom + 5;

                    // double click event
                    picture.DoubleClick += new EventHandler(OnPictureBoxDoubleClick);
                    // add device tool tip if any
                    if (bookmarkSnapshot.SnapshotDevice != null)
                    {
                        tooltip = new ToolTip();
                        tooltip.ShowAlways = true;
                        // Reads two zero-terminated byte strings at fixed offsets inside the
                        // SnapshotDevice struct and joins them with " - "; new string(sbyte*)
                        // stops at the first zero byte.
                        sToolipText = new string((sbyte*)((byte*)bookmarkSnapshot.SnapshotDevice + 276)) + " - " + new string((sbyte*)((byte*)bookmarkSnapshot.SnapshotDevice + 20));
                        tooltip.SetToolTip(picture, sToolipText);
                    }

                    // Each snapshot is destroyed once its image and tooltip have been taken, on
                    // this path as well as the skip path above.
                    bookmarkSnapshot.DestroyBookmarkSnapshot();
                }
            }
        }

        #region - Events -

        /// <summary>
        /// If activation does not succeed, OnActivateEx is still called, with eCQ_ERROR.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            if (ActivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
            {
                OnActivateEx(e_CQ_RESULT.eCQ_ERROR);
            }
        }

        /// <summary>
        /// A group at height 0 opens; any other height, including a partly slid one, closes. A
        /// running timer is not restarted, so changing the flag mid-slide reverses direction from
        /// the current height.
        /// </summary>
        private void OnButtonMail(object sender, EventArgs e)
        {
            if (m_grpMail.Height == 0)
            {
                m_bShowingMail = true;
            }
            else
            {
                m_bShowingMail = false;
            }
            if (!m_pSlideTimer.Enabled)
            {
                m_pSlideTimer.Start();
            }
        }

        /// <summary>
        /// Close is called here only when DeactivateEx fails; OnDeactivateEx in this class also
        /// closes the form.
        /// </summary>
        private void OnButtonClose(object sender, EventArgs e)
        {
            if (DeactivateEx() != e_CQ_RESULT.eCQ_SUCCEED)
            {
                Close();
            }
        }

        /// <summary>
        /// Each tick moves 3 pixels; with a full height of 100 and a current height of 99, 99 + 3
        /// &gt; 100 snaps the group to 100 and stops the timer. The editor moves the opposite way
        /// so the space it gives up matches the group's growth.
        /// </summary>
        private void OnSlideTimerTick(object sender, EventArgs e)
        {
            if (m_bShowingMail)
            {
                if (m_grpMail.Height + 3 > m_nInitialMailGroupHeight)
                {
                    m_grpMail.Height = m_nInitialMailGroupHeight;
                    m_pSlideTimer.Stop();
                }
                else
                {
                    m_grpMail.Height += 3;
                }
                m_TextEditor.Top += 3;
                m_TextEditor.Height -= 3;
            }
            else
            {
                // Snaps to exactly 0 rather than letting the height go negative, and stops the
                // timer there.
                if (m_grpMail.Height - 3 < 0)
                {
                    m_grpMail.Height = 0;
                    m_pSlideTimer.Stop();
                }
                else
                {
                    m_grpMail.Height -= 3;
                }
                m_TextEditor.Top -= 3;
                m_TextEditor.Height += 3;
            }

        }

        /// <summary>
        /// Any non-null e.Error counts as a failure; BeginInvoke queues OnSendMail on the form's
        /// thread, so the UI is not touched from the thread that raised the completion.
        /// </summary>
        private void OnMailSent(object sender, AsyncCompletedEventArgs e)
        {
            object[] oArgs = null;
            e_CQ_RESULT eResult = e_CQ_RESULT.eCQ_SUCCEED;
            if (e.Error != null)
            {
                eResult = e_CQ_RESULT.eCQ_ERROR;
            }
            oArgs = new object[]{(int)eResult};
            BeginInvoke(new ResultDelegate(OnSendMail), oArgs);
        }

        /// <summary>
        /// Closes the wait box before showing the outcome, then drops the mail client reference
        /// whether the send succeeded or failed.
        /// </summary>
        private void OnSendMail(e_CQ_RESULT eResult)
        {
            StopWaitBox();
            if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
            {
                VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_FAILED_SEND_MAIL"), CqwStringTable.LoadString("IDS_SAVE_EVENTS_REPORT"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
            }
            else
            {
                VelverioMsgBox.Show(CqwStringTable.LoadString("IDS_MAIL_SENT_SUCCESFULLY"), CqwStringTable.LoadString("IDS_SAVE_EVENTS_REPORT"), MessageBoxButtons.OK, MessageBoxIcon.Information, this);
            }
            m_pMailClient = null;
        }

        #endregion

        /// <summary>
        /// Sizes, positions and text for every control come from the form's resources; layout stays
        /// suspended while the controls are added. The Close, Mail and Send Mail buttons are wired
        /// to their click handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CqwSaveEventsReport));
            m_btnClose = new VelverioShadeButton();
            m_TextEditor = new VelverioTextEditor();
            m_grpSnapshots = new GroupBox();
            m_PicturesPanel = new VelverioUserControl();
            m_btnMail = new VelverioShadeButton();
            m_grpMail = new GroupBox();
            m_btnSendMail = new VelverioShadeButton();
            m_txtSubject = new TextBox();
            m_lblSubject = new Label();
            m_txtBcc = new TextBox();
            m_lblBcc = new Label();
            m_txtCc = new TextBox();
            m_lblCc = new Label();
            m_txtTo = new TextBox();
            m_lblTo = new Label();
            m_grpSnapshots.SuspendLayout();
            m_grpMail.SuspendLayout();
            SuspendLayout();
            // 
            // m_btnClose
            // 
            resources.ApplyResources(m_btnClose, "m_btnClose");
            m_btnClose.Name = "m_btnClose";
            m_btnClose.UseVisualStyleBackColor = true;
            m_btnClose.Click += new EventHandler(OnButtonClose);
            // 
            // m_TextEditor
            // 
            m_TextEditor.AllowDrop = true;
            resources.ApplyResources(m_TextEditor, "m_TextEditor");
            m_TextEditor.Name = "m_TextEditor";
            // 
            // m_grpSnapshots
            // 
            m_grpSnapshots.Controls.Add(m_PicturesPanel);
            m_grpSnapshots.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(m_grpSnapshots, "m_grpSnapshots");
            m_grpSnapshots.Name = "m_grpSnapshots";
            m_grpSnapshots.TabStop = false;
            // 
            // m_PicturesPanel
            // 
            resources.ApplyResources(m_PicturesPanel, "m_PicturesPanel");
            m_PicturesPanel.Name = "m_PicturesPanel";
            // 
            // m_btnMail
            // 
            resources.ApplyResources(m_btnMail, "m_btnMail");
            m_btnMail.Name = "m_btnMail";
            m_btnMail.UseVisualStyleBackColor = true;
            m_btnMail.Click += new EventHandler(OnButtonMail);
            // 
            // m_grpMail
            // 
            m_grpMail.Controls.Add(m_btnSendMail);
            m_grpMail.Controls.Add(m_txtSubject);
            m_grpMail.Controls.Add(m_lblSubject);
            m_grpMail.Controls.Add(m_txtBcc);
            m_grpMail.Controls.Add(m_lblBcc);
            m_grpMail.Controls.Add(m_txtCc);
            m_grpMail.Controls.Add(m_lblCc);
            m_grpMail.Controls.Add(m_txtTo);
            m_grpMail.Controls.Add(m_lblTo);
            resources.ApplyResources(m_grpMail, "m_grpMail");
            m_grpMail.Name = "m_grpMail";
            m_grpMail.TabStop = false;
            // 
            // m_btnSendMail
            // 
            resources.ApplyResources(m_btnSendMail, "m_btnSendMail");
            m_btnSendMail.Name = "m_btnSendMail";
            m_btnSendMail.UseVisualStyleBackColor = true;
            m_btnSendMail.Click += new EventHandler(OnButtonSendMail);
            // 
            // m_txtSubject
            // 
            resources.ApplyResources(m_txtSubject, "m_txtSubject");
            m_txtSubject.Name = "m_txtSubject";
            // 
            // m_lblSubject
            // 
            resources.ApplyResources(m_lblSubject, "m_lblSubject");
            m_lblSubject.Name = "m_lblSubject";
            // 
            // m_txtBcc
            // 
            resources.ApplyResources(m_txtBcc, "m_txtBcc");
            m_txtBcc.Name = "m_txtBcc";
            // 
            // m_lblBcc
            // 
            resources.ApplyResources(m_lblBcc, "m_lblBcc");
            m_lblBcc.Name = "m_lblBcc";
            // 
            // m_txtCc
            // 
            resources.ApplyResources(m_txtCc, "m_txtCc");
            m_txtCc.Name = "m_txtCc";
            // 
            // m_lblCc
            // 
            resources.ApplyResources(m_lblCc, "m_lblCc");
            m_lblCc.Name = "m_lblCc";
            // 
            // m_txtTo
            // 
            resources.ApplyResources(m_txtTo, "m_txtTo");
            m_txtTo.Name = "m_txtTo";
            // 
            // m_lblTo
            // 
            resources.ApplyResources(m_lblTo, "m_lblTo");
            m_lblTo.Name = "m_lblTo";
            // 
            // CqwSaveEventsReport
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(m_grpMail);
            Controls.Add(m_btnMail);
            Controls.Add(m_grpSnapshots);
            Controls.Add(m_TextEditor);
            Controls.Add(m_btnClose);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "CqwSaveEventsReport";
            ShowIcon = false;
            ShowInTaskbar = false;
            m_grpSnapshots.ResumeLayout(false);
            m_grpMail.ResumeLayout(false);
            m_grpMail.PerformLayout();
            ResumeLayout(false);
        }

    }
}
