/*
 * Gives a WinForms control a rounded clip region and paints its skin: a stretched background
 * bitmap, centered word-wrapped text with an optional shadow, and a centered or stretched icon.
 * The constructor and SetRoundFlags turn the corner bit flags into a GraphicsPath through
 * CalculateRegion and assign the resulting Region to the owner control. The region is computed
 * only at those two points, so after the control is resized SetRoundFlags must be called again to
 * refit it. ChangeSkin is meant to be called with the control's Graphics while it paints. It reads
 * the owner's size and Enabled state and, for the three Velverio control types, their pressed or
 * checked state and image settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WinFormEx
{
    public class VelverioControlSkin:IDisposable
    {
        /// <summary>
        /// Supplies the size, state and images that drive both the region and the painting. It may
        /// be null for the region methods, which then skip it, but ChangeSkin reads it without a
        /// null check.
        /// </summary>
        private Control m_pOwnerControl;         //拥有动态皮肤的控件
        /// <summary>
        /// Corner bit flags, combined with OR and tested with AND in CalculateRegion; the
        /// all-corners bit rounds every corner whatever single-corner bits are set, e.g.
        /// eRoundTopLeft | eRoundBottomRight = 0x12 rounds only those two.
        /// </summary>
        public static uint eRoundAllConrners = 0x00000001;
        public static uint eRoundTopLeft = 0x00000002;
        public static uint eRoundTopRight = 0x00000004;
        public static uint eRoundBottomLeft = 0x00000008;
        public static uint eRoundBottomRight = 0x00000010;
        public static uint eRoundNone = 0x00000020;
        /// <summary>
        /// Current corner selection, replaced wholesale by SetRoundFlags.
        /// </summary>
        private uint m_nRoundFlags;

        /// <summary>
        /// Defaults to all four corners rounded and applies the region at once, so the owner's size
        /// at construction fixes the first region.
        /// </summary>
        public VelverioControlSkin(Control pOwnerControl)
        {
            m_pOwnerControl = pOwnerControl;
            m_nRoundFlags = 0;
            m_nRoundFlags |= eRoundAllConrners;

            if (m_pOwnerControl != null)
            {
                m_pOwnerControl.Region = CalculateRegion();
            }
        }

        /// <summary>
        /// Called from Dispose(true); the class holds no disposable members, so there is nothing to
        /// release.
        /// </summary>
        private void VelverioControlSkinDispose()
        {
        }

        /******************************************
         * 函数说明:
         *    改变控件的皮肤颜色和背景图片
         *参数:
         *    	pControlGraphics			控件Graghpics
         * 		pBmp							皮肤背景图片
         *           text						文字
         *           font						文字字体
         *           textColor				文字颜色
         *           textShadowColor	文字阴影颜色
         *           nTextShadowOffset	文字阴影偏移量
         *           clipRectangle			剪切区域
         * 返回值:
         * 
         * 
        ********************************************/
        public void ChangeSkin(System.Drawing.Graphics pControlGraphics, System.Drawing.Bitmap pBmp,string text,Font font, Color textColor, Color textShadowColor, int nTextShadowOffset, System.Drawing.Rectangle clipRectangle)
        {
            System.Drawing.Bitmap newImage = null;

            string[] words = null;
            string retVal = null;
            retVal = "";
            string strTemp = "";
            bool isPressed = false;
            VelverioShadeButton pShadeButton = null;
            VelverioCheckBox pCheckBox = null;
            VelverioRadioButton pRadio = null;
            // Background stretching, text centering and icon placement all use the owner's full
            // size measured from the origin.
            Rectangle bmpRectangle = new Rectangle(0, 0, 0, 0);         //背景图片的区域
            bmpRectangle.Width = m_pOwnerControl.Width;
            bmpRectangle.Height = m_pOwnerControl.Height;
            SolidBrush oTextBrush = null;
            SolidBrush oTextShadowBrush = null;
            PointF textPos = new PointF();


            //绘制背景

            if (pBmp != null && !bmpRectangle.IsEmpty)
            {
                // The caller's bitmap is stretched to the control size without keeping its aspect
                // ratio; only the scaled copy is disposed here, so pBmp stays owned by the caller.
                Size bmpSize = new Size(bmpRectangle.Width, bmpRectangle.Height);
                newImage = new Bitmap(pBmp, bmpSize);
                pControlGraphics.DrawImage(newImage, bmpRectangle);
                if (newImage != null)
                {
                    newImage.Dispose();
                    newImage = null;

                }
            }
            newImage = null;
            if (text != null && text != "")
            {
                SizeF textSize = pControlGraphics.MeasureString(text, font);
                //如果要绘制的文字的长度超过了控件的长度，就要分行
                if (textSize.Width > m_pOwnerControl.Width)
                {
                    // Greedy wrap: words are appended one at a time with a trailing space, and
                    // when adding a word makes the measured text wider than the control, a line
                    // break goes in before that word. A single word wider than the control stays
                    // whole on its own line, and if the first word is already too wide the result
                    // starts with a line break.
                    words = text.Split(' ');
                    for (int loop = 0; loop < words.Length; loop++)
                    {
                        strTemp = retVal + words[loop] + " ";
                        SizeF wordSize = pControlGraphics.MeasureString(strTemp, font);
                        if (wordSize.Width > m_pOwnerControl.Width)
                        {
                            retVal += Environment.NewLine;
                            retVal += words[loop] + " ";

                        }
                        else
                        {
                            retVal += words[loop] + " ";
                        }
                    }

                    text = retVal;
                    // Re-measuring the wrapped text gives the height of the whole block, used
                    // below to center all lines vertically.
                    textSize = pControlGraphics.MeasureString(text, font);
                }



                //绘制文字的时候，文字的位置设置为居中
                textPos.X = bmpRectangle.Width / 2 - textSize.Width / 2;
                textPos.Y = bmpRectangle.Height / 2 - textSize.Height / 2;



                // A pressed shade button, or a checked radio button or check box, shifts the text,
                // and later the icon, one pixel down and right to look pushed in.
                pShadeButton = m_pOwnerControl as VelverioShadeButton;
                if (pShadeButton != null && pShadeButton.IsPressed == true)
                    isPressed = true;
                pRadio = m_pOwnerControl as VelverioRadioButton;
                if (pRadio != null && pRadio.Checked == true)
                {
                    isPressed = true;
                }
                pCheckBox = m_pOwnerControl as VelverioCheckBox;
                if (pCheckBox != null && pCheckBox.Checked == true)
                {
                    isPressed = true;
                }
                oTextBrush = new SolidBrush(textColor);
                oTextShadowBrush = new SolidBrush(textShadowColor);
                //遍历所有分行文字，分别绘制
                words = text.Split(Environment.NewLine.ToCharArray());
                for (int loop = 0; loop < words.Length; loop++)
                {
                    // Each line is centered on its own width, while Y comes from textPos.Y, which
                    // starts at the top of the centered block and grows by each line's height.
                    SizeF wordSize = pControlGraphics.MeasureString(words[loop], font);
                    PointF startPos = textPos;
                    startPos.X = bmpRectangle.Width / 2 - wordSize.Width / 2;
                    if (isPressed)
                    {
                        startPos.X += 1;
                        startPos.Y += 1;
                    }
                    pControlGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    pControlGraphics.TextContrast = 0;
                    // When enabled, the shadow is drawn at the base position and the main text on
                    // top of it, shifted by nTextShadowOffset; with offset 1 the shadow lands at
                    // (30,10) and the text at (31,11). A disabled control gets no shadow, and its
                    // text stays at the base position.
                    if (m_pOwnerControl.Enabled)
                    {
                        pControlGraphics.DrawString(words[loop], font, oTextShadowBrush, startPos);
                        startPos.X += nTextShadowOffset;
                        startPos.Y += nTextShadowOffset;
                    }
                    pControlGraphics.DrawString(words[loop], font, oTextBrush, startPos);
                    textPos.Y += wordSize.Height;
                }
                // Both brushes are created once for all lines and released after the last one is
                // drawn.
                if (oTextBrush != null)
                {
                    oTextBrush.Dispose();
                    oTextBrush = null;
                }

                if (oTextShadowBrush != null)
                {
                    oTextShadowBrush.Dispose();
                    oTextShadowBrush = null;
                }
            }
            //绘制图标
            Bitmap icon = null;
            // Icon sources in order: the owner's BackgroundImage, then for the three Velverio
            // types their Image (shade button only), ImageIndex, then ImageKey. Types are matched
            // with GetType, so a subclass of these controls gets an icon only through
            // BackgroundImage. Each source is copied into a new Bitmap so its pixels can be edited
            // and the copy disposed without touching the control's image.
            if (m_pOwnerControl.BackgroundImage != null)
                icon = new Bitmap(m_pOwnerControl.BackgroundImage);
            else if (m_pOwnerControl.GetType() == typeof(VelverioShadeButton))
            {
                // With empty text, only a pressed VelverioShadeButton shifts the icon. The checked
                // state of check boxes and radio buttons is read only in the text branch above.
                pShadeButton = m_pOwnerControl as VelverioShadeButton;
                if (pShadeButton != null && pShadeButton.IsPressed == true)
                    isPressed = true;
                if (pShadeButton.Image != null)
                {
                    icon = new Bitmap(pShadeButton.Image);
                }
                else
                {
                    string imagekey = pShadeButton.ImageKey;
                    // A non-negative ImageIndex takes precedence over ImageKey; with an index but
                    // no ImageList no icon is drawn, and the key is not tried.
                    if (pShadeButton.ImageIndex >= 0)
                    {
                        if (pShadeButton.ImageList != null)
                            icon = new Bitmap(pShadeButton.ImageList.Images[pShadeButton.ImageIndex]);
                    }
                    else if (imagekey != null && imagekey != "" && pShadeButton.ImageList != null)
                        icon = new Bitmap(pShadeButton.ImageList.Images[pShadeButton.ImageKey]);

                }




            }
            else if (m_pOwnerControl.GetType() == typeof(VelverioCheckBox))
            {
                pCheckBox = m_pOwnerControl as VelverioCheckBox;
                if (pCheckBox != null)
                {
                    string imagekey = pCheckBox.ImageKey;
                    if (pCheckBox.ImageIndex >= 0)
                    {
                        if (pCheckBox.ImageList != null)
                            icon = new Bitmap(pCheckBox.ImageList.Images[pCheckBox.ImageIndex]);
                    }
                    else if (pCheckBox.ImageKey != null && imagekey != "" && pCheckBox.ImageList != null)
                        icon = new Bitmap(pCheckBox.ImageList.Images[pCheckBox.ImageKey]);
                }

            }
            else if (m_pOwnerControl.GetType() == typeof(VelverioRadioButton))
            {
                pRadio = m_pOwnerControl as VelverioRadioButton;
                if (pRadio != null)
                {
                    string imagekey = pRadio.ImageKey;
                    if (pRadio.ImageIndex >= 0)
                    {
                        if (pRadio.ImageList != null)
                            icon = new Bitmap(pRadio.ImageList.Images[pRadio.ImageIndex]);
                    }
                    else if (pRadio.ImageKey != null && imagekey != "" && pRadio.ImageList != null)
                        icon = new Bitmap(pRadio.ImageList.Images[pRadio.ImageKey]);
                }

            }
            if (icon != null)
            {
                int height = icon.Height;
                int width = icon.Width;
                //如果控件是不可用状态的，对其灰度处理
                if (m_pOwnerControl.Enabled == false)
                {
                    Color clr = new Color();
                    for (int i = 0; i < width; i++)
                    {
                        for (int j = 0; j < height; j++)
                        {
                            clr = icon.GetPixel(i, j);
                            if (clr.A != 0)
                            {
                                Color newColor;
                                Color White = Color.FromArgb(255, 255, 255);
                                if (clr == White)
                                {
                                    newColor = Color.FromArgb(0, clr.R, clr.G, clr.B);
                                    icon.SetPixel(i, j, newColor);
                                }
                                else
                                {
                                    icon.SetPixel(i, j, textColor);
                                }
                            }
                        }
                    }
                }
                // An icon larger than the control in either dimension is stretched to the whole
                // control with no aspect ratio kept and no pressed shift; e.g. a 48x16 icon on a
                // 40x30 control is drawn at 40x30.
                if (height > m_pOwnerControl.Height || width > m_pOwnerControl.Width) //如果图片的尺寸大于控件
                {
                    if (!bmpRectangle.IsEmpty)
                    {
                        Size sz = new Size(bmpRectangle.Width, bmpRectangle.Height);
                        Bitmap scaledIcon = new Bitmap(icon, sz);
                        icon.Dispose();
                        icon = scaledIcon;
                        pControlGraphics.DrawImage(icon, bmpRectangle);
                    }
                }
                else						//如果图片尺寸小于控件，将图片绘制到中心位置
                {
                    PointF iconPos = new PointF();
                    // Integer centering: a 75x23 control and a 16x16 icon give (37 - 8, 11 - 8) =
                    // (29, 3).
                    iconPos.X = m_pOwnerControl.Width / 2 - width / 2;
                    iconPos.Y = m_pOwnerControl.Height / 2 - height / 2;
                    if (isPressed)
                    {
                        iconPos.X += 1;
                        iconPos.Y += 1;
                    }
                    pControlGraphics.DrawImage(icon, iconPos);
                }
                // Releases the edited or scaled copy made above; the control's own images were
                // never modified.
                if (icon != null)
                {
                    icon.Dispose();
                    icon = null;
                }
            }
        }


        /***********************************************
		 * 函数说明:		
		 *      计算控件区域
		 * 参数:
		 *       无
		 * 返回值:
		 * 		   控件区域
		 *       
        ************************************************/

        public Region CalculateRegion()
        {
            GraphicsPath path = null;
            int height, width;
            Region retVal = null;
            path = null;
            retVal = null;
            if (m_pOwnerControl != null)
            {
                width = m_pOwnerControl.Width;
                height = m_pOwnerControl.Height;
                //计算边框路径
                path = new GraphicsPath();
                path.StartFigure();

                //计算上边框
                if ((m_nRoundFlags & eRoundAllConrners) != 0 || ((m_nRoundFlags & eRoundTopLeft) != 0))
                {
                    Rectangle rect = new Rectangle(0, 0, 7, 7);
                    path.AddArc(rect, 180, 90);
                    path.AddLine(7, 0, width - 7, 0);
                }
                else
                {
                    // Square top-left corner: the top edge starts right at the origin.
                    path.AddLine(0, 0, width - 7, 0);
                }
                //计算右边框
                if ((m_nRoundFlags & eRoundAllConrners) != 0 || ((m_nRoundFlags & eRoundTopRight) != 0))
                {
                    Rectangle rect = new Rectangle(m_pOwnerControl.Width - 7, 0, 7, 7);
                    path.AddArc(rect, 270, 90);
                    path.AddLine(width, 7, width, height - 7);

                }
                else
                {
                    // Square top-right corner: two lines meet at (width, 0) before the right edge
                    // continues down.
                    path.AddLine(width - 7, 0, width, 0);
                    path.AddLine(width, 0, width, height - 7);
                }
                if ((m_nRoundFlags & eRoundAllConrners) != 0 || ((m_nRoundFlags & eRoundBottomRight) != 0))
                {
                    Rectangle rect = new Rectangle(width - 7, height - 7, 7, 7);
                    path.AddArc(rect, 0, 90);
                    path.AddLine(width - 7, height, 7, height);
                }
                else
                {
                    path.AddLine(width, height - 7, width, height);
                    path.AddLine(width, height, 7, height);
                }
                //绘制左边框
                if ((m_nRoundFlags & eRoundAllConrners) != 0 || ((m_nRoundFlags & eRoundBottomLeft) != 0))
                {
                    Rectangle rect = new Rectangle(0, height - 7, 7, 7);
                    path.AddArc(rect, 90, 90);
                    path.AddLine(0, height - 7, 0, 7);
                }
                else
                {
                    path.AddLine(7, height, 0, height);
                    path.AddLine(0, height, 0, 7);
                }

                if ((m_nRoundFlags & eRoundTopLeft) == 0)
                    path.AddLine(0, 7, 0, 0);

                // Closing the figure joins the last point back to the first, so the Region fills
                // the whole enclosed outline.
                path.CloseFigure();

                //设置控件区域
                retVal = new Region(path);
                if (path != null)
                {
                    path.Dispose();
                    path = null;

                }
            }
            // Null when there is no owner control.
            return retVal;
        }

        /// <summary>
        /// Replaces the flag set rather than merging into it, so pass the full combination of
        /// corners wanted; the region is rebuilt from the control's current size.
        /// </summary>
        public void SetRoundFlags(uint nRoundFlags)
        {
            m_nRoundFlags = nRoundFlags;
            if (m_pOwnerControl != null)
            {
                m_pOwnerControl.Region = CalculateRegion();
            }
        }
        #region IDisposable Members

        /// <summary>
        /// No finalizer is declared here, so the only shown caller passes true and the
        /// class-specific cleanup hook runs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                VelverioControlSkinDispose();
        }


        /// <summary>
        /// Suppressing finalization follows the standard pattern once disposal has run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);


        }




        #endregion
    }
}
