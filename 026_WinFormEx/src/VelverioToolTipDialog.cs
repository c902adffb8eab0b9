/*
 * Shows a borderless black popup with a title, optional text and optional image, shaped as a
 * rounded body with a pointed tail below it, which fades in, waits, then fades out and closes
 * itself. The constructors fill and size the child controls, and ShowBalloon places the form so
 * that the tail tip lands on a given screen point before showing it. OnLoad builds both outline
 * paths and the window region from the final size, then creates the timers and starts the fade-in.
 * OnShown starts the hide-delay timer, and mouse movement during the fade-out restores full
 * opacity and postpones closing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WinFormEx;
using System.Runtime.ExceptionServices;
using System;

namespace WinFormEx
{
    public class VelverioToolTipDialog : Form
    {
        // standard
        private Container components = null;

        // private

        // txt, image, hide delay, attributes ...
        private Label m_lblText;
        private Label m_lblTitle;
        private PictureBox m_pPictureBox;

        // internal values
        private int m_nHideDelay = 5000;

        // balloon geometry
        private const int XTransition = 10;
        /// <summary>
        /// Height of the tail strip under the body: SetLayout adds it to the content height and
        /// OnLoad subtracts it to find the body's bottom edge.
        /// </summary>
        private const int YTransition = 20;

        // timers
        private Timer m_FadinTimer;
        /// <summary>
        /// The fade-in raises opacity by 0.1 every 50 ms. The fade-out first waits HideDelay, then
        /// lowers opacity by 0.01 every 25 ms.
        /// </summary>
        private Timer m_FadeoutTimer;

        // paths
        private GraphicsPath m_pCurvedPath;
        /// <summary>
        /// Built in OnLoad from the final form size and used only by SetRegion to shape the window.
        /// </summary>
        private GraphicsPath m_pBalloonPath;

        public VelverioToolTipDialog(String sTitle, String sText, Image pImage)
        {
            // If creating or laying out the controls throws, the half-built form is disposed
            // before the exception is rethrown.
            try
            {
                InitializeComponent();
                SetParams(sTitle, sText, pImage);
                SetLayout();
            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        public VelverioToolTipDialog(String sTitle, String sText)
        {
            try
            {
                InitializeComponent();
                SetParams(sTitle, sText, null);
                SetLayout();
            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        public VelverioToolTipDialog(String sTitle)
        {
            try
            {
                InitializeComponent();
                SetParams(sTitle, "", null);
                SetLayout();
            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        public int HideDelay
		{
			set { m_nHideDelay = value; }
			get { return m_nHideDelay; }
		}

		public Color CaptionColor
		{
			set { m_lblTitle.ForeColor = value; }
			get { return m_lblTitle.ForeColor; }
		}

		public Color TextColor
		{
			set { m_lblText.ForeColor = value; }
			get { return m_lblText.ForeColor; }
		}

        public void ShowBalloon(Point pt, IWin32Window owner)
        {
            Point ToolTipPoint = pt;
            
            if(!IsHandleCreated)
                CreateControl();

            int nHalfWidth = this.Width - 4;

            // Left edge = pt.X minus (body width / 2 - XTransition), top = pt.Y minus Height, so
            // the tail tip lands on pt; e.g. Width 204 and Height 100 at pt (500,400) give
            // location (410,300) and a tip at 410+90=500, 300+100=400.
            ToolTipPoint.X = ToolTipPoint.X - (nHalfWidth / 2 - XTransition);
            ToolTipPoint.Y = ToolTipPoint.Y - this.Height;
            DesktopLocation = ToolTipPoint;

            // Show raises Load, which builds the region and timers, and then Shown.
            Show(owner);
        }

        // event handlers
        protected override void OnLoad(EventArgs e)
        {
 	        base.OnLoad(e);

            // Side of the square that holds each corner arc, taken from the full height including
            // the tail; e.g. Height 100 gives 20.
            int nRoundAmount = CalcRoundAmount(this.Height);
            int nWidth = this.Width - 4;
            int nHeight = this.Height - YTransition;
            
            // curved path
            m_pCurvedPath = new GraphicsPath();
            // Traced clockwise from the top-left corner: each corner arc is joined to the next by
            // a straight edge.
            m_pCurvedPath.StartFigure();

            Rectangle cr2;
            Rectangle cr3;
            Rectangle cr;

            cr2 = new Rectangle(0, 0, nRoundAmount, nRoundAmount);
            m_pCurvedPath.AddArc(cr2, 180, 90);
            m_pCurvedPath.AddLine(nRoundAmount, 0, nWidth - nRoundAmount, 0);

            cr = new Rectangle(nWidth - nRoundAmount, 0, nRoundAmount, nRoundAmount);
            m_pCurvedPath.AddArc(cr, 270, 90);
            m_pCurvedPath.AddLine(nWidth, nRoundAmount, nWidth, nHeight - nRoundAmount);

            cr3 = new Rectangle(nWidth - nRoundAmount, nHeight - nRoundAmount, nRoundAmount, nRoundAmount);

            m_pCurvedPath.AddArc(cr3, 0, 90);
            m_pCurvedPath.AddLine(nWidth - nRoundAmount, nHeight, nRoundAmount, nHeight);

            Rectangle cr1 = new Rectangle(0, nHeight - nRoundAmount, nRoundAmount, nRoundAmount);

            m_pCurvedPath.AddArc(cr1, 90, 90);
            m_pCurvedPath.AddLine(0, nHeight - nRoundAmount, 0, nRoundAmount);
            m_pCurvedPath.CloseFigure();

            // bubble path
            m_pBalloonPath = new GraphicsPath();
            m_pBalloonPath.StartFigure();
            // Every point of this figure lies on the body's bottom edge except the tip at the
            // form's bottom, so the only area it adds is the triangle between x = nWidth/2 -
            // XTransition and nWidth/2 + XTransition; e.g. nWidth 200 gives a base from 90 to 110
            // and a tip at (90, Height).
            m_pBalloonPath.AddLine(nRoundAmount, nHeight, nWidth / 2 - XTransition, nHeight);
            m_pBalloonPath.AddLine(nWidth / 2 - XTransition, nHeight, nWidth / 2 - XTransition, this.Height);
            m_pBalloonPath.AddLine(nWidth / 2 - XTransition, this.Height, nWidth / 2 + XTransition, nHeight);
            m_pBalloonPath.AddLine(nWidth / 2, nHeight, nWidth - nRoundAmount, nHeight);
            m_pBalloonPath.CloseFigure();

            // set final region
            SetRegion();

            // create timers
            CreateTimers();

            // start fadein timer
            m_FadinTimer.Start();
        }

        protected override void OnShown(EventArgs e)
        {
 	        // Shown follows Load, so the fade-out timer already exists; the hide delay counts from
 	        // here while the fade-in runs alongside it.
 	        base.OnShown(e);

            m_FadeoutTimer.Start();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
 	        base.OnMouseMove(e);

            // This acts only once the fade-in is over and the fade-out has started lowering
            // opacity: the form turns fully opaque again, and the next tick, 2.5 s later, resets
            // the 25 ms step and starts fading from full opacity.
            if(!m_FadinTimer.Enabled
                && m_FadeoutTimer.Enabled
                && Opacity != 1)
            {
                // delay fadeout
                m_FadeoutTimer.Interval = 2500;

                // set full opacity
                Opacity = 1;
            }
        }

        // private functions, methods
        private void SetLayout()
        {
            int nMinHeight;
            int nMinWidth;

            // if image assigned, set controls to correct location
            if(m_pPictureBox.Image != null)
            {
                // The labels are AutoSize, so their Right and Bottom already fit the text; the
                // form is sized to the widest right edge plus a 12 px margin and to the lower of
                // image and text bottom plus 12, and the narrower label is then centred under the
                // wider one.
                m_lblTitle.Left = (m_pPictureBox.Right + 12);
                m_lblText.Left = m_lblTitle.Left;

                if(m_lblText.Right > m_lblTitle.Right)
                    nMinWidth = m_lblText.Right + 12;
                else
                    nMinWidth = m_lblTitle.Right + 12;

                if(m_pPictureBox.Bottom > m_lblText.Bottom)
                    nMinHeight = m_pPictureBox.Bottom + 12;
                else
                    nMinHeight = m_lblText.Bottom + 12;
            }
            // if not, set invisible and move label to
            // the beginning of panel
            else
            {
                // With no image, both labels move to the picture box's left edge (12).
                m_pPictureBox.Visible = false;

                m_lblTitle.Left = m_pPictureBox.Left;
                m_lblText.Left = m_lblTitle.Left;

                if(m_lblText.Right > m_lblTitle.Right)
                    nMinWidth = m_lblText.Right + 12;
                else
                    nMinWidth = m_lblTitle.Right + 12;

                if(m_lblText.Width > 0)
                    nMinHeight = m_lblText.Bottom + 12;
                else
                    nMinHeight = m_lblTitle.Bottom + 12;
            }

            // set new dialog size
            this.Height = (nMinHeight + YTransition);
            // The MinimumSize set in InitializeComponent keeps the form at least 150 by 70.
            this.Width = nMinWidth;

            // set controls to the middle of the panel
            if(m_lblTitle.Width > m_lblText.Width)
                m_lblText.Left = m_lblTitle.Left + (m_lblTitle.Width / 2) - (m_lblText.Width / 2);
            else
                m_lblTitle.Left = m_lblText.Left + (m_lblText.Width / 2) - (m_lblTitle.Width / 2);
        }

        private void SetRegion()
        {
            Region balloonRegion = null;
            Region curvedRegion = null;
            Region fullRegion = null;
            
            // create two regions, from curved and bubble path
            curvedRegion = new Region(m_pCurvedPath);
            balloonRegion = new Region(m_pBalloonPath);

            // start from an empty region
            Rectangle r = new Rectangle(0, 0, 0, 0);
            // Starting from an empty rectangle, the window ends up as exactly the union of body
            // and tail; anything outside both is neither drawn nor hit.
            fullRegion = new Region(r);

            // make union of this two regions
            fullRegion.Union(curvedRegion);
            fullRegion.Union(balloonRegion);

            // assign region to form
            this.Region = fullRegion;
        }

        private void CreateTimers()
        {
            // init timers
            m_FadinTimer = new Timer();
            m_FadinTimer.Interval = 50;
            m_FadinTimer.Tick += new EventHandler(OnFadinTimerTick);

            m_FadeoutTimer = new Timer();
            m_FadeoutTimer.Interval = HideDelay;
            m_FadeoutTimer.Tick += new EventHandler(OnFadeoutTimerTick);
        }

        private int CalcRoundAmount(int nHeight)
        {
            // Corner arc size is one fifth of the height, e.g. 116 gives 23 with integer division.
            int nRoundPause = (nHeight / 5);

            return nRoundPause;
        }

        private void SetParams(String sTitle, String sText, Image pImage)
        {
            m_lblTitle.Text = sTitle;
            m_lblText.Text = sText;

            // A null image makes SetLayout hide the picture box and shift the labels left.
            m_pPictureBox.Image = pImage;
        }

        private void OnFadinTimerTick(Object sender, EventArgs e)
        {
            // Ten steps at 50 ms bring opacity to 1 in about half a second, and then the timer
            // stops.
            Opacity = Opacity + 0.1;

            if(Opacity == 1)
                m_FadinTimer.Stop();
        }

        private void OnFadeoutTimerTick(Object sender, EventArgs e)
        {
            if(Opacity == 1)
            {
                // The first tick arrives after HideDelay (or after the 2500 ms set on mouse
                // movement) while still fully opaque; the interval then drops to 25 ms, so 100
                // steps of 0.01 take about 2.5 s.
                m_FadeoutTimer.Interval = 25;
            }

            Opacity = Opacity - 0.01;

            if(Opacity == 0)
            {
                m_FadeoutTimer.Stop();
                // Closing ends the popup once it is fully transparent.
                Close();
            }    
        }

        private void InitializeComponent()
        {
            this.m_lblText = new System.Windows.Forms.Label();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_pPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblText
            // 
            this.m_lblText.AutoSize = true;
            this.m_lblText.Location = new System.Drawing.Point(99, 53);
            this.m_lblText.Name = "m_lblText";
            this.m_lblText.Size = new System.Drawing.Size(45, 13);
            this.m_lblText.TabIndex = 5;
            this.m_lblText.Text = "My Text";
            this.m_lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.AutoSize = true;
            this.m_lblTitle.Location = new System.Drawing.Point(99, 12);
            this.m_lblTitle.Name = "m_lblTitle";
            this.m_lblTitle.Size = new System.Drawing.Size(50, 13);
            this.m_lblTitle.TabIndex = 4;
            this.m_lblTitle.Text = "My Label";
            this.m_lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_pPictureBox
            // 
            this.m_pPictureBox.Location = new System.Drawing.Point(12, 12);
            this.m_pPictureBox.MaximumSize = new System.Drawing.Size(128, 128);
            this.m_pPictureBox.Name = "m_pPictureBox";
            this.m_pPictureBox.Size = new System.Drawing.Size(32, 32);
            this.m_pPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_pPictureBox.TabIndex = 3;
            this.m_pPictureBox.TabStop = false;
            // 
            // VelverioToolTipDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(227, 116);
            this.ControlBox = false;
            this.Controls.Add(this.m_lblText);
            this.Controls.Add(this.m_lblTitle);
            this.Controls.Add(this.m_pPictureBox);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimumSize = new System.Drawing.Size(150, 70);
            this.Name = "VelverioToolTipDialog";
            this.Opacity = 0;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ((System.ComponentModel.ISupportInitialize)(this.m_pPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region Dispose
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                try
                {
                    // Clean up any components being used.
                    if(components != null)
                        components.Dispose();
                }
                finally
                {
                    // base.Dispose runs in finally, so the form's own resources are released even
                    // if disposing components throws.
                    base.Dispose(disposing);
                }
            }
            else { base.Dispose(disposing); }
        }
        #endregion Dispose
	}
}
