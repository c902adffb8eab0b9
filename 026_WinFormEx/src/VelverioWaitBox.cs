/*
 * Shows a borderless, auto-sizing popup with a rotating image and optional status text while other
 * work runs, and lets the user drag it with the mouse. The constructor picks the text from the
 * Kind, applies the attribute colors and centers the box over the parent control. Start shows the
 * form with the parent as owner and starts a 750 ms timer that turns the image a quarter turn each
 * tick. Stop halts the timer and closes the form. Both marshal onto the form's thread with Invoke
 * when needed. Three mouse handlers share the drag state fields.
 */
namespace WinFormEx
{
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class VelverioWaitBox : System.Windows.Forms.Form
    {
        public enum Kind
        {
            WB_SIMPLE,
            WB_GETDATA,
            WB_SETDATA,
            WB_DISCONNECT,
            WB_CONNECT,
            WB_LOGGING,
            WB_CONVERTING,
            WB_CANCELING,
            WB_NONE
        }

        #region Private Fields

        private Control m_hParent;
        private bool m_bIsDragged;
        private Point m_currLocation;
        private Point m_lastMousePos;

        private System.Windows.Forms.Timer m_timer;
        private System.Windows.Forms.Label m_lblText;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.PictureBox m_picWaitBox;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Delegates

        private delegate void SwitchToStartWaitBox();
        private delegate void SwitchToStopWaitBox();

        #endregion

        #region Private Fields

        private SwitchToStartWaitBox m_pSwitchToStartWaitBox;
        private SwitchToStopWaitBox m_pSwitchToStopWaitBox;

        #endregion

        #region c'tor / d'tor

        public VelverioWaitBox(Control hParent, VelverioAttributes hAttributes, Kind kind)
        {
            InitializeComponent();

            m_bIsDragged = false;

            m_pSwitchToStartWaitBox = new SwitchToStartWaitBox(OnSwitchToStartWaitBox);
            m_pSwitchToStopWaitBox = new SwitchToStopWaitBox(OnSwitchToStopWaitBox);

            string szText = null;

            // WB_SIMPLE has no case of its own and gets its text through default, as does any
            // undeclared value cast to Kind.
            switch (kind)
            {
                case Kind.WB_GETDATA: szText = VelverioStringTable.LoadString("IDS_WB_GETDATA");
                    break;

                case Kind.WB_SETDATA: szText = VelverioStringTable.LoadString("IDS_WB_SETDATA");
                    break;

                case Kind.WB_DISCONNECT: szText = VelverioStringTable.LoadString("IDS_WB_DISCONNECT");
                    break;

                case Kind.WB_CONNECT: szText = VelverioStringTable.LoadString("IDS_WB_CONNECT");
                    break;

                case Kind.WB_LOGGING: szText = VelverioStringTable.LoadString("IDS_WB_LOGGING");
                    break;

                case Kind.WB_CONVERTING: szText = VelverioStringTable.LoadString("IDS_WB_CONVERTING");
                    break;

                case Kind.WB_CANCELING: szText = VelverioStringTable.LoadString("IDS_WB_CANCELING");
                    break;

                // A null text later removes the label, so the box shows only the image.
                case Kind.WB_NONE: szText = null;
                    break;

                default: szText = VelverioStringTable.LoadString("IDS_WB_SIMPLE");
                    break;
            }

            this.BackColor = hAttributes.m_backGroundColor;
            m_picWaitBox.BackColor = hAttributes.m_backGroundColor;
            m_panel.BackColor = hAttributes.m_backGroundColor;

            m_panel.ForeColor = hAttributes.m_textColor;

            // Without the label the auto-sized panel shrinks around the picture and its 3D border
            // replaces a form border, which stays None as set in InitializeComponent. With text,
            // the form gets a single fixed border instead.
            if (szText == null)
            {
                m_panel.Controls.Remove(m_lblText);
                m_panel.BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                m_lblText.BackColor = hAttributes.m_backGroundColor;
                m_lblText.ForeColor = hAttributes.m_textColor;

                m_lblText.Text = szText;
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
            }

            // With no parent the designer location is kept, because StartPosition is Manual, and
            // m_hParent stays null, so Start shows the form without an owner.
            if (hParent == null)
            {
                return;
            }

            Point startPosition;
            UserControl hParentUserControl = hParent as UserControl;

            // A user control's Location is relative to its container, so the container's
            // PointToScreen turns it into screen coordinates. Other controls' Location is used
            // unconverted.
            if (hParentUserControl != null)
            {
                if (hParentUserControl.Parent != null)
                {
                    startPosition = hParentUserControl.Parent.PointToScreen(hParent.Location);
                }
                else
                {
                    startPosition = hParent.PointToScreen(hParent.Location);
                }
            }
            else
            {
                startPosition = hParent.Location;
            }

            // This centers the box on the parent, with integer division. For example, a 400x300
            // parent at (100,50) and a 115x38 box give (100+200-57, 50+150-19) = (243,181).
            startPosition.X += hParent.Width / 2 - this.Width / 2;
            startPosition.Y += hParent.Height / 2 - this.Height / 2;

            DesktopLocation = startPosition;

            m_hParent = hParent;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Invoke blocks the calling thread until the UI thread has shown the box.
        /// </summary>
        public void Start()
        {
            if (InvokeRequired)
            {
                this.Invoke(m_pSwitchToStartWaitBox);
            }
            else
            {
                OnSwitchToStartWaitBox();
            }
        }

        /// <summary>
        /// Close on a form shown modelessly disposes it, so one instance can run only one
        /// Start/Stop cycle.
        /// </summary>
        public void Stop()
        {
            if (InvokeRequired)
            {
                this.Invoke(m_pSwitchToStopWaitBox);
            }
            else
            {
                OnSwitchToStopWaitBox();
            }
        }

        #endregion

        #region Protected Methods
        
        /// <summary>
        /// The components container owns the timer. The finally block runs base disposal even if
        /// disposing the container throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// The same three mouse handlers go on the form, panel, picture and label, so a drag can
        /// start anywhere on the box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = null;

            this.components = new System.ComponentModel.Container();
            
            resources = new System.ComponentModel.ComponentResourceManager(typeof(VelverioWaitBox));
            
            this.m_picWaitBox = new System.Windows.Forms.PictureBox();
            this.m_timer = new System.Windows.Forms.Timer(this.components);
            this.m_lblText = new System.Windows.Forms.Label();
            this.m_panel = new System.Windows.Forms.Panel();
            
            ((System.ComponentModel.ISupportInitialize)(this.m_picWaitBox)).BeginInit();
            
            this.m_panel.SuspendLayout();
            
            this.SuspendLayout();
            
            //
            // m_picWaitBox
            //

            this.m_picWaitBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_picWaitBox.Image = ((System.Drawing.Image)(resources.GetObject("m_picWaitBox.Image")));
            this.m_picWaitBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_picWaitBox.Location = new System.Drawing.Point(3, 3);
            this.m_picWaitBox.Name = "m_picWaitBox";
            this.m_picWaitBox.Size = new System.Drawing.Size(32, 32);
            this.m_picWaitBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_picWaitBox.TabIndex = 0;
            this.m_picWaitBox.TabStop = false;

            this.m_picWaitBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseDown);
            this.m_picWaitBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseMove);
            this.m_picWaitBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseUp);

            //
            // m_timer
            //
            this.m_timer.Interval = 750;
            this.m_timer.Tick += new System.EventHandler(this.OnVelverioWaitBoxTick);
            
            //
            // m_lblText
            //

            this.m_lblText.AutoSize = true;
            this.m_lblText.BackColor = System.Drawing.SystemColors.Control;
            this.m_lblText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_lblText.Location = new System.Drawing.Point(44, 12);
            this.m_lblText.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblText.Name = "m_lblText";
            this.m_lblText.Size = new System.Drawing.Size(0, 13);
            this.m_lblText.TabIndex = 1;
            this.m_lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.m_lblText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseDown);
            this.m_lblText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseMove);
            this.m_lblText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseUp);

            //
            // m_panel
            //
            
            this.m_panel.AutoSize = true;
            this.m_panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_panel.BackColor = System.Drawing.SystemColors.Control;
            this.m_panel.Controls.Add(this.m_picWaitBox);
            this.m_panel.Controls.Add(this.m_lblText);
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(44, 38);
            this.m_panel.TabIndex = 2;
            
            this.m_panel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseDown);
            this.m_panel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseMove);
            this.m_panel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseUp);

            //
            // VelverioWaitBox
            //

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(115, 38);
            this.ControlBox = false;
            this.Controls.Add(this.m_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VelverioWaitBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                        
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnWaitBoxMouseDown);

            ((System.ComponentModel.ISupportInitialize)(this.m_picWaitBox)).EndInit();
            
            this.m_panel.ResumeLayout(false);
            this.m_panel.PerformLayout();
            
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Private Methods

        private void OnVelverioWaitBoxTick(object sender, System.EventArgs e)
        {
            // RotateFlip changes the image in place, so four ticks make a full turn every 3
            // seconds. Invalidate is needed because the PictureBox cannot see the change.
            m_picWaitBox.Image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.Focus();
            m_picWaitBox.Invalidate();
        }

        private void OnWaitBoxMouseDown(object sender, MouseEventArgs e)
        {
            // Screen-based Control.MousePosition is used rather than e.Location, which is relative
            // to whichever child raised the event.
            m_bIsDragged = true;
            
            // current position of form
            Point p = this.DesktopLocation;
            m_currLocation = p;
            
            // current position of mouse
            p = Control.MousePosition;
            m_lastMousePos = p;
        }

        private void OnWaitBoxMouseMove(object sender, MouseEventArgs e)
        {
            if (m_bIsDragged)
            {
                Point tp = new Point();

                // For example, with the form at (200,100) and the cursor moving from (250,120) to
                // (260,115), the form moves to (210,95). Both baselines are then updated, so each
                // move adds only the newest delta.
                if (m_lastMousePos != Control.MousePosition)
                {
                    tp.X = m_currLocation.X + (Control.MousePosition.X - m_lastMousePos.X);
                    tp.Y = m_currLocation.Y + (Control.MousePosition.Y - m_lastMousePos.Y);

                    this.DesktopLocation = tp;

                    m_lastMousePos = Control.MousePosition;
                    m_currLocation = tp;
                }
            }
        }

        private void OnWaitBoxMouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button on any of the wired controls ends the drag.
            m_bIsDragged = false;
        }

        #endregion

        #region Private Methods

        private void OnSwitchToStartWaitBox()
        {
            Show(m_hParent);

            m_timer.Start();
        }

        private void OnSwitchToStopWaitBox()
        {
            // The timer is stopped first so that no tick touches the image after the form closes.
            m_timer.Stop();

            this.Close();
        }

        #endregion
    }
}
