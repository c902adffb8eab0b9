using System;
using System.Reflection;
using System.Resources ;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinFormEx
{
    /** NOTE: Set this resource to embedded for your project */
    public class VelverioImageResources : IDisposable
    {

        /// <summary>
        /// Loads a bitmap by name from the "WinFormEx.VelverioImageResources" resources embedded in this
        /// assembly. It returns null for a null or empty name, for a missing entry, or for an entry
        /// that is not a Bitmap. If the resource set itself is not embedded, ResourceManager throws
        /// MissingManifestResourceException instead of returning null.
        /// </summary>
        public static Bitmap LoadBitMap(string strName)
        {
            if (string.IsNullOrEmpty(strName))
                return null;

            // A new manager is built on every call, so nothing is cached between calls and each
            // load reads the resource again.
            ResourceManager crm = new ResourceManager("WinFormEx.VelverioImageResources", Assembly.GetExecutingAssembly());
            if (crm == null)
                return null;

            Bitmap CovertedBitMap = crm.GetObject(strName) as Bitmap;
            crm.ReleaseAllResources();

            if (CovertedBitMap != null)
            {
                return CovertedBitMap;
            }
            return null;
        }

        /// <summary>
        /// Uses the same lookup and null rules as LoadBitMap, but for Icon entries.
        /// </summary>
        public static Icon LoadIcon(string strName)
        {
            if (string.IsNullOrEmpty(strName))
                return null;

            ResourceManager crm = new ResourceManager("WinFormEx.VelverioImageResources", Assembly.GetExecutingAssembly());
            if (crm == null)
                return null;

            Icon ConvertedIcon = crm.GetObject(strName) as Icon;
            crm.ReleaseAllResources();

            if (ConvertedIcon != null)
            {
                return ConvertedIcon;
            }
            return null;
        }

        /// <summary>
        /// Uses the same lookup and null rules as LoadBitMap, but for Cursor entries.
        /// </summary>
        public static Cursor LoadCursor(string strname)
        {
            if (string.IsNullOrEmpty(strname))
                return null;

            ResourceManager crm = new ResourceManager("WinFormEx.VelverioImageResources", Assembly.GetExecutingAssembly());
            if (crm == null)
                return null;
            Cursor ConvertedCursor = crm.GetObject(strname) as Cursor;
            crm.ReleaseAllResources();

            if (ConvertedCursor != null)
            {
                return ConvertedCursor;
            }
            return null;
        }

        /// <summary>
        /// Builds a region that covers every pixel whose colour differs from transparencyKey,
        /// adding one 1x1 rectangle per kept pixel. Cost grows with the pixel count: a 200x100
        /// bitmap takes 20,000 GetPixel calls and up to 20,000 rectangles. It returns null both for
        /// a null bitmap and when anything throws, so callers cannot tell the two cases apart. The
        /// caller owns the returned region and must dispose it.
        /// </summary>
        public static Region BitmapToRegion(Bitmap hBitmap, System.Drawing.Color transparencyKey, TransparencyMode mode)
        {
            try
            {
                if (hBitmap == null)
                    return null;

                Color hPixel = new Color();
                Color hRemovedColor = new Color();
                hRemovedColor = transparencyKey;
                Region r = null;

                using (GraphicsPath hPath = new GraphicsPath())
                {
                    hPath.StartFigure();
                    for (int xBmpPos = 0; xBmpPos < hBitmap.Width; xBmpPos++)
                    {
                        for (int yBmpPos = 0; yBmpPos < hBitmap.Height; yBmpPos++)
                        {
                            hPixel = hBitmap.GetPixel(xBmpPos, yBmpPos);
                            // The comparison uses only the ARGB numbers, not the whole Color
                            // value.
                            if (hPixel.ToArgb() != hRemovedColor.ToArgb())
                            {
                                Rectangle hTmpRect = new Rectangle(xBmpPos, yBmpPos, 1, 1);
                                hPath.AddRectangle(hTmpRect);
                            }
                        }
                    }

                    hPath.CloseFigure();
                    // The region keeps its own geometry, so it stays valid after the path is
                    // disposed at the end of the using block.
                    r = new Region(hPath);
                }
                return r;
            }
            catch (Exception ex)
            {
                return null;
            }


        }

        /// <summary>
        /// Draws sText into a new bitmap sized to the measured text plus 4 pixels each way, with a
        /// one-pixel outline in textBorderColor. It returns null for empty text or a null font. The
        /// caller owns the returned bitmap.
        /// </summary>
        public static Bitmap CreateTextBitmap(string sText, Font pFont, System.Drawing.Color textColor, 
            System.Drawing.Color textBorderColor, ContentAlignment eTextAllignment)
        {
            //Local Graphics object
            Graphics g = null;
            TextBitmapLabel hLabel = null;

            //Local Text Size
            SizeF pTextSize;

            //Initialize the Size Object
            pTextSize = new SizeF();

            //Clear out Objects
            g = null;
            hLabel = null;

            //Check Parameters
            if (string.IsNullOrEmpty(sText) || pFont == null)
            {
                return null;
            }

            //Create the Label control
            hLabel = new TextBitmapLabel(textColor, textBorderColor);

            //Set up the Label controls font propeties
            hLabel.AutoSize = false;

            // The background is the border colour one alpha step lower, so border (255, 0, 0, 0)
            // gives (254, 0, 0, 0). A border alpha of 0 gives -1, and FromArgb throws.
            Color hBackColor = Color.FromArgb(textBorderColor.A - 1, textBorderColor.R, textBorderColor.G, textBorderColor.B);
            hLabel.BackColor = hBackColor;

            hLabel.Font = pFont;
            hLabel.TextAlign = eTextAllignment;
            hLabel.Text = sText;

            //Get the Graphics of the bitmap we are going to create
            g = hLabel.CreateGraphics();

            // Measure the size of the string using the current font.
            pTextSize = g.MeasureString(sText, pFont);

            //Resize the Label to Fit the Text
            hLabel.Width = (int)(pTextSize.Width + 4);
            // The cast truncates, so a measured 100.6 x 18.2 gives 104 x 22. The extra 4 pixels
            // leave room for the 2-pixel left margin and the 1-pixel outline offsets drawn in
            // OnPaint.
            hLabel.Height = (int)(pTextSize.Height + 4);

            //Dispose of the Graphics
            if (g != null)
            {
                g.Dispose();
                g = null;
            }

            //Create a Bitmap of the Correct Size (same as the Label
            Bitmap pTextBitmap = new Bitmap((int)hLabel.Width, (int)hLabel.Height);

            // DrawToBitmap runs the label's OnPaint into the bitmap, which is the same size as
            // this client area.
            System.Drawing.Rectangle drawRect = hLabel.ClientRectangle;
            //draw the Label Control to the Bitmap
            hLabel.DrawToBitmap(pTextBitmap, drawRect);
            hLabel.Dispose();

            //Return the bitmap
            return pTextBitmap;
        }

        /// <summary>
        /// A label that draws its text four times in the border colour at one-pixel diagonal
        /// offsets, then once in the text colour, to form an outline. Y is always centred
        /// vertically, whatever the Top or Bottom alignment.
        /// </summary>
        private class TextBitmapLabel : Label
        {
            //Local text pen object
            private SolidBrush m_pTextBrush;
            private SolidBrush m_pTextBorderBrush;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="textColor">Color of Inside Text</param>
            /// <param name="textBorderColor">Alias Color of Text for a 3D effect</param>
            public TextBitmapLabel(Color textColor, Color textBorderColor)
            {
                // This is set only after both brushes exist. If either brush constructor throws,
                // the finally block disposes the control before the exception leaves.
                bool bThrow = false;

                try
                {
                    m_pTextBrush = new SolidBrush(textColor);
                    m_pTextBorderBrush = new SolidBrush(textBorderColor); ;
                    bThrow = true;
                }
                finally
                {
                    if (!bThrow)
                    {
                        Dispose(true);
                    }
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                //Local Graphics object
                Graphics g = null;

                //Local value set the the e object
                g = e.Graphics;

                //Two Point objects
                PointF pPoint, pStartPoint;

                //Initialize those point objects
                pStartPoint = new PointF();
                pPoint = new PointF();

                //Local text size object
                SizeF pSize;

                //Use our e object to find the text size
                pSize = g.MeasureString(Text, Font);

                //Based on the Text Alignment, Properly set the x value
                //for the StartPoint,  The y value doesn't
                //have to be changed and can be done with the
                //Height of the control
                switch (TextAlign)
                {
                    // Width / 2 is integer division, so Width 105 with text 100.6 gives X = 52 -
                    // 50.3 = 1.7.
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.BottomCenter:
                        {
                            //Calculate the starting X position
                            pStartPoint.X = (Width / 2) - (pSize.Width / 2);
                            break;
                        }
                    // This keeps a 2-pixel right margin: Width 104 with text 100.6 gives X = 1.4.
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                    case ContentAlignment.TopRight:
                        {
                            //Calculate the Starting X position
                            pStartPoint.X = (Width - pSize.Width) - 2;
                            break;
                        }
                    // Left alignments and any other value start 2 pixels in.
                    default:
                        {
                            //Calculate the Starting X position
                            pStartPoint.X = 2;
                            break;
                        }
                }
                //Vertical Center line calc
                pStartPoint.Y = (Height / 2) - (pSize.Height / 2);
                //Check to see if the String is wider than the Control.
                //If it is, then set it to using simple left align
                if (pSize.Width >= Width)
                {
                    // Text at least as wide as the control falls back to the left start, whatever
                    // the alignment.
                    pStartPoint.X = 2;
                }

                //Offset the Starting Position
                pPoint = pStartPoint;
                // The outline copies go up-left, up-right, down-right and down-left. Each pass
                // resets pPoint from pStartPoint so the offsets do not add up. The main text is
                // drawn last so it sits on top of all four copies.
                pPoint.X -= 1;
                pPoint.Y -= 1;
                //Draw the Shadow Text
                g.DrawString(Text, Font, m_pTextBorderBrush, pPoint.X, pPoint.Y);
                //Offset the Starting Position
                pPoint = pStartPoint;
                pPoint.X += 1;
                pPoint.Y -= 1;
                //Draw the Shadow Text
                g.DrawString(Text, Font, m_pTextBorderBrush, pPoint.X, pPoint.Y);
                //Offset the Starting Position
                pPoint = pStartPoint;
                pPoint.X += 1;
                pPoint.Y += 1;
                //Draw the Shadow Text
                g.DrawString(Text, Font, m_pTextBorderBrush, pPoint.X, pPoint.Y);
                //Offset the Starting Position
                pPoint = pStartPoint;
                pPoint.X -= 1;
                pPoint.Y += 1;
                //Draw the Shadow Text
                g.DrawString(Text, Font, m_pTextBorderBrush, pPoint.X, pPoint.Y);
                //Draw the Styled Text for the Bitmap
                g.DrawString(Text, Font, m_pTextBrush, pStartPoint.X, pStartPoint.Y);
            }
        }

        /// <summary>
        /// Only this class can create an instance; all the loaders are static.
        /// </summary>
        private VelverioImageResources()
        {
        }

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

        /// <summary>
        /// The picture that the bytes hold (a snapshot kept in a bookmark), or null when they hold none.
        /// </summary>
        public static Bitmap ConvertBytesArrayToBitmap(byte[] aBytes)
        {
            if (aBytes == null || aBytes.Length == 0)
                return null;
            try
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(aBytes))
                    return new Bitmap(stream);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        #endregion
    
    }
}
