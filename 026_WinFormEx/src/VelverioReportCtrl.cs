using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormEx
{
	/// <summary>
	/// Owner-drawn details list with full-row selection; header colours come from the attributes
	/// passed to the base class.
	/// </summary>
	public class VelverioReportCtrl : VelverioListView
	{
		// Methods
		public VelverioReportCtrl(VelverioAttributes hAttributes)
			: base(hAttributes)
		{
            bool bFailed = true;
            try
            {
                InitializeComponent ();
                bFailed = false;
            }
            finally
            {
                if(bFailed)
                    // if a program needs to be secured against exceptions, then they should be in the finally block
                    Dispose(true);
            }
        }
		public VelverioReportCtrl()
		{
            bool bFailed = true;
            try
            {
                InitializeComponent();
                bFailed = false;
            }
            finally
            {
                if(bFailed)
                    // if a program needs to be secured against exceptions, then they should be in the finally block
                    Dispose(true);
            }
        }
        private void Destroy()
        {
        }

        /// <summary>
        /// Line scrolls can leave owner-drawn rows partly stale, so the whole control is repainted
        /// after them.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const Int32 WM_VSCROLL = 0x0115;
            if (m.Msg != WM_VSCROLL)
            {
                base.WndProc(ref m);
                return;
            }
            // The base class scrolls first, so the repaint shows the new position.
            base.WndProc(ref m);
            // SB_LINEDOWN or SB_LINEUP
            if (m.WParam.ToInt32() == 1 ||
                m.WParam.ToInt32() == 0)
            {
                Refresh();
            }
        }

		// control Overrides
		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
		}
		/// <summary>
		/// Draws one cell. Selected rows get a highlight fill and a focus rectangle around the
		/// whole row; unselected rows get the control's back colour only while enabled.
		/// </summary>
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			StringFormat format = new StringFormat();
			TextFormatFlags align = TextFormatFlags.Default;
			int nIconWidth = 0;

			switch(e.Header.TextAlign)
			{
				case HorizontalAlignment.Right:
					format.Alignment = StringAlignment.Far;
					align = TextFormatFlags.Right;
					break;
				case HorizontalAlignment.Center:
					format.Alignment = StringAlignment.Center;
					align = TextFormatFlags.HorizontalCenter;
					break;
			}
			format.LineAlignment = StringAlignment.Center;

			Rectangle rect = e.Bounds;

			if(e.Item.Selected)
			{
				// show the selected items differently
                rect.Height--;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, rect);

				// draw the focus rect around the whole row
				Rectangle focus_rect = e.Item.Bounds;
				focus_rect.Height --;
				Color focus_background_color = Color.FromArgb(0,0,0);
				Color focus_color = Color.FromArgb(245,219,149);
				ControlPaint.DrawFocusRectangle(e.Graphics, focus_rect ,focus_color, focus_background_color);

				// has the item a icon?
				// (we assume that first subitem is also the first item thus the code block assumes
				// the first subitem)
				if(e.ColumnIndex == 0 && !string.IsNullOrEmpty(e.Item.ImageKey))
				{
					ImageList imageList = e.Item.ImageList;
					Image icon = imageList.Images[e.Item.ImageKey];

					// limit the area where the text can be written with the width of the icon
					// IMPORTANT NOTE: It is very important to use the Heights of icon in the following method
					e.Graphics.DrawImage(icon, e.Bounds.X + 2, e.Bounds.Y, icon.Width, icon.Height);
					// Leaves 2 px before and 2 px after the icon, e.g. a 16 px icon moves the text
					// 20 px to the right.
					nIconWidth = icon.Width + 4;
				}

				// draw the label text
				rect.X += nIconWidth;
				RectangleF layoutRect = rect;
				e.Graphics.DrawString(e.SubItem.Text,
					e.SubItem.Font, SystemBrushes.HighlightText, layoutRect, format);
			}
			else
			{
				rect.Height --;
				// A disabled control gets no fill here, so the default background stays.
				if(this.Enabled)
				{
					using(Brush brush = new SolidBrush(this.BackColor))
						e.Graphics.FillRectangle(brush, rect);
				}

				if(e.ColumnIndex == 0 && !string.IsNullOrEmpty(e.Item.ImageKey))
				{
					// paint the icon
					// nIconWidth is greater 0 only if ColumnIndex == 0
					ImageList imageList = e.Item.ImageList;
					Image icon = imageList.Images[e.Item.ImageKey];

					// limit the area where the text can be written with the width of the icon
					// IMPORTANT NOTE: It is very important to use the Heights of icon in the following method
					e.Graphics.DrawImage(icon, e.Bounds.X + 2, e.Bounds.Y, icon.Width, icon.Height);
					nIconWidth = icon.Width + 4;
				}

				// draw the label text
				rect.X += nIconWidth;
				RectangleF layoutRect = rect;
				e.Graphics.DrawString(e.SubItem.Text,
					e.SubItem.Font, SystemBrushes.ControlText, layoutRect, format);
			}
			if(format != null)
				format.Dispose();
		}

		// apply an own-drawn header
		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			StringFormat format = new StringFormat();
			SolidBrush buttonBrush=null,
            textBrush = null,
			shadowTextBrush = null;
		    Pen penTopLeft=null,
			penBottomRight=null;

			switch(e.Header.TextAlign)
			{
				case HorizontalAlignment.Right:
					format.Alignment = StringAlignment.Far;
					break;
				case HorizontalAlignment.Center:
					format.Alignment = StringAlignment.Center;
					break;
			}

			buttonBrush = new SolidBrush(m_pAttributes.m_backGroundColor);
			textBrush = new SolidBrush(m_pAttributes.m_listHeaderTextColor);
			shadowTextBrush = new SolidBrush(m_pAttributes.m_listHeaderTextShadowColor);
			penTopLeft = new Pen(m_pAttributes.m_listHeaderBorderTopLeftColor);
			penBottomRight = new Pen(m_pAttributes.m_listHeaderBorderBottomRightColor);

			// Two pixels are taken off so the bottom border line drawn below sits inside the
			// header bounds.
			Rectangle r = e.Bounds;
			r.Height-=2;
			e.Graphics.FillRectangle(buttonBrush , r);

			// Draw the appropriate sides of the header button.
			e.Graphics.DrawLine(penTopLeft, (float)e.Bounds.Left, (float)e.Bounds.Top,
				(float)e.Bounds.Right-1, (float)e.Bounds.Top);
			e.Graphics.DrawLine(penTopLeft, (float)e.Bounds.Left, (float)e.Bounds.Top,
				(float)e.Bounds.Left, (float)e.Bounds.Bottom-2);
			e.Graphics.DrawLine(penBottomRight, (float)e.Bounds.Right-1,  (float)e.Bounds.Top,
				(float)e.Bounds.Right-1, (float)e.Bounds.Bottom-2);
			e.Graphics.DrawLine(penBottomRight, (float)e.Bounds.Right-1,  (float)e.Bounds.Bottom-2,
				(float)e.Bounds.Left, (float)e.Bounds.Bottom-2);

			// Draw the text in header button.
			Rectangle layoutRectangle = e.Bounds;
			// The text is drawn twice: first shifted one pixel right and down in the shadow
			// colour, then at the normal spot in the text colour, giving a shadow effect.
			layoutRectangle.Inflate(-1, -1);
			layoutRectangle.X+=1;
			layoutRectangle.Y+=1;
			RectangleF RectangeF = new RectangleF(layoutRectangle.Left, layoutRectangle.Top,
				layoutRectangle.Width, layoutRectangle.Height);
			e.Graphics.DrawString(e.Header.Text, e.Font, shadowTextBrush, RectangeF, format);
			layoutRectangle.X-=1;
			layoutRectangle.Y-=1;
			RectangeF = new RectangleF(layoutRectangle.Left, layoutRectangle.Top,
				layoutRectangle.Width, layoutRectangle.Height);
			e.Graphics.DrawString(e.Header.Text, e.Font, textBrush, RectangeF, format);


			// After the last column, the empty header strip up to the right edge of the client
			// area is painted in the same style, so it does not show the default header.
			if( e.ColumnIndex == Columns.Count-1 )
            {
				Rectangle frameRC = e.Bounds;
				frameRC.X = e.Bounds.Right;
            	Rectangle rc = ClientRectangle;
				
				frameRC.Width= rc.Right - frameRC.X;

				// paint a background - that's probably superfluid 
				e.Graphics.FillRectangle(buttonBrush , frameRC);

				// Draw the appropriate sides of the header button.
				e.Graphics.DrawLine(penTopLeft,(float)frameRC.Left,(float)frameRC.Top, (float)frameRC.Right, (float)frameRC.Top);
				e.Graphics.DrawLine(penTopLeft,(float)frameRC.Left,(float)frameRC.Top, (float)frameRC.Left, (float)frameRC.Bottom-2);
				e.Graphics.DrawLine(penBottomRight, (float)frameRC.Right, (float)frameRC.Top, (float)frameRC.Right, (float)frameRC.Bottom-2);
				e.Graphics.DrawLine(penBottomRight, (float)frameRC.Right, (float)frameRC.Bottom -  2, (float)frameRC.Left, (float)frameRC.Bottom -  2);
            }
			// Brushes, pens and the format hold GDI handles, so they are disposed on every paint.
			if(buttonBrush != null)
				buttonBrush.Dispose();
			if(textBrush != null)
				textBrush.Dispose();
			if(shadowTextBrush != null)
				shadowTextBrush.Dispose();
			if(penTopLeft != null)
				penTopLeft.Dispose();
			if(penBottomRight != null)
				penBottomRight.Dispose();
			if(format != null)
				format.Dispose();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			// Empty theme names turn off the visual style for this handle, so the owner-drawn
			// header is not mixed with themed drawing.
			Win32Util.SetWindowTheme (this.Handle, "","");
		}

		private void InitializeComponent()
		{
			this.View = View.Details;
			this.FullRowSelect = true;
			this.OwnerDraw = true;
			this.GridLines = true;
			this.HideSelection = false;
		}


		protected override void Dispose(bool disposing)
		{
            if (disposing) 
            {
                try
                {
                    Destroy();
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

	}
}
