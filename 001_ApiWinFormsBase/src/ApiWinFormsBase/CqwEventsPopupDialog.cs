/*
 * Shows a bookmark's details in a modal dialog and lets the user edit its text fields. The dialog
 * puts a row of snapshot controls above a popup control, with a full-details panel that can take
 * the popup control's place. Two arrow pictures slide the snapshot row with timers, and their
 * visibility is kept in step with how far the row is scrolled. In edit mode, the text boxes are
 * checked against a list of field definitions, and their values are written back into a copy of
 * the bookmark XML. Closing goes through a native settings pointer that must be closed and deleted
 * before Deactivate is called.
 */
#pragma warning disable 1591

#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ManagedUtil;
using WinFormEx;

#endregion

namespace ApiWinFormsBase
{
    public partial class CqwEventsPopupDialog : CqwBookmarkDatabase, CqxSettings.ISettings
    {
        /// <summary>
        /// Signature for bookmark-change notifications: handlers receive the bookmark id and its
        /// rewritten XML.
        /// </summary>
        public delegate void
		    BookmarkModifiedEventHandler(string sBookmarkId, string sNewBookmarkXml);

        public event BookmarkModifiedEventHandler OnBookmarkModified;
        private Container components = null;
        private CqwEventsPopupControl m_PopupControl;
        private PictureBox m_pictureSlideLeft;
        private PictureBox m_pictureSlideRight;
        private Panel m_SnapshotsPanel;
        private VelverioShadeButton m_btnOK;
        private VelverioShadeButton m_btnCancel;
        /// <summary>
        /// Bookmark XML being displayed; DisplayBookmark sets it, and CreateModifiedXml parses it
        /// again as the base for the edited copy.
        /// </summary>
        private String m_sBookmarkSettings;
        private String m_sBookmarkID;
        private String m_sBookmarkXml;
        private String m_sModifiedXml;
        /// <summary>
        /// Field definitions matched by sFieldName against the popup control's text boxes, for
        /// digit filtering, mandatory checks and XML rebuilding.
        /// </summary>
        private List<BookmarkDbField> m_ListOfDbFields;
        /// <summary>
        /// Native settings pointer; GoOnDeactivate closes, deletes and nulls it only when
        /// CloseSettings succeeds.
        /// </summary>
        private unsafe CqxSettings* m_pCqxSettings;
        private unsafe s_QS_MoreInfoGetBookmarkSettings* m_pMoreInfoGetBookmarkSettings;
        /// <summary>
        /// Left and right slides each pair a 10 ms timer with a normal image and a recoloured
        /// disabled copy built by CreateBitmaps.
        /// </summary>
        private Timer m_pSlideLeftTimer;
        private Bitmap m_pSlideLeftBitmap;
        private Bitmap m_pSlideLeftDisbaledBitmap;
        private uint m_nSlideLeftCounter;
        private Timer m_pSlideRightTimer;
        private Bitmap m_pSlideRightBitmap;
        private Bitmap m_pSlideRightDisbaledBitmap;
        private uint m_nSlideRightCounter;
        private RadioButton m_radioPopupDialogMode;
        private RadioButton m_radioFullDetailsMode;
        private VelverioUserControl m_FullDetailsPanel;
        /// <summary>
        /// Native object released once by ReleaseResources, which nulls the pointer afterwards.
        /// </summary>
        private unsafe void* m_pLockObject;
        private bool m_bLoadLocationFromRegistry;
        private bool m_bEnableFullDetailsView;
        /// <summary>
        /// False for a plain display; when true, and the popup control holds at least one text box,
        /// SetDialogLayout shows OK and Cancel side by side.
        /// </summary>
        private bool m_bEditMode;
        private List<BookmarkToPopup> m_AppendedBookmarks;

        /// <summary>
        /// Stores the XML and leaves edit mode before ShowDialog, which blocks until the dialog
        /// closes, so the layout and close path treat this as a read-only view.
        /// </summary>
        public void DisplayBookmark(string sBookmarkToDisplay, IWin32Window iOwner)
        {
            m_sBookmarkXml = sBookmarkToDisplay;
            m_bEditMode = false;
            ShowDialog(iOwner);
        }

        /// <summary>
        /// In view mode the form closes at once; in edit mode, closing goes through GoOnDeactivate
        /// so the settings pointer is shut down first.
        /// </summary>
        public override void ForceCloseDialog()
        {
            SetForceClosingMode(true);
            if (!m_bEditMode)
                Close();
            else
                GoOnDeactivate();
        }

