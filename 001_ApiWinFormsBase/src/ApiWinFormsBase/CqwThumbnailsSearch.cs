/*
 * Runs a borderless dialog that shows a grid of thumbnail previews for a time range and lets the
 * user narrow that range. The user marks one preview as "from" and one as "to", starts a new
 * search, or steps through earlier ranges kept in back and forward stacks. Before the form loads,
 * the caller passes in the site type and the start and end times; each setter also forwards its
 * value to the native playback object through api calls. The caller closes the dialog with an exit
 * reason, then reads the reason through the IsExitFor methods and the final times through
 * GetExitParams.
 */
using System;
using static CqxiFramesRetriever;
using System.Runtime.ExceptionServices;
using WinFormEx;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Resources;

namespace ApiWinFormsBase
{
	unsafe public partial class CqwThumbnailsSearch : VelverioWinForm, IFramesRetrieverListener
	{
		/// <summary>
		/// Back and forward history stacks work like browser history; m_currentSearchItem is the
		/// entry shown now and sits in neither stack.
		/// </summary>
		private Stack<SearchItem> m_backItems;
		private SearchItem m_currentSearchItem;
		private Stack<SearchItem> m_forwardItems;

		private PictureBox pictureBox22;

		/// <summary>
		/// Fixed set of preview controls: FillDefaultThumbnails lays them out, and OnLoad treats
		/// the first as the initial "from" and the last as the initial "to".
		/// </summary>
		private ThumbmnailPreview[] m_thumbnails;
		private int m_iCurrentFrame;
		private CqxiFramesRetriever* m_pFramesRetriever;
		private CqRecorder* m_pRecorder;
		private e_QS_SiteType m_eSiteType;
		private int* m_pLockObject;
		private State m_eRequestState;
		private s_QS_SiteID* m_pSiteID;
		private byte* m_ipSite;
		private s_QS_DBInformation* m_pDbInfo;
		private s_QS_DeviceAddress* m_pDeviceAddress;
		/// <summary>
		/// These time fields hold results of api.ConvertQsTimeToDateTime as ValueType, so null
		/// means the time has not been set yet.
		/// </summary>
		private ValueType m_StartTime;
		private ValueType m_EndTime;
		private ValueType m_initialStartTime;
		private ValueType m_initialEndTime;
		private string m_strSiteName;
		private ImageList m_ImageList;
		private ImageList m_logoImageList;
		private FlowLayoutPanel m_thumbnailsPanel;
		private string m_strDeviceName;
		private ThumbmnailPreview m_fromThumbnail;
		private ThumbmnailPreview m_toThumbnail;
		private ThumbmnailPreview m_selectedThumbnail;
		private int m_nMinSearchInterval;

		private VelverioShadeButton button_Search;
		private GroupBox m_grpThumbnailsResult;
		private Label m_lblTo;
		private Label m_lblFrom;
		private VelverioShadeButton m_btnExit;
		private VelverioShadeButton m_btnExport;
		private System.ComponentModel.IContainer components;
		private GroupBox m_grpWindowTitle;

		private unsafe ExitReason* m_peExitReason;
		private PictureBox m_pictureBox;

		private VelverioShadeButton button_Archive;
		private VelverioShadeButton m_btnForward;
		private VelverioShadeButton m_btnBack;

		/// <summary>
		/// One history entry: the start and end time of a search.
		/// </summary>
		private

		class SearchItem
		{
			public ValueType startTime;
			public ValueType endTime;
			
		}

		
		partial class ThumbmnailPreview : UserControl
		{
			public event EventHandler Selected;
			public event EventHandler DoubleClicked;

			/// <summary>
			/// Static, so one blink phase flag is shared by every preview that is blinking.
			/// </summary>
			private static bool s_bBlinkOn;

			public Image Thumbnail
			{
				get
				{
					Image result = m_thumbnail.BackgroundImage;
					return result;
				}
				set
				{

					m_thumbnail.BackgroundImage = value;

				}
			}

			public ValueType ImageTimestamp
			{
				get
				{
					ValueType result = m_imageTimestamp;
					return result;
				}
			}

			public ValueType FrameTimestamp
			{
				get
				{
					ValueType result = m_frameTimestamp;
					return result;
				}
				set
				{
					m_frameTimestamp = value;
				}
			}

