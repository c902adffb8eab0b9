/*
 * Covers a control's native scroll bars with two VelverioScrollBar controls added as siblings in
 * the control's parent. Initialize creates both bars hidden and hooks the control's size and
 * visibility events, and the owner then forwards the control's window messages to ProcessMessage.
 * Scroll and wheel messages are relayed to the matching bar. Style changes, position changes, list
 * or tree item changes and navigation keys re-read the window style and call SetScrolls.
 * SetScrolls shows a bar only where the native WS_VSCROLL or WS_HSCROLL bit is set and the control
 * is visible, sizing it to the native bar's rectangle and placing it above the control in z-order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace WinFormEx
{
    public class VelverioScrollBarManager : IDisposable
    {

        #region Constants

        /// <summary>
        /// Standard Win32 window messages, plus list-view (LVM_) and tree-view (TVM_) messages
        /// after which the native scroll bars can change.
        /// </summary>
        private const int WM_WINDOWPOSCHANGED = 0x0047;
        private const int WM_STYLECHANGED = 0x007D;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int LVM_INSERTITEMA = 0x1007;
        private const int LVM_DELETEITEM = 0x1008;
        private const int LVM_DELETEALLITEMS = 0x1009;
        private const int LVM_ENSUREVISIBLE = 0x1013;
        private const int LVM_SCROLL = 0x1014;
        private const int LVM_SETITEMCOUNT = 0x102F;
        private const int TVM_EXPAND = 0x1102;

        #endregion

        #region Member variables

        /// <summary>
        /// Initialize creates both bars together with setting m_pScrollableControl, so once
        /// ProcessMessage sees a non-null control, both bars exist.
        /// </summary>
        private VelverioScrollBar m_pVerticalScroll = null;
        private VelverioScrollBar m_pHorizontalScroll = null;
        /// <summary>
        /// The control whose native scroll bars are covered; while it is null, ProcessMessage
        /// returns at once.
        /// </summary>
        private System.Windows.Forms.Control m_pScrollableControl = null;

        #endregion

        #region Constructors

        public VelverioScrollBarManager()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both bars start hidden and outside any Controls collection. They join the parent's
        /// Controls only when SetScrolls first finds the matching style bit on a control that has a
        /// parent.
        /// </summary>
        public void Initialize( System.Windows.Forms.Control pControl, VelverioAttributes hAttributes )
        {
            Win32Util.WINDOWINFO pInfo = new Win32Util.WINDOWINFO();

            m_pScrollableControl = pControl;
            m_pVerticalScroll = new VelverioScrollBar(hAttributes, m_pScrollableControl, VelverioScrollBar.ScrollType.eVertical);
            m_pVerticalScroll.Visible = false;
            m_pHorizontalScroll = new VelverioScrollBar(hAttributes, m_pScrollableControl, VelverioScrollBar.ScrollType.eHorizontal);
            m_pHorizontalScroll.Visible = false;
            m_pScrollableControl.LocationChanged += new EventHandler(OnScrollableControlLocationChanged);
            m_pScrollableControl.SizeChanged += new EventHandler(OnScrollableControlSizeChanged);
            m_pScrollableControl.VisibleChanged += new EventHandler(OnScrollableControlVisibleChanged);
        }
        /// <summary>
        /// Same as the two-argument form, with null passed as the attributes.
        /// </summary>
        public void Initialize(System.Windows.Forms.Control pControl )
        {
            Initialize(pControl, null );
        }
        /// <summary>
        /// Safe to call before Initialize, because the null checks make it a no-op then.
        /// </summary>
        public void SetAttributes(VelverioAttributes hAttributes)
        {
            if (m_pHorizontalScroll != null )
            {
                m_pHorizontalScroll.SetAttributes( hAttributes );
            }
            if (m_pVerticalScroll != null)
            {
                m_pVerticalScroll.SetAttributes( hAttributes );
            }
        }
        /// <summary>
        /// Acts only on messages addressed to the managed control's handle. The message is never
        /// marked handled here: m is passed by ref so the bars can read it, and the caller still
        /// decides on default processing.
        /// </summary>
        public void ProcessMessage( ref Message m )
        {
            IntPtr hControlHandle = IntPtr.Zero;
            Win32Util.STYLESTRUCT pStyle = new Win32Util.STYLESTRUCT();
            Win32Util.WINDOWINFO pInfo = new Win32Util.WINDOWINFO();

            if (m_pScrollableControl == null)
            {
                return;
            }
            hControlHandle = m_pScrollableControl.Handle;
            if (m.HWnd != hControlHandle || m_pScrollableControl.IsHandleCreated == false )
            {
                return;
            }
            switch ( m.Msg )
            {
                // Wheel and list-scroll messages can move either axis, so both bars receive them.
                // A bar gets a message only once its window exists, which the Initialize*Scroll
                // methods ensure by reading Handle.
                case WM_MOUSEWHEEL:
                case LVM_SCROLL:
                    {
                        if (m_pVerticalScroll.IsHandleCreated == true)
                        {
                            m_pVerticalScroll.HandleMessageFromParent(ref m);
                        }
                        if (m_pHorizontalScroll.IsHandleCreated == true)
                        {
                            m_pHorizontalScroll.HandleMessageFromParent(ref m);
                        }
                        break;
                    }
                case WM_VSCROLL:
                    {
                        if (m_pVerticalScroll.IsHandleCreated == true)
                        {
                            m_pVerticalScroll.HandleMessageFromParent(ref m);
                        }
                        break;
                    }
                case WM_HSCROLL:
                    {
                        if (m_pHorizontalScroll.IsHandleCreated == true)
                        {
                            m_pHorizontalScroll.HandleMessageFromParent(ref m);
                        }
                        break;
                    }
                // LParam points to a STYLESTRUCT whose styleNew holds the style after the change,
                // so the bars follow the new WS_VSCROLL and WS_HSCROLL bits.
                case WM_STYLECHANGED:
                    {
                        pStyle = (Win32Util.STYLESTRUCT)Marshal.PtrToStructure(m.LParam, typeof(Win32Util.STYLESTRUCT));
                        SetScrolls(pStyle.styleNew);
                        break;
                    }
                case WM_KEYDOWN:
                    {
                        // WParam carries the virtual-key code of the pressed key.
                        IntPtr key = m.WParam;
                        KeyDown(key.ToInt32());
                        break;
                    }
                // These messages carry no style data, so the current style is queried with
                // GetWindowInfo before the bars are updated.
                case WM_WINDOWPOSCHANGED:
                case LVM_INSERTITEMA:
                case LVM_DELETEITEM:
                case LVM_DELETEALLITEMS:
                case LVM_ENSUREVISIBLE:
                case LVM_SETITEMCOUNT:
                case TVM_EXPAND:
                    {
                        // GetWindowInfo expects cbSize to be set to the structure size before the
                        // call.
                        pInfo.cbSize = (uint)Marshal.SizeOf(pInfo);
                        Win32Util.GetWindowInfo(m_pScrollableControl.Handle, ref pInfo);
                        SetScrolls(pInfo.dwStyle);
                        break;
                    }
            }
        }
        #endregion
        #region Internal methods

        /// <summary>
        /// Only bars that are currently shown are invalidated, so hidden bars cost nothing.
        /// </summary>
        public void RedrawScrolls()
        {
            if( m_pVerticalScroll != null && m_pVerticalScroll.Visible == true )
            {
                m_pVerticalScroll.Invalidate();
            }
            if (m_pHorizontalScroll != null && m_pHorizontalScroll.Visible == true)
            {
                m_pHorizontalScroll.Invalidate();
            }
        }
        /// <summary>
        /// For example, a style with WS_VSCROLL set and WS_HSCROLL clear positions and shows the
        /// vertical bar and hides the horizontal one. A hidden control hides both bars whatever its
        /// style says. Both bars are repainted at the end.
        /// </summary>
        private void SetScrolls( uint nWindowStyles )
        {
            if (m_pVerticalScroll != null)
            {
                if ((nWindowStyles & Win32Util.WS_VSCROLL) == 0 ||
                    m_pScrollableControl.Visible == false)
                {
                    m_pVerticalScroll.Visible = false;
                }
                else
                {
                    InitializeVerticalScroll(nWindowStyles);
                }
            }
            if (m_pHorizontalScroll != null)
            {
                if ((nWindowStyles & Win32Util.WS_HSCROLL) == 0 ||
                    m_pScrollableControl.Visible == false)
                {
                    m_pHorizontalScroll.Visible = false;
                }
                else
                {
                    InitializeHorizontalScroll(nWindowStyles);
                }
            }
            RedrawScrolls();
        }
        /// <summary>
        /// Returns early when the control has no parent, because the bar lives in the parent's
        /// Controls. bRedraw records each change that alters what is drawn: the bar was just added,
        /// the bar was just shown, or the horizontal bar was re-ordered.
        /// </summary>
        private void InitializeVerticalScroll( uint nStyles )
        {
            bool bRedraw = false;
            Rectangle rScrollable;
            IntPtr hScroll = IntPtr.Zero;
            Rectangle rBounds;

            Win32Util.SCROLLBARINFO pInfo = new Win32Util.SCROLLBARINFO();

            if (m_pScrollableControl == null ||
                m_pScrollableControl.Parent == null )
            {
                return;
            }
            if (m_pScrollableControl.Parent.Controls.Contains(m_pVerticalScroll) == false )
            {
                m_pScrollableControl.Parent.Controls.Add( m_pVerticalScroll );
                bRedraw = true;
            }
            pInfo.cbSize = (uint)Marshal.SizeOf(pInfo);
            // rcScrollBar comes back in screen coordinates, and RectangleToClient converts it to
            // the parent's client coordinates. For example, a native bar at screen (500,200) in a
            // parent whose client origin is at screen (300,100) gives Bounds at (200,100).
            Win32Util.GetScrollBarInfo(m_pScrollableControl.Handle, Win32Util.OBJID_VSCROLL, ref pInfo);
            rScrollable = (Rectangle)pInfo.rcScrollBar.Rect;
            rBounds = m_pScrollableControl.Parent.RectangleToClient(rScrollable);
            m_pVerticalScroll.Bounds = rBounds;
            if (m_pVerticalScroll.Visible == false )
            {
                bRedraw = true;
            }
            m_pVerticalScroll.Visible = true;
            // Reading Handle makes sure the bar's window exists before SetWindowPos uses it.
            hScroll = m_pVerticalScroll.Handle;
            // Inserting the control after the bar in z-order puts the bar above it. SWP_NOMOVE and
            // SWP_NOSIZE make the zero position and size arguments ignored.
            Win32Util.SetWindowPos(m_pScrollableControl.Handle, hScroll, 0, 0, 0, 0, Win32Util.SWP_NOMOVE | Win32Util.SWP_NOSIZE );
            // Placing the horizontal bar directly after the vertical one keeps both bars above the
            // control.
            if (m_pHorizontalScroll.Visible == true )
            {
                bRedraw = true;
                IntPtr hInsertAfter = m_pVerticalScroll.Handle;
                Win32Util.SetWindowPos(m_pHorizontalScroll.Handle, hInsertAfter, 0, 0, 0, 0, Win32Util.SWP_NOMOVE | Win32Util.SWP_NOSIZE);
            }
            if( bRedraw == true )
            {
                // Invalidate(true) repaints the control together with its children.
                m_pScrollableControl.Invalidate(true);
            }
        }
        /// <summary>
        /// Works like InitializeVerticalScroll but reads OBJID_HSCROLL, and it places the vertical
        /// bar directly after the horizontal one in z-order.
        /// </summary>
        private void InitializeHorizontalScroll(uint nStyles )
        {
            bool bRedraw = false;
            Rectangle rScrollable;
            IntPtr hScroll = IntPtr.Zero;
            Rectangle rBounds;

            Win32Util.SCROLLBARINFO pInfo = new Win32Util.SCROLLBARINFO();
            if (m_pScrollableControl == null ||
                m_pScrollableControl.Parent == null)
            {
                return;
            }
            if (m_pScrollableControl.Parent.Controls.Contains(m_pHorizontalScroll) == false)
            {
                bRedraw = true;
                m_pScrollableControl.Parent.Controls.Add(m_pHorizontalScroll);
            }
            pInfo.cbSize = (uint)Marshal.SizeOf(pInfo);
            Win32Util.GetScrollBarInfo(m_pScrollableControl.Handle, Win32Util.OBJID_HSCROLL, ref pInfo);
            rScrollable = (Rectangle)pInfo.rcScrollBar.Rect;
           rBounds = m_pScrollableControl.Parent.RectangleToClient(rScrollable);
            m_pHorizontalScroll.Bounds = rBounds;

            if (m_pHorizontalScroll.Visible == false)
            {
                bRedraw = true;
            }
            m_pHorizontalScroll.Visible = true;
            hScroll = m_pHorizontalScroll.Handle;
            Win32Util.SetWindowPos(m_pScrollableControl.Handle, hScroll, 0, 0, 0, 0, Win32Util.SWP_NOMOVE | Win32Util.SWP_NOSIZE);
            if( m_pVerticalScroll.Visible == true )
            {
                IntPtr hInsertAfter = m_pHorizontalScroll.Handle;
                Win32Util.SetWindowPos( m_pVerticalScroll.Handle, hInsertAfter, 0, 0, 0, 0, Win32Util.SWP_NOMOVE | Win32Util.SWP_NOSIZE);
                bRedraw = true;
            }
            if (bRedraw == true)
            {
                m_pScrollableControl.Invalidate(true);
            }
        }
        /// <summary>
        /// The vertical navigation keys can scroll or resize the content, so the style is re-read
        /// and the bars are updated. Left and right are matched but change nothing.
        /// </summary>
        private void KeyDown( int key )
        {
            Win32Util.WINDOWINFO pInfo = new Win32Util.WINDOWINFO();
            switch (key)
            {
                case 36: //home
                case 35: //end
                case 40: //down
                case 38: //up
                case 34: //pagedown
                case 33: //pageup
                    {
                        pInfo.cbSize = (uint)Marshal.SizeOf(pInfo);
                        Win32Util.GetWindowInfo(m_pScrollableControl.Handle, ref pInfo);
                        SetScrolls(pInfo.dwStyle);
                        break;
                    }
                case 39: //right
                case 37: //left
                    {
                        break;
                    }
            }
        }
        #endregion
        #region Event handlers

        private void OnScrollableControlLocationChanged(object sender, EventArgs e )
        {
        }
        /// <summary>
        /// GetWindowInfo needs a real window, so nothing happens before the handle exists. After a
        /// resize the native bars may appear, vanish or move, so the bars are re-evaluated.
        /// </summary>
        private void OnScrollableControlSizeChanged(object sender, EventArgs e)
        {
            Win32Util.WINDOWINFO pInfo = new Win32Util.WINDOWINFO();
            if( m_pScrollableControl.IsHandleCreated == false )
            {
                return; 
            }
            pInfo.cbSize = (uint)Marshal.SizeOf(pInfo);
            Win32Util.GetWindowInfo(m_pScrollableControl.Handle, ref pInfo);
            SetScrolls(pInfo.dwStyle);
        }
        /// <summary>
        /// On hiding, SetScrolls hides both bars. On showing, each bar reappears according to the
        /// current style bits.
        /// </summary>
        private void OnScrollableControlVisibleChanged(object sender, EventArgs e)
        {
            Win32Util.WINDOWINFO pInfo = new Win32Util.WINDOWINFO();
            if (m_pScrollableControl.IsHandleCreated == false)
            {
                return;
            }
            pInfo.cbSize = (uint)Marshal.SizeOf(pInfo);
            Win32Util.GetWindowInfo(m_pScrollableControl.Handle, ref pInfo);
            SetScrolls(pInfo.dwStyle);
        }
        #endregion
        #region IDisposable Members

        private void ReleaseResources()
        {
        }

        /// <summary>
        /// When bDisposing is false, ReleaseResources is skipped.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {

            if (bDisposing)
            {
                ReleaseResources();
            }

        }




        /// <summary>
        /// Passes true to the virtual Dispose and then suppresses finalization, so the finalizer
        /// path does not run again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
