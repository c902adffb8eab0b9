/*
 * A small user control that draws a rectangle, the sight, marking which part of a larger layout is
 * visible, and lets the user drag it. CreateOrientation scales the visible and total layout
 * rectangles into the client area to size and place the sight. It has to run before any drag,
 * since the mouse handlers use the stored total layout to map the sight back. A left-button press
 * inside the sight starts a drag, and each mouse move shifts the sight and recomputes the visible
 * rectangle's location in layout coordinates. Any button release ends the drag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// Summary description for VirtualMatrixLayoutOrientation.
	/// </summary>
	public class VirtualMatrixLayoutOrientation : UserControl
	{
		private System.ComponentModel.Container components;
		// -------------------------------------------------------------
		private Rectangle	m_rectSight;
		/// <summary>
		/// Visible part of the layout in layout coordinates; only its location changes while
		/// dragging.
		/// </summary>
		private Rectangle	m_visibleRect;
		private Rectangle	m_totalLayoutRect;
		/// <summary>
		/// The sight's top-left minus the cursor position at the press, so the grabbed point stays
		/// under the cursor.
		/// </summary>
		private Point		m_ptSightMouseOffset;
		private bool		m_bIsSightDragged;
		// -------------------------------------------------------------
		public VirtualMatrixLayoutOrientation()
		{
			try
			{
				InitializeComponent();
				m_bIsSightDragged = false;
			}
			catch
			{
				Dispose();
				throw;
			}
		}
		// -------------------------------------------------------------
		public void CreateOrientation(Rectangle visibleRect, Rectangle totalLayoutRect)
		{
			// Sight size is the visible-to-total ratio applied to the client size: for a 200x150
			// client, a 1600x1200 layout and a 400x300 visible area, both ratios are 0.25 and the
			// sight is 50 by 37, because the int cast truncates 37.5.
			double		fVert, fHorz;
			Point		ptMoveTo;
			int			nLeft, nTop;
			Rectangle	rectClient;

			rectClient = new Rectangle();
			rectClient = ClientRectangle;

			fHorz = (double)visibleRect.Width / (double)totalLayoutRect.Width;
			fVert = (double)visibleRect.Height / (double)totalLayoutRect.Height;

			m_rectSight.Width = (int)(rectClient.Width * fHorz);
			m_rectSight.Height = (int)(rectClient.Height * fVert);

			// Client-to-layout ratio, here 200/1600 = 0.125, turns the visible area's offset from
			// the layout origin into a client position: an offset of 800 gives a left of 100.
			fHorz = (double)rectClient.Width / (double)totalLayoutRect.Width;
			fVert = (double)rectClient.Height / (double)totalLayoutRect.Height;

			nLeft = (int)((visibleRect.Left - totalLayoutRect.Left) * fHorz);
			nTop = (int)((visibleRect.Top - totalLayoutRect.Top) * fVert);

			ptMoveTo = new Point(nLeft, nTop);
			// Sets the sight's position, replacing the one left over from the previous call.
			m_rectSight.Location = ptMoveTo;

			// Stored for OnMouseMove, which maps the sight back into these layout coordinates.
			m_visibleRect		= visibleRect;
			m_totalLayoutRect	= totalLayoutRect;

			// Repaints so OnPaint draws the sight in its new place.
			Invalidate();
		}
		// -------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}
		// -------------------------------------------------------------
		private void DisposeComponents()
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		// -------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs e)
		{
			Pen pen = null;
			Graphics graphics = null;

			graphics = e.Graphics;
			pen = new Pen(Color.Pink, 4);
			// The 4-pixel pen is centred on the rectangle's edge, so half the line falls outside
			// m_rectSight.
			graphics.DrawRectangle(pen, m_rectSight);
		}
		// -------------------------------------------------------------
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Point ptMouse1, ptMin, ptMouse2;
			Point ptMousePos = Control.MousePosition;
			Point ptClient;
			Rectangle rectScreen;

			ptClient = PointToClient(ptMousePos);

			// Only the left button can start a drag; the client position comes from the cursor,
			// not from e.Location.
			if (e.Button != MouseButtons.Left)
				return;

			rectScreen = RectangleToScreen(m_rectSight);

			// A press outside the sight does nothing.
			if (m_rectSight.Contains(ptClient) == true)
			{
				m_bIsSightDragged = true;

				ptMouse1 = new Point(m_rectSight.Left, m_rectSight.Top);
				ptMin = ptMouse1;

				ptMouse2 = Control.MousePosition;
				ptMouse2 = PointToClient(ptMouse2);

				// The offset is the sight's corner minus the cursor: a sight at (100, 20) grabbed
				// at (110, 30) gives (-10, -10).
				m_ptSightMouseOffset.X = ptMin.X - ptMouse2.X;

				ptMouse1 = Control.MousePosition;
				ptMouse1 = PointToClient(ptMouse1);

				m_ptSightMouseOffset.Y = ptMin.Y - ptMouse1.Y;
			}
		}
		// -------------------------------------------------------------
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point ptMouse1, ptMouse2;
			Point ptMousePos;
			Point ptClient;
			double fVert, fHorz;
			Rectangle rectClient;
			Point ptMoveTo;


			// Moves act only between a press inside the sight and the next button release.
			if (m_bIsSightDragged == true)
			{
				ptMoveTo = new Point();
				ptClient = new Point();
				ptMouse2 = new Point();
				rectClient = new Rectangle();

				ptMousePos = Control.MousePosition;
				ptClient = PointToClient(ptMousePos);

				// Adding the offset keeps the grab point fixed: the cursor at (150, 40) with
				// offset (-10, -10) puts the sight at (140, 30).
				ptMoveTo.X = ptClient.X + m_ptSightMouseOffset.X;

				ptMousePos = Control.MousePosition;
				ptClient = PointToClient(ptMousePos);

				ptMoveTo.Y = ptClient.Y + m_ptSightMouseOffset.Y;

				m_rectSight.X = ptMoveTo.X;
				m_rectSight.Y = ptMoveTo.Y;

				rectClient = ClientRectangle;

				// Client-to-layout scale, the inverse of CreateOrientation's: a sight moved to a left
				// of 100 in the 200 wide control shows the view from 800 into the 1600 wide layout.
				fHorz = (double)m_totalLayoutRect.Width / (double)rectClient.Width;
				fVert = (double)m_totalLayoutRect.Height / (double)rectClient.Height;

				// Layout origin plus the scaled client position; the int cast truncates toward
				// zero.
				ptMouse2.X = m_totalLayoutRect.Left + (int)(ptMoveTo.X * fHorz);
				ptMouse2.Y = m_totalLayoutRect.Top + (int)(ptMoveTo.Y * fVert);

				// The visible area moves with the sight.
				m_visibleRect.Location = ptMouse2;

				Invalidate();
			}
		}
		// -------------------------------------------------------------
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A release of any button ends the drag, whichever button it is.
			m_bIsSightDragged = false;
		}
		// -------------------------------------------------------------
		private void InitializeComponent()
		{
			// 
			// VirtualMatrixLayoutOrientation
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		// -------------------------------------------------------------
	}
}