			public Image FromImage
			{
				get
				{
					Image result = m_fromImage;
					return result;
				}
				set
				{
					m_fromImage = value;
				}
			}

			public Image ToImage
			{
				get
				{
					Image result = m_toImage;
					return result;
				}
				set
				{
					m_toImage = value;
				}
			}

			ValueType	m_imageTimestamp;
			ValueType	m_frameTimestamp;
			PictureBox	m_thumbnail;
			Label		m_label;
			Label		m_sign;
			PictureBox	m_mark;
			Timer		m_pBlinkTimer;
			Color		m_originColor;
			Image		m_fromImage;
			Image		m_toImage;
			/// <summary>
			/// If any step fails, the partly built control is disposed before the exception is
			/// rethrown.
			/// </summary>
			public ThumbmnailPreview()
			{
				try
				{
					BorderStyle = BorderStyle.FixedSingle;

					m_pBlinkTimer = new Timer();
					m_pBlinkTimer.Interval		= 1000;
					m_pBlinkTimer.Tick			+= OnBlinkTimer;
					m_label						= new Label();
					m_thumbnail					= new PictureBox();
				
					m_label.TextAlign			= ContentAlignment.MiddleCenter;
					m_thumbnail.BackgroundImageLayout = ImageLayout.Stretch;
					m_label.BackColor			= Color.Black;
					m_thumbnail.BackColor		= Color.Black;

					Controls.Add(m_label);
					Controls.Add(m_thumbnail);

					m_label.Click				+= OnMouseClick;
					m_thumbnail.Click			+= OnMouseClick;
					m_label.MouseDoubleClick	+= OnMouseDoubleClick;
					m_thumbnail.MouseDoubleClick+= OnMouseDoubleClick;
				}

				catch
				{
					base.Dispose(true);
					throw;
				}
			}

			/// <summary>
			/// Handlers are detached before the child controls are disposed. The image is cleared
			/// from the PictureBox before it is disposed, so the box never holds a disposed image.
			/// </summary>
			void ReleaseResources()
			{
				m_label.Click				-= OnMouseClick;
				m_thumbnail.Click			-= OnMouseClick;
				m_label.MouseDoubleClick	-= OnMouseDoubleClick;
				m_thumbnail.MouseDoubleClick-= OnMouseDoubleClick;

				if (m_label != null) m_label.Dispose(); // may be null
				Image tmp = Thumbnail;
				Thumbnail					= null;
				if (tmp != null) tmp.Dispose();
				if (m_thumbnail != null) m_thumbnail.Dispose(); // may be null
				if (m_pBlinkTimer != null) m_pBlinkTimer.Dispose(); // may be null
			}

			/// <summary>
			/// The handler is copied to a local first, so a subscriber removing itself between the
			/// null check and the call cannot cause a null call.
			/// </summary>
			protected void				raise_Selected(object sender, EventArgs e)
			{
				EventHandler handler = Selected;
				if (handler != null)
					handler(sender, e);
			}

			protected void				raise_DoubleClicked(object sender, EventArgs e)
			{
				EventHandler handler = DoubleClicked;
				if (handler != null)
					handler(sender, e);
			}

			public void					SetFromState()
			{
				Color c = Color.GreenYellow;
				BackColor = c;
			}
			public void					SetToState()
			{
				Color c = Color.Gold;
				BackColor = c;
			}
			public void					ClearState()
			{
				Color c = Color.Black;
				BackColor = c;
			}
			/// <summary>
			/// Saves the current colour so that StopBlink and the off phase of OnBlinkTimer can
			/// restore it.
			/// </summary>
			public void					StartBlink()
			{
				if (m_pBlinkTimer != null)
				{
					m_pBlinkTimer.Start();
					Color c = BackColor;
					m_originColor = c;
				}
			}
			public void					StopBlink()
			{
				if (m_pBlinkTimer != null)
				{
					m_pBlinkTimer.Stop();
					BackColor = m_originColor;
				}
			}

			protected override void		OnSizeChanged(EventArgs e)
			{
				base.OnSizeChanged(e);
				AdjustControlsBounds();
			}

