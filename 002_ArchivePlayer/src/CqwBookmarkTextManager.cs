/*
 * Builds white-on-black text bitmaps from a bookmark's XML fields for up to 16 video panes and
 * removes them after a set time. GetTextImagesForBookmark reads both XML strings, renders each
 * configured field through CreateTextImage, frees the pane's previous slot through ClearRect, and
 * then stores a new container in RectangleContainers under the pane index. The owner reads that
 * array to draw. A positive display time gives the container a WinForms Timer whose tick runs
 * OnClearTimer, which frees the slot and raises OnRequestClearRectText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ArchivePlayer
{
    /// <summary>
    /// Turns the fields of a bookmark into text images for one video pane. The bookmark settings
    /// name, per ContentAlignment, the field shown there (TextOnVideo elements with TextAlignment and
    /// FieldName attributes) and how many seconds the text stays (TimeToDisplayBookmarkTextOnVideo);
    /// when that time is up the pane's text is dropped and OnRequestClearRectText asks the owner to
    /// clear it.
    /// </summary>
    public class CqwBookmarkTextManager
    {
        /// <summary>
        /// GetTextImagesForBookmark rejects pane indexes outside 0 to 15 so that they stay within
        /// RectangleContainers.
        /// </summary>
        private const int m_cMaxRectangles = 16;

        public class BookmarkTextImage
        {
            public Rectangle pImageRect;
            public Bitmap pTextImage;
        }

        public class BookmarkTextImageContainer
        {
            public string sBookmarkXml;
            public BookmarkTextImage[] aBookmarkTextImages;
            /// <summary>
            /// Stays null when the settings give no positive display time, so that text stays until
            /// the pane is next filled.
            /// </summary>
            public Timer clearTimer;
        }

        public delegate void RequestClearRectTextEventHandlder(int iRect, IntPtr ptr);
        public event RequestClearRectTextEventHandlder OnRequestClearRectText;

        public BookmarkTextImageContainer[] RectangleContainers = new BookmarkTextImageContainer[m_cMaxRectangles];

        private Font m_Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);

        /// <summary>
        /// Fills RectangleContainers[iRect] with one image per configured field that the bookmark
        /// holds, placed by its alignment inside drawBounds. Returns false when nothing is shown.
        /// </summary>
        public bool GetTextImagesForBookmark(string sBookmarkXml, string sBookmarkSettingsXml, int iRect, Rectangle drawBounds)
        {
            // Bad input returns false before the pane's current text is touched.
            if (iRect < 0 || iRect >= m_cMaxRectangles || string.IsNullOrEmpty(sBookmarkXml) || string.IsNullOrEmpty(sBookmarkSettingsXml))
                return false;

            XmlDocument xSettings = new XmlDocument();
            XmlDocument xBookmark = new XmlDocument();
            xSettings.LoadXml(sBookmarkSettingsXml);
            xBookmark.LoadXml(sBookmarkXml);
            // The root may be the Bookmark element itself or a wrapper;
            // SelectSingleNode("Bookmark") finds only a direct child of that wrapper.
            XmlNode xBookmarkNode = xBookmark.DocumentElement.Name == "Bookmark" ? xBookmark.DocumentElement : xBookmark.DocumentElement.SelectSingleNode("Bookmark");
            if (xBookmarkNode == null)
                return false;

            XmlNodeList xFields = xSettings.DocumentElement.SelectNodes("TextOnVideo");
            // The array is sized and indexed like the TextOnVideo list, so a skipped field leaves
            // a null entry that readers must pass over.
            BookmarkTextImage[] aImages = new BookmarkTextImage[xFields.Count];
            bool bAny = false;
            for (int i = 0; i < xFields.Count; i++)
            {
                XmlAttribute xAlign = xFields[i].Attributes["TextAlignment"];
                XmlAttribute xField = xFields[i].Attributes["FieldName"];
                if (xAlign == null || xField == null)
                    continue;
                // The XmlNode indexer returns the first child element with that name, or null when
                // there is none.
                XmlNode xValue = xBookmarkNode[xField.Value];
                if (xValue == null || xValue.InnerText.Length == 0)
                    continue;
                // TextAlignment holds the ContentAlignment value as an integer, for example 32 for
                // MiddleCenter or 1024 for BottomRight; int.Parse throws on text that is not a
                // number.
                aImages[i] = CreateTextImage(xValue.InnerText, (ContentAlignment)int.Parse(xAlign.Value), drawBounds);
                bAny = true;
            }

            // This runs after rendering and before the empty check, so a bookmark with no shown
            // field still removes the pane's old text, without raising the event. Disposing the
            // old timer here stops it from later wiping the new container.
            ClearRect(iRect);
            if (!bAny)
                return false;

            BookmarkTextImageContainer container = new BookmarkTextImageContainer();
            container.sBookmarkXml = sBookmarkXml;
            container.aBookmarkTextImages = aImages;
            RectangleContainers[iRect] = container;

            XmlNode xTime = xSettings.DocumentElement.SelectSingleNode("TimeToDisplayBookmarkTextOnVideo");
            uint nSeconds;
            if (xTime != null && uint.TryParse(xTime.InnerText, out nSeconds) && nSeconds > 0)
            {
                container.clearTimer = new Timer();
                // The seconds become milliseconds, for example 5 becomes 5000, capped at
                // int.MaxValue.
                container.clearTimer.Interval = (int)Math.Min(nSeconds * 1000, int.MaxValue);
                // The tick fires only once, because OnClearTimer's ClearRect disposes this timer,
                // the only one the slot can still hold.
                container.clearTimer.Tick += delegate { OnClearTimer(iRect); };
                container.clearTimer.Start();
            }
            return true;
        }

        private BookmarkTextImage CreateTextImage(string sText, ContentAlignment eAlign, Rectangle drawBounds)
        {
            Size size;
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
                size = Size.Ceiling(g.MeasureString(sText, m_Font, Math.Max(1, drawBounds.Width)));
            // Clamping to the pane and to at least 1 keeps the Bitmap constructor from getting a
            // zero size.
            size.Width = Math.Max(1, Math.Min(size.Width, drawBounds.Width));
            size.Height = Math.Max(1, Math.Min(size.Height, drawBounds.Height));

            Bitmap bmp = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                g.DrawString(sText, m_Font, Brushes.White, new RectangleF(0, 0, size.Width, size.Height));
            }

            int x = drawBounds.Left;
            int y = drawBounds.Top;
            // For example, with a 640-wide pane and 200-wide text, a Center alignment adds 220 and
            // a Right alignment adds 440; Left alignments keep the pane's left edge.
            if ((eAlign & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                x += (drawBounds.Width - size.Width) / 2;
            else if ((eAlign & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                x += drawBounds.Width - size.Width;
            // Middle alignments centre the text vertically and Bottom alignments put it at the
            // pane's bottom edge; Top alignments keep the pane's top edge.
            if ((eAlign & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                y += (drawBounds.Height - size.Height) / 2;
            else if ((eAlign & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                y += drawBounds.Height - size.Height;

            BookmarkTextImage image = new BookmarkTextImage();
            image.pImageRect = new Rectangle(x, y, size.Width, size.Height);
            image.pTextImage = bmp;
            return image;
        }

        private void ClearRect(int iRect)
        {
            // The slot is emptied before its timer is disposed, so a reader sees either the whole
            // old container or nothing.
            BookmarkTextImageContainer container = RectangleContainers[iRect];
            RectangleContainers[iRect] = null;
            if (container != null && container.clearTimer != null)
                container.clearTimer.Dispose();
        }

        /// <summary>
        /// Runs on the timer's tick and passes IntPtr.Zero with the pane index to the owner.
        /// </summary>
        private void OnClearTimer(int iRect)
        {
            ClearRect(iRect);
            if (OnRequestClearRectText != null)
                OnRequestClearRectText(iRect, IntPtr.Zero);
        }
    }
}
