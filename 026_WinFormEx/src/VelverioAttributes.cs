using System;
using System.Drawing;

namespace WinFormEx
{
    /// <summary>
    /// Colour and style settings read by styled controls. Every field is public and stays at its
    /// default until assigned, so any colour nobody sets reads as Color.Empty.
    /// </summary>
    public class VelverioAttributes : IDisposable
    {
        #region Enumurated Types

        /// <summary>
        /// Attributes a styled control can take on
        /// </summary>
        public enum eAttributesStyle
        {
            /// <summary>
            /// The Control will take on the attributes of a general control
            /// </summary>
            eGeneralStyle,

            /// <summary>
            /// The Control will take on the attributes of a settings control
            /// </summary>
            eSettingsStyle
        }

        #endregion

        #region Button Properties Class

        /// <summary>
        /// Class that specifies the proprties of the button control and the
        /// Foam Button control that the control uses
        /// </summary>
        public class CqwButtonProp : IDisposable
        {
            #region Data Members

            /// <summary>
            /// Text Color when the button is pressed down
            /// </summary>
            public Color
                m_textColorPressed;

            /// <summary>
            /// Text Color when the mouse is over the button
            /// </summary>
            public Color
                m_textColorIn;

            /// <summary>
            /// Normal text color
            /// </summary>
            public Color
                m_textColorOut;

            /// <summary>
            /// Color of the text when the  button is disabled
            /// </summary>
            public Color
                m_textColorDisabled;

            /// <summary>
            /// Color of the Shadow text
            /// </summary>
            public Color
                m_textColorShadow;

            /// <summary>
            /// Color of the Disabled shadow text
            /// </summary>
            public Color
                m_textColorDisabledShadow;

            /// <summary>
            /// Background color of the control when the mouse is over the control
            /// </summary>
            public Color
                m_backColorIn;

            /// <summary>
            /// Normal backcolor of the control
            /// </summary>
            public Color
                m_backColorOut;

            /// <summary>
            /// Normal shade color for the sides of the control
            /// </summary>
            public Color
                m_shadeColor;

            /// <summary>
            /// Color of the High part of the border
            /// </summary>
            public Color
                m_baseColorHigh;

            /// <summary>
            /// Color of the Mid part of the border
            /// </summary>
            public Color
                m_baseColorMid;

            /// <summary>
            /// Color of the Low part of the border
            /// </summary>
            public Color
                m_baseColorLow;

            /// <summary>
            /// Color of the highlight for the control
            /// </summary>
            public Color
                m_borderHiglight;

            /// <summary>
            /// Color of the border when using hi keys
            /// </summary>
            public Color
                m_borderShadow;
            
            /// <summary>
            /// Color of the icon when the icon is disabled
            /// </summary>
            public Color
                m_iconColorDisabled;

            /// <summary>
            /// The Amount to move the shadow text 
            /// for the effect
            /// </summary>
            public int
                m_nTextShadowOffset;

            #region byte size variables (bool/ char)

            /// <summary>
            /// Whether we will draw the border or not
            /// </summary>
            public bool
                m_bDrawBorder;

            /// <summary>
            /// Whether the control is flat or not
            /// </summary>
            public bool
                m_bFlat;

            /// <summary>
            /// Whether the cotrol acts like a check box or not
            /// </summary>
            public bool
                m_bActLikeCheckBox;

            #endregion

            #region int size variables

            /// <summary>
            /// These start at 0 until assigned, and m_strFontName below starts as null.
            /// </summary>
            public int
                m_nShade,
                m_nColoring,
                m_nGranularity,
                m_nHighLight,
                m_nFontSize;
            /// <summary>
            /// Font name next
            /// </summary>
            public string
                m_strFontName;

            /// <summary>
            /// Both start false until assigned.
            /// </summary>
            public bool
                m_bFontBold,
                m_bFontItalic;
            /// <summary>
            /// Starts at 0 until assigned.
            /// </summary>
            public int m_nFontCharSet;
            #endregion

            #region Long Variables

            /// <summary>
            /// Size of the circle or ellipse made by the rounded corners
            /// </summary>
            public int
                m_nButtonCircleInPixels;

            /// <summary>
            /// Size of the circle or ellipse made by the border
            /// </summary>
            public int
                m_nBorderCircleInPixels;

            #endregion
            #endregion

            #region IDisposable Members

            /// <summary>
            /// Holds no resources, so disposing does nothing beyond suppressing finalization.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {

                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion
        }

        #endregion

        #region Data Members
        /// <summary>
        /// Defaults to eGeneralStyle, the first enum member, until assigned.
        /// </summary>
        public eAttributesStyle
            m_eStyle;

        /// <summary>
        /// Created in the constructor, so it is non-null after construction unless a caller assigns
        /// null.
        /// </summary>
        public CqwButtonProp
            m_pButtonProp;

        /// <summary>
        /// Each of these starts as Color.Empty until assigned.
        /// </summary>
        public Color
            m_backGroundColor,
            m_scrollBarColor,
            m_scrollBarThumbColor,
            m_scrollBarThumbToothColor,
            m_textColor,
            m_textShadowColor,
            m_textDisabledColor,
            m_controlDisabledColor,
            m_listHeaderTextColor,
            m_listHeaderTextShadowColor,
            m_listHeaderBorderTopLeftColor,
            m_listHeaderBorderBottomRightColor,
            m_buttonTextColor,
            m_borderColorTopLeftTop,
            m_borderColorTopLeftCenter,
            m_borderColorTopLeftBottom,
            m_borderColorBottomRightTop,
            m_borderColorBottomRightCenter,
            m_borderColorBottomRightBottom;


        #endregion

        #region Construct / Destruct
        /// <summary>
        /// Constructor
        /// </summary>
        public VelverioAttributes()
        {
            // Created here so the button settings can be filled in straight after construction.
            m_pButtonProp = new CqwButtonProp();
        }

        #endregion

        #region IDisposable Members


        /// <summary>
        /// Holds no resources and does not dispose m_pButtonProp, whose own Dispose is also empty,
        /// so disposing does nothing beyond suppressing finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {

            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
