/*
 * Paints a fixed-direction arrow control: a translucent arrow pointing left, up, right or down
 * over a grey-green background. The constructor stores the direction and creates the two brushes.
 * OnPaint sets the control to 12 by 24 for Left and Right or 24 by 12 for Up and Down, fills the
 * client area, then calls the matching draw helper. Each helper builds the arrow from a shaft
 * rectangle and a triangular head sized from the current Width, Height and ClientRectangle, so it
 * relies on OnPaint having set the size first.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// Summary description for LayoutArrow.
	/// </summary>
	public class LayoutArrow : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		
		#region constructor/destructor

		/// <summary>
		/// The arrow brush is WhiteSmoke at alpha 90, so the background shows through it; the 12 by
		/// 12 size set here replaces InitializeComponent's 48 by 24 and is itself replaced on the
		/// first paint.
		/// </summary>
		public LayoutArrow(ArrowType eArrowType)
		{
            InitializeComponent();

            m_eArrowType = eArrowType;

            // init ui
            m_ArrowColor = Color.WhiteSmoke;
            m_ArrowPenColor = Color.Black;
            m_pBrush = new SolidBrush(Color.FromArgb(90, m_ArrowColor));
            m_pBackColorBrush = new SolidBrush(Color.FromArgb(130, 140, 130));

            Width = 12;
            Height = 12;
		}

		#endregion

		#region dispose

		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}

		#endregion

		#region paint

		/// <summary>
		/// Left and Right give a tall 12 by 24 control, Up and Down a wide 24 by 12 one.
		/// </summary>
		public enum ArrowType
		{
			Left,
			Up,
			Right,
			Down
		};

		/// <summary>
		/// The size is reapplied on every paint before the background fill, so the draw helpers
		/// read the dimensions of the chosen orientation; a value outside the four cases paints
		/// nothing beyond the base.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
            Graphics g = null;

            g = e.Graphics;

            base.OnPaint(e); // pintar lo de arriba

            Rectangle rect;

            switch (m_eArrowType)
            {
                case ArrowType.Left:

                    Width = 12;
                    Height = 24;

                    rect = this.ClientRectangle;

                    g.FillRectangle(m_pBackColorBrush, rect);
                    DrawLeftArrow(g);

                    break;

                case ArrowType.Up:

                    Width = 24;
                    Height = 12;

                    rect = this.ClientRectangle;

                    g.FillRectangle(m_pBackColorBrush, rect);
                    DrawUpArrow(g);

                    break;

                case ArrowType.Right:

                    Width = 12;
                    Height = 24;

                    rect = this.ClientRectangle;

                    g.FillRectangle(m_pBackColorBrush, rect);
                    DrawRightArrow(g);

                    break;

                case ArrowType.Down:

                    Width = 24;
                    Height = 12;

                    rect = this.ClientRectangle;

                    g.FillRectangle(m_pBackColorBrush, rect);
                    DrawDownArrow(g);

                    break;

            }
        }
		
		/// <summary>
		/// At 12 by 24 the shaft is x 6 to 12, y 4 to 20, and the head triangle is (0,12), (6,0),
		/// (6,24), so the point sits on the left edge at mid-height.
		/// </summary>
		private void DrawLeftArrow(Graphics g)
		{
            Point[] aPolygonPoints = null;

            // draw rect
            Rectangle rect = new Rectangle();

            rect.X = Width / 2;
            rect.Y = Height / 6;

            rect.Width = ClientRectangle.Width / 2;
            rect.Height = Height - Height / 3;

            g.FillRectangle(m_pBrush, rect);

            // draw triangle
            aPolygonPoints = new Point[3];

            aPolygonPoints[0].X = this.ClientRectangle.Left;
            aPolygonPoints[0].Y = this.ClientRectangle.Height / 2;

            aPolygonPoints[1].X = rect.Left;
            aPolygonPoints[1].Y = this.ClientRectangle.Top;

            aPolygonPoints[2].X = rect.Left;
            aPolygonPoints[2].Y = this.ClientRectangle.Bottom;

            g.FillPolygon(m_pBrush, aPolygonPoints);
        }

		/// <summary>
		/// Mirror of the left arrow: at 12 by 24 the shaft is x 0 to 6, y 4 to 20, and the head is
		/// (6,0), (12,12), (6,24).
		/// </summary>
		private void DrawRightArrow(Graphics g)
		{
            Point[] aPolygonPoints = null;

            Rectangle rect = new Rectangle();

            rect.X = this.ClientRectangle.Left;
            rect.Y = Height / 6;

            rect.Width = ClientRectangle.Width / 2;
            rect.Height = Height - Height / 3;

            g.FillRectangle(m_pBrush, rect);

            // draw triangle
            aPolygonPoints = new Point[3];

            aPolygonPoints[0].X = rect.Right;
            aPolygonPoints[0].Y = this.ClientRectangle.Top;

            aPolygonPoints[1].X = this.ClientRectangle.Right;
            aPolygonPoints[1].Y = this.ClientRectangle.Height / 2;

            aPolygonPoints[2].X = rect.Right;
            aPolygonPoints[2].Y = this.ClientRectangle.Bottom;

            g.FillPolygon(m_pBrush, aPolygonPoints);
        }

		/// <summary>
		/// At 24 by 12 the shaft is x 4 to 20, y 6 to 12; the head spans from the right edge of
		/// DisplayRectangle to x 0 along y 6, with its tip at (12,0).
		/// </summary>
		private void DrawUpArrow(Graphics g)
		{
            Point[] aPolygonPoints = null;

            // draw rect
            Rectangle rect = new Rectangle();

            rect.X = Width / 6;
            rect.Y = Height / 2;

            rect.Width = Width - Width / 3;
            rect.Height = ClientRectangle.Height / 2; ;

            g.FillRectangle(m_pBrush, rect);

            // draw triangle
            aPolygonPoints = new Point[3];

            aPolygonPoints[0].X = DisplayRectangle.Right;
            aPolygonPoints[0].Y = rect.Top;

            aPolygonPoints[1].X = this.ClientRectangle.Width / 2;
            aPolygonPoints[1].Y = this.ClientRectangle.Top;

            aPolygonPoints[2].X = this.ClientRectangle.Left;
            aPolygonPoints[2].Y = rect.Top;

            g.FillPolygon(m_pBrush, aPolygonPoints);
        }
		
		/// <summary>
		/// At 24 by 12 the shaft is x 4 to 20, y 0 to 6; the head's base lies along y 6 and its tip
		/// is at (12,12) on the bottom edge.
		/// </summary>
		private void DrawDownArrow(Graphics g)
		{
            Point[] aPolygonPoints = null;

            // draw rect
            Rectangle rect = new Rectangle();

            rect.X = Width / 6;
            rect.Y = this.ClientRectangle.Top;

            rect.Width = Width - Width / 3;
            rect.Height = ClientRectangle.Height / 2; ;

            g.FillRectangle(m_pBrush, rect);

            // draw triangle
            aPolygonPoints = new Point[3];

            aPolygonPoints[0].X = DisplayRectangle.Right;
            aPolygonPoints[0].Y = rect.Bottom;

            aPolygonPoints[1].X = this.ClientRectangle.Width / 2;
            aPolygonPoints[1].Y = this.ClientRectangle.Bottom;

            aPolygonPoints[2].X = this.ClientRectangle.Left;
            aPolygonPoints[2].Y = rect.Bottom;

            g.FillPolygon(m_pBrush, aPolygonPoints);
        }

        /// <summary>
        /// Set only by the constructor and read by OnPaint to pick both the size and the draw
        /// helper.
        /// </summary>
        private ArrowType m_eArrowType;

        private Color m_ArrowColor;
        /// <summary>
        /// Shared by the shaft and the head, so both get the same alpha.
        /// </summary>
        private SolidBrush m_pBrush;
        /// <summary>
        /// Same RGB as the BackColor set in InitializeComponent, painted over the whole client area
        /// before the arrow.
        /// </summary>
        private SolidBrush m_pBackColorBrush;
        private Color m_ArrowPenColor;

        #endregion

        private UserControl m_pOwner = null;

		#region InitializeComponent

		/// <summary>
		/// AutoScaleMode None keeps sizes in pixels, so the hard-coded 12 and 24 dimensions are not
		/// scaled by the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LayoutArrow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(130, 140, 130);
            this.ForeColor = Color.FromArgb(100, 100, 105);
			this.Name = "LayoutArrow";
			this.Size = new System.Drawing.Size(48, 24);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