			/// <summary>
			/// A press on the preview's own border area raises Selected with the MouseEventArgs;
			/// clicks on the child controls come through OnMouseClick.
			/// </summary>
			protected override void		OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				raise_Selected(this, e);
			}

			/// <summary>
			/// Runs every 1000 ms and alternates between Bisque and the colour saved by StartBlink.
			/// </summary>
			protected void		OnBlinkTimer(object sender, EventArgs e)
			{
				if (s_bBlinkOn)
				{
					Color c = Color.Bisque;
					BackColor = c;
				}
				else
				{
					BackColor = m_originColor;
				}
				s_bBlinkOn = !s_bBlinkOn;
			}
		

			/// <summary>
			/// Leaves a 3 px margin on each side and 3 px between picture and label, for 9 px of
			/// vertical overhead. Example: a preview of 184x150 with a 23 px label gets a 178x118
			/// picture at (3,3) and the label at y=124.
			/// </summary>
			private void		AdjustControlsBounds()
			{
				Point p;
				Point point = new Point(3, 3);
				m_thumbnail.Location		= point;
				m_thumbnail.Width			= Width - 6;
				m_thumbnail.Height			= Height - m_label.Height - 9;
				p							= new Point(m_thumbnail.Left, m_thumbnail.Bottom + 3);
				m_label.Location			= p;
				m_label.Width				= m_thumbnail.Width;
			}

			private void		OnMouseClick(Object o, EventArgs e)
			{
				raise_Selected(this, e);
			}
			private void		OnMouseDoubleClick(Object o, MouseEventArgs e)
			{
				raise_DoubleClicked(this, null);
			}

			/// <summary>
			/// ReleaseResources runs in try so that base.Dispose still runs if it throws.
			/// </summary>
			[HandleProcessCorruptedStateExceptions]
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
		
		}


		delegate void ResultDelegate(e_CQ_RESULT eResult);

		public void			SetSiteType(e_QS_SiteType eSiteType)
		{
			m_eSiteType = eSiteType;

			api.OpenPlaybackSetSiteType((CqxPlayback *)m_pFramesRetriever, m_eSiteType);
		}
		/// <summary>
		/// bInit also records the time as the playback's initial start. Whichever of SetStartTime
		/// or SetEndTime runs second finds both times non-null and refreshes the buttons.
		/// </summary>
		unsafe public void		SetStartTime(s_QS_Time* pStartTime, bool bInit)
		{
			m_StartTime = api.ConvertQsTimeToDateTime(pStartTime);

			if (bInit)
			{
				api.OpenPlaybackSetInitialStartTime((CqxPlayback*)m_pFramesRetriever, pStartTime);
			}

			api.OpenPlaybackSetStartTime((CqxPlayback*)m_pFramesRetriever, pStartTime);

			if ((m_StartTime != null) && (m_EndTime != null))
			{
				SetRefreshButtonsState();
			}
		}
		unsafe public void		SetEndTime(s_QS_Time* pEndTime)
		{
			m_EndTime = api.ConvertQsTimeToDateTime(pEndTime);
			api.OpenPlaybackSetEndTime((CqxPlayback*)m_pFramesRetriever, pEndTime);

			if ((m_StartTime != null) && (m_EndTime != null))
			{
				SetRefreshButtonsState();
			}
		}
		unsafe public void		SetSiteName(string strSiteName)
		{
			m_strSiteName = strSiteName;
		}
		unsafe public void		SetDeviceName(string strDeviceName)
		{
			m_strDeviceName = strDeviceName;
		}
		/// <summary>
		/// Either pointer may be null, so a caller can ask for only one of the two times.
		/// </summary>
		unsafe public void		GetExitParams(s_QS_Time* pStartTime, s_QS_Time* pEndTime)
		{
			if (pStartTime != null)
				api.ConvertDateTimeToQsTime(m_StartTime, pStartTime);
			if (pEndTime != null)
				api.ConvertDateTimeToQsTime(m_EndTime, pEndTime);
		}
		/// <summary>
		/// Reads the stored exit reason as an int through m_peExitReason, so the pointer must be
		/// valid when these checks are called.
		/// </summary>
		unsafe public bool		IsExitForPlayback()
		{
			return *(int*)m_peExitReason == (int)ExitReason.PLAYBACK;
		}
		unsafe public bool		IsExitForArchive()
		{
			return *(int*)m_peExitReason == (int)ExitReason.ARCHIVE;
		}
		unsafe public bool		IsExitForExport()
		{
			return *(int*)m_peExitReason == (int)ExitReason.EXPORT;
		}
		unsafe public virtual void OnReplyGetFrameFromDatabase(e_CQ_RESULT eResult, s_QS_MoreInfoConvertFrameToJpeg *pMoreInfoConvertFrameToJpeg, s_QS_Time* pTimestamp)
		{
		}

