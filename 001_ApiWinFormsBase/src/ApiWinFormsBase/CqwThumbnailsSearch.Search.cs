/*
 * Sixteen thumbnails share one moment counter, m_iCurrentFrame, which chains the frame requests:
 * StartSearchProcess spreads the frame times over the range and asks for frame 0, and each reply,
 * posted to the UI thread, fills that thumbnail and asks for the next until all are filled. The
 * retriever's activation reply must come first, since it sets State.Initialized, which both the
 * Search button and the terminate request in Exit depend on. Picking From and To thumbnails sets
 * m_StartTime and m_EndTime for the next search.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The search itself: the range between From and To is cut into as many moments as there are
	/// thumbnails, the frame of each moment is asked of the frames retriever in turn, and each
	/// reply fills its thumbnail. Selecting thumbnails narrows the range for the next search; the
	/// dialog closes with the reason the user chose, which the host reads through its pointer.
	/// </summary>
	unsafe public partial class CqwThumbnailsSearch
	{
		/// <summary>
		/// Also used as the shortest range, in seconds, that a search may cover.
		/// </summary>
		private const int NumberOfThumbnails = 16;

		public CqwThumbnailsSearch(CqRecorder* pRecorder, VelverioAttributes hAttributes, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteID, byte* ipSite,
			s_QS_DBInformation* pDbInfo, s_QS_DeviceAddress* pDeviceAddress, ExitReason* peExitReason)
			: base(hAttributes)
		{
			m_pRecorder = pRecorder;
			m_pSiteID = pSiteID;
			m_ipSite = ipSite;
			m_pDbInfo = pDbInfo;
			m_pDeviceAddress = pDeviceAddress;
			m_peExitReason = peExitReason;
			*(int*)m_peExitReason = (int)ExitReason.CANCEL;
			// With 16 thumbnails the range must be at least 16 seconds long, which keeps
			// neighbouring frames more than a second apart.
			m_nMinSearchInterval = NumberOfThumbnails;
			m_eRequestState = State.Initializing;
			m_backItems = new Stack<SearchItem>();
			m_forwardItems = new Stack<SearchItem>();
			m_thumbnails = new ThumbmnailPreview[NumberOfThumbnails];
			for (int i = 0; i < m_thumbnails.Length; i++)
			{
				m_thumbnails[i] = new ThumbmnailPreview();
				m_thumbnails[i].Selected += OnThumbnailSelected;
			}
			InitializeComponent();
			m_pFramesRetriever = (CqxiFramesRetriever*)api.CreateFramesRetriever(pRecorder, this, pSiteID, pDbInfo, pDeviceAddress);
			SetSiteType(eSiteType);
		}

		/// <summary>The thumbnails' frame times and pictures, in order.</summary>
		public DateTime[] GetThumbnailTimes()
		{
			DateTime[] times = new DateTime[m_thumbnails.Length];
			for (int i = 0; i < m_thumbnails.Length; i++)
				times[i] = (m_thumbnails[i].ImageTimestamp != null) ? (DateTime)m_thumbnails[i].ImageTimestamp : default(DateTime);
			return times;
		}

		private void ReleaseResources()
		{
			if (m_pFramesRetriever != null)
			{
				api.DeleteFramesRetriever((CqxFramesRetriever*)m_pFramesRetriever);
				// Cleared so that a second call does nothing.
				m_pFramesRetriever = null;
			}
		}

		private void Exit(ExitReason eReason)
		{
			*(int*)m_peExitReason = (int)eReason;
			// Terminate is asked only once the retriever is initialized; if it is accepted, the
			// dialog stays open, disabled under a wait box, until the deactivation reply comes.
			// Otherwise it closes at once.
			if (m_eRequestState == State.Initialized && api.OpenPlaybackTerminate((CqxFramesRetriever*)m_pFramesRetriever) == e_CQ_RESULT.SUCCESS)
			{
				Enabled = false;
				StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA);
				return;
			}
			Close();
		}

		private void SetFromToLabels()
		{
			m_lblFrom.Text = (m_StartTime != null) ? ((DateTime)m_StartTime).ToString("yyyy-MM-dd HH:mm:ss") : "";
			m_lblTo.Text = (m_EndTime != null) ? ((DateTime)m_EndTime).ToString("yyyy-MM-dd HH:mm:ss") : "";
		}

		private void SetRefreshButtonsState()
		{
			bool bEnabled = m_StartTime != null && m_EndTime != null && m_eRequestState == State.Initialized
				&& ((DateTime)m_EndTime - (DateTime)m_StartTime).TotalSeconds >= m_nMinSearchInterval;
			if (button_Search != null)
				button_Search.Enabled = bEnabled;
		}

		/// <summary>Spreads the thumbnails' frame times evenly from From to To, both ends included.</summary>
		private void CalcAndUpdateFramesTime()
		{
			if (m_StartTime == null || m_EndTime == null)
				return;
			DateTime start = (DateTime)m_StartTime;
			// The span is cut into 15 steps, so thumbnail 0 lands on From and thumbnail 15 on To,
			// less any leftover ticks. A 30-second span gives 2-second steps: 0, 2, ..., 30.
			long nStep = ((DateTime)m_EndTime - start).Ticks / (m_thumbnails.Length - 1);
			for (int i = 0; i < m_thumbnails.Length; i++)
				m_thumbnails[i].FrameTimestamp = start.AddTicks(nStep * i);
		}

		/// <summary>Makes the thumbnail the new From (or To) of the range.</summary>
		private void SelectThumbnail(ThumbmnailPreview thumbnail, bool bFrom)
		{
			if (thumbnail == null || thumbnail.FrameTimestamp == null)
				return;
			if (bFrom)
			{
				// A From placed after the current To thumbnail is ignored; the same thumbnail may
				// be both.
				if (m_toThumbnail != null && GetIndexOfThumbnails(thumbnail) > GetIndexOfThumbnails(m_toThumbnail))
					return;
				if (m_fromThumbnail != null)
					m_fromThumbnail.ClearState();
				m_fromThumbnail = thumbnail;
				m_fromThumbnail.SetFromState();
				m_StartTime = thumbnail.FrameTimestamp;
			}
			else
			{
				// A To placed before the current From thumbnail is ignored.
				if (m_fromThumbnail != null && GetIndexOfThumbnails(thumbnail) < GetIndexOfThumbnails(m_fromThumbnail))
					return;
				if (m_toThumbnail != null)
					m_toThumbnail.ClearState();
				m_toThumbnail = thumbnail;
				m_toThumbnail.SetToState();
				m_EndTime = thumbnail.FrameTimestamp;
			}
			SetFromToLabels();
			SetRefreshButtonsState();
		}

		/// <summary>Asks for the frames of the current range, one thumbnail after another.</summary>
		private void StartSearchProcess()
		{
			CalcAndUpdateFramesTime();
			foreach (ThumbmnailPreview thumbnail in m_thumbnails)
				thumbnail.Thumbnail = null;
			m_iCurrentFrame = 0;
			// The panel and the button stay disabled until the last frame arrives, which keeps the
			// selection from changing mid-search.
			m_thumbnailsPanel.Enabled = false;
			button_Search.Enabled = false;
			RequestCurrentFrame();
		}

		private void RequestCurrentFrame()
		{
			s_QS_Time time;
			api.ConvertDateTimeToQsTime(m_thumbnails[m_iCurrentFrame].FrameTimestamp, &time);
			api.GetFrameFromDatabase((CqxFramesRetriever*)m_pFramesRetriever, &time);
		}

		private void OnNewFrame(Image img, ValueType timestamp)
		{
			ThumbmnailPreview thumbnail = m_thumbnails[m_iCurrentFrame];
			// A reply with no bitmap shows the NoImageAvailable picture; the time shown is the one
			// the reply carried, not the one asked for.
			thumbnail.SetImage(img != null ? img : m_logoImageList.Images["NoImageAvailable"], timestamp);
			m_iCurrentFrame++;
			if (m_iCurrentFrame < m_thumbnails.Length)
			{
				// Only one frame request is out at a time: the next is asked for only after this
				// reply.
				RequestCurrentFrame();
				return;
			}
			m_thumbnailsPanel.Enabled = true;
			SetRefreshButtonsState();
		}

		private void OnActivated(e_CQ_RESULT eResult)
		{
			StopWaitBox();
			Enabled = true;
			// A failed activation closes the dialog without a search.
			if (eResult != e_CQ_RESULT.SUCCESS)
			{
				Close();
				return;
			}
			m_eRequestState = State.Initialized;
			StartSearchProcess();
		}

		public virtual void OnReplyActivateFramesRetriever(e_CQ_RESULT eResult)
		{
			BeginInvoke(new ResultDelegate(OnActivated), new object[] { eResult });
		}

		public virtual void OnReplyDeactivateFramesRetriever(e_CQ_RESULT eResult)
		{
			// The state goes back on the SDK's thread before the reply is posted.
			m_eRequestState = State.Initializing;
			BeginInvoke(new ResultDelegate(OnDeactivate), new object[] { eResult });
		}

		/// <summary>A frame's bitmap arrives on the SDK's thread; its picture goes to the UI thread.</summary>
		public virtual void OnReplyGetFrameFromDatabase(e_CQ_RESULT eResult, s_QS_MoreInfoConvertFrameToBitmap* pMoreInfoConvertFrameToBitmap, s_QS_Time* pTimestamp)
		{
			Image img = null;
			if (eResult == e_CQ_RESULT.SUCCESS && pMoreInfoConvertFrameToBitmap != null)
			{
				// The bitmap is copied and decoded on the SDK's thread, so only the Image and the
				// converted time cross to the UI thread.
				byte[] data = new byte[pMoreInfoConvertFrameToBitmap->nBitmapSize];
				System.Runtime.InteropServices.Marshal.Copy((IntPtr)pMoreInfoConvertFrameToBitmap->pBitmapData, data, 0, data.Length);
				img = new Bitmap(new MemoryStream(data));
			}
			BeginInvoke(new NewFrameDelegate(OnNewFrame), new object[] { img, api.ConvertQsTimeToDateTime(pTimestamp) });
		}

		partial class ThumbmnailPreview
		{
			public void SetImage(Image img, ValueType timestamp)
			{
				Thumbnail = img;
				m_imageTimestamp = timestamp;
				// The label shows only the time of day.
				m_label.Text = ((DateTime)timestamp).ToString("HH:mm:ss");
			}

		}
	}
}
