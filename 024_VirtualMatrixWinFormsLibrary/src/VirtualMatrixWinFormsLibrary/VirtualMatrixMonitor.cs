/*
 * Represents one monitor of a virtual video matrix as a WinForms control. The control is split
 * into tiles according to the monitor mode, and clicks and menu picks are turned into events for
 * the hosting code. InitializeMonitor sizes the control and lays out the labels. It then derives
 * the monitor face from the labels, and CalculateRects divides that face into per-tile rectangles
 * stored in m_aDrawingRects. Streams live in m_aStreams, and both arrays are indexed by the
 * integer value of an MQS_MonitorRect, with slot 0 covering the whole inner area. The paint
 * helpers read the tile rectangles, the streams and the selection state, while Click hit-tests the
 * same rectangles to update the selected tile before raising MonitorSelected.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using LorraVel.ManagedUtil;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class VirtualMatrixMonitor : UserControl
    {
        #region Delegate Definitions

        public delegate void MonitorSelectedEventHandler(VirtualMatrixMonitor selectedMonitor);
        /// <summary>
        /// Returns whether the drop was accepted. RaiseDeviceDropped reports false when nothing is
        /// subscribed, and with several subscribers C# returns only the last handler's result.
        /// </summary>
        public delegate bool DeviceDroppedEventHandler(VirtualMatrixMonitor selectedMonitor, MonitorStream pStream, MQS_MonitorRect eDropRect);
        public delegate bool PlaybackDeviceDroppedEventHandler(VirtualMatrixMonitor selectedMonitor, MonitorPlaybackRequest pPlaybackRequest);
        public delegate void EdgePlaybackRequestEventHandler(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect);
        /// <summary>
        /// nSeconds comes from the context-menu item's Tag, unboxed to int in OnMenuItemClicked.
        /// </summary>
        public delegate void QuickPlaybackRequestEventHandler(VirtualMatrixMonitor pMonitor, int nSeconds, MQS_MonitorRect eRect);
        public delegate void StopVideoRequestEventHandler(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect);
        public delegate void ToggleMaskingRequestEventHandler(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect);
        public delegate void DisplayOwnerInfoRequestEventHandler(VirtualMatrixMonitor pMonitor);
        /// <summary>
        /// Lets the host veto an action by type. With no subscriber RaiseQueryActionAllowed answers
        /// false, so every queried action counts as refused until a handler is attached.
        /// </summary>
        public delegate bool QueryActionAllowedEventHandler(e_QS_ActionType eActionType);

        #endregion

        #region Events

        public event MonitorSelectedEventHandler MonitorSelected;
        public event DeviceDroppedEventHandler DeviceDropped;
        public event PlaybackDeviceDroppedEventHandler PlaybackDeviceDropped;
        public event EdgePlaybackRequestEventHandler EdgePlaybackRequest;
        public event QuickPlaybackRequestEventHandler QuickPlaybackRequest;
        public event StopVideoRequestEventHandler StopVideoRequest;
        public event ToggleMaskingRequestEventHandler ToggleMaskingRequest;
        public event DisplayOwnerInfoRequestEventHandler DisplayOwnerInfoRequest;
        public event QueryActionAllowedEventHandler QueryActionAllowed;

        #endregion

        #region Enums

        /// <summary>
        /// Selects both the control size set in InitializeMonitor and the content picture size.
        /// Regular makes the control 111 by 119 and VeryLarge 333 by 286.
        /// </summary>
        public enum MonitorSize
        {
            Regular = 0,
            Medium = 1,
            Large = 2,
            VeryLarge = 3,
        }

        /// <summary>
        /// A Settings monitor never gets the unavailable overlay in PaintPictureBox, whatever its
        /// online or disabled flags say.
        /// </summary>
        public enum MonitorType
        {
            Settings = 0,
            General = 1,
        }

        #endregion

        #region Constants

        /// <summary>
        /// Length of both m_aStreams and m_aDrawingRects. An MQS_MonitorRect becomes an index by
        /// casting it to int, so every rect value used with these arrays must be below 65.
        /// </summary>
        private const int NumberOfMonitorRects = 65;

        #endregion

        #region Data Members

        /// <summary>
        /// Container passed to the tooltip and image list when they are created, so disposing it in
        /// ReleaseResources disposes them too.
        /// </summary>
        private IContainer components;
        private bool m_bItemIsDragged;
        /// <summary>
        /// Stream picked most recently, either by SetMonitorStream or by a click that lands on a
        /// tile in SelectionPointToMonitorStream.
        /// </summary>
        private MonitorStream m_currentStream;
        private Point m_currentMouseLocation;
        /// <summary>
        /// Tile that the selection outline and GetCurrentSelectedStream refer to. SetMode and the
        /// SelectedRectangle setter keep it at MONITORRECT_ALL in single mode.
        /// </summary>
        private MQS_MonitorRect m_currentSelectedRect;
        /// <summary>
        /// Tile that the context-menu requests target. It is set from outside through
        /// SelectedRectangleForMenu and is independent of the click selection.
        /// </summary>
        private MQS_MonitorRect m_selectedRectForMenu;
        private MonitorData m_data;
        private MonitorType m_type;
        private Point m_currLocation;
        private Point m_currMousePos;
        private Label lblMonitorName;
        private ToolTip monitorToolTip;
        private Point m_initialPos;
        private Point m_ImageLocation;
        /// <summary>
        /// Dark monitor face between the name label and the device label, computed once in
        /// InitializeImageParams. Tiles are laid out inside it after a two-pixel border.
        /// </summary>
        private RectangleF m_ImageRect;
        private bool m_bSelected;
        private bool m_bIsWaitingForLiveDevice;
        /// <summary>
        /// One optional stream per MQS_MonitorRect value, where null means nothing is assigned.
        /// Slot 0 belongs to the whole inner area and is drawn like any tile, but
        /// SelectionPointToMonitorStream never selects it.
        /// </summary>
        private MonitorStream[] m_aStreams;
        private Color m_PlaybackColor;
        private Color m_LiveColor;
        private ImageList imageList;
        private Label lblSiteName;
        private Label lblDeviceName;
        private RectangleF m_ContentPictureRect;
        private RectangleF m_SelectionRect;
        /// <summary>
        /// The brushes and selection pen are created in InitializeMonitorColors and disposed in
        /// ReleaseResources.
        /// </summary>
        private SolidBrush m_pLiveBrush;
        private SolidBrush m_pPlaybackBrush;
        private SolidBrush m_pTextBrush;
        private Pen m_pSelectionPen;
        private MonitorSize m_eMonitorSize;
        private bool m_bDisplayMonitorName;
        private bool m_bDisplayMonitor2ndId;
        /// <summary>
        /// Monitor bitmaps per size, built in OnLoad.
        /// </summary>
        private Image m_pMonitorImageSmall;
        private Image m_pMonitorImageMedium;
        private Image m_pMonitorImageLarge;
        private Image m_pMonitorImageVeryLarge;
        /// <summary>
        /// Stream-state icons taken by fixed index from imageList in OnLoad. DrawSingleStream
        /// chooses the local or remote variant with IsUsedByLocalVMC.
        /// </summary>
        private Image m_pPlaybackImage;
        private Image m_pMacroImage;
        private Image m_pLiveImage;
        private Image m_pRemotePlaybackImage;
        private Image m_pRemoteMacroImage;
        private Image m_pRemoteLiveImage;
        private Image m_pUnavalibaleImage;
        /// <summary>
        /// Total and content rectangles per tile, filled by CalculateRects and indexed the same way
        /// as m_aStreams.
        /// </summary>
        private MonitorDrawingRect[] m_aDrawingRects;

        #endregion

        #region Constructors

        /// <summary>
        /// All three constructors go through InitializeMonitor. The two shorter ones show both the
        /// monitor name and the secondary id.
        /// </summary>
        public VirtualMatrixMonitor(MonitorData data, MonitorType type, MonitorSize eSize, bool bDisplayMonitorName, bool bDisplayMonitor2ndId)
        {
            InitializeMonitor(data, type, eSize, bDisplayMonitorName, bDisplayMonitor2ndId);
        }

        public VirtualMatrixMonitor(MonitorData data, MonitorType type, MonitorSize eSize)
        {
            InitializeMonitor(data, type, eSize, true, true);
        }

        /// <summary>
        /// Passing null makes InitializeMonitor create a default MonitorData, so the control starts
        /// with data either way.
        /// </summary>
        public VirtualMatrixMonitor(MonitorType type, MonitorSize eSize)
        {
            InitializeMonitor(null, type, eSize, true, true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// In single mode any assignment collapses to MONITORRECT_ALL. In split modes an assignment
        /// of MONITORRECT_ALL is ignored and the previous tile stays selected, so this setter
        /// cannot give a split monitor the whole-area selection. Every accepted change repaints.
        /// </summary>
        public MQS_MonitorRect SelectedRectangle
        {
            get { return m_currentSelectedRect; }
            set
            {
                if (IsInSingleMode())
                {
                    m_currentSelectedRect = MQS_MonitorRect.MONITORRECT_ALL;
                    Invalidate();
                }
                else if (value != MQS_MonitorRect.MONITORRECT_ALL)
                {
                    m_currentSelectedRect = value;
                    Invalidate();
                }
            }
        }

        public MQS_MonitorRect SelectedRectangleForMenu
        {
            get { return m_selectedRectForMenu; }
            set { m_selectedRectForMenu = value; }
        }

        /// <summary>
        /// Setting null is ignored. A non-null value replaces the data, updates the tooltip and
        /// recomputes the tile rectangles for its Mode.
        /// </summary>
        public MonitorData Data
        {
            get { return m_data; }
            set { SetMonitorData(value); }
        }

        /// <summary>
        /// Both display flags go through SetNameAndIdMode, so the label text is rebuilt whenever
        /// either one changes.
        /// </summary>
        public bool DisplayMonitorName
        {
            get { return m_bDisplayMonitorName; }
            set
            {
                m_bDisplayMonitorName = value;
                SetNameAndIdMode(m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
            }
        }

        public bool DisplayMonitor2ndId
        {
            get { return m_bDisplayMonitor2ndId; }
            set
            {
                m_bDisplayMonitor2ndId = value;
                SetNameAndIdMode(m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
            }
        }

        public MonitorSize SizeOfMonitor
        {
            get { return m_eMonitorSize; }
        }

        #endregion

        #region Event Raisers

        /// <summary>
        /// Each raiser copies the event into a local first, so a handler removed between the null
        /// check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void RaiseMonitorSelected(VirtualMatrixMonitor selectedMonitor)
        {
            MonitorSelectedEventHandler handler = MonitorSelected;
            if (handler != null)
                handler(selectedMonitor);
        }

        /// <summary>
        /// Returns false when nobody listens, the same answer a handler gives when it rejects the
        /// drop.
        /// </summary>
        protected bool RaiseDeviceDropped(VirtualMatrixMonitor selectedMonitor, MonitorStream pStream, MQS_MonitorRect eDropRect)
        {
            DeviceDroppedEventHandler handler = DeviceDropped;
            if (handler == null)
                return false;
            return handler(selectedMonitor, pStream, eDropRect);
        }

        protected bool RaisePlaybackDeviceDropped(VirtualMatrixMonitor selectedMonitor, MonitorPlaybackRequest pPlaybackRequest)
        {
            PlaybackDeviceDroppedEventHandler handler = PlaybackDeviceDropped;
            if (handler == null)
                return false;
            return handler(selectedMonitor, pPlaybackRequest);
        }

        protected void RaiseEdgePlaybackRequest(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            EdgePlaybackRequestEventHandler handler = EdgePlaybackRequest;
            if (handler != null)
                handler(pMonitor, eRect);
        }

        protected void RaiseQuickPlaybackRequest(VirtualMatrixMonitor pMonitor, int nSeconds, MQS_MonitorRect eRect)
        {
            QuickPlaybackRequestEventHandler handler = QuickPlaybackRequest;
            if (handler != null)
                handler(pMonitor, nSeconds, eRect);
        }

        protected void RaiseStopVideoRequest(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            StopVideoRequestEventHandler handler = StopVideoRequest;
            if (handler != null)
                handler(pMonitor, eRect);
        }

        protected void RaiseToggleMaskingRequest(VirtualMatrixMonitor pMonitor, MQS_MonitorRect eRect)
        {
            ToggleMaskingRequestEventHandler handler = ToggleMaskingRequest;
            if (handler != null)
                handler(pMonitor, eRect);
        }

        protected void RaiseDisplayOwnerInfoRequest(VirtualMatrixMonitor pMonitor)
        {
            DisplayOwnerInfoRequestEventHandler handler = DisplayOwnerInfoRequest;
            if (handler != null)
                handler(pMonitor);
        }

        protected bool RaiseQueryActionAllowed(e_QS_ActionType eActionType)
        {
            QueryActionAllowedEventHandler handler = QueryActionAllowed;
            if (handler == null)
                return false;
            return handler(eActionType);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// DrawSingleStream uses this to choose between the local and remote stream icons.
        /// </summary>
        public bool IsUsedByLocalVMC()
        {
            return m_data.bIsUsedLocally;
        }

        public bool IsInSingleMode()
        {
            return m_data.Mode == MQS_MonitorMode.SINGLE;
        }

        /// <summary>
        /// Only stores the mode and resets the selection: the whole area for single mode, the first
        /// tile otherwise. The tile rectangles come from CalculateRects, which SetMonitorData runs.
        /// </summary>
        public void SetMode(MQS_MonitorMode eMode)
        {
            m_data.Mode = eMode;
            if (eMode == MQS_MonitorMode.SINGLE)
                m_currentSelectedRect = MQS_MonitorRect.MONITORRECT_ALL;
            else
                m_currentSelectedRect = MQS_MonitorRect.MONITOR_RECT_1;
        }

        /// <summary>
        /// The flag records which kind of device the monitor expects next. WaitForLiveDevice sets
        /// it, this method clears it, and it starts true.
        /// </summary>
        public void WaitForPlaybackDevice()
        {
            m_bIsWaitingForLiveDevice = false;
        }

        public void WaitForLiveDevice()
        {
            m_bIsWaitingForLiveDevice = true;
        }

        public void AssignDeviceToSelectedArea(MonitorStream pStream)
        {
            AssignDeviceToSelectedArea(pStream, false, MQS_MonitorRect.MONITORRECT_ALL);
        }

        /// <summary>
        /// In split modes returns the selected tile's slot, which may be null; in single mode it
        /// returns slot 0. A split monitor that still has MONITORRECT_ALL selected, as right after
        /// construction, reads the slot at that value's index.
        /// </summary>
        public MonitorStream GetCurrentSelectedStream()
        {
            if (!IsInSingleMode())
                return m_aStreams[(int)m_currentSelectedRect];

            return m_aStreams[0];
        }

        public void SetMonitorStream(MonitorStream pStream)
        {
            m_currentStream = pStream;
        }

        public void SelectMonitor()
        {
            m_bSelected = true;
            Invalidate();
        }

        public void DeselectMonitor()
        {
            m_bSelected = false;
            Invalidate();
        }

        /// <summary>
        /// Picks the tile that should receive the next device. That is the whole area in single
        /// mode, the selected tile in split modes, or the first tile when a split monitor still has
        /// the whole area selected.
        /// </summary>
        public MQS_MonitorRect GetNextRectangle()
        {
            if (m_data.Mode == MQS_MonitorMode.SINGLE)
                return MQS_MonitorRect.MONITORRECT_ALL;

            if (m_currentSelectedRect != MQS_MonitorRect.MONITORRECT_ALL)
                return m_currentSelectedRect;

            return MQS_MonitorRect.MONITOR_RECT_1;
        }

        /// <summary>
        /// Values at or above NumberOfMonitorRects give null instead of an index error, and an
        /// empty slot gives null as well.
        /// </summary>
        public MonitorStream GetStreamAt(MQS_MonitorRect eRect)
        {
            if ((int)eRect < NumberOfMonitorRects)
                return m_aStreams[(int)eRect];

            return null;
        }

        /// <summary>
        /// Returns the field itself, not a copy, so writes by the caller change what this control
        /// draws.
        /// </summary>
        public MonitorStream[] GetCurrentStreams()
        {
            return m_aStreams;
        }

        /// <summary>
        /// True only when newRect lies strictly outside control: entirely to the right, entirely
        /// below, entirely above, or entirely to the left when it starts left of the control.
        /// Touching edges count as overlap. With control spanning 0..100 both ways, a newRect with
        /// Left 100 and Top 0 fails the first two tests. It is not left of 0, so the method returns
        /// Bottom &lt; 0, which is false.
        /// </summary>
        public bool IsMovePossible(Control control, Rectangle newRect)
        {
            if (newRect.Left > control.Right)
                return true;

            if (newRect.Top > control.Bottom)
                return true;

            if (newRect.Left < control.Left)
            {
                if (newRect.Bottom < control.Top)
                    return true;

                return newRect.Right < control.Left;
            }

            return newRect.Bottom < control.Top;
        }

        public void RefreshMonitorName()
        {
            SetLabelString();
        }

        /// <summary>
        /// The child labels are recoloured too, since they would otherwise keep their own
        /// BackColor.
        /// </summary>
        public void SetMonitorBackColor(Color color)
        {
            foreach (Control control in Controls)
            {
                control.BackColor = color;
            }

            BackColor = color;
            Invalidate();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// base.OnLoad raises the Load event first, so the private OnLoad handler hides the labels
        /// before the images below are loaded. The very large monitor image is the large icon
        /// stretched to 192 by 192 rather than a separate resource. The stream-state images are
        /// read by fixed index, so reordering the image list in the designer changes which icon
        /// each stream type shows.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_pMonitorImageSmall = ImageResources.LoadIcon("Monitor_48_36").ToBitmap();
            m_pMonitorImageMedium = ImageResources.LoadIcon("Monitor_72_60").ToBitmap();
            m_pMonitorImageLarge = ImageResources.LoadIcon("Monitor_96_84").ToBitmap();
            m_pMonitorImageVeryLarge = new Bitmap(m_pMonitorImageLarge, 192, 192);

            m_pPlaybackImage = imageList.Images[8];
            m_pMacroImage = imageList.Images[9];
            m_pLiveImage = imageList.Images[7];
            m_pRemotePlaybackImage = imageList.Images[15];
            m_pRemoteMacroImage = imageList.Images[16];
            m_pRemoteLiveImage = imageList.Images[14];
            m_pUnavalibaleImage = imageList.Images[4];
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
        }

        /// <summary>
        /// The finally block runs base.Dispose even if releasing one of this control's resources
        /// throws. Managed resources are released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                    ReleaseResources();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Disposes the stream icons, brushes, selection pen and the components container, which
        /// takes monitorToolTip and imageList with it. The stream array is only dereferenced, not
        /// disposed.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_pPlaybackImage != null)
                m_pPlaybackImage.Dispose();

            if (m_pMacroImage != null)
                m_pMacroImage.Dispose();

            if (m_pLiveImage != null)
                m_pLiveImage.Dispose();

            if (m_pRemotePlaybackImage != null)
                m_pRemotePlaybackImage.Dispose();

            if (m_pRemoteMacroImage != null)
                m_pRemoteMacroImage.Dispose();

            if (m_pRemoteLiveImage != null)
                m_pRemoteLiveImage.Dispose();

            if (m_pUnavalibaleImage != null)
                m_pUnavalibaleImage.Dispose();

            if (m_aStreams != null)
                m_aStreams = null;

            if (m_pLiveBrush != null)
                m_pLiveBrush.Dispose();

            if (m_pPlaybackBrush != null)
                m_pPlaybackBrush.Dispose();

            if (m_pTextBrush != null)
                m_pTextBrush.Dispose();

            if (m_pSelectionPen != null)
                m_pSelectionPen.Dispose();

            if (components != null)
                components.Dispose();
        }

        /// <summary>
        /// Wired to Load in InitializeComponent. The labels are hidden because they only supply
        /// position, size and font for the text that PaintMonitorName and PaintStreamParams draw
        /// themselves.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            lblSiteName.Visible = false;
            lblDeviceName.Visible = false;
            lblMonitorName.Visible = false;
            MatchMonitorIcon();
        }

        /// <summary>
        /// Order matters here. InitializeComponent creates the labels and tooltip used below. Size
        /// must be set before InitializeLabelsParams, which places the labels from Width and
        /// Height. InitializeImageParams then derives m_ImageRect from the label positions.
        /// SetMonitorData needs both m_ImageRect and the allocated rect array because it calls
        /// CalculateRects.
        /// </summary>
        private void InitializeMonitor(MonitorData data, MonitorType type, MonitorSize eSize, bool bDisplayMonitorName, bool bDisplayMonitor2ndId)
        {
            InitializeComponent();

            // These values replace the tooltip timings set in InitializeComponent.
            monitorToolTip.AutoPopDelay = 1500;
            monitorToolTip.InitialDelay = 500;
            monitorToolTip.ReshowDelay = 500;
            monitorToolTip.UseFading = true;
            monitorToolTip.ShowAlways = true;

            m_bItemIsDragged = false;
            m_bSelected = false;
            m_bIsWaitingForLiveDevice = true;
            m_bDisplayMonitorName = bDisplayMonitorName;
            m_bDisplayMonitor2ndId = bDisplayMonitor2ndId;

            m_aStreams = new MonitorStream[NumberOfMonitorRects];
            m_aDrawingRects = new MonitorDrawingRect[NumberOfMonitorRects];

            m_eMonitorSize = eSize;
            // A MonitorSize outside the four cases leaves the size from InitializeComponent in
            // place.
            switch (m_eMonitorSize)
            {
                case MonitorSize.Regular:
                    Size = new Size(111, 119);
                    break;
                case MonitorSize.Medium:
                    Size = new Size(166, 160);
                    break;
                case MonitorSize.Large:
                    Size = new Size(222, 202);
                    break;
                case MonitorSize.VeryLarge:
                    Size = new Size(333, 286);
                    break;
            }

            m_type = type;

            InitializeMonitorColors();
            InitializeLabelsParams();
            InitializeImageParams();

            // The data is forced to online and enabled, so no unavailable overlay is drawn until
            // the host changes those flags.
            if (data == null)
                data = new MonitorData();

            m_data = data;
            m_data.bIsOnline = true;
            m_data.bIsDisabled = false;

            SetLabelString();
            SetMonitorData(m_data);

            // Selection starts on the whole area even in split modes, a case that GetNextRectangle
            // handles by falling back to the first tile.
            m_currentSelectedRect = MQS_MonitorRect.MONITORRECT_ALL;
            m_selectedRectForMenu = MQS_MonitorRect.MONITORRECT_ALL;

            CalculateContentPictureRect();
            // Until a tile is chosen, the selection rectangle covers the whole monitor face.
            m_SelectionRect = m_ImageRect;

            Cursor = Cursors.Default;
        }

        private void SetMonitorData(MonitorData data)
        {
            if (data != null)
            {
                m_data = data;
                SetMonitorName(m_data.monitorName);
                CalculateRects();
            }
        }

        /// <summary>
        /// Click handler. In split modes the clicked tile is found first, so a MonitorSelected
        /// handler already sees the new SelectedRectangle. In single mode the selection stays on
        /// the whole area.
        /// </summary>
        private void OnSelect(object sender, EventArgs e)
        {
            if (!IsInSingleMode())
                SelectionPointToMonitorStream();

            SelectMonitor();
            RaiseMonitorSelected(this);
        }

        /// <summary>
        /// A null name leaves both the stored name and the tooltip unchanged. For example, rxName
        /// "A" and name "B" give the tooltip "A - B".
        /// </summary>
        private void SetMonitorName(string name)
        {
            if (name != null && m_data != null)
            {
                m_data.monitorName = name;
                string toolTipText = m_data.rxName + " - " + m_data.monitorName;
                monitorToolTip.SetToolTip(this, toolTipText);
            }
        }

        private void MatchMonitorIcon()
        {
            Invalidate();
        }

        private void SelectionPointToMonitorStream()
        {
            // MousePosition is in screen coordinates and is read when the Click is handled, so it
            // is converted to client coordinates before the tile rectangles are tested.
            Point clientPoint = PointToClient(Control.MousePosition);
            int nRects = GetNumberOfRects(m_data.Mode);

            // Only the tiles 1..n are hit-tested, never slot 0. The clicked tile becomes the selected
            // one; if the click falls on a separator, the selection keeps its previous value.
            for (int i = 1; i <= nRects; i++)
            {
                RectangleF rect = GetTotalRect((MQS_MonitorRect)i);
                if (rect.Contains(clientPoint.X, clientPoint.Y))
                {
                    m_currentStream = m_aStreams[i];
                    m_currentSelectedRect = (MQS_MonitorRect)i;
                    break;
                }
            }
        }

        /// <summary>
        /// Centres the text in the hidden label's box, but left-aligns it when the text is wider,
        /// so its start stays visible. Width / 2 is integer division: for a 107-pixel label and
        /// 60-pixel text, x = 2 + (53 - 30) = 25. When the text is taller than the 12-pixel label,
        /// vertical centring puts y above the label's top.
        /// </summary>
        private void PaintMonitorName(Graphics g)
        {
            float x;
            SizeF textSize = g.MeasureString(lblMonitorName.Text, lblMonitorName.Font);

            if (textSize.Width > lblMonitorName.Width)
                x = lblMonitorName.Left;
            else
                x = lblMonitorName.Left + (lblMonitorName.Width / 2 - textSize.Width / 2);

            float y = lblMonitorName.Top + (lblMonitorName.Height / 2 - textSize.Height / 2);
            g.DrawString(lblMonitorName.Text, lblMonitorName.Font, m_pTextBrush, x, y);
        }

        /// <summary>
        /// Applies the same centring rule as PaintMonitorName twice: the device name in
        /// lblDeviceName's box and the site name in lblSiteName's box.
        /// </summary>
        private void PaintStreamParams(Graphics g, string strDeviceName, string strSiteName)
        {
            float x;
            float y;
            SizeF textSize = g.MeasureString(strDeviceName, lblDeviceName.Font);

            if (textSize.Width > lblDeviceName.Width)
                x = lblDeviceName.Left;
            else
                x = lblDeviceName.Left + (lblDeviceName.Width / 2 - textSize.Width / 2);

            y = lblDeviceName.Top + (lblDeviceName.Height / 2 - textSize.Height / 2);
            g.DrawString(strDeviceName, lblDeviceName.Font, m_pTextBrush, x, y);

            textSize = g.MeasureString(strSiteName, lblSiteName.Font);

            if (textSize.Width > lblSiteName.Width)
                x = lblSiteName.Left;
            else
                x = lblSiteName.Left + (lblSiteName.Width / 2 - textSize.Width / 2);

            y = lblSiteName.Top + (lblSiteName.Height / 2 - textSize.Height / 2);
            g.DrawString(strSiteName, lblSiteName.Font, m_pTextBrush, x, y);
        }

        /// <summary>
        /// Draws in layers: face and frame, separators, stream icons, then the red selection
        /// outline. Last comes the unavailable image, centred on the face, for a non-Settings
        /// monitor that is offline or disabled. Drawing the overlays last keeps them above the
        /// stream icons.
        /// </summary>
        private void PaintPictureBox(Graphics g)
        {
            PaintMonitorIcon(g);
            DrawSeperators(g);
            DrawStreams(g);

            if (m_bSelected)
            {
                RectangleF selectedRect = GetContentRect(m_currentSelectedRect);
                DrawSelection(g, selectedRect);
            }

            if (m_type != MonitorType.Settings)
            {
                if (!m_data.bIsOnline || m_data.bIsDisabled)
                {
                    PointF imagePos = new PointF();
                    imagePos.X = m_ImageRect.Left + (m_ImageRect.Width / 2 - m_pUnavalibaleImage.Width / 2);
                    imagePos.Y = m_ImageRect.Top + (m_ImageRect.Height / 2 - m_pUnavalibaleImage.Height / 2);
                    g.DrawImage(m_pUnavalibaleImage, imagePos.X, imagePos.Y);
                }
            }
        }

        /// <summary>
        /// Fills the face with a fixed dark grey and outlines it twice: a black outer line and a
        /// lighter frame one pixel inside. The half-pixel offsets put the one-pixel lines on pixel
        /// centres.
        /// </summary>
        private void PaintMonitorIcon(Graphics g)
        {
            Color backColor = Color.FromArgb(44, 44, 44);
            g.FillRectangle(new SolidBrush(backColor), m_ImageRect);

            RectangleF borderRect = m_ImageRect;
            borderRect.X += 0.5f;
            borderRect.Y += 0.5f;
            borderRect.Width -= 1;
            borderRect.Y -= 1;
            g.DrawRectangle(Pens.Black, borderRect.X, borderRect.Y, borderRect.Width, borderRect.Height);

            borderRect = m_ImageRect;
            borderRect.Inflate(-1f, -1f);
            borderRect.X += 0.5f;
            borderRect.Y += 0.5f;
            borderRect.Width -= 1;
            borderRect.Y -= 1;
            Color frameColor = Color.FromArgb(155, 154, 159);
            g.DrawRectangle(new Pen(frameColor), borderRect.X, borderRect.Y, borderRect.Width, borderRect.Height);
        }

        /// <summary>
        /// Draws one-pixel grey lines between tiles inside the two-pixel border; single mode
        /// returns without drawing any. In 1+5 mode the last vertical line stops two rows above the
        /// bottom and the last horizontal line spans only the first column. In 2+8 mode the first
        /// and third vertical lines start two rows down and the first horizontal line is skipped.
        /// This keeps the lines off the double-sized tiles that CalculateRects builds.
        /// </summary>
        private void DrawSeperators(Graphics g)
        {
            Pen pen = new Pen(Color.Gray, 1f);

            if (IsInSingleMode())
                return;

            float border = GetImageBorderWidth();
            RectangleF innerRect = m_ImageRect;
            innerRect.X += border;
            innerRect.Y += border;
            innerRect.Width -= border * 2;
            innerRect.Height -= border * 2;

            // Rows and columns come from the mode. Each line is placed one column width or row
            // height after the previous one, less a fraction of a pixel.
            float rows = GetNumberOfRows(m_data.Mode);
            float cols = GetNumberOfCols(m_data.Mode);
            float colWidth = innerRect.Width / cols;
            float rowHeight = innerRect.Height / rows;

            PointF pos = new PointF(innerRect.X, innerRect.Y);
            float lines = cols - 1;
            for (int col = 0; col < lines; col++)
            {
                float top;
                float bottom;
                pos.X += colWidth - 1f / lines;

                if (m_data.Mode == MQS_MonitorMode.MONITOR_MODE_1_PLUS_5 && col == lines - 1)
                {
                    top = pos.Y;
                    bottom = innerRect.Bottom - (rowHeight + 1f / lines) * 2;
                }
                else if (m_data.Mode == MQS_MonitorMode.MONITOR_MODE_2_PLUS_8 && (col == 0 || col == 2))
                {
                    top = pos.Y + (rowHeight - 1f / lines) * 2;
                    bottom = innerRect.Bottom;
                }
                else
                {
                    top = pos.Y;
                    bottom = innerRect.Bottom;
                }

                g.DrawLine(pen, pos.X, top, pos.X, bottom);
            }

            pos = new PointF(innerRect.X, innerRect.Y);
            lines = rows - 1;
            for (int row = 0; row < lines; row++)
            {
                float left;
                float right;
                pos.Y += rowHeight - 1f / lines;

                if (m_data.Mode == MQS_MonitorMode.MONITOR_MODE_1_PLUS_5 && row == lines - 1)
                {
                    left = pos.X;
                    right = pos.X + (colWidth - 1f / lines);
                }
                else
                {
                    if (m_data.Mode == MQS_MonitorMode.MONITOR_MODE_2_PLUS_8 && row == 0)
                        continue;

                    left = pos.X;
                    right = innerRect.Right;
                }

                g.DrawLine(pen, left, pos.Y, right, pos.Y);
            }
        }

        /// <summary>
        /// Loops from 0 through the tile count inclusive, so a stream in slot 0 is drawn over the
        /// whole area as well as those in tiles 1..n. Empty slots are skipped.
        /// </summary>
        private void DrawStreams(Graphics g)
        {
            int nRects = GetNumberOfRects(m_data.Mode);

            for (int i = 0; i <= nRects; i++)
            {
                if (m_aStreams[i] != null)
                {
                    RectangleF rect = GetContentRect((MQS_MonitorRect)i);
                    DrawSingleStream(g, m_aStreams[i], rect);
                }
            }
        }

        /// <summary>
        /// Picks the icon by stream type and by whether the monitor is used locally. Types other
        /// than playback, macro and live get no icon. Any stream still gets the siren overlay while
        /// it was started by an alarm and the alarm is not acknowledged.
        /// </summary>
        private void DrawSingleStream(Graphics g, MonitorStream pStream, RectangleF rect)
        {
            Image streamImage = null;

            if (pStream.eStreamType == MQS_StreamType.PLAYBACK ||
                pStream.eStreamType == MQS_StreamType.STREAM_TYPE_REMOTE_PLAYBACK)
            {
                if (IsUsedByLocalVMC())
                    streamImage = m_pPlaybackImage;
                else
                    streamImage = m_pRemotePlaybackImage;

                g.DrawImage(streamImage, rect);
            }
            else if (pStream.eStreamType == MQS_StreamType.LIVEVIDEO_BY_MACRO ||
                     pStream.eStreamType == MQS_StreamType.STREAM_TYPE_REMOTE_MACRO)
            {
                if (IsUsedByLocalVMC())
                    streamImage = m_pMacroImage;
                else
                    streamImage = m_pRemoteMacroImage;

                g.DrawImage(streamImage, rect);
            }
            else if (pStream.eStreamType == MQS_StreamType.LIVEVIDEO)
            {
                if (IsUsedByLocalVMC())
                    streamImage = m_pLiveImage;
                else
                    streamImage = m_pRemoteLiveImage;

                g.DrawImage(streamImage, rect);
            }

            if (pStream.bIsStreamByAlarm && !pStream.bIsAlarmAcked)
                DrawSingleAlarm(g, rect);
        }

        /// <summary>
        /// Loads the siren icon on every call, returns silently if it is missing, and disposes both
        /// bitmaps afterwards. The icon is scaled to a square one third of the tile width and
        /// centred. For a 50-pixel-wide tile that is 16 by 16 (50 / 3 truncated), placed at rect.X
        /// + 25 - 8 = rect.X + 17.
        /// </summary>
        private void DrawSingleAlarm(Graphics g, RectangleF rect)
        {
            Icon alarmIcon = ImageResources.LoadIcon("Siren");
            if (alarmIcon == null)
                return;

            Bitmap alarmImage = new Bitmap(alarmIcon.ToBitmap(), (int)(rect.Width / 3), (int)(rect.Width / 3));

            float x = rect.X + (rect.Width / 2 - alarmImage.Width / 2);
            float y = rect.Y + (rect.Height / 2 - alarmImage.Height / 2);
            g.DrawImage(alarmImage, x, y);

            alarmIcon.Dispose();
            alarmImage.Dispose();
        }

        /// <summary>
        /// Text is painted in black, replacing the WhiteSmoke that InitializeComponent gives the
        /// labels.
        /// </summary>
        private void InitializeMonitorColors()
        {
            m_PlaybackColor = Color.LightBlue;
            m_pPlaybackBrush = new SolidBrush(m_PlaybackColor);

            m_LiveColor = Color.Bisque;
            m_pLiveBrush = new SolidBrush(m_LiveColor);

            m_pSelectionPen = new Pen(Color.Red, 1f);

            lblSiteName.ForeColor = Color.Black;
            lblDeviceName.ForeColor = Color.Black;
            lblMonitorName.ForeColor = Color.Black;

            m_pTextBrush = new SolidBrush(Color.Black);
        }

        /// <summary>
        /// The size follows the MonitorSize chosen in the constructor; a size outside the four
        /// cases leaves the previous size.
        /// </summary>
        private void CalculateContentPictureRect()
        {
            m_ContentPictureRect.Location = m_ImageLocation;

            switch (m_eMonitorSize)
            {
                case MonitorSize.Regular:
                    m_ContentPictureRect.Size = new Size(48, 36);
                    break;
                case MonitorSize.Medium:
                    m_ContentPictureRect.Size = new Size(72, 54);
                    break;
                case MonitorSize.Large:
                    m_ContentPictureRect.Size = new Size(96, 72);
                    break;
                case MonitorSize.VeryLarge:
                    m_ContentPictureRect.Size = new Size(192, 168);
                    break;
            }
        }

        /// <summary>
        /// Places the monitor face between the name label and the device label, so it must run
        /// after InitializeLabelsParams. For Regular the name label ends at 14 and the device label
        /// starts at 93, giving X 2, Y 15, width 107 and height 93 - 1 - 15 = 77.
        /// </summary>
        private void InitializeImageParams()
        {
            m_ImageRect.X = lblMonitorName.Left;
            m_ImageRect.Y = lblMonitorName.Bottom + 1;
            m_ImageRect.Width = lblMonitorName.Width;
            m_ImageRect.Height = lblDeviceName.Top - 1 - m_ImageRect.Top;
        }

        /// <summary>
        /// Stacks three 12-pixel labels with 1-pixel gaps: the name at the top, the site name on
        /// the bottom edge and the device name just above it. For Regular (111 by 119): the name is
        /// at (2, 2) and 107 wide, the site top is 119 - 1 - 12 = 106, and the device top is 106 -
        /// 1 - 12 = 93.
        /// </summary>
        private void InitializeLabelsParams()
        {
            lblMonitorName.Location = new Point(2, 2);
            lblMonitorName.Width = Width - 4;
            lblMonitorName.Height = 12;

            lblSiteName.Width = lblMonitorName.Width;
            lblSiteName.Height = lblMonitorName.Height;
            lblSiteName.Left = lblMonitorName.Left;
            lblSiteName.Top = Height - 1 - lblSiteName.Height;

            lblDeviceName.Width = lblMonitorName.Width;
            lblDeviceName.Height = lblMonitorName.Height;
            lblDeviceName.Left = lblMonitorName.Left;
            lblDeviceName.Top = lblSiteName.Top - 1 - lblDeviceName.Height;
        }

        private void DrawSelection(Graphics g, RectangleF rect)
        {
            g.DrawRectangle(m_pSelectionPen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        private void SetNameAndIdMode(bool bDisplayName, bool bDisplayId)
        {
            m_bDisplayMonitorName = bDisplayName;
            m_bDisplayMonitor2ndId = bDisplayId;
            SetLabelString();
        }

        /// <summary>
        /// Routes a context-menu item by its Tag to the matching request for m_selectedRectForMenu.
        /// The == on object compares references, so a match needs the Tag to hold the same interned
        /// literal string. Any other Tag reaches the unboxing cast, which works only for a boxed
        /// int of seconds and otherwise throws InvalidCastException.
        /// </summary>
        private void OnMenuItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null || menuItem.Tag == null)
                return;

            if (menuItem.Tag == (object)"TOGGLE_MASKING")
                RaiseToggleMaskingRequest(this, m_selectedRectForMenu);
            else if (menuItem.Tag == (object)"STOP")
                RaiseStopVideoRequest(this, m_selectedRectForMenu);
            else if (menuItem.Tag == (object)"OwnerInfo")
                RaiseDisplayOwnerInfoRequest(this);
            else if (menuItem.Tag == (object)"EDGE")
                RaiseEdgePlaybackRequest(this, m_selectedRectForMenu);
            else
                RaiseQuickPlaybackRequest(this, (int)menuItem.Tag, m_selectedRectForMenu);
        }

        /// <summary>
        /// Returns a new stream with the listed fields taken from the source, or null for a null
        /// source. A field of reference type refers to the same object as in the source.
        /// </summary>
        private static MonitorStream CopyStream(MonitorStream pStreamToCopy)
        {
            MonitorStream pNewStream = new MonitorStream();

            if (pStreamToCopy == null)
                return null;

            pNewStream.bIsAlarmAcked = pStreamToCopy.bIsAlarmAcked;
            pNewStream.bIsLocalStream = pStreamToCopy.bIsLocalStream;
            pNewStream.bIsPtz = pStreamToCopy.bIsPtz;
            pNewStream.bIsStreamByAlarm = pStreamToCopy.bIsStreamByAlarm;
            pNewStream.devAddr = pStreamToCopy.devAddr;
            pNewStream.devName = pStreamToCopy.devName;
            pNewStream.eStreamType = pStreamToCopy.eStreamType;
            pNewStream.nMacroContext = pStreamToCopy.nMacroContext;
            pNewStream.nMode = pStreamToCopy.nMode;
            pNewStream.nPlayStep = pStreamToCopy.nPlayStep;
            pNewStream.nSpeedPrecent = pStreamToCopy.nSpeedPrecent;
            pNewStream.nStreamContext = pStreamToCopy.nStreamContext;
            pNewStream.nStreamQuality = pStreamToCopy.nStreamQuality;
            pNewStream.pAssistant = pStreamToCopy.pAssistant;
            pNewStream.pDbInfo = pStreamToCopy.pDbInfo;
            pNewStream.siteName = pStreamToCopy.siteName;

            return pNewStream;
        }

        private RectangleF GetTotalRect(MQS_MonitorRect eRect)
        {
            return m_aDrawingRects[(int)eRect].rcTotal;
        }

        private RectangleF GetContentRect(MQS_MonitorRect eRect)
        {
            return m_aDrawingRects[(int)eRect].rcContent;
        }

        /// <summary>
        /// Splits the face, minus the two-pixel border, into a grid with one-pixel separators, and
        /// stores total and content rectangles per tile. Example for a 2 by 2 grid on the Regular
        /// face (2, 15, 107, 77): the inner area is (4, 17, 103, 73). Each tile is (103 - 1) / 2 =
        /// 51 wide and (73 - 1) / 2 = 36 high. Tile 1 starts at (4, 17), tile 2 at x 4 + 51 + 1 =
        /// 56, and the second row at y 17 + 36 + 1 = 54.
        /// </summary>
        private void CalculateRects()
        {
            float border = GetImageBorderWidth();
            float rows = GetNumberOfRows(m_data.Mode);
            float cols = GetNumberOfCols(m_data.Mode);
            float separators = cols - 1;
            float separatorWidth = 1f;

            RectangleF innerRect = m_ImageRect;
            innerRect.X += border;
            innerRect.Y += border;
            innerRect.Width -= border * 2;
            innerRect.Height -= border * 2;

            float rectWidth = (innerRect.Width - separatorWidth * separators) / cols;
            float rectHeight = (innerRect.Height - separatorWidth * separators) / rows;

            PointF pos = new PointF(innerRect.Left, innerRect.Top);

            // Slot 0 gets the whole inner area, so a stream assigned there covers all tiles.
            m_aDrawingRects[0].rcTotal = innerRect;
            RectangleF fullContent = m_aDrawingRects[0].rcTotal;
            fullContent.X += separatorWidth / 2;
            fullContent.Y += separatorWidth / 2;
            fullContent.Width -= separatorWidth;
            fullContent.Height -= separatorWidth;
            m_aDrawingRects[0].rcContent = fullContent;

            // rectIndex counts only the tiles actually created, so a break that cuts a row short
            // leaves the next row numbering on from where it stopped.
            int rectIndex = 1;
            for (float row = 1; row <= rows; row++)
            {
                for (float col = 1; col <= cols; col++)
                {
                    RectangleF rcTotal;

                    // In a three by three grid this gives tiles 1 to 3 across the top and 4 and 5
                    // down the left column. Tile 6, reached at row 3 column 2, is moved to tile
                    // 2's X and tile 4's Y and sized two cells plus a separator each way.
                    if (m_data.Mode == MQS_MonitorMode.MONITOR_MODE_1_PLUS_5)
                    {
                        float width = rectWidth;
                        float height = rectHeight;

                        if (rectIndex == 6)
                        {
                            pos.X = m_aDrawingRects[rectIndex - 4].rcTotal.X;
                            pos.Y = m_aDrawingRects[rectIndex - 2].rcTotal.Y;
                            width = width * 2 + separatorWidth;
                            height = height * 2 + separatorWidth;
                        }
                        else if ((row == 2 && col > 1) || (row == 3 && col == 3))
                        {
                            break;
                        }

                        rcTotal = new RectangleF(pos.X, pos.Y, width, height);
                    }
                    else if (m_data.Mode == MQS_MonitorMode.MONITOR_MODE_2_PLUS_8)
                    {
                        float width = rectWidth;
                        float height = rectHeight;

                        // In a four by four grid, tiles 1 and 2 are two cells square across the
                        // top two rows. Row 1 stops after them at column 3 and row 2 is skipped
                        // entirely, so tiles 3 to 10 fill rows 3 and 4.
                        if (rectIndex < 3)
                        {
                            width = width * 2 + separatorWidth;
                            height = height * 2 + separatorWidth;
                        }
                        else if ((row == 1 && col >= 3) || row == 2)
                        {
                            break;
                        }

                        rcTotal = new RectangleF(pos.X, pos.Y, width, height);
                    }
                    else
                    {
                        rcTotal = new RectangleF(pos.X, pos.Y, rectWidth, rectHeight);
                    }

                    m_aDrawingRects[rectIndex].rcTotal = rcTotal;
                    RectangleF rcContent = rcTotal;
                    rcContent.X += separatorWidth / 2;
                    rcContent.Y += separatorWidth / 2;
                    rcContent.Width -= separatorWidth;
                    rcContent.Height -= separatorWidth;
                    m_aDrawingRects[rectIndex].rcContent = rcContent;

                    // The next tile starts one separator after this tile's right edge, which also
                    // positions the tile that follows a double-width one.
                    pos.X = m_aDrawingRects[rectIndex].rcTotal.Right + separatorWidth;
                    rectIndex++;
                }

                // Each row restarts at the inner left edge and moves down one row height plus a
                // separator, even when a break cut the row short.
                pos.X = innerRect.Left;
                pos.Y += rectHeight + separatorWidth;
            }
        }

        /// <summary>
        /// Shared by CalculateRects and DrawSeperators so that the tiles and the separator lines
        /// use the same inset.
        /// </summary>
        private float GetImageBorderWidth()
        {
            return 2f;
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VirtualMatrixMonitor));
            lblMonitorName = new Label();
            monitorToolTip = new ToolTip(components);
            imageList = new ImageList(components);
            lblSiteName = new Label();
            lblDeviceName = new Label();
            SuspendLayout();
            // 
            // lblMonitorName
            // 
            resources.ApplyResources(lblMonitorName, "lblMonitorName");
            lblMonitorName.BackColor = Color.Transparent;
            lblMonitorName.ForeColor = Color.WhiteSmoke;
            lblMonitorName.Name = "lblMonitorName";
            lblMonitorName.UseMnemonic = false;
            // 
            // monitorToolTip
            // 
            monitorToolTip.AutoPopDelay = 500;
            monitorToolTip.InitialDelay = 500;
            monitorToolTip.ReshowDelay = 100;
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "");
            imageList.Images.SetKeyName(1, "");
            imageList.Images.SetKeyName(2, "");
            imageList.Images.SetKeyName(3, "");
            imageList.Images.SetKeyName(4, "");
            imageList.Images.SetKeyName(5, "MonitorSingleOff.ico");
            imageList.Images.SetKeyName(6, "MonitorQuadOff.ico");
            imageList.Images.SetKeyName(7, "p.ico");
            imageList.Images.SetKeyName(8, "play.ico");
            imageList.Images.SetKeyName(9, "Macro.ico");
            imageList.Images.SetKeyName(10, "MonitorSingleMedium.ico");
            imageList.Images.SetKeyName(11, "MonitorQuadMedium.ico");
            imageList.Images.SetKeyName(12, "MonitorSingleBig.ico");
            imageList.Images.SetKeyName(13, "MonitorQuadBig.ico");
            imageList.Images.SetKeyName(14, "Video_InterVMC.ico");
            imageList.Images.SetKeyName(15, "Playback_InterVMC.ico");
            imageList.Images.SetKeyName(16, "Macro_InterVMC.ico");
            // 
            // lblSiteName
            // 
            resources.ApplyResources(lblSiteName, "lblSiteName");
            lblSiteName.BackColor = Color.Transparent;
            lblSiteName.ForeColor = Color.WhiteSmoke;
            lblSiteName.Name = "lblSiteName";
            lblSiteName.UseMnemonic = false;
            // 
            // lblDeviceName
            // 
            resources.ApplyResources(lblDeviceName, "lblDeviceName");
            lblDeviceName.BackColor = Color.Transparent;
            lblDeviceName.ForeColor = Color.WhiteSmoke;
            lblDeviceName.Name = "lblDeviceName";
            lblDeviceName.UseMnemonic = false;
            // 
            // VirtualMatrixMonitor
            // 
            AllowDrop = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(lblDeviceName);
            Controls.Add(lblSiteName);
            Controls.Add(lblMonitorName);
            Name = "VirtualMatrixMonitor";
            Load += new EventHandler(OnLoad);
            Click += new EventHandler(OnSelect);
            MouseDown += new MouseEventHandler(VirtualMatrixMonitor_MouseDown);
            ResumeLayout(false);
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// rcTotal is the cell used for hit testing. rcContent is rcTotal shrunk by half a
        /// separator on every side and holds the icons and the selection outline.
        /// </summary>
        private struct MonitorDrawingRect
        {
            public RectangleF rcTotal;
            public RectangleF rcContent;
        }

        /// <summary>
        /// Describes what one tile shows: the device and its site, the stream type that chooses the
        /// icon, and the alarm flags that decide the siren overlay.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MonitorStream
        {
            #region Data Members

            public MQS_DeviceAddressBuffer devAddr;
            public string devName;
            public string siteName;
            public UInt32 nStreamContext;
            public UInt32 nMacroContext;
            public MQS_SiteAddressBuffer pAssistant;
            public MQS_DBInformationBuffer pDbInfo;

            public MQS_StreamType eStreamType;
            public UInt32 nStreamQuality;
            public UInt32 nMode;
            public Int32 nPlayStep;
            public UInt32 nSpeedPrecent;

            //Various Flags
            public bool bIsStreamByAlarm;
            public bool bIsAlarmAcked;
            public bool bIsPtz;
            public bool bIsLocalStream;

            /// <summary>
            /// Holds information on whether this stream is masked
            /// </summary>
            public Boolean bIsMasked;
            #endregion

            #region Public Methods

            /// <summary>
            /// Two streams are equal when their types match and their device addresses are equal;
            /// the object cast checks the other address for null without any overloaded operator.
            /// For playback types the assistant and database info are also compared, but only when
            /// both sides have them, so a missing value on either side matches anything.
            /// </summary>
            public override Boolean Equals(Object monitorStream)
            {
                MonitorStream pMonitorStream = null;
                pMonitorStream = monitorStream as MonitorStream;

                if (pMonitorStream == null)
                    return false;

                if (pMonitorStream.eStreamType != eStreamType)
                    return false;

                if ((object)pMonitorStream.devAddr == null)
                    return false;

                if (!pMonitorStream.devAddr.Equals(devAddr))
                    return false;

                if ((eStreamType == MQS_StreamType.PLAYBACK) ||
                     (eStreamType == MQS_StreamType.STREAM_TYPE_REMOTE_PLAYBACK))
                {
                    if (((object)pAssistant != null) &&
                        ((object)pMonitorStream.pAssistant != null) &&
                        (!pAssistant.Equals(pMonitorStream.pAssistant)))
                    {
                        return false;
                    }

                    if (((object)pDbInfo != null) &&
                        ((object)pMonitorStream.pDbInfo != null) &&
                        (!pDbInfo.Equals(pMonitorStream.pDbInfo)))
                    {
                        return false;
                    }
                }

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Holds raw pointers into native structures, which is why the class is unsafe. It has no
        /// code that allocates, copies or frees the memory they point to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public unsafe class MonitorPlaybackRequest
        {
            #region Data Members

            public s_QS_DBInformation * pDbInfo;

            public e_QS_SiteType eSiteType;
            public s_QS_SiteID *pSiteId;
            public string strDeviceName;

            public s_QS_DeviceAddress* pDeviceAddress;
            
            public string strTxName;
            public e_QS_MonitorRect eRect;

            #endregion
        }

        /// <summary>
        /// Settings for one monitor. Mode selects the tile layout used by CalculateRects and the
        /// separators, and bIsUsedLocally chooses local or remote icons. bIsOnline and bIsDisabled
        /// decide the unavailable overlay and are reset to online and enabled by InitializeMonitor.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MonitorData
        {
            #region Data Members to be serialized
            public string rxName;
            public string monitorName;
            public Point layoutLocation;
            public MQS_DeviceAddressBuffer devAddr;
            public UInt32 secondaryId;
            public bool bAllowStreamOverMacro;
            public bool bIsForAlarmDisplay;
            public bool bAutoAlarmSwitch;
            public bool bAllowAutoQuadSwitch;
            public bool bLocalAccess;
            public MQS_MonitorMode Mode;
            #endregion

            #region Data Members not to be serialized
            public bool bIsOnline;
            public bool bIsUsedLocally;
            public bool bIsDisabled;
            public string strOwnerVmcName;
            #endregion

            #region Data Members for layout updated
            public UInt32 nLayoutSettingsVersion;
            public UInt32 nChangeModeTo;
            #endregion

            #region ConnectionAction Helper
            public e_QS_ConnectionActionType eLastActionType;
            #endregion
        }

        #endregion
    }
}
