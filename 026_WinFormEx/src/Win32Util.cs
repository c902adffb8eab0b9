/*
 * Wraps the window and scroll-bar calls that the controls make, so that one code path serves both
 * platforms. Each public method checks s_bWindows and either calls the matching import in Native
 * or answers from the WinForms objects. In that second case, Control.FromHandle turns the handle
 * into its control, FindScrollBar finds the ScrollBar the control keeps in one of its fields, and
 * MoveBar moves it within the range a user could reach. Messages reach the window's procedure
 * through Mono's internal XplatUI by reflection. Struct fields these answers do not set keep
 * whatever the caller put in them.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WinFormEx
{
    /// <summary>
    /// The user32/uxtheme calls, structs and constants that the controls use. On Windows they go to
    /// user32 through P/Invoke; elsewhere (Mono's own WinForms driver has no user32) the same calls
    /// are answered through WinForms: the window is the Control behind the handle and the native
    /// scroll bars are the scroll bars that the control keeps itself.
    /// </summary>
    public static class Win32Util
    {
        /// <summary>
        /// These are the int values user32 takes for its BOOL arguments, such as ShowScrollBar's
        /// bShow.
        /// </summary>
        public const int TRUE = 1;
        public const int FALSE = 0;

        public const int WM_HSCROLL = 0x0114;
        public const int WM_VSCROLL = 0x0115;
        public const int LVM_SCROLL = 0x1014;
        /// <summary>
        /// Private because only the WinForms branch of SendMessage looks for it.
        /// </summary>
        private const int BM_CLICK = 0x00F5;

        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;
        public const int SB_LINEUP = 0;
        public const int SB_LINEDOWN = 1;
        public const int SB_PAGEUP = 2;
        public const int SB_PAGEDOWN = 3;
        public const int SB_THUMBPOSITION = 4;
        public const int SB_THUMBTRACK = 5;
        public const int SB_ENDSCROLL = 8;

        public const uint SIF_RANGE = 0x0001;
        public const uint SIF_PAGE = 0x0002;
        public const uint SIF_POS = 0x0004;
        public const uint SIF_TRACKPOS = 0x0010;

        /// <summary>
        /// user32 defines these object ids as negative numbers, so the hex forms are cast unchecked
        /// to fit an int.
        /// </summary>
        public const int OBJID_HSCROLL = unchecked((int)0xFFFFFFFA);
        public const int OBJID_VSCROLL = unchecked((int)0xFFFFFFFB);

        /// <summary>
        /// StyleOf sets these bits off Windows.
        /// </summary>
        public const uint WS_VSCROLL = 0x00200000;
        public const uint WS_HSCROLL = 0x00100000;
        private const uint WS_VISIBLE = 0x10000000;
        private const uint WS_CHILD = 0x40000000;

        public const int GWL_STYLE = -16;
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        /// <summary>
        /// The zero handle; off Windows, SetWindowPos treats exactly this value as a request to
        /// raise the window.
        /// </summary>
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;

        /// <summary>
        /// RECT keeps user32's left, top, right, bottom order, with right and bottom one past the
        /// last pixel, as Rectangle's Right and Bottom are, so Rect and FromRectangle convert
        /// without loss.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left, top, right, bottom;

            public Rectangle Rect
            {
                get { return Rectangle.FromLTRB(left, top, right, bottom); }
            }

            public static RECT FromRectangle(Rectangle r)
            {
                RECT rc = new RECT();
                rc.left = r.Left; rc.top = r.Top; rc.right = r.Right; rc.bottom = r.Bottom;
                return rc;
            }
        }

        /// <summary>
        /// The layouts follow user32's field order; the Windows calls read cbSize as the struct's
        /// size, so callers set it first, while the WinForms answers never read it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SCROLLBARINFO
        {
            public uint cbSize;
            public RECT rcScrollBar;
            public int dxyLineButton;
            public int xyThumbTop;
            public int xyThumbBottom;
            public int reserved;
            /// <summary>
            /// The six state values are marshalled inline, as an array of fixed length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public int[] rgstate;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWINFO
        {
            public uint cbSize;
            public RECT rcWindow;
            public RECT rcClient;
            public uint dwStyle;
            public uint dwExStyle;
            public uint dwWindowStatus;
            public uint cxWindowBorders;
            public uint cyWindowBorders;
            public ushort atomWindowType;
            public ushort wCreatorVersion;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMHDR
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int code;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct STYLESTRUCT
        {
            public uint styleOld;
            public uint styleNew;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NCCALCSIZE_PARAMS
        {
            public RECT rgrc0, rgrc1, rgrc2;
            public IntPtr lppos;
        }

        private static class Native
        {
            [DllImport("user32.dll")] public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
            [DllImport("user32.dll")] public static extern bool GetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO si);
            [DllImport("user32.dll")] public static extern int SetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO si, bool redraw);
            [DllImport("user32.dll")] public static extern bool GetScrollBarInfo(IntPtr hWnd, int idObject, ref SCROLLBARINFO sbi);
            [DllImport("user32.dll")] public static extern bool GetWindowInfo(IntPtr hWnd, ref WINDOWINFO wi);
            [DllImport("user32.dll")] public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
            [DllImport("user32.dll")] public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
            [DllImport("user32.dll")] public static extern bool ShowScrollBar(IntPtr hWnd, int wBar, int bShow);
            [DllImport("user32.dll")] public static extern IntPtr GetParent(IntPtr hWnd);
            [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)] public static extern int SetWindowTheme(IntPtr hWnd, string appName, string idList);
        }

        /// <summary>
        /// Evaluated once, when the class is first used; any platform id other than Win32NT takes
        /// the WinForms branches.
        /// </summary>
        private static readonly bool s_bWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        public static IntPtr MakeWparam(int low, int high)
        {
            // Each half is masked to 16 bits so a negative low word cannot spill into the high
            // one; low 4 (SB_THUMBPOSITION) with high 120 gives 0x00780004.
            return new IntPtr((low & 0xFFFF) | ((high & 0xFFFF) << 16));
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (s_bWindows)
                return Native.SendMessage(hWnd, msg, wParam, lParam);

            // A handle that belongs to no WinForms control gets zero and no effect.
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return IntPtr.Zero;

            // BM_CLICK is handled entirely here and is not delivered to the window.
            if (msg == BM_CLICK)
            {
                // Push buttons click through PerformClick; a disabled control ignores the click,
                // as it does under user32.
                IButtonControl button = control as IButtonControl;
                if (button != null && control.Enabled)
                    button.PerformClick();
                else if (control is ButtonBase && control.Enabled)
                    // A check box or radio button clicked as user32 does it: it changes its check and
                    // raises Click.
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(control, new object[] { EventArgs.Empty });
                return IntPtr.Zero;
            }

            // The window sees the message first, as with user32, then the scroll bar it names moves.
            IntPtr result = DeliverMessage(hWnd, msg, wParam, lParam);
            // wParam 0x00780005 gives code 5 (SB_THUMBTRACK) and pos 120; pos holds only 16 bits.
            int code = (int)((long)wParam & 0xFFFF);
            int pos = (int)(((long)wParam >> 16) & 0xFFFF);

            if (msg == WM_VSCROLL || msg == WM_HSCROLL)
            {
                ScrollBar bar = FindScrollBar(control, msg == WM_VSCROLL);
                if (bar != null)
                {
                    switch (code)
                    {
                        // Line steps move by SmallChange and page steps by LargeChange, each
                        // clamped by MoveBar; SB_ENDSCROLL and other codes move nothing.
                        case SB_LINEUP: MoveBar(bar, bar.Value - bar.SmallChange); break;
                        case SB_LINEDOWN: MoveBar(bar, bar.Value + bar.SmallChange); break;
                        case SB_PAGEUP: MoveBar(bar, bar.Value - bar.LargeChange); break;
                        case SB_PAGEDOWN: MoveBar(bar, bar.Value + bar.LargeChange); break;
                        case SB_THUMBTRACK:
                        case SB_THUMBPOSITION: MoveBar(bar, pos); break;
                    }
                }
            }
            else if (msg == LVM_SCROLL && control is ListView)
            {
                // lParam is taken as the vertical amount and wParam as the horizontal one, each
                // added to the bar's value as it is; a zero amount leaves that bar alone.
                ScrollBar bar = FindScrollBar(control, true);
                if (bar != null && lParam != IntPtr.Zero)
                    MoveBar(bar, bar.Value + (int)lParam);
                bar = FindScrollBar(control, false);
                if (bar != null && wParam != IntPtr.Zero)
                    MoveBar(bar, bar.Value + (int)wParam);
            }
            // The window procedure's result is returned, not the bar's position.
            return result;
        }

        public static bool GetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO si)
        {
            if (s_bWindows)
                return Native.GetScrollInfo(hWnd, fnBar, ref si);

            // Every field except cbSize and fMask is filled whatever fMask asks for; the page is
            // LargeChange, and the track position equals Value because the bar keeps no separate
            // tracking value.
            ScrollBar bar = FindScrollBar(Control.FromHandle(hWnd), fnBar == SB_VERT);
            if (bar == null)
                return false;
            si.nMin = bar.Minimum;
            si.nMax = bar.Maximum;
            si.nPage = (uint)bar.LargeChange;
            si.nPos = bar.Value;
            si.nTrackPos = bar.Value;
            return true;
        }

        public static int SetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO si, bool redraw)
        {
            if (s_bWindows)
                return Native.SetScrollInfo(hWnd, fnBar, ref si, redraw);

            ScrollBar bar = FindScrollBar(Control.FromHandle(hWnd), fnBar == SB_VERT);
            if (bar == null)
                return 0;
            // Only SIF_POS is honoured; range, page and redraw are ignored, and the return is the
            // position after clamping.
            if ((si.fMask & SIF_POS) != 0)
                MoveBar(bar, si.nPos);
            return bar.Value;
        }

        public static bool GetScrollBarInfo(IntPtr hWnd, int idObject, ref SCROLLBARINFO sbi)
        {
            if (s_bWindows)
                return Native.GetScrollBarInfo(hWnd, idObject, ref sbi);

            // Any id other than OBJID_VSCROLL is treated as the horizontal bar.
            bool bVertical = idObject == OBJID_VSCROLL;
            ScrollBar bar = FindScrollBar(Control.FromHandle(hWnd), bVertical);
            if (bar == null)
                return false;
            // The bar's rectangle is in screen coordinates, while the thumb's edges are taken as
            // ThumbOf gives them; reserved and rgstate are left untouched.
            sbi.rcScrollBar = RECT.FromRectangle(bar.RectangleToScreen(bar.ClientRectangle));
            Rectangle thumb = ThumbOf(bar, bVertical);
            sbi.dxyLineButton = bVertical ? SystemInformation.VerticalScrollBarArrowHeight : SystemInformation.HorizontalScrollBarArrowWidth;
            sbi.xyThumbTop = bVertical ? thumb.Top : thumb.Left;
            sbi.xyThumbBottom = bVertical ? thumb.Bottom : thumb.Right;
            return true;
        }

        public static bool GetWindowInfo(IntPtr hWnd, ref WINDOWINFO wi)
        {
            if (s_bWindows)
                return Native.GetWindowInfo(hWnd, ref wi);

            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            // A child's bounds are turned into screen coordinates through its parent; a control
            // without a parent has its Bounds used as they are. The border, status and ex-style
            // fields stay unchanged.
            wi.rcWindow = RECT.FromRectangle(control.Parent != null ? control.Parent.RectangleToScreen(control.Bounds) : control.Bounds);
            wi.rcClient = RECT.FromRectangle(control.RectangleToScreen(control.ClientRectangle));
            wi.dwStyle = StyleOf(control);
            return true;
        }

        public static int GetWindowLong(IntPtr hWnd, int nIndex)
        {
            if (s_bWindows)
                return Native.GetWindowLong(hWnd, nIndex);

            Control control = Control.FromHandle(hWnd);
            // Only GWL_STYLE is answered; any other index gives 0.
            return (control != null && nIndex == GWL_STYLE) ? (int)StyleOf(control) : 0;
        }

        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
        {
            if (s_bWindows)
                return Native.SetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, flags);

            Control control = Control.FromHandle(hWnd);
            // after is null for the zero handle and for any handle without a control, so HWND_TOP
            // never takes the sibling branch.
            Control after = Control.FromHandle(hWndInsertAfter);
            if (control == null)
                return false;
            // As in user32, SWP_NOMOVE keeps the location and SWP_NOSIZE keeps the size.
            if ((flags & SWP_NOMOVE) == 0)
                control.Location = new Point(x, y);
            if ((flags & SWP_NOSIZE) == 0)
                control.Size = new Size(cx, cy);
            // Z-order: the window goes just below hWndInsertAfter among their common parent's children.
            if (after != null && control.Parent != null && after.Parent == control.Parent)
            {
                Control.ControlCollection siblings = control.Parent.Controls;
                int nAfter = siblings.GetChildIndex(after);
                int nIndex = siblings.GetChildIndex(control);
                // WinForms draws lower indexes on top. With siblings [A, C, B], moving A below B
                // sets A to B's index 2, because taking A out shifts B down one, giving [C, B, A].
                // When A comes after B, it goes to B's index plus one.
                siblings.SetChildIndex(control, nIndex < nAfter ? nAfter : nAfter + 1);
            }
            // HWND_TOP: above all the parent's windows, its own inner ones too (a child shown in Mono's list goes
            // below the list's item area, which covers it); Mono's driver does it, SetChildIndex does not.
            else if (hWndInsertAfter == HWND_TOP)
                typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SetZOrder", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { hWnd, IntPtr.Zero, true, false });
            // True once the control exists, even when no z-order changed.
            return true;
        }

        public static bool ShowScrollBar(IntPtr hWnd, int wBar, int bShow)
        {
            if (s_bWindows)
                return Native.ShowScrollBar(hWnd, wBar, bShow);

            // SB_VERT means the vertical bar, and any other wBar means the horizontal one only.
            ScrollBar bar = FindScrollBar(Control.FromHandle(hWnd), wBar == SB_VERT);
            if (bar == null)
                return false;
            bar.Visible = bShow != 0;
            return true;
        }

        public static IntPtr GetParent(IntPtr hWnd)
        {
            if (s_bWindows)
                return Native.GetParent(hWnd);

            Control control = Control.FromHandle(hWnd);
            return (control != null && control.Parent != null) ? control.Parent.Handle : IntPtr.Zero;
        }

        /// <summary>
        /// Visual themes exist only on Windows; elsewhere the control keeps its one look.
        /// </summary>
        public static int SetWindowTheme(IntPtr hWnd, string appName, string idList)
        {
            // Off Windows it answers 0, the value of S_OK.
            return s_bWindows ? Native.SetWindowTheme(hWnd, appName, idList) : 0;
        }

        #region WinForms answers

        private static uint StyleOf(Control control)
        {
            // WS_CHILD is set for every control, top-level forms too; a visible control with only
            // a visible vertical bar gives 0x50200000.
            uint style = WS_CHILD;
            if (control.Visible)
                style |= WS_VISIBLE;
            ScrollBar bar = FindScrollBar(control, true);
            if (bar != null && bar.Visible)
                style |= WS_VSCROLL;
            bar = FindScrollBar(control, false);
            if (bar != null && bar.Visible)
                style |= WS_HSCROLL;
            return style;
        }

        /// <summary>
        /// The scroll bar a control keeps in one of its own fields (list view, tree view, text box,
        /// scrollable control), of the given direction.
        /// </summary>
        private static ScrollBar FindScrollBar(Control control, bool bVertical)
        {
            // Walks from the runtime type up to, but not including, Control; DeclaredOnly makes
            // each field come up once, at the class that declares it. A null control gives null.
            for (Type t = control == null ? null : control.GetType(); t != null && t != typeof(Control); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(ScrollBar).IsAssignableFrom(f.FieldType))
                        continue;
                    ScrollBar bar = f.GetValue(control) as ScrollBar;
                    // The bar must be a child of the control itself, so fields holding other bars
                    // are skipped; the first match, most-derived class first, wins.
                    if (bar != null && bar.Parent == control && (bVertical ? bar is VScrollBar : bar is HScrollBar))
                        return bar;
                }
            }
            return null;
        }

        private static void MoveBar(ScrollBar bar, int nPos)
        {
            // The highest reachable value is Maximum - LargeChange + 1. With Minimum 0, Maximum
            // 100 and LargeChange 10 that is 91, so 95 becomes 91 and -5 becomes 0; a LargeChange
            // larger than the range pins the bar at Minimum.
            int nMax = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
            bar.Value = Math.Max(bar.Minimum, Math.Min(nPos, nMax));
        }

        /// <summary>
        /// The thumb's place on the bar, which Mono's scroll bar keeps in ThumbPos.
        /// </summary>
        private static Rectangle ThumbOf(ScrollBar bar, bool bVertical)
        {
            // Without the property the thumb is an empty rectangle, so both of its edges read 0.
            PropertyInfo p = typeof(ScrollBar).GetProperty("ThumbPos", BindingFlags.Instance | BindingFlags.NonPublic);
            return (p != null) ? (Rectangle)p.GetValue(bar, null) : Rectangle.Empty;
        }

        /// <summary>
        /// Holds XplatUI's SendMessage once it has been found, so the lookup happens only once.
        /// </summary>
        private static MethodInfo s_xplatSend;

        /// <summary>
        /// Hands the message to the window's own procedure, as Mono's driver does for its windows.
        /// </summary>
        private static IntPtr DeliverMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // When either type is missing, nothing is cached and zero is returned, so the lookup
            // runs again on the next call.
            if (s_xplatSend == null)
            {
                Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
                Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
                if (xplat == null || msgType == null)
                    return IntPtr.Zero;
                s_xplatSend = xplat.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public,
                    null, new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            }
            // The message number is converted to the method's own Msg enum type, because Invoke
            // does not turn an int into that enum by itself.
            Type msgEnum = s_xplatSend.GetParameters()[1].ParameterType;
            return (IntPtr)s_xplatSend.Invoke(null, new object[] { hWnd, Enum.ToObject(msgEnum, msg), wParam, lParam });
        }

        #endregion
    }
}