		enum State
		{
			Initializing	= 0,
			GetLimits		= 1,
			GotLimits		= 2,
			Initialized		= 3,
		}

		delegate void NewFrameDelegate(Image img, ValueType timestamp);
        /// <summary>
        /// The first history entry is built from the times set before loading, so SetStartTime and
        /// SetEndTime must be called before the form is shown. If playback init fails, the form
        /// closes. Otherwise the form stays disabled behind a wait box until a playback reply
        /// handler re-enables it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			m_currentSearchItem = new SearchItem();
			m_currentSearchItem.startTime = m_StartTime;
			m_currentSearchItem.endTime = m_EndTime;

			SetFromToLabels();

			m_btnBack.Enabled = false;
			m_btnForward.Enabled = false;

			Color c = Color.GreenYellow;
			m_lblFrom.ForeColor = c;

			Color c2 = Color.Gold;
			m_lblTo.ForeColor = c2;

			FillDefaultThumbnails();

			m_fromThumbnail = m_thumbnails[0];
			m_toThumbnail = m_thumbnails[m_thumbnails.Length - 1];

			m_fromThumbnail.SetFromState();
			m_toThumbnail.SetToState();
			m_selectedThumbnail = null;

			CalcAndUpdateFramesTime();


			if (api.OpenPlaybackInit((CqxFramesRetriever*)m_pFramesRetriever) != e_CQ_RESULT.SUCCESS)
			{
				Close();
				return;
			}
			
