/*
 * Gives a push button a bitmap skin and keeps a pressed flag that callers read through IsPressed.
 * Attributes are passed in or found when the handle is created. That step also sets the font,
 * loads the bitmap set for the attribute style and picks the normal or disabled look. Mouse enter,
 * leave, down and up and enabled changes each set a text color and a current bitmap, then call
 * Invalidate. OnPaint draws that bitmap through VelverioControlSkin, which also yields the Region
 * on each resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WinFormEx
{
    public class VelverioShadeButton : Button
    {
        /// <summary>
        /// Set on mouse down only when a mouse-down bitmap is loaded, and cleared on mouse up only
        /// while the button is enabled.
        /// </summary>
        private bool m_bIsPressed;
        /// <summary>
        /// While this is null, no handler changes ForeColor or the current bitmap, so OnPaint finds
        /// no bitmap and draws no skin.
        /// </summary>
        private VelverioAttributes m_pAttributes;
        private VelverioControlSkin m_pControlSkinDrawer;

        private Bitmap m_pNormalBmp;
        private Bitmap m_pDisabledBmp;
        private Bitmap m_pMouseOverBmp;
        private Bitmap m_pMouseDownBmp;
        /// <summary>
        /// Only ever null or one of the four bitmaps above, so DisposeBitmaps frees it through the
        /// field it aliases.
        /// </summary>
        private Bitmap m_pCurrentBitmap;

        /// <summary>
        /// Stores the caller's attributes, so OnHandleCreated skips the lookup unless null was
        /// passed here.
        /// </summary>
        public VelverioShadeButton(VelverioAttributes pAttributes)
        {
            m_bIsPressed = false;
            m_pAttributes = pAttributes;
            m_pCurrentBitmap = null;

            // If building the skin drawer throws, the finally block disposes the half-built
            // control before the exception propagates.
            bool bCreated = false;
            try
            {
                m_pControlSkinDrawer = new VelverioControlSkin(this);
                bCreated = true;
            }
            finally
            {
                if (!bCreated)
                    base.Dispose(true);
            }
        }

        public VelverioShadeButton()
        {
            m_bIsPressed = false;
            m_pAttributes = null;
            m_pCurrentBitmap = null;

            bool bCreated = false;
            try
            {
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
        /// Only Dispose(true) calls this. Fields that never loaded are null and skipped.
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
        /// Only forwards the flags to the skin drawer. Region changes only on the next
        /// OnSizeChanged.
        /// </summary>
        public void SetRoundFlags(UInt32 nRoundRlags)
        {
            m_pControlSkinDrawer.SetRoundFlags(nRoundRlags);
        }


        /// <summary>
        /// The setter is private, so only OnMouseDown and OnMouseUp change the value.
        /// </summary>
        public Boolean IsPressed
        {
            get
            {
                Boolean _IsPressed = m_bIsPressed;
                return _IsPressed;
            }

            private set
            {
                m_bIsPressed = value;
            }
        }

        /// <summary>
        /// Needs both the mouse-over bitmap and the attributes. Otherwise it only repaints the
        /// current look.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (m_pMouseOverBmp != null && m_pAttributes != null)
            {
                ForeColor = m_pAttributes.m_pButtonProp.m_textColorIn;
                m_pCurrentBitmap = m_pMouseOverBmp;
            }
            Invalidate();
        }

        /// <summary>
        /// An enabled button returns to the normal bitmap and the out color. A disabled one gets
        /// the disabled bitmap and color.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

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

            Invalidate();
        }

        /// <summary>
        /// No check of e.Button is made, so any mouse button selects the pressed look. Without a
        /// mouse-down bitmap, IsPressed stays unchanged.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (m_pMouseDownBmp != null)
            {
                IsPressed = true;
                if (m_pAttributes != null)
                {
                    ForeColor = m_pAttributes.m_pButtonProp.m_textColorPressed;
                    m_pCurrentBitmap = m_pMouseDownBmp;
                }
            }

            Invalidate();
        }

        /// <summary>
        /// After release an enabled button shows the normal bitmap with the hover text color. The
        /// out color only comes back through OnMouseLeave or OnEnabledChanged.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (this.Enabled)
            {
                IsPressed = false;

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

            Invalidate();
        }

        /// <summary>
        /// Both branches use the resting looks, so the button's appearance does not depend on
        /// whether the mouse is over it.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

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

            Invalidate();
        }

        /// <summary>
        /// Finds the attributes if none were given, then builds the font from the button
        /// properties. It loads the images before picking the start look, because that choice reads
        /// the loaded bitmaps.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            String strFontName = null;

            base.OnHandleCreated(e);

            if (m_pAttributes == null)
                m_pAttributes = VelverioUtil.FindAttributes(this);

            if (m_pAttributes != null)
            {
                strFontName = m_pAttributes.m_pButtonProp.m_strFontName;
                FontStyle enFontStyle = m_pAttributes.m_pButtonProp.m_bFontBold ? FontStyle.Bold : FontStyle.Regular;
                this.Font = new Font(strFontName, m_pAttributes.m_pButtonProp.m_nFontSize, enFontStyle);

                InitializeButtonImages();

                // For example, a button created disabled starts with the disabled color and
                // bitmap. An enabled one starts with the out color and the normal bitmap.
                if (this.Enabled)
                {
                    ForeColor = m_pAttributes.m_pButtonProp.m_textColorOut;
                    m_pCurrentBitmap = m_pNormalBmp;
                }
                else
                {

                    ForeColor = m_pAttributes.m_pButtonProp.m_textColorDisabled;
                    m_pCurrentBitmap = m_pDisabledBmp;
                }
            }
        }

        // rgn  calculation
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Recomputed on every resize, so the clip shape follows the new size.
            this.Region = m_pControlSkinDrawer.CalculateRegion();
            Invalidate();
        }

        /// <summary>
        /// Without attributes the shadow stays at offset 0 and the default Color. m_pCurrentBitmap
        /// is only set together with attributes, though, so the skin is drawn only after attributes
        /// are found. base.OnPaint runs first and the skin is drawn over it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = null;
            g = e.Graphics;

            int nTextShadowOffset = 0;
            Color colTextShadow = new Color();

            base.OnPaint(e);

            if (m_pAttributes != null)
            {
                nTextShadowOffset = m_pAttributes.m_pButtonProp.m_nTextShadowOffset;
                colTextShadow = m_pAttributes.m_pButtonProp.m_textColorShadow;
            }

            if (m_pCurrentBitmap != null && m_pControlSkinDrawer != null)
            {
                Rectangle rectClip = e.ClipRectangle;
                Color colorText = this.ForeColor;

                m_pControlSkinDrawer.ChangeSkin(g, m_pCurrentBitmap, Text, Font, colorText,
                    colTextShadow, nTextShadowOffset, rectClip);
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
        /// The disposing path frees the bitmaps, then runs base.Dispose(true) in finally so it
        /// still runs if one throws. The finalizer path leaves the managed bitmaps alone.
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