        /// <summary>
        /// BeginInvoke queues OnPostSettingsDeactivated on the form's UI thread, with the result
        /// boxed as an int, so a caller on another thread never touches controls directly; the
        /// form's handle must exist for BeginInvoke to work.
        /// </summary>
        public virtual void OnDeactivate(e_CQ_RESULT eResult)
        {
            object[] args = new object[1];
            args[0] = (int)eResult;
            BeginInvoke(new ResultDelegate(OnPostSettingsDeactivated), args);
        }

        /// <summary>
        /// This and the following reply and event handlers are empty virtual methods: this class
        /// ignores these results unless a subclass overrides them.
        /// </summary>
        public virtual unsafe void OnReplyGetListOfSites
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSites* pMoreInfo) { }

        public virtual unsafe void OnReplyGetTxDeviceMap
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo) { }

        public virtual unsafe void OnReplyGetNetworkSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetNetworkSettings* pMoreInfo) { }

        public virtual void OnReplySetNetworkSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetListOfNetworkAdapters
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo) { }

        public virtual unsafe void OnReplyCheckNetworkSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoCheckNetworkSettings* pMoreInfo) { }

        public virtual unsafe void OnReplyGetTimeSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetTimeSettings* pMoreInfo) { }

        public virtual void OnReplySetTimeSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetSELMEVIASettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfo) { }

        public virtual void OnReplySetSELMEVIASettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetRegistrationDetails
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetRegistrationDetails* pMoreInfo) { }

        public virtual unsafe void OnReplySetRegistrationDetails
            (e_CQ_RESULT eResult, s_QS_MoreInfoSetRegistrationDetails* pMoreInfo) { }

        public virtual unsafe void OnReplyGetListOfMacros
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfMacros* pMoreInfo) { }

        public virtual unsafe void OnReplyGetMacro
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetMacro* pMoreInfo) { }

        public virtual void OnReplySetMacro(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetCurrentUserDetails
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo) { }

        public virtual unsafe void OnReplyGetListOfAlarmSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfAlarmSettings* pMoreInfo) { }

        public virtual unsafe void OnReplyGetAlarmSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmSettings* pMoreInfo) { }

        public virtual unsafe void OnReplySetAlarmSettings
            (e_CQ_RESULT eResult, s_QS_DeviceAddress* pDeviceAddress,
            s_QS_MoreInfoSetAlarmSettings* pMoreInfo) { }

        public virtual unsafe void OnReplyGetAlarmDistribution
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetAlarmDistribution* pMoreInfo) { }

        public virtual void OnReplySetAlarmDistribution(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetListOfSchedules
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfSchedules* pMoreInfo) { }

        public virtual unsafe void OnReplyGetSchedule
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedule* pMoreInfo) { }

        public virtual void OnReplySetSchedule(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetSchedulerState
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetSchedulerState* pMoreInfo) { }

        public virtual void OnReplySetSchedulerState(e_CQ_RESULT eResult) { }

        public virtual void OnReplySetBookmarkSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetListOfAuthorizationGroups
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfGroups* pMoreInfo) { }

        public virtual unsafe void OnReplyGetAuthorizationGroupActions
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetGroupAuthorization* pMoreInfo) { }

        public virtual void OnReplySetAuthorizationGroupActions(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetListOfControls
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControls* pMoreInfo) { }

        public virtual unsafe void OnReplyGetListOfControlDrivers
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfo) { }

        public virtual unsafe void OnReplyGetControlSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetControlSettings* pMoreInfo) { }

        public virtual void OnReplySetControlSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetClusterSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterSettings* pMoreInfo) { }

        public virtual void OnReplySetClusterSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetClusterCollection
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetClusterCollection* pMoreInfo) { }

        public virtual unsafe void OnReplySetClusterCollection(e_CQ_RESULT eResult,
            s_QS_MoreInfoSetClusterCollection* pMoreInfo) { }

        public virtual unsafe void OnReplyGetAutoLoginSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetAutoLoginSettings* pMoreInfo) { }

        public virtual void OnReplySetAutoLoginSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetSSOSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetSSOSettings* pMoreInfo) { }

        public virtual void OnReplySetSSOSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetManualRecordingSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetManualRecordingSettings* pMoreInfo) { }

        public virtual unsafe void OnReplyGetUserInterfaceSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetUserInterfaceSettings* pMoreInfo) { }

        public virtual void OnReplySetUserInterfaceSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetVideoAnalyticsEngineSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetVideoAnalyticsSettings* pMoreInfo) { }

        public virtual void OnReplySetVideoAnalyticsEngineSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetCameraMaskingSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfo) { }

        public virtual void OnReplySetCameraMaskingSettings(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetVmcConfiguration
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo) { }

        public virtual void OnReplySetVmcConfiguration(e_CQ_RESULT eResult) { }

        public virtual unsafe void OnReplyGetMotionRecordingSettings
            (e_CQ_RESULT eResult, s_QS_MoreInfoGetMotionRecordingSettings* pMoreInfo) { }

        public virtual void OnReplySetMotionRecordingSettings(e_CQ_RESULT eResult) { }

        public virtual void OnEventSiteConnectionDown() { }

        public virtual unsafe void OnEventSchedulerStatus
            (e_CQ_RESULT eResult, s_QS_MoreInfoSchedulerStatus* pMoreInfo) { }

        public virtual unsafe void OnEventActionListChanged
            (e_CQ_RESULT eResult, s_QS_MoreInfoActionListChanged* pMoreInfo) { }

        public virtual unsafe void OnReplyGetListOfClustersInCollection
            (e_CQ_RESULT result, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfoClustersInCollection) { }

        /// <summary>
        /// Disposal helper: the lock object is passed to Module1.delete only when non-null and is
        /// then nulled, so a second call skips it; the designer container is then disposed.
        /// </summary>
        private unsafe void ReleaseResources()
        {
            if (m_pLockObject != null)
                Module1.delete(m_pLockObject);
            m_pLockObject = null;
            if (components != null)
            {
                IDisposable disposable = components;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        /// <summary>
        /// Size and DesktopLocation are saved before base.OnClosing raises the Closing event, so
        /// they are written even if a handler cancels the close. Size is the outer window size,
        /// despite the local name.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (m_bLoadLocationFromRegistry)
            {
                Size clientSize = Size;
                Point desktopLocation = DesktopLocation;
                SaveSizeAndLocationToRegistry(desktopLocation, clientSize);
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// The IsHandleCreated guard skips layout for size changes made before the window exists,
        /// such as during InitializeComponent.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (IsHandleCreated)
                SetDialogLayout();
        }

        /// <summary>
        /// Must run after the picture boxes have their images, or the Bitmap constructor receives
        /// null. Each disabled copy keeps fully transparent pixels and paints every other pixel
        /// with one flat opaque colour, so only the arrow's outline survives; semi-transparent edge
        /// pixels become fully opaque.
        /// </summary>
        private void CreateBitmaps()
        {
            Color color;
            m_pSlideLeftBitmap = new Bitmap(m_pictureSlideLeft.Image);
            m_pSlideLeftDisbaledBitmap = new Bitmap(m_pSlideLeftBitmap);
            for (int i = 0; i < m_pSlideLeftDisbaledBitmap.Width; i++)
                for (int j = 0; j < m_pSlideLeftDisbaledBitmap.Height; j++)
                {
                    color = m_pSlideLeftDisbaledBitmap.GetPixel(i, j);
                    if (color.A != 0)
                    {
                        Color color2 = Color.FromArgb(153, 145, 134);
                        m_pSlideLeftDisbaledBitmap.SetPixel(i, j, color2);
                    }
                }
            m_pSlideRightBitmap = new Bitmap(m_pictureSlideRight.Image);
            m_pSlideRightDisbaledBitmap = new Bitmap(m_pSlideRightBitmap);
            for (int k = 0; k < m_pSlideRightDisbaledBitmap.Width; k++)
                for (int l = 0; l < m_pSlideRightDisbaledBitmap.Height; l++)
                {
                    color = m_pSlideRightDisbaledBitmap.GetPixel(k, l);
                    if (color.A != 0)
                    {
                        Color color3 = Color.FromArgb(153, 145, 134);
                        m_pSlideRightDisbaledBitmap.SetPixel(k, l, color3);
                    }
                }
        }

        /// <summary>
        /// Windows Forms timers tick on the UI thread, so the tick handlers can move controls
        /// directly; 10 ms is the requested interval between slide steps.
        /// </summary>
        private void CreateTimers()
        {
            m_pSlideLeftTimer = new Timer();
            m_pSlideLeftTimer.Interval = 10;
            m_pSlideRightTimer = new Timer();
            m_pSlideRightTimer.Interval = 10;
            m_pSlideLeftTimer.Tick += OnLeftTimerTick;
            m_pSlideRightTimer.Tick += OnRightTimerTick;
        }

        /// <summary>
        /// Starts a left slide only when neither timer is running, so the two directions never
        /// animate at the same time.
        /// </summary>
        private void OnSlideLeftClick(object sender, EventArgs e)
        {
            if (!m_pSlideRightTimer.Enabled && !m_pSlideLeftTimer.Enabled)
            {
                m_nSlideLeftCounter = 0u;
                m_pSlideLeftTimer.Start();
            }
        }

        /// <summary>
        /// Swaps in the normal or recoloured arrow image whenever the picture's Enabled state
        /// flips.
        /// </summary>
        private void OnSlideLeftEnabledChanged(object sender, EventArgs e)
        {
            if (m_pictureSlideLeft.Enabled)
                m_pictureSlideLeft.Image = m_pSlideLeftBitmap;
            else
                m_pictureSlideLeft.Image = m_pSlideLeftDisbaledBitmap;
        }

        /// <summary>
        /// Each tick makes up to three passes, and each pass shifts every snapshot right by 1
        /// pixel. The first child in the collection is the reference, and the slide stops when its
        /// Left reaches exactly 1. Example: a first child at Left -5 moves to -2 after one tick,
        /// then reaches 1 on the third pass of the next tick, and the timer stops.
        /// </summary>
        private void OnLeftTimerTick(object sender, EventArgs e)
        {
            Control control = null;
            for (int i = 0; i < 3; i = i + 1)
            {
                IEnumerator enumerator = m_SnapshotsPanel.Controls.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Control current = (Control)enumerator.Current;
                        // Only the first enumerated child is captured, because control stays set
                        // after the first pass.
                        if (control == null)
                            control = current;
                        current.Left = current.Left + 1;
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
                // Slider visibility is refreshed after every pixel step, so the arrows disappear
                // as soon as nothing is hidden on that side.
                SetSlidersStatus();
                if (control != null && control.Left == 1)
                {
                    m_pSlideLeftTimer.Stop();
                    break;
                }
            }
        }

        private void OnSlideRightClick(object sender, EventArgs e)
        {
            if (!m_pSlideRightTimer.Enabled && !m_pSlideLeftTimer.Enabled)
            {
                m_nSlideRightCounter = 0u;
                m_pSlideRightTimer.Start();
            }
        }

        private void OnSlideRightEnabledChanged(object sender, EventArgs e)
        {
            if (m_pictureSlideRight.Enabled)
                m_pictureSlideRight.Image = m_pSlideRightBitmap;
            else
                m_pictureSlideRight.Image = m_pSlideRightDisbaledBitmap;
        }

        /// <summary>
        /// Mirror of the left tick: each pass shifts every snapshot left by 1 pixel, and the last
        /// enumerated child is the reference. The slide stops once its right edge fits inside the
        /// panel. Example: last child Left 700, Width 100, panel width 795: after one tick its
        /// right edge is 797; on the second pass of the next tick it reaches 795, and the timer
        /// stops.
        /// </summary>
        private void OnRightTimerTick(object sender, EventArgs e)
        {
            Control control = null;
            for (int i = 0; i < 3; i = i + 1)
            {
                IEnumerator enumerator = m_SnapshotsPanel.Controls.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Control current = (Control)enumerator.Current;
                        control = current;
                        current.Left = current.Left - 1;
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
                SetSlidersStatus();
                if (control != null && control.Left + control.Width <= m_SnapshotsPanel.Width)
                {
                    m_pSlideRightTimer.Stop();
                    break;
                }
            }
        }

        /// <summary>
        /// Holding the mouse on an arrow keeps its timer running until mouse-up or until the tick
        /// handler's stop condition is met.
        /// </summary>
        private void OnSlideLeftMouseDown(object sender, MouseEventArgs e)
        {
            if (!m_pSlideLeftTimer.Enabled)
                m_pSlideLeftTimer.Start();
        }

        private void OnSlideLeftMouseUp(object sender, MouseEventArgs e)
        {
            if (m_pSlideLeftTimer.Enabled)
                m_pSlideLeftTimer.Stop();
        }

        private void OnSlideRightMouseDown(object sender, MouseEventArgs e)
        {
            if (!m_pSlideRightTimer.Enabled)
                m_pSlideRightTimer.Start();
        }

        private void OnSlideRightMouseUp(object sender, MouseEventArgs e)
        {
            if (m_pSlideRightTimer.Enabled)
                m_pSlideRightTimer.Stop();
        }

        /// <summary>
        /// Left arrow shows when any snapshot starts left of x = 1; right arrow shows when any
        /// snapshot's right edge passes the panel width. Example: children at Left 0 and 400 with
        /// width 380 in a 700-wide panel: 0 &lt; 1 shows the left arrow, 780 &gt; 700 shows the
        /// right. A hidden panel hides both arrows.
        /// </summary>
        private void SetSlidersStatus()
        {
            IEnumerator enumerator = null;
            Control control = null;
            IDisposable disposable;
            bool flag;
            bool flag2 = false;
            flag = false;
            if (!m_SnapshotsPanel.Visible)
            {
                m_pictureSlideLeft.Visible = false;
                m_pictureSlideRight.Visible = false;
            }
            else
            {
                enumerator = m_SnapshotsPanel.Controls.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        control = (Control)enumerator.Current;
                        if (control.Left < 1)
                            flag = true;
                        if (control.Right > m_SnapshotsPanel.Width)
                            flag2 = true;
                    }
                }
                finally
                {
                    disposable = (enumerator as IDisposable);
                    if (disposable != null)
                        disposable.Dispose();
                }
                m_pictureSlideLeft.Visible = flag;
                m_pictureSlideRight.Visible = flag2;
            }
        }

        /// <summary>
        /// Enter in a text box acts like clicking OK.
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                m_btnOK.PerformClick();
        }

        /// <summary>
        /// For fields of Numeric type, any character that is neither a digit nor Backspace is swallowed. Text boxes
        /// whose field name is not in the field list are not filtered.
        /// </summary>
        private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            string text = null;
            BookmarkDbField bookmarkDbField = null;
            TextBox textBox = (TextBox)sender;
            // The popup control maps the text box back to its field name; only the first
            // definition with that name is checked.
            text = m_PopupControl.GetFieldNameOfRelatedControl(textBox);
            using (List<BookmarkDbField>.Enumerator enumerator = m_ListOfDbFields.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    bookmarkDbField = enumerator.Current;
                    if (bookmarkDbField.sFieldName == text)
                    {
                        // Marking the key handled drops the character, so '-', '.' and spaces are
                        // refused in Numeric fields too.
                        if (bookmarkDbField.eFieldType == BookmarkDbFieldType.Numeric && !char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
                            e.Handled = true;
                        break;
                    }
                }
        }

        /// <summary>
        /// Reparses the original bookmark XML and copies each field's text box value into the root
        /// child element named after the field. An existing element is overwritten even with empty
        /// text, but a missing element is added only when the box has text. Example: with root
        /// &lt;B&gt;&lt;Name&gt;x&lt;/Name&gt;&lt;/B&gt;, a Name box holding "y" yields
        /// &lt;B&gt;&lt;Name&gt;y&lt;/Name&gt;&lt;/B&gt;, and an empty Notes box adds nothing.
        /// LoadXml throws if the stored XML is not well-formed, and each field name is used as an
        /// XPath step.
        /// </summary>
        private string CreateModifiedXml()
        {
            XmlDocument xmlDocument = null;
            XmlNode xmlNode = null;
            TextBox textBox = null;
            xmlDocument = new XmlDocument();
            // With XmlResolver null, LoadXml does not fetch external resources referenced by the
            // bookmark XML.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(m_sBookmarkXml);
            using (List<BookmarkDbField>.Enumerator enumerator = m_ListOfDbFields.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    BookmarkDbField current = enumerator.Current;
                    Control control = m_PopupControl.FindControlByFieldName(current.sFieldName);
                    if (control != null)
                    {
                        textBox = (control as TextBox);
                        if (textBox != null)
                        {
                            xmlNode = xmlDocument.DocumentElement.SelectSingleNode(current.sFieldName);
                            if (xmlNode == null)
                            {
                                if (string.IsNullOrEmpty(textBox.Text))
                                    continue;
                                xmlNode = xmlDocument.CreateElement(current.sFieldName);
                                xmlDocument.DocumentElement.AppendChild(xmlNode);
                            }
                            xmlNode.InnerText = textBox.Text;
                        }
                    }
                }
            return xmlDocument.InnerXml;
        }

        /// <summary>
        /// Collects only direct children of the popup control whose exact type is TextBox;
        /// subclasses of TextBox and nested boxes are skipped.
        /// </summary>
        private List<TextBox> GetPopupControlTextBoxes()
        {
            IEnumerator enumerator = null;
            Control control = null;
            List<TextBox> list = new List<TextBox>();
            enumerator = ((Control)m_PopupControl).Controls.GetEnumerator();
            IDisposable disposable;
            try
            {
                while (enumerator.MoveNext())
                {
                    control = (Control)enumerator.Current;
                    if (control.GetType() == typeof(TextBox))
                        list.Add((TextBox)control);
                }
            }
            finally
            {
                disposable = (enumerator as IDisposable);
                if (disposable != null)
                    disposable.Dispose();
            }
            return list;
        }

        /// <summary>
        /// Only fields that are both manually entered and mandatory are checked; fields with no
        /// control, or whose control is not a TextBox, are ignored. Returns true at the first empty
        /// box.
        /// </summary>
        private bool AreAnyMustFieldsEmpty()
        {
            BookmarkDbField bookmarkDbField = null;
            TextBox textBox = null;
            using (List<BookmarkDbField>.Enumerator enumerator = m_ListOfDbFields.GetEnumerator())
                while (enumerator.MoveNext())
                {
                    bookmarkDbField = enumerator.Current;
                    if (bookmarkDbField.bManuallyEntered && bookmarkDbField.bMustEnterData)
                    {
                        Control control = m_PopupControl.FindControlByFieldName(bookmarkDbField.sFieldName);
                        if (control != null)
                        {
                            textBox = (control as TextBox);
                            if (textBox != null && string.IsNullOrEmpty(textBox.Text))
                                return true;
                        }
                    }
                }
            return false;
        }

        /// <summary>
        /// Uses the same exact-type test as GetPopupControlTextBoxes; SetDialogLayout uses it to
        /// decide whether Cancel is shown.
        /// </summary>
        private bool AreAnyEditFieldsInDialog()
        {
            IEnumerator enumerator = null;
            IDisposable disposable;
            bool result;
            Control control = null;
            enumerator = ((Control)m_PopupControl).Controls.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    control = (Control)enumerator.Current;
                    if (control.GetType() == typeof(TextBox))
                    {
                        result = true;
                        return result;
                    }
                }
            }
            finally
            {
                disposable = (enumerator as IDisposable);
                if (disposable != null)
                    disposable.Dispose();
            }
            result = false;
            return result;
        }

        /// <summary>
        /// Centres the two mode radios with a 2-pixel gap around the middle, then places the
        /// buttons at the bottom. In edit mode with text boxes, OK and Cancel sit 10 pixels apart
        /// around the centre; otherwise OK is centred and Cancel hidden. Example: width 800 gives
        /// centre 400, the full-details radio at 401, and an OK button of width 80 at 315 (edit) or
        /// 360 (view).
        /// </summary>
        private void SetDialogLayout()
        {
            Rectangle bounds2;
            Rectangle bounds;
            int nCentre = base.Width / 2;
            m_radioPopupDialogMode.Left = nCentre - 1 - m_radioPopupDialogMode.Width;
            m_radioFullDetailsMode.Left = nCentre + 1;
            if (m_bEditMode && AreAnyEditFieldsInDialog())
            {
                m_btnOK.Left = nCentre - m_btnOK.Width - 5;
                m_btnCancel.Left = nCentre + 5;
            }
            else
            {
                m_btnOK.Left = nCentre - m_btnOK.Width / 2;
                m_btnCancel.Visible = false;
            }
            // OK sits 10 pixels above the bottom edge, and every later height is measured up to
            // it.
            m_btnOK.Top = base.Height - 10 - m_btnOK.Height;
            m_btnCancel.Top = m_btnOK.Top;
            if (m_SnapshotsPanel.Visible)
            {
                // Arrows are first placed 5 pixels in from each edge so the panel can span between
                // them; the panel's MaximumSize of 728 wide may clamp the width assigned on the
                // next lines.
                m_pictureSlideLeft.Left = 5;
                m_pictureSlideRight.Left = base.Width - 5 - m_pictureSlideRight.Width;
                m_SnapshotsPanel.Top = m_radioFullDetailsMode.Bottom + 10;
                m_SnapshotsPanel.Left = m_pictureSlideLeft.Right + 5;
                m_SnapshotsPanel.Width = m_pictureSlideRight.Left - 5 - m_SnapshotsPanel.Left;
                SetSlidersStatus();
                // Arrows are placed again against the panel's actual edges, because the width may
                // have been clamped. Example: form width 1000 and 20-wide arrows request 940,
                // which is clamped to 728; the right arrow then moves to 763 instead of 975.
                m_pictureSlideLeft.Left = m_SnapshotsPanel.Left - 5 - m_pictureSlideLeft.Width;
                m_pictureSlideRight.Left = m_SnapshotsPanel.Right + 5;
                m_pictureSlideLeft.Top = m_SnapshotsPanel.Top + m_SnapshotsPanel.Height / 2 - m_pictureSlideLeft.Height / 2;
                m_pictureSlideRight.Top = m_SnapshotsPanel.Top + m_SnapshotsPanel.Height / 2 - m_pictureSlideRight.Height / 2;
                m_PopupControl.Top = m_SnapshotsPanel.Bottom + 5;
                m_PopupControl.Left = m_pictureSlideLeft.Left;
                m_PopupControl.Width = base.Width - 10 - m_PopupControl.Left;
                m_PopupControl.Height = m_btnOK.Top - 5 - m_PopupControl.Top;
                // The full-details panel takes the popup control's exact bounds, so switching
                // modes swaps the two views in the same rectangle.
                bounds2 = m_PopupControl.Bounds;
                m_FullDetailsPanel.Bounds = bounds2;
            }
            else
            {
                m_PopupControl.Top = m_radioFullDetailsMode.Bottom + 5;
                m_PopupControl.Left = 5;
                m_PopupControl.Width = base.Width - 5;
                m_PopupControl.Height = m_btnOK.Top - 5 - m_PopupControl.Top;
                bounds = m_PopupControl.Bounds;
                m_FullDetailsPanel.Bounds = bounds;
            }
        }

        /// <summary>
        /// The two modes are shown by visibility alone; neither view's content is rebuilt.
        /// </summary>
        private void OnButtonDialogMode(object sender, EventArgs e)
        {
            m_PopupControl.Visible = true;
            m_FullDetailsPanel.Visible = false;
        }

        private void OnButtonFullDetailsMode(object sender, EventArgs e)
        {
            m_FullDetailsPanel.Visible = true;
            m_PopupControl.Visible = false;
        }

        /// <summary>
        /// If CloseSettings fails, the method returns without deleting the pointer or deactivating,
        /// so a later call can retry. When the pointer is already null, it goes straight to
        /// Deactivate, and any non-success result is reported as eCQ_ERROR through OnDeactivateEx.
        /// </summary>
        private unsafe void GoOnDeactivate()
        {
            if (m_pCqxSettings != null)
            {
                if (!Module1.CloseSettings(m_pCqxSettings))
                    return;
                Module1.DeleteSettings(m_pCqxSettings);
                m_pCqxSettings = null;
            }
            if (Deactivate() != e_CQ_RESULT.eCQ_SUCCEED)
                OnDeactivateEx(e_CQ_RESULT.eCQ_ERROR);
        }

        /// <summary>
        /// Builds the child controls, applies localized resources, and wires the OK, Cancel, arrow
        /// mouse and mode-radio handlers. Layout is suspended and the picture boxes are inside
        /// BeginInit/EndInit until everything is set. The snapshot panel gets a maximum size of 728
        /// by 138. Controls added earlier sit in front, so the radios and full-details panel
        /// overlay the popup control, which is added last.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = null;
            resources = new ComponentResourceManager(typeof(CqwEventsPopupDialog));
            m_PopupControl = new CqwEventsPopupControl();
            m_SnapshotsPanel = new Panel();
            m_btnOK = new WinFormEx.VelverioShadeButton();
            m_btnCancel = new WinFormEx.VelverioShadeButton();
            m_pictureSlideLeft = new PictureBox();
            m_pictureSlideRight = new PictureBox();
            m_FullDetailsPanel = new VelverioUserControl();
            m_radioPopupDialogMode = new RadioButton();
            m_radioFullDetailsMode = new RadioButton();
            ((ISupportInitialize)m_pictureSlideLeft).BeginInit();
            ((ISupportInitialize)m_pictureSlideRight).BeginInit();
            SuspendLayout();
            resources.ApplyResources(m_PopupControl, "m_PopupControl");
            ((Control)m_PopupControl).Cursor = Cursors.Default;
            m_PopupControl.IsInDesignMode = true;
            ((Control)m_PopupControl).Name = "m_PopupControl";
            resources.ApplyResources(m_SnapshotsPanel, "m_SnapshotsPanel");
            Size maximumSize = new Size(728, 138);
            m_SnapshotsPanel.MaximumSize = maximumSize;
            m_SnapshotsPanel.Name = "m_SnapshotsPanel";
            resources.ApplyResources(m_btnOK, "m_btnOK");
            ((Control)m_btnOK).Name = "m_btnOK";
            ((ButtonBase)m_btnOK).UseVisualStyleBackColor = true;
            ((Control)m_btnOK).Click += OnButtonOk;
            resources.ApplyResources(m_btnCancel, "m_btnCancel");
            ((Control)m_btnCancel).Name = "m_btnCancel";
            ((ButtonBase)m_btnCancel).UseVisualStyleBackColor = true;
            ((Control)m_btnCancel).Click += OnButtonCancel;
            resources.ApplyResources(m_pictureSlideLeft, "m_pictureSlideLeft");
            m_pictureSlideLeft.Name = "m_pictureSlideLeft";
            m_pictureSlideLeft.TabStop = false;
            m_pictureSlideLeft.MouseDown += OnSlideLeftMouseDown;
            m_pictureSlideLeft.MouseUp += OnSlideLeftMouseUp;
            m_pictureSlideLeft.EnabledChanged += OnSlideLeftEnabledChanged;
            resources.ApplyResources(m_pictureSlideRight, "m_pictureSlideRight");
            m_pictureSlideRight.Name = "m_pictureSlideRight";
            m_pictureSlideRight.TabStop = false;
            m_pictureSlideRight.MouseDown += OnSlideRightMouseDown;
            m_pictureSlideRight.MouseUp += OnSlideRightMouseUp;
            m_pictureSlideRight.EnabledChanged += OnSlideRightEnabledChanged;
            resources.ApplyResources(m_FullDetailsPanel, "m_FullDetailsPanel");
            ((Control)m_FullDetailsPanel).Name = "m_FullDetailsPanel";
            resources.ApplyResources(m_radioPopupDialogMode, "m_radioPopupDialogMode");
            m_radioPopupDialogMode.Name = "m_radioPopupDialogMode";
            m_radioPopupDialogMode.TabStop = true;
            m_radioPopupDialogMode.UseVisualStyleBackColor = true;
            m_radioPopupDialogMode.Click += OnButtonDialogMode;
            resources.ApplyResources(m_radioFullDetailsMode, "m_radioFullDetailsMode");
            m_radioFullDetailsMode.Name = "m_radioFullDetailsMode";
            m_radioFullDetailsMode.TabStop = true;
            m_radioFullDetailsMode.UseVisualStyleBackColor = true;
            m_radioFullDetailsMode.Click += OnButtonFullDetailsMode;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(m_radioFullDetailsMode);
            Controls.Add(m_radioPopupDialogMode);
            Controls.Add(m_FullDetailsPanel);
            Controls.Add(m_pictureSlideRight);
            Controls.Add(m_pictureSlideLeft);
            Controls.Add(m_btnCancel);
            Controls.Add(m_btnOK);
            Controls.Add(m_SnapshotsPanel);
            Controls.Add(m_PopupControl);
            Name = "CqwEventsPopupDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ((ISupportInitialize)m_pictureSlideLeft).EndInit();
            ((ISupportInitialize)m_pictureSlideRight).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// With disposing true, ReleaseResources runs and base.Dispose(true) follows even if it
        /// throws; the finalizer path calls only base.Dispose(false) and does not touch the lock
        /// object or components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Pairs a bookmark's XML with its id as entries of m_AppendedBookmarks.
        /// </summary>
        private class BookmarkToPopup
        {
            public string sBookmarkXml;
            public string sBookmarkID;

            public BookmarkToPopup(string sXml, string sID)
            {
                sBookmarkXml = sXml;
                sBookmarkID = sID;
            }
        }
    }
}
