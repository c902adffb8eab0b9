/*
 * Gives a radio button a bitmap skin, used only when its Appearance is not Normal. Attributes come
 * from the constructor or are looked up once the window handle exists. That same step sets the
 * font, loads the four bitmaps for the attribute style and picks the starting look. Mouse, checked
 * and enabled events then set a text color, point m_pCurrentBitmap at one loaded bitmap and call
 * Invalidate. OnPaint then hands that bitmap, the text and the colors to the shared
 * VelverioControlSkin, which also supplies the control's Region on each resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WinFormEx
{
    public class VelverioRadioButton : RadioButton
    {
        private Boolean m_bIsMouseOn;
        /// <summary>
        /// Source of the font, the text colors and the style that selects the bitmap set. While it
        /// is null, the state handlers leave ForeColor and the current bitmap unchanged, and
        /// OnPaint draws no skin.
        /// </summary>
        private VelverioAttributes m_pAttributes;
        /// <summary>
        /// Created with this control in each constructor, so it is never null afterwards. Region
        /// calculation, round flags and painting all go through it.
        /// </summary>
        private VelverioControlSkin m_pControlSkinDrawer;

        private Bitmap m_pNormalBmp;
        private Bitmap m_pDisabledBmp;
        private Bitmap m_pMouseOverBmp;
        private Bitmap m_pMouseDownBmp;
        /// <summary>
        /// Only ever null or one of the four bitmaps above, so it is not disposed separately;
        /// DisposeBitmaps frees whatever it points to.
        /// </summary>
        private Bitmap m_pCurrentBitmap;

        /// <summary>
        /// Stores the caller's attributes, so OnHandleCreated skips the lookup unless null was
        /// passed here.
        /// </summary>
        public VelverioRadioButton(VelverioAttributes pAttributes)
        {
            m_pAttributes = pAttributes;
            m_pCurrentBitmap = null;

            // If building the skin drawer throws, the finally block disposes the half-built
            // control before the exception leaves the constructor.
            bool bCreated = false;
            try
            {
                m_bIsMouseOn = false;
                m_pControlSkinDrawer = new VelverioControlSkin(this);
                bCreated = true;
            }
            finally
            {
                if (!bCreated)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Attributes stay null until OnHandleCreated finds them with VelverioUtil.FindAttributes.
        /// </summary>
        public VelverioRadioButton()
        {
            m_pAttributes = null;
            m_pCurrentBitmap = null;

            bool bCreated = false;
            try
            {
                m_bIsMouseOn = false;
                m_pControlSkinDrawer = new VelverioControlSkin(this);
                bCreated = true;
            }
            finally
            {
                if (!bCreated)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Only Dispose(true) calls this. Bitmaps that were never loaded are null and skipped, so
        /// it is harmless before the handle was created or when Appearance is Normal.
        /// </summary>
        private void DisposeBitmaps()
        {
            if (m_pNormalBmp != null)
            {
                IDisposable pNormal = (m_pNormalBmp);
                if (pNormal != null)
                {
                    pNormal.Dispose();
                }
            }
            if (m_pDisabledBmp != null)
            {
                IDisposable pDisabled = (m_pDisabledBmp);
                if (pDisabled != null)
                {
                    pDisabled.Dispose();
                }
            }
            if (m_pMouseOverBmp != null)
            {
                IDisposable pMouseOver = (m_pMouseOverBmp);
                if (pMouseOver != null)
                {
                    pMouseOver.Dispose();
                }
            }
            if (m_pMouseDownBmp != null)
            {
                IDisposable pMouseDown = (m_pMouseDownBmp);
                if (pMouseDown != null)
                {
                    pMouseDown.Dispose();
                }
            }
        }

        /// <summary>
        /// Only forwards the flags to the skin drawer. This method neither recalculates Region nor
        /// calls Invalidate; OnSizeChanged does both.
        /// </summary>
        public void SetRoundFlags(UInt32 nRoundRlags)
        {
            m_pControlSkinDrawer.SetRoundFlags(nRoundRlags);
        }

        /// <summary>
        /// With Appearance Normal it only records the hover and keeps standard painting. Otherwise
        /// it swaps in the mouse-over bitmap, and a checked button keeps the pressed text color
        /// while hovered.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            m_bIsMouseOn = true;
            if (this.Appearance == Appearance.Normal) return;

            if (m_pMouseOverBmp != null)
            {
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

        /// <summary>
        /// Restores the resting look. An enabled button gets the normal bitmap with the pressed or
        /// out text color, chosen by Checked. A disabled one gets the disabled bitmap and color.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            m_bIsMouseOn = false;
            if (this.Appearance == Appearance.Normal) return;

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

        /// <summary>
        /// Checking selects the mouse-down bitmap and pressed color. Unchecking falls back to the
        /// normal or disabled look, chosen by Enabled. For example, clicking an enabled unchecked
        /// button in a group gives it the mouse-down bitmap. The sibling that lost its check gets
        /// the out color and the normal bitmap.
        /// </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (this.Appearance == Appearance.Normal) return;

            if (this.Checked)
            {
                if (m_pMouseDownBmp != null && m_pAttributes != null)
                {
                    ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                    m_pCurrentBitmap = m_pMouseDownBmp;
                }
            }
            else
            {
                if (this.Enabled)
                {
                    if (m_pAttributes != null)
                    {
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
            }

            Invalidate();
        }

        /// <summary>
        /// Re-enabling shows the normal bitmap even for a checked button, while the text color
        /// still follows Checked.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (this.Appearance == Appearance.Normal) return;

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

        /// <summary>
        /// Setup runs after base.OnHandleCreated. With Appearance Normal it returns early, so the
        /// attributes, the font and the bitmaps all stay unset.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            String strFontName = null;

            base.OnHandleCreated(e);
            if (this.Appearance == Appearance.Normal) return;

            if (m_pAttributes == null)
                m_pAttributes = VelverioUtil.FindAttributes(this);

            if (m_pAttributes != null)
            {
                strFontName = m_pAttributes.m_pButtonProp.m_strFontName;
                FontStyle enFontStyle = m_pAttributes.m_pButtonProp.m_bFontBold ? FontStyle.Bold : FontStyle.Regular;
                // The font comes wholly from the button properties and replaces any font set
                // earlier.
                this.Font = new Font(strFontName, m_pAttributes.m_pButtonProp.m_nFontSize, enFontStyle);

                // The images must load before the state checks below, because those checks choose
                // among them. The null checks keep m_pCurrentBitmap unchanged when a load returned
                // null.
                InitializeButtonImages();

                // Enabled is tested before Checked. For example, a disabled checked button gets
                // the disabled color and the disabled bitmap, not the pressed ones.
                if (!this.Enabled)
                {
                    ForeColor = m_pAttributes.m_pButtonProp.m_textColorDisabled;
                    if (m_pDisabledBmp != null)
                        m_pCurrentBitmap = m_pDisabledBmp;
                }
                else
                {
                    if (this.Checked)
                    {
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                        if (m_pMouseDownBmp != null)
                            m_pCurrentBitmap = m_pMouseDownBmp;
                    }
                    else
                    {
                        ForeColor = m_pAttributes.m_pButtonProp.m_textColorOut;
                        if (m_pNormalBmp != null)
                            m_pCurrentBitmap = m_pNormalBmp;
                    }
                }
            }
        }

        // rgn  calculation
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Runs whatever the Appearance is. Setting Region clips the control's window to the
            // shape the skin drawer computes.
            this.Region = m_pControlSkinDrawer.CalculateRegion();
            Invalidate();
        }


        /// <summary>
        /// base.OnPaint draws the standard control first, and the skin is drawn over it. The skin
        /// uses whatever ForeColor and m_pCurrentBitmap the last state handler left. The shadow
        /// offset and shadow color come from the button properties, and the clip rectangle is
        /// passed on to the drawer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = null;

            g = e.Graphics;
            int nTextShadowOffset = 0;
            Color colTextShadow = new Color();

            base.OnPaint(e);

            if (this.Appearance == Appearance.Normal) return;

            if (m_pAttributes != null && m_pAttributes.m_pButtonProp != null)
            {
                nTextShadowOffset = m_pAttributes.m_pButtonProp.m_nTextShadowOffset;
                colTextShadow = m_pAttributes.m_pButtonProp.m_textColorShadow;

                if (m_pCurrentBitmap != null && m_pControlSkinDrawer != null)
                {
                    Rectangle rectClip = e.ClipRectangle;
                    Color colorText=this.ForeColor;

                    m_pControlSkinDrawer.ChangeSkin(g, m_pCurrentBitmap, this.Text, this.Font, colorText,
                        colTextShadow, nTextShadowOffset, rectClip);
                }
            }
        }


        /// <summary>
        /// Any style other than eSettingsStyle gets the Regular resource set. Does nothing while
        /// the attributes are null.
        /// </summary>
        private void InitializeButtonImages()
        {
            if (m_pAttributes != null)
            {
                if (m_pAttributes.m_eStyle == VelverioAttributes.eAttributesStyle.eSettingsStyle)
                {
                    m_pNormalBmp = VelverioImageResources.LoadBitMap("SettingsButtonNormal");
                    m_pDisabledBmp = VelverioImageResources.LoadBitMap("SettingsButtonDisabled");
                    m_pMouseOverBmp = VelverioImageResources.LoadBitMap("SettingsButtonMouseOver");
                    m_pMouseDownBmp = VelverioImageResources.LoadBitMap("SettingsButtonMouseDown");
                }
                else
                {
                    m_pNormalBmp = VelverioImageResources.LoadBitMap("RegularButtonNormal");
                    m_pDisabledBmp = VelverioImageResources.LoadBitMap("RegularButtonDisabled");
                    m_pMouseOverBmp = VelverioImageResources.LoadBitMap("RegularButtonMouseOver");
                    m_pMouseDownBmp = VelverioImageResources.LoadBitMap("RegularButtonMouseDown");
                }
            }
        }

        /// <summary>
        /// On the disposing path the bitmaps are freed first, and base.Dispose(true) sits in
        /// finally so it still runs if a bitmap throws. The finalizer path skips the bitmaps,
        /// because managed objects must not be touched then.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeBitmaps();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
