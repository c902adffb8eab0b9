/*
 * Draws a custom scroll bar over a parent control and turns mouse input on it into scroll messages
 * sent to that parent. OnPaint first reads the thumb's extent from the parent's native scroll bar
 * through FillScrollBarInfo. It then rebuilds the arrow, track and thumb rectangles and draws
 * them; HitTest uses those same rectangles, so mouse handling always follows the last paint. Arrow
 * and page presses start a timer whose tick repeats the request. Thumb drags are mapped from
 * pixels to a scroll position, and ListView parents get LVM_SCROLL deltas instead of thumb
 * messages.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
namespace WinFormEx
{
	public partial class VelverioScrollBar:Control
	{
		#region Defination
		/// <summary>
		/// Selects the axis; layout, hit testing, drawing and the WM_VSCROLL/WM_HSCROLL choice all
		/// branch on it.
		/// </summary>
		public enum ScrollType
		{
			eHorizontal	=0,
			eVertical = 1
		};

		/// <summary>
		/// Standard Windows message identifiers, matched in HandleMessageFromParent.
		/// </summary>
		private const int WM_STYLECHANGED = 0x007D;
		private const int WM_MOUSEWHEEL = 0x020A;
		#endregion

		#region Data
		/// <summary>
		/// Window whose scroll state is read and to which every scroll message is sent; paint and
		/// mouse handlers use its Handle without a null check, so it must be set before either
		/// runs.
		/// </summary>
		private Control				m_pParent;
		private Win32Util.SCROLLINFO		m_ScrollInfo;
		private Win32Util.SCROLLBARINFO	m_ScrollBarInfo;
		/// <summary>
		/// Rebuilt on every paint: in vertical mode these are the top and bottom arrows, in
		/// horizontal mode the left and right ones.
		/// </summary>
		private Rectangle			m_rectArrowUp;		///左侧滚动条
		private Rectangle			m_rectArrowDown;    //底部滚动条
		private Rectangle			m_rectThumb;	///中间滚动块
		/// <summary>
		/// True from a left press on the thumb until the next mouse up.
		/// </summary>
		private bool				m_bThumbDragging;
		private System.Windows.Forms.Timer	m_ScrollTimer;
		private Point			m_LastDragPoint;
		/// <summary>
		/// Example: thumb Top 50 and a press at Y 62 give 12, so the thumb keeps the same grab
		/// point while dragging.
		/// </summary>
		private int				m_nThumDownOffset=0;///左键按下时滚动条与鼠标的偏移
		private int				m_nScrollOperation;///左键按下时的操作类型 SB_LINEDOWN等
		/// <summary>
		/// Only the non-ListView drag branch updates this, and OnMouseUp sends it as the final
		/// SB_THUMBPOSITION.
		/// </summary>
		private int				m_nCurrentPos;///鼠标移动到的位置
		private ScrollType		m_eScrollType;
		/// <summary>
		/// Grip-tooth geometry for the thumb, in pixels; four pairs make eight one-pixel strips.
		/// </summary>
		private static int m_cToothLength = 6;
		private static int m_cToothThickness = 1;
		private static int m_cToothPairNum = 4;
		private static int m_cToothOffset = 1;
		/// <summary>
		/// While this stays null, OnPaint refreshes the thumb rectangle but draws nothing.
		/// </summary>
		private VelverioAttributes m_hAttributes = null;
		#endregion

		/// <summary>
		/// The parent forwards its own messages here. The only effect is a repaint: a horizontal
		/// bar ignores WM_VSCROLL and a vertical bar ignores WM_HSCROLL, while style changes, wheel
		/// and LVM_SCROLL repaint either kind.
		/// </summary>
		public void HandleMessageFromParent(ref Message m)
		{
			switch (m.Msg)
			{
				case Win32Util.WM_HSCROLL:
					if(m_eScrollType == ScrollType.eHorizontal)
					{
						Invalidate();
					}
					break;
				case Win32Util.WM_VSCROLL:
					if(m_eScrollType == ScrollType.eVertical)
					{
						Invalidate();
					}
					break;
				case WM_STYLECHANGED:
					Invalidate();
				    break;
				case WM_MOUSEWHEEL:
				case Win32Util.LVM_SCROLL:
					Invalidate();
					break;
				default:
					break;
			}
		}

		public void SetAttributes(VelverioAttributes hAttributes)
		{
			m_hAttributes = hAttributes;
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics	graph = null;

			graph = e.Graphics;
			Rectangle	rect = new Rectangle();
			base.OnPaint (e);
			// Runs before the attribute check, so the thumb rectangle used by HitTest stays
			// current even when nothing is drawn.
			FillScrollBarInfo();
			if(m_hAttributes == null)
			{
				return;
			}

			rect = Bounds;
			if(m_eScrollType == ScrollType.eVertical)
			{
				rect.Width --;
			}
			else
			{
				rect.Height --;
			}
			// The whole client area is filled first, so any gap not covered by arrows or thumb
			// shows the scroll bar colour.
			Rectangle	rectAll = ClientRectangle;
			SolidBrush  brush = new SolidBrush(m_hAttributes.m_scrollBarColor);
			graph.FillRectangle(brush,rectAll);
			//out up scrollbar
			if(m_eScrollType == ScrollType.eVertical)
			{
				m_rectArrowUp = new Rectangle(0,0,Width,SystemInformation.VerticalScrollBarArrowHeight);
				// DrawRectangle outlines cover Width + 1 pixels, so shrinking by one keeps the
				// right edge of the outline inside the control.
				m_rectArrowUp.Width --;
			}
			else
			{
				m_rectArrowUp = new Rectangle(0,0,SystemInformation.HorizontalScrollBarArrowWidth,Height);
				m_rectArrowUp.Height --;
			}

			DrawUpArrow(graph);
			//out down scrollbar
			if(m_eScrollType == ScrollType.eVertical)
			{
				// Placed flush with the far end, for example Height 200 and arrow height 17 give Y
				// 183.
				m_rectArrowDown = new Rectangle(0,Height-SystemInformation.VerticalScrollBarArrowHeight,Width,SystemInformation.VerticalScrollBarArrowHeight);
				m_rectArrowDown.Width --;
			}
			else
			{
				m_rectArrowDown = new Rectangle(Width-SystemInformation.HorizontalScrollBarArrowWidth,0,
					SystemInformation.HorizontalScrollBarArrowWidth,Height);
				m_rectArrowDown.Height --;
			}

			DrawDownArrow(graph);
			//draw rect
			Rectangle	rectTemp;
			if(m_eScrollType == ScrollType.eVertical)
			{

				// The track lies between the two arrows, for example 200 - 17 - 17 = 166 pixels; a
				// control too small for both arrows gives a non-positive size and the outline is
				// skipped.
				rectTemp = new Rectangle( 0,m_rectArrowUp.Bottom,Width,Height-m_rectArrowUp.Height-m_rectArrowDown.Height);
				rectTemp.Width--;
			}
			else
			{
				rectTemp = new Rectangle(m_rectArrowUp.Right,0,Width-m_rectArrowUp.Width-m_rectArrowDown.Width,Height);
				rectTemp.Height--;
			}

			if(rectTemp.Width>0 && rectTemp.Height>0)
			{
				Pen			pen = new Pen(m_hAttributes.m_borderColorTopLeftTop);
				graph.DrawRectangle( pen,rectTemp); 
			}
			// Thumb and teeth are drawn last so they lie over the track outline.
			DrawThumb(graph);
			//draw thumb
			if(m_eScrollType == ScrollType.eVertical)
			{
				DrawVerticalThumbTeeth(graph);
			}
			else
			{
				DrawHorizontalThumbTeeth(graph);
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if (e.Button != MouseButtons.Left) 
			{
				return;
			}
			Invalidate();
			// Saved so the timer tick and OnMouseMove can tell whether the pointer is still on the
			// part first pressed.
			int		nHitTest = HitTest(e.Location);

			m_nScrollOperation = nHitTest;
			switch(nHitTest)
			{
				case Win32Util.SB_LINEUP:
				case Win32Util.SB_LINEDOWN:
				case Win32Util.SB_PAGEUP:
				    // Line and page presses only start the timer; the first scroll message is sent
				    // on the first tick, not here.
				    m_ScrollTimer.Start();
					break;

				case Win32Util.SB_PAGEDOWN:
				    m_ScrollTimer.Start();
					break;

				case Win32Util.SB_THUMBTRACK:
					m_LastDragPoint = e.Location;
					m_bThumbDragging = true;
					if(m_eScrollType == ScrollType.eVertical)
					{
						m_nThumDownOffset = (e.Location.Y-m_rectThumb.Top);
					}
					else
					{
						m_nThumDownOffset = (e.Location.X-m_rectThumb.Left);
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Moving off the pressed part stops the repeat timer, and nothing restarts it on return.
		/// Drag moves are ignored whenever HitTest returns -1.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			int nOp = HitTest(e.Location);
			if(nOp != m_nScrollOperation)
			{
				if(m_ScrollTimer.Enabled)
				{
					m_ScrollTimer.Stop();
				}
			}
			if(m_bThumbDragging && nOp != -1)
			{
				m_LastDragPoint = e.Location;
				if(m_eScrollType == ScrollType.eVertical)
				{
					MoveVerticalThumb(e.Location);
				}
				else
				{
					MoveHorizontalThumb(e.Location);
				}
				
			}
			
			base.OnMouseMove (e);
		}
		/// <summary>
		/// Stops any repeat and ends a drag. Non-ListView parents get a final SB_THUMBPOSITION with
		/// the last dragged position, and every parent then gets SB_ENDSCROLL on the matching axis.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if(m_ScrollTimer.Enabled)
			{
				m_ScrollTimer.Stop();
			}
	
			if(m_bThumbDragging)
			{
				m_bThumbDragging = false;
				if(m_eScrollType == ScrollType.eVertical)
				{
					if(!IsParentListView())
					{
						IntPtr wParam = Win32Util.MakeWparam(Win32Util.SB_THUMBPOSITION,m_nCurrentPos);
						Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_VSCROLL,wParam,IntPtr.Zero);
					}
					IntPtr		endscroll = Win32Util.MakeWparam(Win32Util.SB_ENDSCROLL,0);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_VSCROLL,endscroll,IntPtr.Zero);
				}
				else
				{
					if(!IsParentListView())
					{
						IntPtr wParam = Win32Util.MakeWparam(Win32Util.SB_THUMBPOSITION,m_nCurrentPos);
						Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_HSCROLL,wParam,IntPtr.Zero);
					}
					IntPtr		endscroll = Win32Util.MakeWparam(Win32Util.SB_ENDSCROLL,0);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_HSCROLL,endscroll,IntPtr.Zero);
				}


			}
		}

		/// <summary>
		/// The thumb is tested first, then the arrows, then the page zones by comparison with the
		/// thumb's leading edge. Points outside the control are still classified, which keeps drags
		/// working past the edges. The result is -1 only when the coordinate along the axis equals
		/// that edge but the point lies outside the thumb.
		/// </summary>
		private int HitTest(Point ptLocation)
		{
			if( m_rectThumb.Contains(ptLocation) )
			{
				return Win32Util.SB_THUMBTRACK;
			}
			if( m_rectArrowUp.Contains(ptLocation) )
			{
				return Win32Util.SB_LINEUP;
			}
			if( m_rectArrowDown.Contains(ptLocation) )
			{
				return Win32Util.SB_LINEDOWN;
			}
			if(m_eScrollType == ScrollType.eVertical)
			{

				if( ptLocation.Y < m_rectThumb.Top )
				{
					return Win32Util.SB_PAGEUP;
				}
				if( ptLocation.Y > m_rectThumb.Top )
				{
					return Win32Util.SB_PAGEDOWN;
				}
			}
			else
			{
				if( ptLocation.X < m_rectThumb.Left )
				{
					return Win32Util.SB_PAGEUP;
				}
				if( ptLocation.X > m_rectThumb.Left )
				{
					return Win32Util.SB_PAGEDOWN;
				}
			}
			
			return -1;
		}

		/// <summary>
		/// Fills and outlines the first arrow with the thumb colours, then draws a triangle inset 4
		/// pixels, pointing up or left depending on the axis.
		/// </summary>
		private void DrawUpArrow(Graphics gr)
		{
			Point[]		fourPointsArrow = null;
			fourPointsArrow = new Point[3];

			// A zero-sized arrow, as in a very small control, draws nothing.
			if(m_rectArrowUp.Width <= 0 || m_rectArrowUp.Height<=0)
			{
				return;
			}

			gr.FillRectangle(new SolidBrush(m_hAttributes.m_scrollBarThumbColor),m_rectArrowUp);
			gr.DrawRectangle(new Pen(m_hAttributes.m_borderColorTopLeftTop),m_rectArrowUp);
			if(m_eScrollType == ScrollType.eVertical)
			{
				fourPointsArrow[0]= new Point(m_rectArrowUp.Width/2,m_rectArrowUp.Top+4);
				fourPointsArrow[1] = new Point(m_rectArrowUp.Left+4,m_rectArrowUp.Bottom-4);
				fourPointsArrow[2] = new Point(m_rectArrowUp.Right-4,m_rectArrowUp.Bottom-4);

			}
			else
			{
				fourPointsArrow[0] = new Point(m_rectArrowUp.Left+4,m_rectArrowUp.Height/2);
				fourPointsArrow[1] = new Point(m_rectArrowUp.Right-4,m_rectArrowUp.Top+4);
				fourPointsArrow[2] = new Point(m_rectArrowUp.Right-4,m_rectArrowUp.Bottom-4);
			}

			gr.FillPolygon(new SolidBrush(m_hAttributes.m_pButtonProp.m_textColorIn),fourPointsArrow);
		}
		/// <summary>
		/// Mirror of DrawUpArrow: the triangle points down or right.
		/// </summary>
		private void DrawDownArrow(Graphics gr)
		{
			Point[]		fourPointsArrow = null;
			fourPointsArrow = new Point[3];

			if(m_rectArrowDown.Width <= 0 || m_rectArrowDown.Height<=0)
			{
				return;
			}			
			gr.FillRectangle(new SolidBrush(m_hAttributes.m_scrollBarThumbColor),m_rectArrowDown);
			gr.DrawRectangle(new Pen(m_hAttributes.m_borderColorTopLeftTop),m_rectArrowDown);


			if(m_eScrollType == ScrollType.eVertical)
			{
				fourPointsArrow[0]= new Point(m_rectArrowDown.Left+4,m_rectArrowDown.Top+4);
				fourPointsArrow[1] = new Point(m_rectArrowDown.Right-4,m_rectArrowDown.Top+4);
				fourPointsArrow[2] = new Point(m_rectArrowDown.Width/2,m_rectArrowDown.Bottom-4);
			}
			else
			{
				
				fourPointsArrow[0] = new Point(m_rectArrowDown.Left+4,m_rectArrowDown.Top+4);
				fourPointsArrow[1] = new Point(m_rectArrowDown.Left+4,m_rectArrowDown.Bottom-4);
				fourPointsArrow[2] = new Point(m_rectArrowDown.Right-4,m_rectArrowDown.Height/2);
			}
			gr.FillPolygon(new SolidBrush(m_hAttributes.m_pButtonProp.m_textColorIn),fourPointsArrow);
			
		}

		/// <summary>
		/// The rectangle comes from FillScrollBarInfo; an empty thumb reported by the parent draws
		/// nothing.
		/// </summary>
		private void DrawThumb(Graphics gr)
		{
		    if(m_rectThumb.Width<=0 || m_rectThumb.Height<=0)
			{
				return;
			}
			gr.FillRectangle(new SolidBrush(m_hAttributes.m_scrollBarThumbColor),m_rectThumb);
			gr.DrawRectangle(new Pen(m_hAttributes.m_borderColorTopLeftTop),m_rectThumb);
		}

		/// <summary>
		/// Draws eight one-pixel rows centred in the thumb, alternating white and the tooth colour,
		/// with odd rows shifted right by m_cToothOffset. A thumb 12 pixels tall or less gets no
		/// teeth.
		/// </summary>
		private void DrawVerticalThumbTeeth(Graphics gr)
		{
			Color cPen = Color.Black;
			int nuBase;
			int nuLeft;
			int nuTop;
			int		nOffset = m_cToothOffset;
			int		nLength = m_cToothLength;
			int		nThickenss = m_cToothThickness;
			int		nPairNum = m_cToothPairNum;
			
			nuBase	= nThickenss*4*2 ;
			if(m_rectThumb.Height <= nuBase + 4)
				return;
			nuLeft = m_rectThumb.Left + (m_rectThumb.Width - nLength )/2;
			// Example: Top 50 and Height 40 give 50 + (40 - 8) / 2 = 66, so the rows span 66 to
			// 73.
			nuTop  = m_rectThumb.Top + (m_rectThumb.Height - nuBase )/2;

			for(int nu = 0;nu<nPairNum*2;nu++)
			{
				int nuX;
				if(nu%2 == 0)
				{
					nuX = nuLeft;
					cPen=Color.White;
				}
				else
				{
					nuX = nuLeft+nOffset;
					cPen = m_hAttributes.m_scrollBarThumbToothColor;
				}
				int x = nuTop + nu ;
				Rectangle	rc = new Rectangle(nuX,x,nLength,nThickenss);
				
				gr.FillRectangle(new SolidBrush(cPen),rc);
			}
			
		}

		/// <summary>
		/// Same grip as the vertical form but turned: eight one-pixel columns, with odd columns
		/// shifted down. They are skipped when the thumb is 12 pixels wide or less.
		/// </summary>
		private void DrawHorizontalThumbTeeth(Graphics gr)
		{
		

			int nOffset = m_cToothOffset;
			int nLength = m_cToothLength;
			int nThickenss = m_cToothThickness;
			int nPairNum = m_cToothPairNum;

			Color	cPen = Color.Black;
			int nuBase;
			int nuLeft;
			int nuTop;
			
			nThickenss = 1;
			nuBase = nThickenss*4*2; //是齿的占用宽度
			if(m_rectThumb.Width <= nuBase + 4)
				return;

			// Example: Left 100 and Width 40 give 100 + 16 = 116, so the columns span 116 to 123.
			nuLeft = m_rectThumb.Left + (m_rectThumb.Width - nuBase )/2;
			nuTop = m_rectThumb.Top + (m_rectThumb.Height - nLength )/2;

			for(int nu = 0;nu<nPairNum*2;nu++)
			{
				int nuY;
				if(nu%2 == 0)
				{
					nuY = nuTop;
					cPen=Color.White;
				}
				else
				{
					nuY = nuTop+nOffset;
					cPen = m_hAttributes.m_scrollBarThumbToothColor;
				}
				int x = nuLeft + nu*nThickenss;
				Rectangle	rc = new Rectangle(x,nuY,nThickenss,nLength);
				gr.FillRectangle(new SolidBrush(cPen),rc);
			}
		}

		/// <summary>
		/// Each tick re-checks the cursor against the part pressed and, if it still matches, sends
		/// that hit code alone as the wParam, with no position.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			Point ptMouse;
			ptMouse = MousePosition;
			ptMouse = PointToClient(ptMouse);
			if(HitTest(ptMouse) == m_nScrollOperation)
			{
				if(m_eScrollType == ScrollType.eVertical)
				{
					IntPtr	wp = new IntPtr(m_nScrollOperation);
					Win32Util.SendMessage( m_pParent.Handle, Win32Util.WM_VSCROLL, wp, IntPtr.Zero );
				}
				else
				{
					IntPtr	wp = new IntPtr(m_nScrollOperation);
					Win32Util.SendMessage( m_pParent.Handle, Win32Util.WM_HSCROLL, wp, IntPtr.Zero );
				}

			}
		}

		/// <summary>
		/// Maps the dragged thumb top to a scroll position and applies it to the parent, using
		/// freshly read range, page and position values on each move.
		/// </summary>
		private void MoveVerticalThumb(Point ptNewLocation)
		{
			int		nNewPos;
			ListView pList = null;
			int		nOffest;
			Win32Util.SCROLLINFO		scrollInfo = new Win32Util.SCROLLINFO();
			scrollInfo.cbSize = (uint)Marshal.SizeOf(scrollInfo);
			scrollInfo.fMask = Win32Util.SIF_RANGE|Win32Util.SIF_POS|Win32Util.SIF_PAGE|Win32Util.SIF_TRACKPOS;
			Win32Util.GetScrollInfo(m_pParent.Handle,Win32Util.SB_VERT,ref scrollInfo);
			int		nRange;
			nRange = scrollInfo.nMax - scrollInfo.nMin;
			int		nNewTop;
			nNewTop = ptNewLocation.Y - m_nThumDownOffset;
			// nRange - (nPage - 1) is the span of positions. Example: nMin 0, nMax 99 and nPage 10
			// give 90; with Height 200, arrow 17 and thumb 30, the pixel span is 200 - 30 - 34 =
			// 136. A top of 90 then gives (90 - 17) * 90 / 136 = 48.
			nNewPos = (nNewTop - m_rectArrowUp.Bottom)*(nRange - (int)(scrollInfo.nPage-1));
			nNewPos = nNewPos/(Height - m_rectThumb.Height - (SystemInformation.VerticalScrollBarArrowHeight << 1));

			// An unchanged position sends nothing.
			if(nNewPos == scrollInfo.nPos)
			{
				return;
			}

			// Positions outside nMin to nMax are dropped, so the parent keeps its last in-range
			// position.
			if(nNewPos >= scrollInfo.nMin && nNewPos <= scrollInfo.nMax)
			{

				if(IsParentListView())
				{
					pList = (ListView)m_pParent;
					if(pList.Items.Count != 0)
					{
						Rectangle		rect = pList.Items[0].Bounds;
						// LVM_SCROLL takes a pixel amount, so the row change is scaled by the
						// first item's height; for example, moving from 45 to 48 with 17-pixel
						// rows gives 51. An empty list is not scrolled.
						nOffest = (nNewPos - scrollInfo.nPos)*rect.Height;
						IntPtr			lp = new IntPtr(nOffest);
						Win32Util.SendMessage(m_pParent.Handle,Win32Util.LVM_SCROLL,IntPtr.Zero,lp);                     
					}
					Win32Util.GetScrollInfo(m_pParent.Handle,Win32Util.SB_VERT,ref scrollInfo);
					Win32Util.SetScrollInfo(m_pParent.Handle,Win32Util.SB_VERT,ref scrollInfo,true);

				}
				else
				{
					IntPtr wp;
					// Sends a track request followed by a position request, then writes nPos back
					// into the parent's scroll info so the next read and paint see the new
					// position.
					wp = Win32Util.MakeWparam(Win32Util.SB_THUMBTRACK,nNewPos);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_VSCROLL,wp,IntPtr.Zero);
					wp = Win32Util.MakeWparam(Win32Util.SB_THUMBPOSITION,nNewPos);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_VSCROLL,wp,IntPtr.Zero);

			       // 更新
					scrollInfo.nPos =  nNewPos;
					m_nCurrentPos = nNewPos;
					Win32Util.SetScrollInfo(m_pParent.Handle,Win32Util.SB_VERT,ref scrollInfo,true);
				}
				
			}
			
		}

		/// <summary>
		/// Same pixel-to-position mapping along X. For ListView parents the position change is
		/// passed unscaled as the wParam of LVM_SCROLL.
		/// </summary>
		private void MoveHorizontalThumb(Point ptNewLocation)
		{
			int		nNewPos;
			int		nOffest;
			Win32Util.SCROLLINFO		scrollInfo = new Win32Util.SCROLLINFO();
			scrollInfo.cbSize = (uint)Marshal.SizeOf(scrollInfo);
			scrollInfo.fMask = Win32Util.SIF_RANGE|Win32Util.SIF_POS|Win32Util.SIF_PAGE|Win32Util.SIF_TRACKPOS;
			Win32Util.GetScrollInfo(m_pParent.Handle,Win32Util.SB_HORZ,ref scrollInfo);

			int		nRange;
			nRange = scrollInfo.nMax - scrollInfo.nMin;
			int		nNewLeft;
			nNewLeft = ptNewLocation.X - m_nThumDownOffset;
			nNewPos = (nNewLeft - m_rectArrowUp.Right)*(nRange - (int)(scrollInfo.nPage-1));
			// Example: Width 300, arrow width 17 and thumb width 40 give a pixel span of 300 - 40
			// - 34 = 226.
			nNewPos = nNewPos/(Width - m_rectThumb.Width - (SystemInformation.HorizontalScrollBarArrowWidth<<1));

			if(nNewPos == scrollInfo.nPos)
			{
				return;
			}

			if(nNewPos >= scrollInfo.nMin && nNewPos <= scrollInfo.nMax)
			{
				if(IsParentListView())
				{
					nOffest = (nNewPos - scrollInfo.nPos);
					IntPtr			wp = new IntPtr(nOffest);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.LVM_SCROLL,wp,IntPtr.Zero);                     
					Win32Util.GetScrollInfo(m_pParent.Handle,Win32Util.SB_VERT,ref scrollInfo);
					Win32Util.SetScrollInfo(m_pParent.Handle,Win32Util.SB_VERT,ref scrollInfo,true);
					
				}
				else
				{
					IntPtr wp;
					wp = Win32Util.MakeWparam(Win32Util.SB_THUMBTRACK,nNewPos);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_HSCROLL,wp,IntPtr.Zero);
					wp = Win32Util.MakeWparam(Win32Util.SB_THUMBPOSITION,nNewPos);
					Win32Util.SendMessage(m_pParent.Handle,Win32Util.WM_HSCROLL,wp,IntPtr.Zero);

				// 更新
					scrollInfo.nPos =  nNewPos;
					m_nCurrentPos = nNewPos;
					Win32Util.SetScrollInfo(m_pParent.Handle,Win32Util.SB_HORZ,ref scrollInfo,true);
				}
			}
		}
		
		/// <summary>
		/// Takes the thumb's leading and trailing edges from the parent's native scroll bar and
		/// uses them directly as coordinates in this control. The thickness across the axis comes
		/// from system metrics.
		/// </summary>
		private void FillScrollBarInfo()
		{
			if(m_eScrollType == ScrollType.eVertical)
			{
				Win32Util.GetScrollBarInfo(m_pParent.Handle,Win32Util.OBJID_VSCROLL,ref m_ScrollBarInfo);
				m_rectThumb.X = 0;
				m_rectThumb.Y = m_ScrollBarInfo.xyThumbTop;
				m_rectThumb.Width = SystemInformation.HorizontalScrollBarThumbWidth;
				m_rectThumb.Height = m_ScrollBarInfo.xyThumbBottom - m_ScrollBarInfo.xyThumbTop;
			}
			else
			{
				Win32Util.GetScrollBarInfo(m_pParent.Handle,Win32Util.OBJID_HSCROLL,ref m_ScrollBarInfo);
				m_rectThumb.X = m_ScrollBarInfo.xyThumbTop;
				m_rectThumb.Y = 0;
				m_rectThumb.Width = m_ScrollBarInfo.xyThumbBottom - m_ScrollBarInfo.xyThumbTop;
				m_rectThumb.Height = SystemInformation.HorizontalScrollBarHeight;
			}
		}
		/// <summary>
		/// Compares the parent's base type and grand-base type with ListView and VelverioListView.
		/// The parent's own type is not compared.
		/// </summary>
		private bool IsParentListView()
		{
			if(m_pParent.GetType().BaseType == typeof(VelverioListView) || m_pParent.GetType().BaseType == typeof(ListView))
			{
				return true;
			}
			
			if(m_pParent.GetType().BaseType != null &&
				(m_pParent.GetType().BaseType.BaseType == typeof(ListView)||m_pParent.GetType().BaseType.BaseType == typeof(VelverioListView)))
			{
				return true;
			}
			return false;
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				// The finally block makes base.Dispose(true) run even if ReleaseResources throws.
				try
				{
					ReleaseResources();
				}
				finally{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}




		private void ReleaseResources()
		{

		}
	}
}
