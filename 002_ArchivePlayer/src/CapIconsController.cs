/*
 * A see-through overlay control that shows status icons for authentication and playback direction,
 * bitmaps the caller places at given rectangles, and a date-and-time stamp, and cuts its window
 * Region down to exactly those shapes so everything else beneath it stays visible. Icons are
 * loaded once from resources into an image list. The public Add and Remove methods edit two lists
 * and the label. Each change calls CalcRegion, which rebuilds the Region and invalidates, and
 * OnPaint then draws the same lists at the same positions. The three authentication icons replace
 * one another, as do the five playback icons, so at most one of each group is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ArchivePlayer
{
    public class CapIconsController : UserControl
    {
        #region Constants

        /// <summary>
        /// These names serve as resource keys, image-list keys and the cases GetImageLocation
        /// switches on, so each must match its resource entry exactly.
        /// </summary>
        const string m_cAuthentication_Error = "Authentication_Error";
        const string m_cAuthentication_NA = "Authentication_NA";
        const string m_cAuthentication_OK = "Authentication_OK";

        const string m_cFastForward = "FastForward";
        const string m_cFastRewind  = "FastRewind";
        const string m_cForward     = "Forward";
        const string m_cPause       = "Pause";
        const string m_cRewind      = "Rewind";

        #endregion Constants

        #region Member Variables

        /// <summary>
        /// Filled once by InitImages and scaled to 32x32. AddNewImage only accepts names found
        /// here.
        /// </summary>
        ImageList m_ImageList;
        /// <summary>
        /// One icon currently on screen. Its name, not the bitmap, decides where it is drawn.
        /// </summary>
        struct IconsControllerImage
        {
            public string sImageName;
            public Bitmap image;
        }

        /// <summary>
        /// Icons in the order they were added. CalcRegion and OnPaint both walk this list.
        /// </summary>
        List<IconsControllerImage> m_DisplayedImages = new List<IconsControllerImage>();

        /// <summary>
        /// A caller-supplied bitmap drawn at rect's location. With a border, the whole rect is
        /// filled black and joins the region. Without one, only the bitmap's non-background pixels
        /// do.
        /// </summary>
        struct PositionalImage
        {
            public Bitmap image;
            public Rectangle rect;
            public bool bWithBorder;
        }

        List<PositionalImage> m_PositionalImages = new List<PositionalImage>();

        Label m_lblTimeStamp;

        #endregion Member Variables

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion IDisposable Members

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.Name = "CapIconsController";
            this.Size = new System.Drawing.Size(175, 161);

            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region Construction/Destruction Code

        /// <summary>
        /// Images must be loaded before any Add call can find them. The empty Region leaves the
        /// control with no visible area until something is added.
        /// </summary>
        public CapIconsController()
        {
            InitializeComponent();
            InitImages();
            CreateTimeStampLabel();
            Region = new Region(new Rectangle(0, 0, 0, 0));
        }              

        #endregion Construction/Destruction Code

        #region Private Methods

        /// <summary>
        /// Sizes the label once by measuring a fixed date and time in the same two-line layout that
        /// AddPlaybackTimeStamp writes, plus 2 pixels each way. The label starts hidden and only
        /// becomes visible on the first timestamp.
        /// </summary>
        void CreateTimeStampLabel()
        {
            m_lblTimeStamp = new Label();
            m_lblTimeStamp.AutoSize = false;
            m_lblTimeStamp.Visible = false;
            m_lblTimeStamp.TextAlign = ContentAlignment.MiddleCenter;
            m_lblTimeStamp.Font = new Font("MS Sans Serif", 8, FontStyle.Bold);
            DateTime dt = new DateTime(2005, 12, 01, 23, 23, 23);
            string s = string.Format("{0}{1}{2}", dt.ToShortDateString(), Environment.NewLine, dt.ToString("HH:mm:ss.fff"));
            Graphics gr = m_lblTimeStamp.CreateGraphics();
            SizeF size = gr.MeasureString(s, m_lblTimeStamp.Font);
            m_lblTimeStamp.Size = size.ToSize();   
            m_lblTimeStamp.Width += 2;
            m_lblTimeStamp.Height += 2;
            
            // The handler paints over the label's own drawing with a black background and centred
            // yellow text.
            m_lblTimeStamp.Paint += new PaintEventHandler(OnTimestampPaint);
            gr.Dispose();
            Controls.Add(m_lblTimeStamp);
        }

        /// <summary>
        /// Centres the text. For a label 80 wide and text measuring 70.4, X = 80/2 - 35.2 = 4.8.
        /// Width/2 is integer division before the float subtraction.
        /// </summary>
        void OnTimestampPaint(object sender, PaintEventArgs e)
        {            
            Graphics g = e.Graphics;            
            PointF pt = new PointF();

            g.FillRectangle(Brushes.Black, m_lblTimeStamp.ClientRectangle);

            SizeF size = g.MeasureString(m_lblTimeStamp.Text, m_lblTimeStamp.Font);            
            pt.X = m_lblTimeStamp.Width / 2 - size.Width / 2;
            pt.Y = m_lblTimeStamp.Height / 2 - size.Height / 2;
            g.DrawString(m_lblTimeStamp.Text, m_lblTimeStamp.Font, Brushes.Yellow, pt);
        }

        /// <summary>
        /// Reads each named Icon from the resource set named after this class in the running
        /// assembly and stores it as a bitmap under the same name. If a name has no Icon resource,
        /// the as-cast gives null and ToBitmap throws, so the constructor fails.
        /// </summary>
        void InitImages()
        {
            //
            // Initialize images
            //
            string []saImageNames = new string[]{ m_cAuthentication_Error,
                                                  m_cAuthentication_NA,
                                                  m_cAuthentication_OK,
                                                  m_cFastForward,
                                                  m_cFastRewind,
                                                  m_cForward,
                                                  m_cPause,
                                                  m_cRewind    };

            m_ImageList = new ImageList();
            m_ImageList.ImageSize = new Size(32, 32);
            
            System.Resources.ResourceManager resMgr = 
                new System.Resources.ResourceManager("ArchivePlayer.CapIconsController", 
                                                     System.Reflection.Assembly.GetExecutingAssembly());
            foreach (string imageName in saImageNames)
            {
                Icon icon = resMgr.GetObject(imageName) as Icon;
                m_ImageList.Images.Add(imageName, icon.ToBitmap());
            }            
            // Releases the resource sets the manager cached, since every image is already copied
            // into the image list.
            resMgr.ReleaseAllResources();
        }

        bool IsImageDisplayed(string sImageName)
        {
            foreach (IconsControllerImage im in m_DisplayedImages)
                if (im.sImageName == sImageName)
                    return true;

            return false;
        }

        /// <summary>
        /// Builds the union, starting from an empty region, of each shown icon's opaque-pixel shape
        /// moved to its location, each positional image's shape or full rectangle, and the visible
        /// timestamp label moved to the bottom-right corner. It assigns the result as Region and
        /// invalidates children too, so the overlay's area follows the current contents after every
        /// change.
        /// </summary>
        void CalcRegion()
        {
            Region r = new Region(new Rectangle(0, 0, 0, 0));

            for (int i = 0; i < m_DisplayedImages.Count; ++i)
            {
                IconsControllerImage im = m_DisplayedImages[i];
                Region reg = BitmapToRegion(im.image);
                Point pt = GetImageLocation(im);
                reg.Translate(pt.X, pt.Y);
                r.Union(reg);
            }

            foreach (PositionalImage im in m_PositionalImages)
            {
                Region reg;
                if (im.bWithBorder == false)
                {
                    reg = BitmapToRegion(im.image);
                    reg.Translate(im.rect.X, im.rect.Y);
                    r.Union(reg);
                }
                else
                {
                    reg = new Region(im.rect);
                    r.Union(reg);
                }
            }
             
            // CalcRegion can run before the label exists, because setting Size in
            // InitializeComponent raises OnSizeChanged, hence the null check.
            if (m_lblTimeStamp != null && m_lblTimeStamp.Visible == true)
            {
                m_lblTimeStamp.Left = Width - m_lblTimeStamp.Width;
                m_lblTimeStamp.Top = Height - m_lblTimeStamp.Height;

                Region reg = new Region(m_lblTimeStamp.Bounds);
                r.Union(reg);
            }
            Region = r;            
            Invalidate(true);
        }

        /// <summary>
        /// Authentication icons sit at the bottom-left with a 1-pixel margin. With a height of 161
        /// and a 32-pixel icon, y = 161 - 32 - 1 = 128. Playback icons sit at (1,1), and any other
        /// name falls back to (0,0).
        /// </summary>
        Point GetImageLocation(IconsControllerImage displayedImage)
        {
            switch (displayedImage.sImageName)
            {
                case m_cAuthentication_Error:
                case m_cAuthentication_NA:
                case m_cAuthentication_OK:
                {
                    return new Point(1, Height - displayedImage.image.Height - 1);
                }             

                case m_cFastForward:
                case m_cFastRewind:
                case m_cForward:
                case m_cPause:
                case m_cRewind:
                {
                    return new Point(1, 1);                    
                }

                default:
                {
                    return new Point(0, 0);
                }
            }
        }

        /// <summary>
        /// Treats the colour of the top-left pixel as background and adds a 1x1 rectangle to the
        /// path for every pixel of another colour, so a 32x32 icon contributes up to 1024
        /// rectangles. The outer variable y walks columns up to Width and x walks rows up to
        /// Height, despite their names, which keeps GetPixel(y, x) in bounds.
        /// </summary>
        Region BitmapToRegion(Bitmap bitmap)
        {
            Color transparencyColor = bitmap.GetPixel(0, 0);

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.StartFigure();
            for (int y = 0; y < bitmap.Width; ++y)
            {
                for (int x = 0; x < bitmap.Height; ++x)
                {
                    Color c = bitmap.GetPixel(y, x);
                    if (c != transparencyColor)
                    {
                        path.AddRectangle(new Rectangle(y, x, 1, 1));
                    }
                }
            }
            path.CloseFigure();
            Region r = new Region(path);
            path.Dispose();
            return r;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false without touching the region if this icon is already shown. Otherwise it
        /// clears whichever authentication icon is present and returns whether the new one was
        /// found and added.
        /// </summary>
        public bool AddAuthenticationErrorImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cAuthentication_Error))
                return false;

            RemoveAuthenticationImages();

            return AddNewImage(CapIconsController.m_cAuthentication_Error);
        }

        public bool AddAuthenticationOkImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cAuthentication_OK))
                return false;

            RemoveAuthenticationImages();

            return AddNewImage(CapIconsController.m_cAuthentication_OK);
        }

        public bool AddAuthenticationUnavailableImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cAuthentication_NA))
                return false;

            RemoveAuthenticationImages();

            return AddNewImage(CapIconsController.m_cAuthentication_NA);
        }

        /// <summary>
        /// Removing an icon that isn't shown does nothing, so calling this with no authentication
        /// icon present is harmless.
        /// </summary>
        public void RemoveAuthenticationImages()
        {
            RemoveDisplayedImage(CapIconsController.m_cAuthentication_Error);
            RemoveDisplayedImage(CapIconsController.m_cAuthentication_NA);
            RemoveDisplayedImage(CapIconsController.m_cAuthentication_OK);
        }

        /// <summary>
        /// Follows the same rule as the authentication methods: a repeat call returns false,
        /// otherwise every playback icon is removed before Pause is added. The four methods below
        /// work the same way for their own icons.
        /// </summary>
        public bool AddPauseImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cPause))
                return false;

            RemovePlaybackSpeedImages();

            return AddNewImage(CapIconsController.m_cPause);
        }

        public bool AddForwardImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cForward))
                return false;

            RemovePlaybackSpeedImages();

            return AddNewImage(CapIconsController.m_cForward);
        }

        public bool AddBackwardImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cRewind))
                return false;

            RemovePlaybackSpeedImages();

            return AddNewImage(CapIconsController.m_cRewind);
        }

        public bool AddFastForwardImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cFastForward))
                return false;

            RemovePlaybackSpeedImages();

            return AddNewImage(CapIconsController.m_cFastForward);
        }

        public bool AddFastBackwardImage()
        {
            if (IsImageDisplayed(CapIconsController.m_cFastRewind))
                return false;

            RemovePlaybackSpeedImages();

            return AddNewImage(CapIconsController.m_cFastRewind);
        }

        void RemovePlaybackSpeedImages()
        {
            RemoveDisplayedImage(CapIconsController.m_cFastForward);
            RemoveDisplayedImage(CapIconsController.m_cFastRewind);
            RemoveDisplayedImage(CapIconsController.m_cForward);
            RemoveDisplayedImage(CapIconsController.m_cPause);
            RemoveDisplayedImage(CapIconsController.m_cRewind);
        }

        /// <summary>
        /// The text changes on every call, but the region is rebuilt only when the label first
        /// becomes visible, because its size and corner position don't depend on the text.
        /// </summary>
        public void AddPlaybackTimeStamp(DateTime timeStamp)
        {            
            m_lblTimeStamp.Text = string.Format("{0}{1}{2}", timeStamp.ToShortDateString(), Environment.NewLine, timeStamp.ToString("HH:mm:ss.fff"));
            if (m_lblTimeStamp.Visible == false)
            {
                m_lblTimeStamp.Visible = true;
                CalcRegion();
            }
        }

        /// <summary>
        /// Appends without checking for duplicates, so adding the same bitmap twice keeps two
        /// entries. It rebuilds the region each time and always returns true.
        /// </summary>
        public bool AddPositionalImage(Bitmap bmp, Rectangle rc, bool bDrawBorder, bool bUpdateRegion)
        {
            PositionalImage im;
            im.image = bmp;
            im.rect = rc;
            im.bWithBorder = bDrawBorder;
            m_PositionalImages.Add(im);

            CalcRegion();

            return true;
        }
        
        /// <summary>
        /// Drops every positional image at once and shrinks the region to the remaining icons and
        /// label.
        /// </summary>
        public bool RemovePositionalImages()
        {                       
            m_PositionalImages.Clear();            
            CalcRegion();
            return true;
        }

        /// <summary>
        /// Lets callers rebuild the region from the current lists on demand.
        /// </summary>
        public void UpdateRegion()
        {
            CalcRegion();
        }

        #endregion Public Methods

        #region Events

        /// <summary>
        /// Stops after the first match. Continuing the foreach after List.Remove would throw
        /// InvalidOperationException, because the list changed while being enumerated.
        /// </summary>
        void RemoveDisplayedImage(string sImageName)
        {
            foreach (IconsControllerImage im in m_DisplayedImages)
            {
                if (im.sImageName == sImageName)
                {
                    m_DisplayedImages.Remove(im);                    
                    CalcRegion();
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false for a name not in the image list. Otherwise it appends the icon and
        /// rebuilds the region.
        /// </summary>
        bool AddNewImage(string sImageName)
        {
            if (m_ImageList.Images.ContainsKey(sImageName) == false)
                return false;

            IconsControllerImage im;
            im.image = m_ImageList.Images[sImageName] as Bitmap;
            im.sImageName = sImageName;
            m_DisplayedImages.Add(im);            
            CalcRegion();

            return true;
        }

        /// <summary>
        /// Bottom-left icon positions and the timestamp's corner depend on Width and Height, so a
        /// resize must rebuild the region.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CalcRegion();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            CalcRegion();
        }

        /// <summary>
        /// Draws at the same positions CalcRegion used, so every drawn pixel falls inside the
        /// region. Bordered positional images get their black rectangle first and the bitmap on
        /// top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            foreach ( IconsControllerImage im in m_DisplayedImages )
            {                
                Point pt = GetImageLocation(im);
                e.Graphics.DrawImage(im.image, pt);
            }

            foreach (PositionalImage im in m_PositionalImages)
            {
                if (im.bWithBorder == true)
                {
                    e.Graphics.FillRectangle(Brushes.Black, im.rect);
                }
                e.Graphics.DrawImage(im.image, im.rect.Location);
            }
        }

        #endregion Events

    }
   
}
