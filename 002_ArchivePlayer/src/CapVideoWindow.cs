/*
 * A black display surface that hosts an optional caption strip across its top and a
 * CapIconsController overlay filling the space below. Its Draw and Erase methods turn playback
 * state into overlay icons. SetCaption and size changes re-lay out the caption first and then the
 * overlay. OnPaint raises the Invalidated event so outside code can paint after the base drawing.
 */
using System;

using System.Windows.Forms;

using System.Drawing;

using DalvaTo;

namespace ArchivePlayer
{
    public class CapVideoWindow : Control
    {
        #region Member Variables

        /// <summary>
        /// Only stored and returned through the Rectangle property.
        /// </summary>
        int m_nRectangle;
        System.Windows.Forms.Label m_lblCaption;
        CapIconsController m_IconsController;
        #endregion

        #region Construction/Destruction Code

        /// <summary>
        /// Before any caption exists, the overlay covers the whole window.
        /// </summary>
        public CapVideoWindow()
        {            
            BackColor = Color.Black;
            m_IconsController = new CapIconsController();
            SetIconsControllerBounds();
            Controls.Add(m_IconsController);
        }

        #endregion

        #region Painting and Events

        /// <summary>
        /// The first call creates the label and hooks its paint handler. Later calls reuse that
        /// label with new text. Caption bounds are set before the overlay's, because the overlay's
        /// top is taken from the caption's bottom.
        /// </summary>
        public void SetCaption(string sCaption)
        {            
            if (m_lblCaption == null)
            {
                m_lblCaption = new Label();
                m_lblCaption.Paint += new PaintEventHandler(OnCaptionPaint);
            }

            m_lblCaption.AutoSize = false;
            m_lblCaption.TextAlign = ContentAlignment.TopCenter;
            m_lblCaption.Text = sCaption;
            m_lblCaption.Font = new Font("MS Sans Serif", 8, FontStyle.Bold);
            SetCaptionBounds();
            SetIconsControllerBounds();
            Controls.Add(m_lblCaption);
        }

        /// <summary>
        /// Fills black and draws yellow text centred horizontally and 1 pixel from the top.
        /// </summary>
        void OnCaptionPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            PointF pt = new PointF();
            g.FillRectangle(Brushes.Black, m_lblCaption.ClientRectangle);
            SizeF size = g.MeasureString(m_lblCaption.Text, m_lblCaption.Font);

            pt.X = m_lblCaption.Width / 2 - size.Width / 2;
            pt.Y = 1;
            g.DrawString(m_lblCaption.Text, m_lblCaption.Font, Brushes.Yellow, pt);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetCaptionBounds();
            SetIconsControllerBounds();            
        }

        /// <summary>
        /// Spans the full width at the top. Its height is the measured text height truncated plus
        /// 1, so a measured 13.3 gives 14.
        /// </summary>
        void SetCaptionBounds()
        {
            if (m_lblCaption != null)
            {
                Graphics gr = m_lblCaption.CreateGraphics();                
                m_lblCaption.Left = 0;
                m_lblCaption.Top = 0;
                m_lblCaption.Width = Width;
                m_lblCaption.Height = (int)gr.MeasureString(m_lblCaption.Text, m_lblCaption.Font).Height + 1;
                gr.Dispose();
            }
        }

        /// <summary>
        /// For a 320x240 window with a 14-pixel caption, the overlay gets (0, 14, 320, 226).
        /// </summary>
        void SetIconsControllerBounds()
        {
            if (m_lblCaption == null)
                m_IconsController.Bounds = new Rectangle(0, 0, Width, Height);
            else
                m_IconsController.Bounds = new Rectangle(0, m_lblCaption.Bottom, Width, Height - m_lblCaption.Height);
        }

        #endregion

        public int Rectangle
        {
            get
            {
                return m_nRectangle;
            }
            set
            {
                m_nRectangle = value;
            }
        }

        /// <summary>
        /// Raised from OnPaint after base painting, passing only the sender.
        /// </summary>
        public delegate void InvalidatedEventHandler(object sender);
        public event InvalidatedEventHandler Invalidated;
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Invalidated != null)
                Invalidated(this);
        }

        public void DrawAuthenticationUnavailable()
        {
            m_IconsController.AddAuthenticationUnavailableImage(); 
        }

        public void DrawAuthentication(bool bAuthenticated)            
        {
            if (bAuthenticated == true)
            {
                m_IconsController.AddAuthenticationOkImage();
            }
            else
            {
                m_IconsController.AddAuthenticationErrorImage();
            }
        }

        /// <summary>
        /// Removes whichever authentication icon is shown.
        /// </summary>
        public void EarseAuthentication()
        {
            m_IconsController.RemoveAuthenticationImages();            
        }

        /// <summary>
        /// The sign of nStep picks the direction and 0 picks pause. A step beyond ±1 or a speed
        /// over 100 picks the fast icon. For example, (1, 100) gives Forward, (1, 150) gives
        /// FastForward, (-2, 50) gives FastRewind and (0, any) gives Pause.
        /// </summary>
        public void DrawPlaybackSpeed(int nStep, uint nSpeed)
        {
            if (nStep > 0)
            {
                if (1 < nStep || 100 < nSpeed)
                {
                    m_IconsController.AddFastForwardImage();
                }
                else
                {
                    m_IconsController.AddForwardImage();
                }
            }
            else if (nStep < 0)
            {               
                if (nStep < -1 || 100 < nSpeed)
                {
                    m_IconsController.AddFastBackwardImage();
                }
                else
                {
                    m_IconsController.AddBackwardImage();
                }
            }
            else
            {
                m_IconsController.AddPauseImage();
            }           
        }

        /// <summary>
        /// The first call also makes the timestamp visible in the overlay's bottom-right corner.
        /// </summary>
        public void DrawTimeStamp(DateTime timeStamp)
        {            
            m_IconsController.AddPlaybackTimeStamp(timeStamp);
        }


        /// <summary>
        /// Passes straight through to the overlay, which rebuilds its region.
        /// </summary>
        public void AddPositionalImage(Bitmap bmp, Rectangle rc, bool bDrawBorder, bool bUpdateRegion)
        {            
            m_IconsController.AddPositionalImage(bmp, rc, bDrawBorder, bUpdateRegion);
        }

        public void RemovePositionalImages()
        {            
            m_IconsController.RemovePositionalImages(); 
        }

        public void UpdateImagesRegion()
        {
            m_IconsController.UpdateRegion();
        }        
    }
   
}