			button_Search.Enabled = false;
			Enabled = false;
			StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA);
		}

		private void ArrangeDialog()
		{
		}

		/// <summary>
		/// Builds a square grid whose side is floor(sqrt(count)). Example: 16 previews in an 800 px
		/// wide panel give 4 columns, each (800 - 4*8*2)/4 = 184 px wide. With 10 previews the side
		/// is 3, and the flow panel wraps the extra items.
		/// </summary>
		private void FillDefaultThumbnails()
		{
			int i;
			int nRows;
			int nCols;
			const int nMargin = 8;
			nRows = (int)Math.Sqrt(m_thumbnails.Length);
			nCols = nRows;
			int nWidth = (m_thumbnailsPanel.Width - (nCols * nMargin * 2)) / nCols;
			int nHeight = (m_thumbnailsPanel.Height - (nRows * nMargin * 2)) / nRows;
			for (i = 0; i < m_thumbnails.Length; ++i)
			{
				m_thumbnails[i].ClearState();
				Padding Marg = new Padding(nMargin);
				m_thumbnails[i].Margin = Marg;
				Size Sz = new Size(nWidth, nHeight);
				m_thumbnails[i].Size = Sz;
				m_thumbnails[i].FromImage = m_ImageList.Images["Start"];
				m_thumbnails[i].ToImage = m_ImageList.Images["End"];

				m_thumbnailsPanel.Controls.Add(m_thumbnails[i]);
			}
		}

		private void OnDeactivate(e_CQ_RESULT eResult)
		{
			StopWaitBox();

			Close(); // User asked for exit
		}

		/// <summary>
		/// A right click opens a "set as from / set as to" menu. Otherwise Ctrl alone or Shift
		/// alone makes the preview the "to" end, and a plain click makes it "from". Ctrl+Shift
		/// together matches neither equality, so it also sets "from".
		/// </summary>
		private void OnThumbnailSelected(object sender, EventArgs e)
		{
			ContextMenuStrip cms = null;
			ToolStripMenuItem tsmi = null;
			m_selectedThumbnail = (ThumbmnailPreview)sender;
			MouseEventArgs mouseEventArgs = (MouseEventArgs)(object)e;
			
			if (mouseEventArgs.Button == MouseButtons.Right)
			{
				cms = new ContextMenuStrip();
				tsmi = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_SET_AS_FROM"));
				tsmi.Click += MenuItemClick_SetAsFrom;
				cms.Items.Add(tsmi);
				tsmi = new ToolStripMenuItem(CqwStringTable.LoadString("IDS_SET_AS_TO"));
				tsmi.Click += MenuItemClick_SetAsTo;
				cms.Items.Add(tsmi);
				Point pt = MousePosition;
				cms.Show(pt);
			}
			else
			{
				bool bCtrlIsDown = (ModifierKeys == Keys.Control || ModifierKeys == Keys.Shift) ? true : false;
				SelectThumbnail(m_selectedThumbnail, !bCtrlIsDown);
			}
		}

		private void MenuItemClick_SetAsFrom(object sender, EventArgs e)
		{
			SelectThumbnail(m_selectedThumbnail, true);
		}
		private void MenuItemClick_SetAsTo(object sender, EventArgs e)
		{
			SelectThumbnail(m_selectedThumbnail, false);
		}

		private void MenuItemClick_RestoreInitialValues(object sender, EventArgs e)
		{
			


		}

		private void OnPlaybackDeactivated(object sender, e_CQ_RESULT eResult)
		{
			Enabled = true;
			Close(); // User asked for exit
		}

		private void OnPlaybackMoveToTime(object sender, e_CQ_RESULT eResult)
		{
			Enabled = true;
			StopWaitBox();
		}

		/// <summary>
		/// m_selectedThumbnail must be non-null here. The panel is re-enabled only on failure,
		/// while a successful play keeps it disabled until the stop reply.
		/// </summary>
		private void OnPlaybackPlayReply(object sender, e_CQ_RESULT eResult)
		{
			Enabled = true;
			m_selectedThumbnail.StartBlink();
			if (eResult != e_CQ_RESULT.SUCCESS)
				m_thumbnailsPanel.Enabled = true;
		}

		private void OnPlaybackStopReply(object sender, e_CQ_RESULT eResult)
		{
			m_thumbnailsPanel.Enabled = true;
			Enabled = true;
			m_selectedThumbnail.StopBlink();
		}

		private void OnPlaybackMoveReply(object sender, e_CQ_RESULT eResult)
		{
			Enabled = true;
		}

		/// <summary>
		/// The radio button Tag has the form "video;speed". For example, "2;150" yields nVideo 2
		/// and uiSpeedPercent 150; a tag in any other form throws during conversion.
		/// </summary>
		private void OnPlaybackButtonClick(object sender, System.EventArgs e)
		{
            string[] splitedTags = null;
            string tag = null;
            RadioButton radioButton = (RadioButton)sender;
            tag = (string)radioButton.Tag;
            char[] charSeparators = new char[] {';'};
            splitedTags = tag.Split(charSeparators);
            int nVideo = Convert.ToInt32(splitedTags[0]);
            uint uiSpeedPercent = Convert.ToUInt32(splitedTags[1]);
		}

		private void OnPlaybackButtonPauseClick(object sender, System.EventArgs e)
		{
		}

		private void OnPlaybackButtonNextClick(object sender, System.EventArgs e)
		{
		}

		private void OnPlaybackButtonPreviousClick(object sender, System.EventArgs e)
		{
		}

		private void OnVideoContainerPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		/// <summary>
		/// Pop would throw on an empty stack; SetNavigationButtonsState keeps this button enabled
		/// only while m_backItems has entries. The current entry moves to the forward stack before
		/// its times are replaced.
		/// </summary>
		private void OnButtonBack(object sender, EventArgs e)
		{
			m_forwardItems.Push(m_currentSearchItem);
			m_currentSearchItem = m_backItems.Pop();
			SetNavigationButtonsState();
			m_StartTime = m_currentSearchItem.startTime;
			m_EndTime = m_currentSearchItem.endTime;


			SetFromToLabels();
			StartSearchProcess();
		}

		private void OnButtonForward(object sender, EventArgs e)
		{
			m_backItems.Push(m_currentSearchItem);
			m_currentSearchItem = m_forwardItems.Pop();
			SetNavigationButtonsState();
			m_StartTime = m_currentSearchItem.startTime;
			m_EndTime = m_currentSearchItem.endTime;


			SetFromToLabels();
			StartSearchProcess();
		}

		/// <summary>
		/// Run after every stack change, so each button is enabled exactly when its stack is
		/// non-empty.
		/// </summary>
		private void SetNavigationButtonsState() {
			if (m_backItems.Count > 0) 
			{
				m_btnBack.Enabled = true;
			} else 
			{
				m_btnBack.Enabled = false;
			}
			if (m_forwardItems.Count > 0)
			{
				m_btnForward.Enabled = true;
			}
			else
			{
				m_btnForward.Enabled = false;
			}
		}

		/// <summary>
		/// Compares by reference and returns -1 when the preview is not in m_thumbnails.
		/// </summary>
		private int GetIndexOfThumbnails(ThumbmnailPreview thumbnail)
		{
			int i;
			for (i = 0; i < m_thumbnails.Length; ++i)
			{
				if (m_thumbnails[i] == thumbnail)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Builds the controls from resources. The ImageList keys "Start" and "End" set here are
		/// the ones FillDefaultThumbnails looks up. OnLoad later overrides the label colours set
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwThumbnailsSearch));
			this.components = new System.ComponentModel.Container();
			this.m_grpThumbnailsResult = new System.Windows.Forms.GroupBox();
			this.m_lblFrom = new System.Windows.Forms.Label();
			this.m_lblTo = new System.Windows.Forms.Label();
			this.m_thumbnailsPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.button_Archive = new WinFormEx.VelverioShadeButton();
			this.m_btnExit = new WinFormEx.VelverioShadeButton();
			this.m_btnExport = new WinFormEx.VelverioShadeButton();
			this.button_Search = new WinFormEx.VelverioShadeButton();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_grpWindowTitle = new System.Windows.Forms.GroupBox();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_btnForward = new WinFormEx.VelverioShadeButton();
			this.m_btnBack = new WinFormEx.VelverioShadeButton();
			this.m_logoImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_grpThumbnailsResult.SuspendLayout();
			this.m_grpWindowTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_grpThumbnailsResult
			// 
			resources.ApplyResources(this.m_grpThumbnailsResult, "m_grpThumbnailsResult");
			this.m_grpThumbnailsResult.Controls.Add(this.m_lblFrom);
			this.m_grpThumbnailsResult.Controls.Add(this.m_lblTo);
			this.m_grpThumbnailsResult.Controls.Add(this.m_thumbnailsPanel);
			this.m_grpThumbnailsResult.Name = "m_grpThumbnailsResult";
			this.m_grpThumbnailsResult.TabStop = false;
			// 
			// m_lblFrom
			// 
			resources.ApplyResources(this.m_lblFrom, "m_lblFrom");
			this.m_lblFrom.ForeColor = System.Drawing.Color.Gold;
			this.m_lblFrom.Name = "m_lblFrom";
			// 
			// m_lblTo
			// 
			resources.ApplyResources(this.m_lblTo, "m_lblTo");
			this.m_lblTo.ForeColor = System.Drawing.Color.GreenYellow;
			this.m_lblTo.Name = "m_lblTo";
			// 
			// m_thumbnailsPanel
			// 
			resources.ApplyResources(this.m_thumbnailsPanel, "m_thumbnailsPanel");
			this.m_thumbnailsPanel.Name = "m_thumbnailsPanel";
			// 
			// button_Archive
			// 
			resources.ApplyResources(this.button_Archive, "button_Archive");
			this.button_Archive.Name = "button_Archive";
			this.button_Archive.UseVisualStyleBackColor = true;
			this.button_Archive.Click += new System.EventHandler(this.button_Archive_Click);
			// 
			// m_btnExit
			// 
			resources.ApplyResources(this.m_btnExit, "m_btnExit");
			this.m_btnExit.Name = "m_btnExit";
			this.m_btnExit.UseVisualStyleBackColor = true;
			this.m_btnExit.Click += new System.EventHandler(this.button_Exit_Click);
			// 
			// m_btnExport
			// 
			resources.ApplyResources(this.m_btnExport, "m_btnExport");
			this.m_btnExport.Name = "m_btnExport";
			this.m_btnExport.UseVisualStyleBackColor = true;
			this.m_btnExport.Click += new System.EventHandler(this.button_Export_Click);
			// 
			// button_Search
			// 
			resources.ApplyResources(this.button_Search, "button_Search");
			this.button_Search.Name = "button_Search";
			this.button_Search.UseVisualStyleBackColor = true;
			this.button_Search.Click += new System.EventHandler(this.button_Search_Click);
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_ImageList.Images.SetKeyName(0, "ValnebexLogo");
			this.m_ImageList.Images.SetKeyName(1, "LogoMuseumSearch.bmp");
			this.m_ImageList.Images.SetKeyName(2, "End");
			this.m_ImageList.Images.SetKeyName(3, "Start");
			// 
			// m_grpWindowTitle
			// 
			resources.ApplyResources(this.m_grpWindowTitle, "m_grpWindowTitle");
			this.m_grpWindowTitle.Controls.Add(this.m_pictureBox);
			this.m_grpWindowTitle.Name = "m_grpWindowTitle";
			this.m_grpWindowTitle.TabStop = false;
			// 
			// m_pictureBox
			// 
			resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
			this.m_pictureBox.BackColor = System.Drawing.Color.Black;
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.TabStop = false;
			// 
			// m_btnForward
			// 
			resources.ApplyResources(this.m_btnForward, "m_btnForward");
			this.m_btnForward.Name = "m_btnForward";
			this.m_btnForward.UseVisualStyleBackColor = true;
			this.m_btnForward.Click += new System.EventHandler(this.OnButtonForward);
			// 
			// m_btnBack
			// 
			resources.ApplyResources(this.m_btnBack, "m_btnBack");
			this.m_btnBack.Name = "m_btnBack";
			this.m_btnBack.UseVisualStyleBackColor = true;
			this.m_btnBack.Click += new System.EventHandler(this.OnButtonBack);
			// 
			// m_logoImageList
			// 
			this.m_logoImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_logoImageList.ImageStream")));
			this.m_logoImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_logoImageList.Images.SetKeyName(0, "NoImageAvailable");
			// 
			// CqwThumbnailsSearch
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnBack);
			this.Controls.Add(this.m_btnForward);
			this.Controls.Add(this.m_grpWindowTitle);
			this.Controls.Add(this.m_grpThumbnailsResult);
			this.Controls.Add(this.button_Archive);
			this.Controls.Add(this.m_btnExport);
			this.Controls.Add(this.button_Search);
			this.Controls.Add(this.m_btnExit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CqwThumbnailsSearch";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.m_grpThumbnailsResult.ResumeLayout(false);
			this.m_grpThumbnailsResult.PerformLayout();
			this.m_grpWindowTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.ResumeLayout(false);

		}


/// <summary>
/// A new search clears the forward stack, pushes the current entry onto the back stack, and records
/// the current times as the new entry.
/// </summary>
private void button_Search_Click(object sender, EventArgs e)
		{
			m_forwardItems.Clear();
			m_backItems.Push(m_currentSearchItem);
			m_currentSearchItem = new SearchItem();
			m_currentSearchItem.startTime = m_StartTime;
			m_currentSearchItem.endTime = m_EndTime;
			SetNavigationButtonsState();
			StartSearchProcess();
		}

		private void button_Exit_Click(object sender, EventArgs e)
		{
			Exit(ExitReason.CANCEL);
		}

		private void button_Restore_Click(object sender, EventArgs e)
		{
		}

		private void button_Playback_Click(object sender, EventArgs e)
		{
			Exit(ExitReason.PLAYBACK);
		}

		private void button_Export_Click(object sender, EventArgs e)
		{
			Exit(ExitReason.EXPORT);
		}

		private void button_Archive_Click(object sender, System.EventArgs e)
		{
			Exit(ExitReason.ARCHIVE);
		}

		/// <summary>
		/// ReleaseResources runs in try so that the base form is disposed even if releasing fails.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				try
				{
					ReleaseResources();
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose(disposing);
			}
}
	}
}
