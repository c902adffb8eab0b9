/*
 * Draws status overlays for a video tile. Depending on the state, it shows a live, recording or
 * playback-speed icon at the top left, a camera-parameter icon at the bottom left, PTZ arrows with
 * plus and minus buttons, a centered secondary icon, text bitmaps placed by alignment, and a
 * timestamp label at the bottom right. Public setters change flags or the text list, ask
 * RecalcRegion for a new Region (kept only when non-null) and call Invalidate, so OnPaint redraws
 * from the same flags. The handlers for the two timers stop their timer on entry and then hide the
 * camera parameters or the secondary icon. Plus and minus images are rebuilt on each paint from
 * the current size; the other images come from a keyed ImageList or bitmap fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace WinFormEx
{
    public partial class VelverioVideoIconsController : UserControl
    {
        #region helper classes and types

        /// <summary>
        /// One overlay text. The text is rendered into pBitmap once, in AddText, and eAlignment
        /// only decides where OnPaint places that bitmap. AddText keeps at most one entry per
        /// alignment.
        /// </summary>
        class TextBitmap
        {
            public string sText;
            public ContentAlignment eAlignment;
            public Bitmap pBitmap;
            public bool bDisplayRectangleAroundText;
        }

        /// <summary>
        /// Selects which PTZ element GetArrowByType returns and GetMatchingArrowLocation positions.
        /// Plus and Minus are generated bitmaps; Secondary is the centered icon.
        /// </summary>
        enum ArrowType
        {
            ArrowUp,
            ArrowRight,
            ArrowBottom,
            ArrowLeft,
            ArrowPlus,
            ArrowMinus,
            Secondary
        }

        /// <summary>
        /// Top-level display mode. None suppresses all drawing in OnPaint, Playback shows the speed
        /// icon and the timestamp label, and Live shows the live or recording icon.
        /// </summary>
        public enum VideoType
        {
            None,
            Playback,
            Live
        }

        #endregion

        #region private data members

        private IContainer components;
        /// <summary>
        /// Icons are looked up by the string keys assigned in InitializeComponent, for example
        /// "Live", "Rec", "Pause" and the camera-parameter keys built in
        /// GetMatchingCameraParamsImage.
        /// </summary>
        private ImageList m_IconsImageList;

        private Bitmap m_pUpArrow;
        private Bitmap m_pDownArrow;
        private Bitmap m_pLeftArrow;
        private Bitmap m_pRightArrow;
        private Bitmap m_pOriginalPlusBmp;
        private Bitmap m_pOriginalMinusBmp;
        /// <summary>
        /// Hold the plus and minus bitmaps from the latest DrawPtz call. They are replaced on every
        /// paint and disposed before each replacement and in Dispose.
        /// </summary>
        private Bitmap m_pPlusBmp;
        private Bitmap m_pMinusBmp;
        private Bitmap m_pSlaveBmp;


        /// <summary>
        /// When true, switching to a non-None video type or changing the playback speed turns
        /// camera-parameter drawing on.
        /// </summary>
        private bool m_bShowVideoDetails;
        /// <summary>
        /// Gates DrawCameraParams in OnPaint. In playback mode OnCameraParamsTimer clears it again,
        /// so the parameters show only temporarily.
        /// </summary>
        private bool m_bDrawCameraParams = false;
        /// <summary>
        /// Set by SetPtzMode and gates DrawPtz. The arrows themselves additionally need
        /// m_bShowPtzArrows.
        /// </summary>
        private bool m_bDrawPtz = false;
        private VideoType m_eVideoType = VideoType.None;
        /// <summary>
        /// Set in OnLoad. Before that, OnSizeChanged only lays out the timestamp label and does not
        /// touch Region.
        /// </summary>
        private bool m_bLoaded = false;
        /// <summary>
        /// Chooses the "m_" or "s_" prefix of the camera-parameter icon key.
        /// </summary>
        private bool m_bMasterView = false;

        /// <summary>
        /// Selects the icon family in GetMatchingCameraParamsImage: specific values map to MPEG,
        /// H263 or H264 keys, and all others use their lowest bit to choose "_f" or "_n".
        /// </summary>
        private uint m_uVideoMode;

        /// <summary>
        /// Mutually exclusive with m_bShowSecondaryIcon through ShowPtzArrows and
        /// ShowSecondaryIcon, each of which clears the other.
        /// </summary>
        private bool m_bShowPtzArrows;
        private bool m_bShowSecondaryIcon;
        private bool m_bShowRecordingIcon = false;
        /// <summary>
        /// Inserted as a decimal number into the camera-parameter icon key, so a 3 gives keys such
        /// as "m_3_f".
        /// </summary>
        private uint m_nQuality;

        /// <summary>
        /// Expected as two integers separated by ';' (see GetMatchingPlaybackSpeedImage). Empty
        /// means paused, and SetPlaybackSpeed reacts only when the value differs from this one.
        /// </summary>
        private string m_strCurrentSpeedValue = "";
        private DateTime m_LastFrameTime = DateTime.Now;
       
        private Label m_lblPlaybackTimeStamp;
        private ValueType m_ptrNotifyWindow;
        /// <summary>
        /// Computed by CalcPlaybackTextSize and applied to the timestamp label by
        /// InitializeTimeStampLabel.
        /// </summary>
        private Size m_PlaybackTextSize;
        /// <summary>
        /// OnCameraParamsTimer stops this timer first and then, in playback mode, hides the camera
        /// parameters.
        /// </summary>
        private System.Windows.Forms.Timer m_pCameraParamsTimer;
        /// <summary>
        /// OnSlaveTimer stops this timer and hides the secondary icon, so ShowSecondaryIcon shows
        /// the icon for one interval.
        /// </summary>
        private System.Windows.Forms.Timer m_pSlaveTimer;

        private SolidBrush m_pTimeStampBrush;
        
        private VelverioAttributes m_pAttributes = null;

        /// <summary>
        /// Drawn last in OnPaint, on top of every other element, in list order.
        /// </summary>
        private List<TextBitmap> m_textBitmaps = new List<TextBitmap>();

        #endregion

        #region public methods

        /// <summary>
        /// Returns early when the mode is unchanged, so repeated calls cost no region rebuild or
        /// repaint.
        /// </summary>
        public void SetPtzMode(bool bIsPtz)
        {
            Region pNewRegion = null;

            if(m_bDrawPtz == bIsPtz)
            {
                return;
            }

            m_bDrawPtz = bIsPtz;

            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }


        /// <summary>
        /// Returns early on an unchanged type, so the timers and the label visibility are only
        /// touched on a real transition.
        /// </summary>
        public void SetVideoType(VideoType eType)
        {
            Region pNewRegion = null;

            if(m_eVideoType == eType)
            {
                return;
            }

            m_eVideoType = eType;

            switch (m_eVideoType)
            {
                // Turns every optional overlay off. HideSecondaryIcon also stops the slave timer
                // and recalculates the region on its own before the recalculation below.
                case VideoType.None:
                {
                    m_lblPlaybackTimeStamp.Visible = false;
                    m_bDrawCameraParams = false;
                    m_bShowPtzArrows = false;
                    HideSecondaryIcon();
                }
                break;
                default:
                {
                    // Camera parameters are only switched on here and never cleared in this
                    // branch. A value already true from an earlier state stays true.
                    if(m_bShowVideoDetails)
                    {
                        m_bDrawCameraParams = true;    
                    }

                    // Only playback starts the camera-parameter timer, because OnCameraParamsTimer
                    // ignores other types and live mode keeps its parameters visible.
                    if(m_eVideoType == VideoType.Playback)
                    {
                        m_lblPlaybackTimeStamp.Visible = true;
                        if(m_bDrawCameraParams)
                        {
                            m_pCameraParamsTimer.Start();
                        }
                    }
                    else
                    {
                        m_lblPlaybackTimeStamp.Visible = false;
                    }
                }
                break;
            }

            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        /// <summary>
        /// Unlike the other setters it has no unchanged-value check, so every call rebuilds the
        /// region and repaints.
        /// </summary>
        public void SetVideoDetails(bool bIsMater, uint nQuality, uint uMode)
        {
            Region pNewRegion = null;
            m_bMasterView = bIsMater;
            m_nQuality = nQuality;
            m_uVideoMode = uMode;
            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        public void SetPlaybackSpeed(string strPlaybackSpeedValue)
        {
            Region pNewRegion = null;

            // A repeated identical speed string does nothing, so the parameters timer is not
            // restarted by duplicates.
            if(m_strCurrentSpeedValue != strPlaybackSpeedValue)
            {
                m_strCurrentSpeedValue = strPlaybackSpeedValue;
                if(m_eVideoType == VideoType.Playback)
                {
                    if(m_bDrawCameraParams)
                    {
                        // Stopping before starting restarts the countdown, so the parameters stay
                        // visible for one full interval after the latest speed change.
                        if(m_pCameraParamsTimer.Enabled)
                        {
                             m_pCameraParamsTimer.Stop();
                        }
                        m_pCameraParamsTimer.Start();
                    }
                    else
                    {
                        // If the parameters had been hidden by the timer, a new speed shows them
                        // again and starts a new countdown, but only when details are enabled.
                        if(m_bShowVideoDetails == true)
                        {
                            m_bDrawCameraParams = true;
                            m_pCameraParamsTimer.Start();
                        }
                    }
                   
                }
              
                pNewRegion = RecalcRegion();
                if(pNewRegion != null)
                {
                    Region = pNewRegion;
                }
                Invalidate();
            }
        }
      
        public void SetMasterView()
        {
            Region pNewRegion = null;
            m_bMasterView = true;
            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        public void SetSlaveView()
        {
            Region pNewRegion = null;
            m_bMasterView = false;
            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        /// <summary>
        /// Hiding the secondary icon first keeps the arrows and the secondary icon from being shown
        /// together; it also stops the slave timer.
        /// </summary>
        public void ShowPtzArrows()
        {
            Region pNewRegion = null;
            HideSecondaryIcon();
            m_bShowPtzArrows = true;
           
            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        /// <summary>
        /// Clearing m_bShowPtzArrows keeps only the secondary icon visible. The timer is started
        /// after the repaint request so OnSlaveTimer can hide the icon again.
        /// </summary>
        public void ShowSecondaryIcon()
        {
            Region pNewRegion = null;
            m_bShowPtzArrows = false;
            m_bShowSecondaryIcon = true;
           
            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();

            // An already running timer is left alone, so repeated calls do not extend the time the
            // icon stays visible.
            if(!m_pSlaveTimer.Enabled)
            {
                m_pSlaveTimer.Start();
            }
        }

        public void HideSecondaryIcon()
        {
            Region pNewRegion = null;
            m_bShowSecondaryIcon = false;

            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();

            // Stopping the timer prevents a pending OnSlaveTimer tick from acting after the icon
            // is already hidden.
            if(m_pSlaveTimer.Enabled == true)
            {
                m_pSlaveTimer.Stop();
            }
        }

        public void ShowRecordingIcon()
        {
            Region pNewRegion = null;
            m_bShowRecordingIcon = true;

            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        public void HideRecordingIcon()
        {
            Region pNewRegion = null;
            m_bShowRecordingIcon = false;

            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        
        /// <summary>
        /// Always returns true. Only one text per alignment is kept: an existing entry at the same
        /// alignment is removed before the new one is added.
        /// </summary>
        public bool AddText(string sText, Font pFont, ContentAlignment eAlignment, Color textColor, Color textShadowColor, bool bDisplayRectangleAroundText)
        {
            TextBitmap pNewTextBitmap = null;
            TextBitmap pTextBitmap = null;

            pNewTextBitmap = null;
            Region pNewRegion = null;

            // The loop breaks right after RemoveText changes m_textBitmaps, so the foreach
            // enumerator is never advanced over a modified list. That advance would throw
            // InvalidOperationException.
            foreach (TextBitmap currTextBitmap in m_textBitmaps)
            {
                if(currTextBitmap.eAlignment == eAlignment)
                {
                    RemoveText(currTextBitmap.sText, currTextBitmap.eAlignment);
                    break;
                }
            }
            pNewTextBitmap = new TextBitmap();
            pNewTextBitmap.sText = sText;
            pNewTextBitmap.eAlignment = eAlignment;
            pNewTextBitmap.bDisplayRectangleAroundText = bDisplayRectangleAroundText;
            // The bitmap is always rendered centered within itself; the placement on the control
            // comes from eAlignment in GetLocationForTextBitmap.
            pNewTextBitmap.pBitmap = VelverioImageResources.CreateTextBitmap(sText, pFont, textColor, textShadowColor, ContentAlignment.MiddleCenter);
            m_textBitmaps.Add(pNewTextBitmap);
            
            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();

            return true;

        }

        /// <summary>
        /// Removes only the first entry with this alignment and returns true. When nothing matches,
        /// it returns false without touching Region or repainting.
        /// </summary>
        public bool RemoveText(ContentAlignment eAlignment)
        {
            TextBitmap pTextBitmap = null;
            Region pNewRegion;

            pNewRegion = null;

            for (int i = 0; i < m_textBitmaps.Count; ++i)
            {
                pTextBitmap = m_textBitmaps[i];
                if(pTextBitmap.eAlignment == eAlignment)
                {
                    m_textBitmaps.Remove(pTextBitmap);

                    pNewRegion = RecalcRegion();
                    if(pNewRegion != null)
                    {
                        Region = pNewRegion;
                    }
                    Invalidate();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both alignment and text must match, with an ordinal string comparison. Returns false and
        /// leaves the display untouched when no entry matches.
        /// </summary>
        public bool RemoveText(string sText, ContentAlignment eAlignment)
        {
            TextBitmap pTextBitmap = null;
            Region pNewRegion = null;

            for (int i = 0; i < m_textBitmaps.Count; ++i)
            {
                pTextBitmap = m_textBitmaps[i];

                if (pTextBitmap.eAlignment == eAlignment && pTextBitmap.sText == sText)
                {
                    m_textBitmaps.Remove(pTextBitmap);

                    pNewRegion = RecalcRegion();
                    if (pNewRegion != null)
                    {
                        Region = pNewRegion;
                    }
                    Invalidate();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Always returns true and rebuilds the region even when the list was already empty.
        /// </summary>
        public bool RemoveAllTexts()
        {
            Region pNewRegion = null;
            m_textBitmaps.Clear();

            pNewRegion = RecalcRegion();
            if (pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
            return true;
        }

        #endregion

        #region private methods


        /// <summary>
        /// Assigns ImageList keys by position, so each SetKeyName index must match the image order
        /// in the resource stream. All name-based lookups in this class depend on these keys.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelverioVideoIconsController));
            this.components = new System.ComponentModel.Container();
            this.m_IconsImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_IconsImageList
            // 
            this.m_IconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_IconsImageList.ImageStream")));
            this.m_IconsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_IconsImageList.Images.SetKeyName(0, "Live");
            this.m_IconsImageList.Images.SetKeyName(1, "m_1_f");
            this.m_IconsImageList.Images.SetKeyName(2, "m_1_n");
            this.m_IconsImageList.Images.SetKeyName(3, "m_2_f");
            this.m_IconsImageList.Images.SetKeyName(4, "m_2_n");
            this.m_IconsImageList.Images.SetKeyName(5, "m_3_f");
            this.m_IconsImageList.Images.SetKeyName(6, "m_3_n");
            this.m_IconsImageList.Images.SetKeyName(7, "m_4_f");
            this.m_IconsImageList.Images.SetKeyName(8, "m_4_n");
            this.m_IconsImageList.Images.SetKeyName(9, "m_5_f");
            this.m_IconsImageList.Images.SetKeyName(10, "m_5_n");
            this.m_IconsImageList.Images.SetKeyName(11, "m_6_f");
            this.m_IconsImageList.Images.SetKeyName(12, "m_6_n");
            this.m_IconsImageList.Images.SetKeyName(13, "m_7_f");
            this.m_IconsImageList.Images.SetKeyName(14, "m_7_n");
            this.m_IconsImageList.Images.SetKeyName(15, "m_8_f");
            this.m_IconsImageList.Images.SetKeyName(16, "m_8_n");
            this.m_IconsImageList.Images.SetKeyName(17, "s_1_f");
            this.m_IconsImageList.Images.SetKeyName(18, "s_1_n");
            this.m_IconsImageList.Images.SetKeyName(19, "s_2_f");
            this.m_IconsImageList.Images.SetKeyName(20, "s_2_n");
            this.m_IconsImageList.Images.SetKeyName(21, "s_3_f");
            this.m_IconsImageList.Images.SetKeyName(22, "s_3_n");
            this.m_IconsImageList.Images.SetKeyName(23, "s_4_f");
            this.m_IconsImageList.Images.SetKeyName(24, "s_4_n");
            this.m_IconsImageList.Images.SetKeyName(25, "s_5_f");
            this.m_IconsImageList.Images.SetKeyName(26, "s_5_n");
            this.m_IconsImageList.Images.SetKeyName(27, "s_6_f");
            this.m_IconsImageList.Images.SetKeyName(28, "s_6_n");
            this.m_IconsImageList.Images.SetKeyName(29, "s_7_f");
            this.m_IconsImageList.Images.SetKeyName(30, "s_7_n");
            this.m_IconsImageList.Images.SetKeyName(31, "s_8_f");
            this.m_IconsImageList.Images.SetKeyName(32, "s_8_n");
            this.m_IconsImageList.Images.SetKeyName(33, "Pause");
            this.m_IconsImageList.Images.SetKeyName(34, "Play");
            this.m_IconsImageList.Images.SetKeyName(35, "Back");
            this.m_IconsImageList.Images.SetKeyName(36, "Play_F");
            this.m_IconsImageList.Images.SetKeyName(37, "Back_F");
            this.m_IconsImageList.Images.SetKeyName(38, "Mpeg");
            this.m_IconsImageList.Images.SetKeyName(39, "H263");
            this.m_IconsImageList.Images.SetKeyName(40, "H264");
            this.m_IconsImageList.Images.SetKeyName(41, "m_1_H264");
            this.m_IconsImageList.Images.SetKeyName(42, "m_2_H264");
            this.m_IconsImageList.Images.SetKeyName(43, "m_3_H264");
            this.m_IconsImageList.Images.SetKeyName(44, "m_4_H264");
            this.m_IconsImageList.Images.SetKeyName(45, "m_5_H264");
            this.m_IconsImageList.Images.SetKeyName(46, "m_6_H264");
            this.m_IconsImageList.Images.SetKeyName(47, "m_7_H264");
            this.m_IconsImageList.Images.SetKeyName(48, "m_8_H264");
            this.m_IconsImageList.Images.SetKeyName(49, "s_1_H264");
            this.m_IconsImageList.Images.SetKeyName(50, "s_2_H264");
            this.m_IconsImageList.Images.SetKeyName(51, "s_3_H264");
            this.m_IconsImageList.Images.SetKeyName(52, "s_4_H264");
            this.m_IconsImageList.Images.SetKeyName(53, "s_5_H264");
            this.m_IconsImageList.Images.SetKeyName(54, "s_6_H264");
            this.m_IconsImageList.Images.SetKeyName(55, "s_7_H264");
            this.m_IconsImageList.Images.SetKeyName(56, "s_8_H264");
            this.m_IconsImageList.Images.SetKeyName(57, "1_mpeg");
            this.m_IconsImageList.Images.SetKeyName(58, "2_mpeg");
            this.m_IconsImageList.Images.SetKeyName(59, "3_mpeg");
            this.m_IconsImageList.Images.SetKeyName(60, "4_mpeg");
            this.m_IconsImageList.Images.SetKeyName(61, "5_mpeg");
            this.m_IconsImageList.Images.SetKeyName(62, "6_mpeg");
            this.m_IconsImageList.Images.SetKeyName(63, "7_mpeg");
            this.m_IconsImageList.Images.SetKeyName(64, "8_mpeg");
            this.m_IconsImageList.Images.SetKeyName(65, "Rec");
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "VelverioVideoIconsController";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// base.Dispose sits in finally so the control is torn down even if disposing one of the
        /// resources throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (m_pUpArrow != null)
                    {
                        m_pUpArrow.Dispose();
                    }
                    if (m_pDownArrow != null)
                    {
                        m_pDownArrow.Dispose();
                    }
                    if (m_pLeftArrow != null)
                    {
                        m_pLeftArrow.Dispose();
                    }
                    if (m_pRightArrow != null)
                    {
                        m_pRightArrow.Dispose();
                    }

                    if (m_pPlusBmp != null)
                    {
                        m_pPlusBmp.Dispose();
                    }
                    if (m_pMinusBmp != null)
                    {
                        m_pMinusBmp.Dispose();
                    }
                    if (m_pTimeStampBrush != null)
                    {
                        m_pTimeStampBrush.Dispose();
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Drawing order sets the stacking: the status icon, then camera parameters, PTZ, the
        /// secondary icon, and finally the text bitmaps on top. VideoType.None returns before any
        /// of these, including texts.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = null;
            Point location = new Point();

            base.OnPaint(e);
            
            g = e.Graphics;

            // One-pixel margin from the top-left corner, shared with DrawPlayback's speed icon.
            location = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Top + 1);

            switch (m_eVideoType)
            {
                case VideoType.None:
                {
                    // Do not draw anything
                    return;
                }
                case VideoType.Playback:
                {
                    DrawPlayback(g);
                }
                break;
                case VideoType.Live:
                {
                    // In live mode the recording icon replaces the live icon in the same spot
                    // instead of being drawn beside it.
                    if (m_bShowRecordingIcon == true)
                    {
                        g.DrawImage(m_IconsImageList.Images["Rec"], location);
                    }
                    else
                    {
                        g.DrawImage(m_IconsImageList.Images["Live"], location);
                    }
                }
                break;
            }

            if (m_bDrawCameraParams)
            {
                DrawCameraParams(g);
            }

            if(m_bDrawPtz)
            {
                DrawPtz(g);
            }

            if(m_bShowSecondaryIcon == true)
            {
                DrawSecondary(g);
            }

            foreach(TextBitmap pTextBitmap in m_textBitmaps)
            {
                location = GetLocationForTextBitmap(pTextBitmap);
                g.DrawImage(pTextBitmap.pBitmap, location);
            }
        }


        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_bLoaded = true;
        }

        /// <summary>
        /// The timestamp label is created and resized on every size change, even before load, so
        /// its font and position follow the control size. Region changes wait for m_bLoaded.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            Region pNewRegion = null;
            base.OnSizeChanged(e);

            InitializeTimeStampLabel();
            if(m_bLoaded)
            {
                pNewRegion = RecalcRegion();
                if(pNewRegion != null)
                {
                    Region = pNewRegion;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Draws the four arrows at the edges and the plus and minus buttons side by side at the
        /// center. With a 320x240 client, the bands are 64x48, so each button is 32x48, plus at
        /// x=128 and minus at x=160, both at y=96.
        /// </summary>
        private void DrawPtz(Graphics g)
        {
            Point matchingLocation = new Point();
            Size plusMinusSize = new Size();
            Rectangle rectToDraw;
            int heightBand;
            int widthBand;

            GetPtzBandWidths(out widthBand, out heightBand);

            if (m_bShowPtzArrows)
            {
                matchingLocation = GetMatchingArrowLocation(ArrowType.ArrowUp);
                g.DrawImage(m_pUpArrow, matchingLocation);

                matchingLocation = GetMatchingArrowLocation(ArrowType.ArrowBottom);
                g.DrawImage(m_pDownArrow, matchingLocation);

                matchingLocation = GetMatchingArrowLocation(ArrowType.ArrowLeft);
                g.DrawImage(m_pLeftArrow, matchingLocation);

                matchingLocation = GetMatchingArrowLocation(ArrowType.ArrowRight);
                g.DrawImage(m_pRightArrow, matchingLocation);

                plusMinusSize.Height = heightBand;
                plusMinusSize.Width = widthBand / 2;

                // GetArrowByType creates a new plus or minus bitmap on every paint, sized to the
                // current client area. This keeps the buttons matched to the tile after a resize.
                // The previously held bitmap is released before it is replaced.
                if (m_pPlusBmp != null)
                {
                    m_pPlusBmp.Dispose();
                }
                m_pPlusBmp = GetArrowByType(ArrowType.ArrowPlus);
                matchingLocation = GetMatchingArrowLocation(ArrowType.ArrowPlus);
                rectToDraw = new Rectangle(matchingLocation, plusMinusSize);
                g.DrawImage(m_pPlusBmp, rectToDraw);

                if (m_pMinusBmp != null)
                {
                    m_pMinusBmp.Dispose();
                }
                m_pMinusBmp = GetArrowByType(ArrowType.ArrowMinus);
                matchingLocation = GetMatchingArrowLocation(ArrowType.ArrowMinus);
                rectToDraw = new Rectangle(matchingLocation, plusMinusSize);
                g.DrawImage(m_pMinusBmp, rectToDraw);
            }
        }

        /// <summary>
        /// If no speed image is found, the method returns before the timestamp label is
        /// invalidated.
        /// </summary>
        private void DrawPlayback(Graphics g)
        {
            Image playbackSpeedImage = null;
            Point drawLocation;
            SolidBrush brush = null;
            SolidBrush blackBrush = null;

            blackBrush = null;
            playbackSpeedImage = null;

            blackBrush = new SolidBrush(Color.Black);
            brush = new SolidBrush(Color.Yellow);

            playbackSpeedImage = GetMatchingPlaybackSpeedImage();
            if (playbackSpeedImage == null)
            {
                return;
            }
           
            drawLocation = new Point(this.ClientRectangle.Left + 1, this.ClientRectangle.Top + 1);

            g.DrawImage(playbackSpeedImage, drawLocation);
            // Invalidating the label on each paint of the control makes the label repaint together
            // with it.
            UpdatePlaybackTimeStmap();
        }

        /// <summary>
        /// Draws nothing when the built key has no matching image in the list.
        /// </summary>
        private void DrawCameraParams(Graphics g)
        {
            Image pCurrCameraParamsImage = null;

            pCurrCameraParamsImage = GetMatchingCameraParamsImage();
            if (pCurrCameraParamsImage != null)
            {
                Point location = GetCameraParamsDrawingLocation(pCurrCameraParamsImage);
                g.DrawImage(pCurrCameraParamsImage, location);
            }
        }

        /// <summary>
        /// Draws m_pSlaveBmp at its own size, centered; the flag test repeats the one in OnPaint.
        /// </summary>
        private void DrawSecondary(Graphics g)
        {
            Point matchingLocation = new Point();

            if(m_bShowSecondaryIcon == true)
            {
                matchingLocation = GetMatchingArrowLocation(ArrowType.Secondary);
                Rectangle rectToDraw;
                Size secondarySize = m_pSlaveBmp.Size;
                rectToDraw = new Rectangle(matchingLocation, secondarySize);
                g.DrawImage(m_pSlaveBmp, rectToDraw);
            }
            
        }

        /// <summary>
        /// Builds an ImageList key from mode, quality and the master flag. For example, mode 133
        /// with quality 3 on the master view gives "m_3_H264", and an odd unlisted mode with
        /// quality 2 on a slave view gives "s_2_f".
        /// </summary>
        private Image GetMatchingCameraParamsImage()
        {
            string strIconName = null;
            Image pCurrentIcon = null;

            switch (m_uVideoMode)
            {
                case 129:
                case 130:
                {
                    string strQuality = Convert.ToString(m_nQuality);
                    strIconName = strQuality + "_MPEG";
                }
                break;
                case 131:
                case 132:
                {
                    strIconName = "H263";
                }
                break;

                case 133:
                case 134:
                    {
                        string strQuality = Convert.ToString(m_nQuality);
                        strIconName = m_bMasterView ? "m_" : "s_";
                        strIconName += (strQuality + "_H264");
                    }
                    break;
                default:
                {
                    // For all other modes only the lowest bit counts: 1 selects the "_f" icon and
                    // 0 the "_n" icon.
                    if ((m_uVideoMode & 1u) != 0)
                    {
                        string strQuality = Convert.ToString(m_nQuality);
                        strIconName = m_bMasterView ? "m_" : "s_";
                        strIconName += (strQuality + "_f");
                    }
                    else
                    {
                        string strQuality = Convert.ToString(m_nQuality);
                        strIconName = m_bMasterView ? "m_" : "s_";
                        strIconName += (strQuality + "_n");
                    }
                }
                break;
            }
            // The ImageList key indexer returns null for an unknown key, and DrawCameraParams then
            // draws nothing.
            pCurrentIcon = m_IconsImageList.Images[strIconName];

            return pCurrentIcon;
        }

        /// <summary>
        /// Places the icon at the bottom left with a one-pixel margin. For a 240-pixel-high client
        /// and a 20-pixel icon, y = 240 - 1 - 20 = 219.
        /// </summary>
        private Point GetCameraParamsDrawingLocation(Image pImageToDraw)
        {
            Point matchingLocation = new Point();

            matchingLocation.X = this.ClientRectangle.Left + 1;
            matchingLocation.Y = this.ClientRectangle.Height - 1 - pImageToDraw.Height;

            return matchingLocation;
        }

        /// <summary>
        /// The timer is stopped before any check, so every start gives at most one effective tick.
        /// </summary>
        private void OnCameraParamsTimer(object sender, EventArgs e)
        {
            Region pNewRegion = null;
            m_pCameraParamsTimer.Stop();

            // Outside playback the tick is ignored and the camera parameters stay as they are.
            if(m_eVideoType != VideoType.Playback)
            {
                return;
            }

            if (m_bDrawCameraParams)
            {
                m_bDrawCameraParams = false;

                pNewRegion = RecalcRegion();
                if(pNewRegion != null)
                {
                    Region = pNewRegion;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Stops the timer and hides the secondary icon. Unlike HideSecondaryIcon, it sets the flag
        /// directly because the timer is already stopped here.
        /// </summary>
        private void OnSlaveTimer(object sender, EventArgs e)
        {
            Region pNewRegion = null;
            m_pSlaveTimer.Stop();

            m_bShowSecondaryIcon = false;

            pNewRegion = RecalcRegion();
            if(pNewRegion != null)
            {
                Region = pNewRegion;
            }
            Invalidate();
        }

        /// <summary>
        /// Uses the control's Width and Height, not ClientRectangle, with a one-pixel margin at
        /// edges and integer halves at centers. For Width 320 and a 101-pixel bitmap, TopCenter
        /// gives x = 160 - 50 = 110. A null entry or an unlisted alignment yields (0,0).
        /// </summary>
        private Point GetLocationForTextBitmap(TextBitmap pTextBitmap)
        {
            Point location = new Point(0,0);

            if(pTextBitmap == null || pTextBitmap.pBitmap == null)
            {
                return location;
            }


            switch (pTextBitmap.eAlignment)
            {
                case ContentAlignment.TopLeft:
                {
                    location.X = 1;
                    location.Y = 1; 
                }
                break;
                case ContentAlignment.MiddleLeft:
                {
                    location.X = 1;
                    location.Y = this.Height / 2 - pTextBitmap.pBitmap.Height / 2; 
                }
                break;
                case ContentAlignment.BottomLeft:
                {
                    location.X = 1;
                    location.Y = this.Height - 1 - pTextBitmap.pBitmap.Height; 
                }
                break;
                case ContentAlignment.TopCenter:
                {
                    location.X = this.Width / 2 - pTextBitmap.pBitmap.Width / 2; 
                    location.Y = 1;
                }
                break;
                case ContentAlignment.MiddleCenter:
                {
                    location.X = this.Width / 2 - pTextBitmap.pBitmap.Width / 2; 
                    location.Y = this.Height / 2 - pTextBitmap.pBitmap.Height / 2;
                }
                break;
                case ContentAlignment.BottomCenter:
                {
                    location.X = this.Width / 2 - pTextBitmap.pBitmap.Width / 2; 
                    location.Y = this.Height - 1 - pTextBitmap.pBitmap.Height;
                }
                break;
                case ContentAlignment.TopRight:
                {
                    location.X = this.Width - 1 - pTextBitmap.pBitmap.Width; 
                    location.Y = 1;
                }
                break;
                case ContentAlignment.MiddleRight:
                {
                    location.X = this.Width - 1 - pTextBitmap.pBitmap.Width; 
                    location.Y = this.Height / 2 - pTextBitmap.pBitmap.Height / 2;
                }
                break;
                case ContentAlignment.BottomRight:
                {
                    location.X = this.Width - 1 - pTextBitmap.pBitmap.Width; 
                    location.Y = this.Height - 1 - pTextBitmap.pBitmap.Height;
                }
                break;
            }
            return location;
        }

        /// <summary>
        /// Ownership differs by type: Plus and Minus return a new bitmap that the caller must
        /// dispose, while the other types return shared fields that must not be disposed. An
        /// unknown type yields null.
        /// </summary>
        private Bitmap GetArrowByType(ArrowType eType)
        {
            Bitmap pCurrentArrow;

            switch (eType)
            {
                case ArrowType.ArrowUp:
                    pCurrentArrow = m_pUpArrow;
                    break;
                case ArrowType.ArrowRight:
                    pCurrentArrow = m_pRightArrow;
                    break;
                case ArrowType.ArrowBottom:
                    pCurrentArrow = m_pDownArrow;
                    break;
                case ArrowType.ArrowLeft:
                    pCurrentArrow = m_pLeftArrow;
                    break;
                case ArrowType.ArrowPlus:
                    pCurrentArrow = CreatePlusBitmap();
                    break;
                case ArrowType.ArrowMinus:
                    pCurrentArrow = CreateMinusBitmap();
                    break;
                case ArrowType.Secondary:
                    pCurrentArrow = m_pSlaveBmp;
                    break;

                default:
                    pCurrentArrow = null;
                    break;
            }
            return pCurrentArrow;
        }

        /// <summary>
        /// Builds a white button with a red one-pixel border and a 7-pixel red cross, sized half
        /// the horizontal band by the full vertical band. The client must be at least 10 pixels
        /// wide and 5 high, since a zero bitmap dimension makes the Bitmap constructor throw.
        /// </summary>
        private Bitmap CreatePlusBitmap()
        {
            Graphics g = null;
            Bitmap bmpDrawArea = null;
            g = null;
            Rectangle drawRectangle = new Rectangle();
            int height;
            int width;
            
            GetPtzBandWidths(out width, out height);
           
            bmpDrawArea = new Bitmap(width / 2, height);
            g = Graphics.FromImage(bmpDrawArea);

            Rectangle boundsRect = new Rectangle(0, 0, bmpDrawArea.Width, bmpDrawArea.Height);
            drawRectangle = boundsRect;
            g.FillRectangle(Brushes.White, drawRectangle);

            // Buttons 10 pixels wide or narrower get only the border, because the cross would not
            // fit.
            if (drawRectangle.Width > 10)
            {
                g.DrawLine(Pens.Red, drawRectangle.Width / 2 - 3, drawRectangle.Height / 2, drawRectangle.Width / 2 + 3, drawRectangle.Height / 2);
                g.DrawLine(Pens.Red, drawRectangle.Width / 2, drawRectangle.Height / 2 - 3, drawRectangle.Width / 2, drawRectangle.Height / 2 + 3);
            }

            // DrawRectangle's outline spans Width+1 by Height+1 pixels, so shrinking by one keeps
            // the right and bottom edges inside the bitmap.
            drawRectangle.Width = drawRectangle.Width - 1;
            drawRectangle.Height = drawRectangle.Height - 1;

            g.DrawRectangle(Pens.Red, drawRectangle);
            if (g != null)
            {
                g.Dispose();
            }
            return bmpDrawArea;
        }

        /// <summary>
        /// Same as CreatePlusBitmap, but with only the horizontal stroke, which turns the cross
        /// into a minus sign.
        /// </summary>
        private Bitmap CreateMinusBitmap()
        {
            Graphics g = null;
            Bitmap bmpDrawArea = null;
            g = null;
            Rectangle drawRectangle = new Rectangle();
            int height;
            int width;

            GetPtzBandWidths(out width, out height);
            
            bmpDrawArea = new Bitmap(width / 2, height);
            
            g = Graphics.FromImage(bmpDrawArea);

            Rectangle boundsRect = new Rectangle(0, 0, bmpDrawArea.Width, bmpDrawArea.Height);
            drawRectangle = boundsRect;
            g.FillRectangle(Brushes.White, drawRectangle);

            if (drawRectangle.Width > 10)
            {
                g.DrawLine(Pens.Red, drawRectangle.Width / 2 - 3, drawRectangle.Height / 2, drawRectangle.Width / 2 + 3, drawRectangle.Height / 2);
            }

            drawRectangle.Width = drawRectangle.Width - 1;
            drawRectangle.Height = drawRectangle.Height - 1;

            g.DrawRectangle(Pens.Red, drawRectangle);
            if (g != null)
            {
                g.Dispose();
            }
            return bmpDrawArea;
        }

        /// <summary>
        /// Computes the top-left corner for each PTZ element from the client size. Arrows use their
        /// own bitmap size; plus and minus use the band-derived button size so they meet at the
        /// horizontal center.
        /// </summary>
        private Point GetMatchingArrowLocation(ArrowType eType)
        {
            Bitmap pMatchingArrow = null;
            Point matchingArrowLocation = new Point(0, 0);
            int nHorBandWidth = 0, nVertBandWidth = 0;
            pMatchingArrow = GetArrowByType(eType);

            if (pMatchingArrow == null)
            {
                return matchingArrowLocation;
            }

            // The freshly created plus or minus bitmap is only needed for the null check, so it is
            // released here. Its position below comes from plusMinusSize, not from the bitmap.
            if (eType == ArrowType.ArrowPlus || eType == ArrowType.ArrowMinus)
            {
                pMatchingArrow.Dispose();
            }

            GetPtzBandWidths(out nHorBandWidth, out nVertBandWidth);

            Size plusMinusSize = new Size();
            plusMinusSize.Height = nVertBandWidth;
            plusMinusSize.Width = nHorBandWidth / 2;
            switch (eType)
            {
                case ArrowType.ArrowUp:
                    matchingArrowLocation.X = this.ClientRectangle.Width / 2 - pMatchingArrow.Width / 2;
                    matchingArrowLocation.Y = this.ClientRectangle.Top + 1;

                    break;
                case ArrowType.ArrowRight:
                    matchingArrowLocation.X = this.ClientRectangle.Width - pMatchingArrow.Width - 1;
                    matchingArrowLocation.Y = this.ClientRectangle.Height / 2 - pMatchingArrow.Height / 2;
                    break;
                case ArrowType.ArrowBottom:
                    matchingArrowLocation.X = this.ClientRectangle.Width / 2 - pMatchingArrow.Width / 2;
                    matchingArrowLocation.Y = this.ClientRectangle.Height - pMatchingArrow.Height - 1;
                    break;
                case ArrowType.ArrowLeft:
                    matchingArrowLocation.X = this.ClientRectangle.Left + 1;
                    matchingArrowLocation.Y = this.ClientRectangle.Height / 2 - pMatchingArrow.Height / 2;
                    break;
                case ArrowType.ArrowPlus:
                    // Plus ends exactly at the center line and minus starts there. For a 320-pixel
                    // width and a 32-pixel button, plus is at 128 and minus at 160.
                    matchingArrowLocation.X = this.ClientRectangle.Width / 2 - plusMinusSize.Width;
                    matchingArrowLocation.Y = this.ClientRectangle.Height / 2 - plusMinusSize.Height / 2;
                    break;
                case ArrowType.ArrowMinus:
                    matchingArrowLocation.X = this.ClientRectangle.Width / 2;
                    matchingArrowLocation.Y = this.ClientRectangle.Height / 2 - plusMinusSize.Height / 2;
                    break;
                case ArrowType.Secondary:
                    matchingArrowLocation.X = this.ClientRectangle.Width / 2 - pMatchingArrow.Width / 2;
                    matchingArrowLocation.Y = this.ClientRectangle.Height / 2 - pMatchingArrow.Height / 2;
                    break;
            }
            return matchingArrowLocation;
        }

        /// <summary>
        /// Each band is 20 percent of the client dimension, truncated. A 320x240 client gives 64
        /// and 48, and a 24-pixel height gives (int)4.8 = 4.
        /// </summary>
        private void GetPtzBandWidths(out int nHorBandWidth, out int nVertBandWidth)
        {
            nHorBandWidth = (int)(this.ClientRectangle.Width * 0.2);
            nVertBandWidth = (int)(this.ClientRectangle.Height * 0.2);
        }

        /// <summary>
        /// Parses "playback;play" into two integers and maps known pairs to an icon; for example
        /// "1;100" gives Play and "-25;100" gives Back_F. An empty value, a token count other than
        /// two, or an unknown pair gives Pause. A non-numeric token makes Convert.ToInt32 throw
        /// FormatException.
        /// </summary>
        private Image GetMatchingPlaybackSpeedImage()
        {
            int nPlaybackSpeed = 0, nPlaySpeed = 0;
            Image pCurrentIcon;
            string[] tokens = null;

            if (string.IsNullOrEmpty(m_strCurrentSpeedValue))
            {
                pCurrentIcon = m_IconsImageList.Images["Pause"];
                return pCurrentIcon;
            }

            char[] separators = { ';' };
            tokens = m_strCurrentSpeedValue.Split(separators);

            if (tokens.Length != 2)
            {
                pCurrentIcon = m_IconsImageList.Images["Pause"];
                return pCurrentIcon;
            }

            nPlaybackSpeed = Convert.ToInt32(tokens[0]);
            nPlaySpeed = Convert.ToInt32(tokens[1]);

            if ((nPlaybackSpeed == 1 && nPlaySpeed == 25) || (nPlaybackSpeed == 1 && nPlaySpeed == 50) || (nPlaybackSpeed == 1 && nPlaySpeed == 100))
            {
                pCurrentIcon = m_IconsImageList.Images["Play"];
            }
            else if ((nPlaybackSpeed == 1 && nPlaySpeed == 200) || (nPlaybackSpeed == 1 && nPlaySpeed == 350) || (nPlaybackSpeed == 1 && nPlaySpeed == 600)
                || (nPlaybackSpeed == 25 && nPlaySpeed == 100) || (nPlaybackSpeed == 50 && nPlaySpeed == 100))
            {
               
                pCurrentIcon = m_IconsImageList.Images["Play_F"];
            }
            else if ((nPlaybackSpeed == -1 && nPlaySpeed == 25) || (nPlaybackSpeed == -1 && nPlaySpeed == 50) || (nPlaybackSpeed == -1 && nPlaySpeed == 100))
            {
                pCurrentIcon = m_IconsImageList.Images["Back"];
            }
            else if ((nPlaybackSpeed == -1 && nPlaySpeed == 200) || (nPlaybackSpeed == -5 && nPlaySpeed == 100) || (nPlaybackSpeed == -25 && nPlaySpeed == 100)
                || (nPlaybackSpeed == -50 && nPlaySpeed == 100) || (nPlaybackSpeed == -100 && nPlaySpeed == 100))
            {
                pCurrentIcon = m_IconsImageList.Images["Back_F"];
            }
            else
            {
                pCurrentIcon = m_IconsImageList.Images["Pause"];
            }

            return pCurrentIcon;
        }

        /// <summary>
        /// Measures a fixed sample DateTime formatted with the current culture's long time and
        /// short date patterns, so the label fits two stacked lines. For example, widths 50.4 and
        /// 60.2 give 62, and heights 13 and 13 give 29.
        /// </summary>
        private void CalcPlaybackTextSize()
        {
            Graphics g = null;
            g = null;
            DateTime currTime;
            string strDatePart = "";
            string strTimePart = "";

            SizeF dateSize = new SizeF();
            SizeF timeSize = new SizeF();


            // Needs a window handle, because CreateGraphics creates one if it does not exist yet.
            g = this.CreateGraphics();
            if (g != null)
            {
                currTime = new DateTime(2007, 12, 29, 22, 59, 59);

                strTimePart = currTime.ToLongTimeString();
                strDatePart = currTime.ToShortDateString();

                timeSize = g.MeasureString(strTimePart, m_lblPlaybackTimeStamp.Font);
                dateSize = g.MeasureString(strDatePart, m_lblPlaybackTimeStamp.Font);

                if (timeSize.Width >= dateSize.Width)
                {
                    m_PlaybackTextSize.Width = (int) (timeSize.Width + 2);
                }
                else
                {
                    m_PlaybackTextSize.Width = (int) (dateSize.Width + 2);
                }

                m_PlaybackTextSize.Height = (int)(timeSize.Height + dateSize.Height + 3);

                if (g != null)
                {
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates the label once and then refreshes its font, size and position on each call.
        /// Using a 320x240 client with a 62x29 text size, the label lands at (257, 210).
        /// </summary>
        private void InitializeTimeStampLabel()
        {
            Point location;
            if (m_lblPlaybackTimeStamp == null)
            {
                m_lblPlaybackTimeStamp = new Label();

                this.Controls.Add(m_lblPlaybackTimeStamp);
                m_lblPlaybackTimeStamp.Paint += new PaintEventHandler(OnTimeStampPaint);
                m_lblPlaybackTimeStamp.BackColor = Color.Black;
                m_lblPlaybackTimeStamp.ForeColor = Color.Yellow;
                m_lblPlaybackTimeStamp.TextAlign = ContentAlignment.MiddleCenter;
                m_pTimeStampBrush = new SolidBrush(m_lblPlaybackTimeStamp.ForeColor);
            }
            // SetTimestampFont recalculates m_PlaybackTextSize, so it must run before the size and
            // location below are read.
            SetTimestampFont();
            m_lblPlaybackTimeStamp.Size = m_PlaybackTextSize;
            location = new Point(this.ClientRectangle.Width - m_PlaybackTextSize.Width - 1,  this.ClientRectangle.Height - m_PlaybackTextSize.Height- 1);
            m_lblPlaybackTimeStamp.Location = location;
        }

        private void UpdatePlaybackTimeStmap()
        {
            m_lblPlaybackTimeStamp.Invalidate();
        }

        /// <summary>
        /// Picks the font from the control size. Both dimensions must be under the limits: 90x60
        /// gets 5 pt, 110x80 gets 6 pt, and 110x120 gets 8 pt bold.
        /// </summary>
        private void SetTimestampFont()
        {
            Font pNewFont = null;

            pNewFont = null;

            if ((this.Width < 100) && (this.Height < 70))
            {
                pNewFont = new Font("MS Sans Serif", 5, FontStyle.Regular);
            }
            else if ((this.Width < 125) && (this.Height < 100))
            {
                pNewFont = new Font("MS Sans Serif", 6, FontStyle.Regular);
            }
            else
            {
                pNewFont = new Font("MS Sans Serif", 8, FontStyle.Bold);
            }
            m_lblPlaybackTimeStamp.Font = pNewFont;

            // The label size depends on the font just set, so measuring must follow the font
            // change.
            CalcPlaybackTextSize();
        }


        #endregion



    }
}
