/*
 * Builds the video overlay control and works out which of its pixels are visible. The constructor
 * creates two timers and the five 16x16 marker bitmaps that later drawing and region code read.
 * RecalcRegion joins the rectangles of every element that is currently on into one region,
 * starting from a point one pixel inside the client area. OnTimeStampPaint draws the playback time
 * label. The region reflects the flags, images and text bitmaps as they stand at the moment it is
 * computed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormEx
{
    public partial class VelverioVideoIconsController
    {
        /// <summary>
        /// The overlay shows camera details, hides the camera badge 5 s after a playback change and
        /// the secondary marker 3 s after it appears.
        /// </summary>
        public VelverioVideoIconsController()
        {
            InitializeComponent();

            // Camera details are on from the start.
            m_bShowVideoDetails = true;

            // Both timers are added to components, so they are disposed along with the control's
            // other components; here they only get their intervals and handlers and are not
            // started.
            m_pCameraParamsTimer = new System.Windows.Forms.Timer(this.components);
            m_pCameraParamsTimer.Interval = 5000;
            m_pCameraParamsTimer.Tick += new EventHandler(OnCameraParamsTimer);

            m_pSlaveTimer = new System.Windows.Forms.Timer(this.components);
            m_pSlaveTimer.Interval = 3000;
            m_pSlaveTimer.Tick += new EventHandler(OnSlaveTimer);

            // The bitmaps are drawn once here, and RecalcRegion reads m_pSlaveBmp.Size, so they
            // have to exist before any region is computed.
            m_pUpArrow = CreateArrowBitmap(ArrowType.ArrowUp);
            m_pDownArrow = CreateArrowBitmap(ArrowType.ArrowBottom);
            m_pLeftArrow = CreateArrowBitmap(ArrowType.ArrowLeft);
            m_pRightArrow = CreateArrowBitmap(ArrowType.ArrowRight);
            m_pSlaveBmp = CreateArrowBitmap(ArrowType.Secondary);
        }

        /// <summary>
        /// A 16x16 red-framed white square with the arrow's red triangle; the secondary marker is
        /// a red dot.
        /// </summary>
        private static Bitmap CreateArrowBitmap(ArrowType eType)
        {
            Bitmap bmp = new Bitmap(16, 16);
            Point[] points = null;

            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.FillRectangle(Brushes.White, 0, 0, 16, 16);
                // The frame is drawn 15x15 because a pen outline covers one pixel past its width
                // and height; with 16 the right and bottom edges would fall outside the 16-pixel
                // bitmap.
                g.DrawRectangle(Pens.Red, 0, 0, 15, 15);
                switch (eType)
                {
                    // Each triangle keeps at least 3 pixels from the bitmap's edge; for up, the
                    // tip is at (8, 3) and the base runs from x 3 to 13 at y 12.
                    case ArrowType.ArrowUp: points = new Point[] { new Point(8, 3), new Point(3, 12), new Point(13, 12) }; break;
                    case ArrowType.ArrowBottom: points = new Point[] { new Point(3, 4), new Point(13, 4), new Point(8, 13) }; break;
                    case ArrowType.ArrowLeft: points = new Point[] { new Point(3, 8), new Point(12, 3), new Point(12, 13) }; break;
                    case ArrowType.ArrowRight: points = new Point[] { new Point(4, 3), new Point(4, 13), new Point(13, 8) }; break;
                    // Any type without a triangle, Secondary among them, gets an 8x8 dot centred
                    // in the square and leaves points null, so no polygon is filled.
                    default: g.FillEllipse(Brushes.Red, 4, 4, 8, 8); break;
                }
                if (points != null)
                    g.FillPolygon(Brushes.Red, points);
            }
            return bmp;
        }

        /// <summary>
        /// The control shows only what OnPaint draws: the video-type icon, the camera badge, the
        /// PTZ arrows and zoom buttons, the secondary marker, the captions and the time stamp.
        /// </summary>
        private Region RecalcRegion()
        {
            // Starts from an empty region and adds each visible element's rectangle, so a control
            // with nothing on shows no pixels at all.
            Region region = new Region(Rectangle.Empty);
            // The icon is anchored one pixel in from the client area's top-left corner, at (1, 1)
            // when the client rectangle starts at (0, 0).
            Point location = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Top + 1);
            Image image = null;

            // With no video type the region stays empty, whatever the other flags say.
            if (m_eVideoType == VideoType.None)
                return region;

            // Playback shows the image for the current playback speed; live video shows the "Rec"
            // image while recording and "Live" otherwise, both looked up by key in the image list.
            if (m_eVideoType == VideoType.Playback)
                image = GetMatchingPlaybackSpeedImage();
            else
                image = m_IconsImageList.Images[m_bShowRecordingIcon ? "Rec" : "Live"];
            // A missing image adds nothing, rather than a zero-size rectangle at the anchor.
            if (image != null)
                region.Union(new Rectangle(location, image.Size));

            if (m_bDrawCameraParams)
            {
                image = GetMatchingCameraParamsImage();
                if (image != null)
                    region.Union(new Rectangle(GetCameraParamsDrawingLocation(image), image.Size));
            }

            // The PTZ controls count only when PTZ is drawn and its arrows are shown.
            if (m_bDrawPtz && m_bShowPtzArrows)
            {
                int widthBand, heightBand;
                GetPtzBandWidths(out widthBand, out heightBand);
                foreach (ArrowType eType in new ArrowType[] { ArrowType.ArrowUp, ArrowType.ArrowBottom, ArrowType.ArrowLeft, ArrowType.ArrowRight })
                    region.Union(new Rectangle(GetMatchingArrowLocation(eType), GetArrowByType(eType).Size));
                // The plus and minus buttons each take half the band's width and its full height:
                // with a band 40 wide and 20 high, each button is 20x20.
                Size plusMinusSize = new Size(widthBand / 2, heightBand);
                region.Union(new Rectangle(GetMatchingArrowLocation(ArrowType.ArrowPlus), plusMinusSize));
                region.Union(new Rectangle(GetMatchingArrowLocation(ArrowType.ArrowMinus), plusMinusSize));
            }

            if (m_bShowSecondaryIcon)
                region.Union(new Rectangle(GetMatchingArrowLocation(ArrowType.Secondary), m_pSlaveBmp.Size));

            foreach (TextBitmap pTextBitmap in m_textBitmaps)
                region.Union(new Rectangle(GetLocationForTextBitmap(pTextBitmap), pTextBitmap.pBitmap.Size));

            // The time stamp counts only during playback and only once the label exists.
            if (m_lblPlaybackTimeStamp != null && m_eVideoType == VideoType.Playback)
                region.Union(m_lblPlaybackTimeStamp.Bounds);

            return region;
        }

        /// <summary>
        /// The time stamp shows the last frame's time above its date.
        /// </summary>
        private void OnTimeStampPaint(object sender, PaintEventArgs e)
        {
            string strText = m_LastFrameTime.ToLongTimeString() + Environment.NewLine + m_LastFrameTime.ToShortDateString();

            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // The label is filled black first, so the centred two-line text is drawn over an
                // opaque background.
                e.Graphics.FillRectangle(Brushes.Black, m_lblPlaybackTimeStamp.ClientRectangle);
                e.Graphics.DrawString(strText, m_lblPlaybackTimeStamp.Font, m_pTimeStampBrush, m_lblPlaybackTimeStamp.ClientRectangle, format);
            }
        }
    }
}
