/*
 * Builds a tooltip window that shows snapshots of the bookmarks an XPath query selects. The
 * constructor creates the timers and the window handle, then starts opening the bookmark database.
 * The database's reply requests the bookmark list with the stored query, and the list reply loads
 * that XML into m_xDocument. Every ending, failed or not, goes to OnActivateEx through BeginInvoke
 * so that it runs on the window's thread. FillBookmarksInfo then lays the snapshots out as tiles
 * in a single row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WinFormEx;

namespace ApiWinFormsBase
{
	/// <summary>
	/// The bookmarks' tooltip: it opens the bookmark database of the site, gets the bookmarks that
	/// the XPath query selects and shows their snapshots, four at a time with sliding buttons
	/// beyond that; it closes itself a moment after the mouse leaves.
	/// </summary>
	public partial class CqwBookmarkToolTipGenerator
	{
		public unsafe CqwBookmarkToolTipGenerator(CqRecorder* pRecorder, VelverioAttributes hAttributes, e_QS_SiteType eSiteType, s_QS_SiteID siteID, string strXPathQuery)
		{
			m_hAttributes = hAttributes;
			m_strXPathQuery = strXPathQuery;
			InitializeComponent();
			// The timers are added to components so they are disposed with the form; the closing
			// timer ticks once a second, and the creating and slide timers tick every 20 ms.
			m_pClosingTimer = new Timer(components);
			m_pClosingTimer.Interval = 1000;
			m_pClosingTimer.Tick += new EventHandler(OnClosingTimerTick);
			m_pCreatingTimer = new Timer(components);
			m_pCreatingTimer.Interval = 20;
			m_pCreatingTimer.Tick += new EventHandler(OnCreatingTimerTick);
			m_pSlideLeftTimer = new Timer(components);
			m_pSlideLeftTimer.Interval = 20;
			m_pSlideLeftTimer.Tick += new EventHandler(OnSlideLeftTick);
			m_pSlideRightTimer = new Timer(components);
			m_pSlideRightTimer.Interval = 20;
			m_pSlideRightTimer.Tick += new EventHandler(OnSlideRightTick);
			// Reading Handle forces the window handle to be created, which BeginInvoke needs
			// before any reply or failure can be posted.
			IntPtr hWnd = Handle;
			m_pCqxBookmarkDatabase = Module1.CqxBookmarkDatabase_Create(pRecorder, this);
			if (Module1.CqxBookmarkDatabase_Activate(m_pCqxBookmarkDatabase, eSiteType, siteID.part1, siteID.part2) != e_CQ_RESULT.eCQ_SUCCEED)
			{
				// A synchronous failure to start activation is reported as eCQ_ERROR along the
				// same OnActivateEx path that a reply would use.
				BeginInvoke(new ResultDelegate(OnActivateEx), e_CQ_RESULT.eCQ_ERROR);
			}
		}

		public virtual unsafe void OnReplyActivateBookmarkDatabase(e_CQ_RESULT eResult)
		{
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED)
			{
				// Only a successful activation goes on to request the bookmarks; success here
				// means only that the request started, and OnReplyGetBookmarkList delivers its
				// result.
				eResult = Module1.CqxBookmarkDatabase_GetBookmarks(m_pCqxBookmarkDatabase, m_strXPathQuery);
			}
			if (eResult != e_CQ_RESULT.eCQ_SUCCEED)
			{
				BeginInvoke(new ResultDelegate(OnActivateEx), eResult);
			}
		}

		public virtual unsafe void OnReplyGetBookmarkList(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfBookmarks* pMoreInfo)
		{
			m_xDocument = new XmlDocument();
			// A missing reply or missing XML falls back to an empty Bookmarks root, so the tile
			// loop has a root element to walk; the document is loaded whatever eResult is.
			m_xDocument.LoadXml(pMoreInfo == null || pMoreInfo->pszXml == null ? "<Bookmarks/>" : new string(pMoreInfo->pszXml));
			BeginInvoke(new ResultDelegate(OnActivateEx), eResult);
		}

		/// <summary>One tile a snapshot of the bookmarks, in a row; false when no bookmark has one.</summary>
		private bool FillBookmarksInfo()
		{
			// Tiles start 3 pixels in and run left to right with a 3-pixel gap: a first tile 100
			// wide sits at 3, and the next starts at 106.
			int nLeft = 3;
			foreach (XmlNode xBookmark in m_xDocument.DocumentElement.ChildNodes)
			{
				string sLocalTime = CqwBookmarkUtil.ParseBookmark(xBookmark).SelectSingleNode("LocalTime") is XmlNode xTime ? xTime.InnerText : "";
				DateTime time;
				// A bookmark without a parsable LocalTime still gets tiles, with empty time and
				// date captions.
				bool bTime = DateTime.TryParse(sLocalTime, out time);
				foreach (BookmarkSnapshot pSnapshot in CqwBookmarkUtil.GetBookmarkSnapshots(xBookmark.OuterXml))
				{
					Bitmap bmp = VelverioImageResources.ConvertBytesArrayToBitmap(pSnapshot.ImageBytes);
					// Each snapshot is destroyed as soon as its bytes are converted, and a
					// snapshot whose bytes give no bitmap is skipped without a tile.
					pSnapshot.DestroyBookmarkSnapshot();
					if (bmp == null)
					{
						continue;
					}
					CqwBookmarkSnapshot pTile = new CqwBookmarkSnapshot(bTime ? time.ToLongTimeString() : "", bTime ? time.ToShortDateString() : "", bmp);
					// Each tile carries its bookmark's full XML in Tag; a double-click and the
					// mouse leaving the tile are routed to the window's handlers.
					pTile.Tag = xBookmark.OuterXml;
					pTile.Location = new Point(nLeft, 3);
					pTile.MouseDoubleClick += new MouseEventHandler(OnPictureBoxDoubleClick);
					pTile.MouseLeave += new EventHandler(OnChildControlMouseLeave);
					m_pSnapshotsPanel.Controls.Add(pTile);
					nLeft = pTile.Right + 3;
				}
			}
			// The check counts every control in the panel, so the result is false only when the
			// panel holds none after the loop.
			return m_pSnapshotsPanel.Controls.Count != 0;
		}
	}
}
