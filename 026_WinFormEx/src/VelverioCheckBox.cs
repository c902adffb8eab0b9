/*
 * Renders a CheckBox whose Appearance is not Normal as a skinned button. It picks one of four
 * state bitmaps loaded from image resources and a text color from the attributes' button
 * properties, and hands both to a VelverioControlSkin in OnPaint. Attributes come from the
 * constructor or are looked up when the handle is created, which is also when the font and bitmaps
 * are loaded. Until then m_pCurrentBitmap is null and only the base painting happens. The mouse,
 * checked and enabled handlers each switch the current bitmap and ForeColor, then invalidate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace WinFormEx
{
    public class VelverioCheckBox : CheckBox
    {
		/// <summary>
		/// Set to true in OnMouseEnter and back to false in OnMouseLeave, before the Appearance
		/// check, so it is tracked even for a standard-looking check box.
		/// </summary>
		private bool				m_bIsMouseOn;
        /// <summary>
        /// May stay null if FindAttributes finds nothing; the handlers then leave the bitmap and
        /// ForeColor unchanged.
        /// </summary>
        private VelverioAttributes		m_pAttributes;
        private VelverioControlSkin		m_pControlSkinDrawer;

        /// <summary>
        /// The four state bitmaps are created by InitializeButtonImages and released in
        /// DisposeInternal.
        /// </summary>
        private Bitmap				m_pNormalBmp;
        private Bitmap				m_pDisabledBmp;
        private Bitmap				m_pMouseOverBmp;
        private Bitmap				m_pMouseDownBmp;
        /// <summary>
        /// Only points at one of the four state bitmaps and is never disposed on its own; while it
        /// is null, OnPaint skips the skin drawing.
        /// </summary>
        private Bitmap				m_pCurrentBitmap;

        /// <summary>
        /// Attributes given here are used as is; with null, OnHandleCreated looks them up through
        /// VelverioUtil.FindAttributes.
        /// </summary>
        public VelverioCheckBox(VelverioAttributes pAttributes)
        {
	        m_pAttributes       = pAttributes;
	        m_pCurrentBitmap    = null;
	        m_bIsMouseOn 		= false;
	        
	        // Created in both constructors, so SetRoundFlags, OnSizeChanged and OnPaint can use it
	        // before the handle exists.
	        m_pControlSkinDrawer= new VelverioControlSkin(this);
        }

	    public VelverioCheckBox()
	    {
	        m_pAttributes       = null;
	        m_pCurrentBitmap    = null;
	        m_bIsMouseOn 		= false;
	        
	        m_pControlSkinDrawer= new VelverioControlSkin(this);
	    }

        protected override void Dispose(bool disposing)
        {
            // The bitmaps are released only on explicit disposal, not on the finalizer path.
            if (disposing)
                DisposeInternal();

            base.Dispose(disposing);
        }

    	private void DisposeInternal()
    	{
            if (m_pNormalBmp != null)
                m_pNormalBmp.Dispose();
                
            if (m_pDisabledBmp != null)
                m_pDisabledBmp.Dispose();
                
            if (m_pMouseOverBmp != null)
                m_pMouseOverBmp.Dispose();

            if (m_pMouseDownBmp != null)
                m_pMouseDownBmp.Dispose();
    	}
        
	    /// <summary>
	    /// This does not recompute Region; only OnSizeChanged does that.
	    /// </summary>
	    public void SetRoundFlags(uint nRoundRlags)
	    {
	        m_pControlSkinDrawer.SetRoundFlags(nRoundRlags);
	    }
	    protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            m_bIsMouseOn = true;

            // With standard Appearance the native check box draws itself, so the skin state is
            // left alone.
            if (this.Appearance == Appearance.Normal)
                return;

            // Change the button image
            if (m_pMouseOverBmp != null)
            {
                // A checked box keeps the pressed text color while hovered, but the bitmap still
                // switches to the mouse-over image.
                if (m_pAttributes != null)
                {
                    if (this.Checked)
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                    else
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorIn;
                }

                m_pCurrentBitmap = m_pMouseOverBmp;
            }

            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            m_bIsMouseOn = false;

            if (this.Appearance == Appearance.Normal)
                return;

            // Change the button image
            if (this.Enabled)
            {
                if (m_pAttributes != null)
                {
                    if (this.Checked)
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                    else
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorOut;

                    m_pCurrentBitmap = m_pNormalBmp;
                }
            }
            else
            {
                if (m_pAttributes != null)
                {
                    ForeColor = m_pAttributes.m_pButtonProp.m_textColorDisabled;
                    m_pCurrentBitmap = m_pDisabledBmp;
                }
            }

            Invalidate();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            if (this.Appearance == Appearance.Normal)
                return;

            // Checking switches to the mouse-down image only if it was loaded. Unchecking uses the
            // normal image with the hover color m_textColorIn, whether or not the mouse is over
            // the control.
            if (this.Checked)
            {
                // Change the button image
                if (m_pMouseDownBmp != null)
                {
                    if (m_pAttributes != null)
                    {
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                        m_pCurrentBitmap = m_pMouseDownBmp;
                    }
                }
            }
            else
            {
                // Change the button image
                if (this.Enabled)
                {
                    if (m_pAttributes != null)
                    {
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorIn;
                        m_pCurrentBitmap = m_pNormalBmp;
                    }
                }
                else
                {
                    if (m_pAttributes != null)
                    {
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorDisabled;
                        m_pCurrentBitmap = m_pDisabledBmp;
                    }
                }
            }

            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (this.Appearance == Appearance.Normal)
                return;

            // Re-enabling picks the normal image even when the box is checked; only the text color
            // reflects the checked state.
            if (this.Enabled)
            {
                if (m_pAttributes != null)
                {
                    if (this.Checked)
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                    else
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorOut;

                    m_pCurrentBitmap = m_pNormalBmp;
                }
            }
            else
            {
                if (m_pAttributes != null)
                {
                    ForeColor   = m_pAttributes.m_pButtonProp.m_textColorDisabled;
                    m_pCurrentBitmap = m_pDisabledBmp;
                }
            }

            Invalidate();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            string strFontName;

            base.OnHandleCreated(e);

            if (this.Appearance == Appearance.Normal)
                return;

            // The lookup is deferred until the handle exists. If it still yields null, no font or
            // bitmaps are set, so painting stays at the base output.
            if (m_pAttributes == null)
                m_pAttributes = VelverioUtil.FindAttributes(this);

            if (m_pAttributes != null)
            {
                strFontName     = m_pAttributes.m_pButtonProp.m_strFontName;
                FontStyle style = m_pAttributes.m_pButtonProp.m_bFontBold ?
                                  FontStyle.Bold : FontStyle.Regular;
                // For example, a bold flag of true with size 9 gives a 9-point bold font in the
                // configured face; otherwise the style is Regular.
                Font = new Font(strFontName, m_pAttributes.m_pButtonProp.m_nFontSize, style);

                InitializeButtonImages();

                // Disabled takes precedence over checked, and checked over normal, so a disabled
                // and checked box gets the disabled color and image. Each branch keeps the
                // previous bitmap if its image failed to load.
                if (!this.Enabled)
                {
	                ForeColor = m_pAttributes.m_pButtonProp.m_textColorDisabled;
	                if (m_pDisabledBmp != null)
    	                m_pCurrentBitmap = m_pDisabledBmp;
                }
                else if (this.Checked)
                {
	                ForeColor   = m_pAttributes.m_pButtonProp.m_textColorPressed;
	                if (m_pMouseDownBmp != null)
    	                m_pCurrentBitmap = m_pMouseDownBmp;
                }
                else
                {
	                ForeColor   = m_pAttributes.m_pButtonProp.m_textColorOut;
	                if (m_pNormalBmp != null)
    	                m_pCurrentBitmap = m_pNormalBmp;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Recomputed after the base handler so the drawer sees the new size; the control's
            // clickable and visible shape follows this region.
            Region = m_pControlSkinDrawer.CalculateRegion();

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = null;

            g = e.Graphics;

            // Without attributes the shadow uses a default Color and an offset of 0.
            Color shadowColor = new Color();

            int nShadowOffset = 0;

            base.OnPaint(e);

            if (this.Appearance == Appearance.Normal)
                return;

            if (m_pAttributes != null)
            {
                nShadowOffset   =  m_pAttributes.m_pButtonProp.m_nTextShadowOffset;
                shadowColor     =  m_pAttributes.m_pButtonProp.m_textColorShadow;
            }

            //	Custom Button that according to its states.

            if (((m_pCurrentBitmap != null)) && (m_pControlSkinDrawer != null))
            {
                // ForeColor carries the state color set by the handlers above; the clip rectangle
                // is passed on to the drawer.
                Color drawTextColor = this.ForeColor;
                Rectangle rcClip = e.ClipRectangle;
                m_pControlSkinDrawer.ChangeSkin(g, m_pCurrentBitmap, Text, Font,
                    drawTextColor, shadowColor, nShadowOffset, rcClip);
            }
        }

        private void InitializeButtonImages()
        {
            if (m_pAttributes != null)
            {
                // The general style loads the Regular* images and any other style loads the
                // Settings* images; each name is a resource key for LoadBitMap.
                if (m_pAttributes.m_eStyle == VelverioAttributes.eAttributesStyle.eGeneralStyle)
                {
                    m_pNormalBmp    = VelverioImageResources.LoadBitMap("RegularButtonNormal");
                    m_pDisabledBmp  = VelverioImageResources.LoadBitMap("RegularButtonDisabled");
                    m_pMouseOverBmp = VelverioImageResources.LoadBitMap("RegularButtonMouseOver");
                    m_pMouseDownBmp = VelverioImageResources.LoadBitMap("RegularButtonMouseDown");
                }
                else
                {
                    m_pNormalBmp    = VelverioImageResources.LoadBitMap("SettingsButtonNormal");
                    m_pDisabledBmp  = VelverioImageResources.LoadBitMap("SettingsButtonDisabled");
                    m_pMouseOverBmp = VelverioImageResources.LoadBitMap("SettingsButtonMouseOver");
                    m_pMouseDownBmp = VelverioImageResources.LoadBitMap("SettingsButtonMouseDown");
                }
            }
        }
    }
}
