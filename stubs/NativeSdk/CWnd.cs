using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

// Stand-in for MFC's window class CWnd, backed by WinForms. A window block (a CWnd, or a class derived from it,
// in NativeArena) is laid out as 32-bit MFC lays it out, 116 bytes: the vptr slot at +0 holds the number of
// the block's Vtbl (the virtual functions its class overrides) and m_hWnd at +32 the handle of the WinForms
// control tied to it. One table maps each handle to its control, its block and its dialog-control id.
// Messages (SendMessage, PostMessage, control clicks, timers, left-button press and release, paint) go through
// the class's message map (AFX_MSGMAP) as MFC's WindowProc sends them, and to the few defaults of DefWindowProc
// and CDialog.
[StructLayout(LayoutKind.Explicit, Size = 116)]
public unsafe partial struct CWnd
{
    [FieldOffset(0)] int vptr;
    [FieldOffset(32)] int hWnd;
    public HWND__* m_hWnd { get { return (HWND__*)hWnd; } set { hWnd = (int)value; } }

    public const uint WM_CLOSE = 0x0010, WM_COMMAND = 0x0111, WM_TIMER = 0x0113, WM_LBUTTONUP = 0x0202, BN_CLICKED = 0;
    public const uint GW_HWNDNEXT = 2, GW_CHILD = 5;

    /// <summary>The virtual functions that a window class overrides; a null member runs MFC's base.</summary>
    public sealed class Vtbl
    {
        public Func<IntPtr, IntPtr> GetMessageMap;      // AFX_MSGMAP* GetMessageMap()
        public Action<IntPtr, IntPtr> DoDataExchange;   // void DoDataExchange(CDataExchange*)
        public Func<IntPtr, int> OnInitDialog;
        public Action<IntPtr> OnOK, OnCancel;
        internal int number;
    }

    /// <summary>A window of the table: its control, the block tied to it and its dialog-control id.</summary>
    internal sealed class Window
    {
        public Control Control;
        public IntPtr Block;
        public bool TemporaryBlock;
        public int Id, Handle, Result;
        public bool Ended;
        public readonly Dictionary<uint, Timer> Timers = new Dictionary<uint, Timer>();
    }

    static readonly object s_lock = new object();
    static readonly List<Vtbl> s_vtbls = new List<Vtbl>();
    static readonly Dictionary<int, Window> s_windows = new Dictionary<int, Window>();
    static readonly Dictionary<Control, Window> s_byControl = new Dictionary<Control, Window>();

    /// <summary>What a class's constructor does to the vptr: the block's virtual functions become v's.</summary>
    public static void SetVtbl(CWnd* w, Vtbl v)
    {
        lock (s_lock)
        {
            if (v.number == 0) { s_vtbls.Add(v); v.number = s_vtbls.Count; }
        }
        w->vptr = v.number;
    }

    public static Vtbl GetVtbl(CWnd* w)
    {
        lock (s_lock)
            return w != null && w->vptr > 0 && w->vptr <= s_vtbls.Count ? s_vtbls[w->vptr - 1] : null;
    }

    // The table entry of a control, made when it first gets one; it follows the control's handle.
    internal static Window Register(Control c)
    {
        Window win;
        lock (s_lock)
            if (s_byControl.TryGetValue(c, out win)) return win;
        win = new Window { Control = c };
        lock (s_lock) s_byControl[c] = win;
        c.HandleCreated += delegate { Rekey(win); };
        c.HandleDestroyed += delegate { if (!c.RecreatingHandle) Forget(win); };
        c.MouseUp += (s, e) =>
        {
            if (e.Button == MouseButtons.Left)
                Send(c, WM_LBUTTONUP, 0, (e.Y << 16) | (e.X & 0xFFFF));
        };
        c.MouseDown += (s, e) =>
        {
            if (e.Button == MouseButtons.Left)
                Send(c, WM_LBUTTONDOWN, 0, (e.Y << 16) | (e.X & 0xFFFF));
        };
        c.Paint += delegate { Send(c, WM_PAINT, 0, 0); };
        Rekey(win);
        return win;
    }

    static void Rekey(Window win)
    {
        int handle = (int)win.Control.Handle;
        lock (s_lock)
        {
            if (win.Handle != 0) s_windows.Remove(win.Handle);
            win.Handle = handle;
            s_windows[handle] = win;
        }
        if (win.Block != IntPtr.Zero) ((CWnd*)win.Block)->hWnd = handle;
    }

    static void Forget(Window win)
    {
        foreach (Timer t in win.Timers.Values) t.Dispose();
        win.Timers.Clear();
        lock (s_lock)
        {
            s_windows.Remove(win.Handle);
            s_byControl.Remove(win.Control);
        }
        if (win.Block != IntPtr.Zero && ((CWnd*)win.Block)->hWnd == win.Handle) ((CWnd*)win.Block)->hWnd = 0;
        if (win.TemporaryBlock) NativeArena.Free((void*)win.Block);
        win.Block = IntPtr.Zero;
    }

    internal static Window Find(HWND__* h)
    {
        Window win;
        lock (s_lock)
            return h != null && s_windows.TryGetValue((int)h, out win) ? win : null;
    }

    internal static void SetDlgCtrlID(Control c, int id) { Register(c).Id = id; }

    /// <summary>Ties the block to the control (MFC's Attach/SubclassWindow): m_hWnd becomes its handle.</summary>
    public static void Attach(CWnd* w, Control c)
    {
        Window win = Register(c);
        if (win.TemporaryBlock && win.Block != (IntPtr)w) NativeArena.Free((void*)win.Block);
        win.TemporaryBlock = false;
        win.Block = (IntPtr)w;
        w->hWnd = win.Handle;
    }

    public static Control GetControl(HWND__* h) { Window win = Find(h); return win == null ? null : win.Control; }
    public static Control GetControl(CWnd* w) { return w == null ? null : GetControl(w->m_hWnd); }

    /// <summary>The block tied to the window; a window with none gets a temporary block, as in MFC.</summary>
    public static CWnd* FromHandle(HWND__* h)
    {
        Window win = Find(h);
        if (win == null) return null;
        if (win.Block == IntPtr.Zero)
        {
            win.Block = (IntPtr)NativeArena.Alloc(sizeof(CWnd));
            win.TemporaryBlock = true;
            ((CWnd*)win.Block)->hWnd = win.Handle;
        }
        return (CWnd*)win.Block;
    }

    static CWnd* FromControl(Control c) { return c == null ? null : FromHandle((HWND__*)Register(c).Handle); }

    // Messages.
    internal static int Send(Control c, uint message, uint wParam, int lParam)
    {
        return c.IsDisposed ? 0 : WindowProc(Register(c), message, wParam, lParam);
    }

    public static int SendMessage(HWND__* h, uint message, uint wParam, int lParam)
    {
        Window win = Find(h);
        return win == null ? 0 : WindowProc(win, message, wParam, lParam);
    }

    public static int SendMessage(CWnd* w, uint message, uint wParam, int lParam) { return SendMessage(w->m_hWnd, message, wParam, lParam); }

    /// <summary>Queues the message to the window's thread; it is sent when that thread's loop runs.</summary>
    public static int PostMessage(HWND__* h, uint message, uint wParam, int lParam)
    {
        Window win = Find(h);
        if (win == null) return 0;
        win.Control.BeginInvoke((Action)delegate { SendMessage(h, message, wParam, lParam); });
        return 1;
    }

    // MFC's WindowProc and OnWndMsg: the first entry of the class's map, or of its bases' maps, that takes the
    // message; else the default.
    static int WindowProc(Window win, uint message, uint wParam, int lParam)
    {
        Vtbl v = win.Block == IntPtr.Zero ? null : GetVtbl((CWnd*)win.Block);
        if (v != null && v.GetMessageMap != null)
        {
            uint code = 0, id = 0;
            if (message == WM_COMMAND) { code = wParam >> 16; id = wParam & 0xFFFF; }
            AFX_MSGMAP_ENTRY entry = AFX_MSGMAP.Find((AFX_MSGMAP*)v.GetMessageMap(win.Block), message, code, id);
            if (entry != null) return entry.pfn(win.Block, wParam, lParam);
        }
        return DefWindowProc(win, v, message, wParam, lParam);
    }

    static int DefWindowProc(Window win, Vtbl v, uint message, uint wParam, int lParam)
    {
        bool dialog = win.Control is Form && win.Block != IntPtr.Zero;
        if (dialog && (message == WM_CLOSE || message == WM_COMMAND && (wParam & 0xFFFF) == CDialog.IDCANCEL))
            CDialog.OnCancel((CDialog*)win.Block, v);
        else if (dialog && message == WM_COMMAND && (wParam & 0xFFFF) == CDialog.IDOK)
            CDialog.OnOK((CDialog*)win.Block, v);
        else if (message == WM_CLOSE)
            win.Control.Dispose();
        return 0;
    }

    // Timers: WM_TIMER with the timer's id, from the window's thread.
    public static uint SetTimer(CWnd* w, uint nIDEvent, uint nElapse)
    {
        Window win = Find(w->m_hWnd);
        if (win == null) return 0;
        KillTimer(w, nIDEvent);
        Control c = win.Control;
        Timer timer = new Timer { Interval = (int)Math.Max(1u, nElapse) };
        timer.Tick += delegate { Send(c, WM_TIMER, nIDEvent, 0); };
        win.Timers[nIDEvent] = timer;
        timer.Start();
        return nIDEvent;
    }

    public static int KillTimer(CWnd* w, uint nIDEvent)
    {
        Window win = Find(w->m_hWnd);
        Timer timer;
        if (win == null || !win.Timers.TryGetValue(nIDEvent, out timer)) return 0;
        timer.Dispose();
        win.Timers.Remove(nIDEvent);
        return 1;
    }

    // Enable, show, text, children.
    public static int EnableWindow(CWnd* w, int bEnable)
    {
        Control c = GetControl(w);
        if (c == null) return 0;
        bool wasDisabled = !c.Enabled;
        c.Enabled = bEnable != 0;
        return wasDisabled ? 1 : 0;
    }

    public static int ShowWindow(CWnd* w, int nCmdShow)
    {
        Control c = GetControl(w);
        if (c == null) return 0;
        bool wasVisible = c.Visible;
        c.Visible = nCmdShow != 0;
        return wasVisible ? 1 : 0;
    }

    public static void SetWindowText(CWnd* w, sbyte* lpszString)
    {
        Control c = GetControl(w);
        if (c != null) c.Text = lpszString == null ? "" : new string(lpszString, 0, Length(lpszString), Encoding.Default);
    }

    public static int GetWindowText(CWnd* w, sbyte* lpszStringBuf, int nMaxCount)
    {
        Control c = GetControl(w);
        return CopyText(c == null ? "" : c.Text, lpszStringBuf, nMaxCount);
    }

    /// <summary>Copies text as ANSI, cut to the buffer and ended by a null; answers its length.</summary>
    internal static int CopyText(string text, sbyte* buffer, int nMaxCount)
    {
        if (nMaxCount <= 0) return 0;
        byte[] bytes = Encoding.Default.GetBytes(text);
        int n = Math.Min(bytes.Length, nMaxCount - 1);
        Marshal.Copy(bytes, 0, (IntPtr)buffer, n);
        buffer[n] = 0;
        return n;
    }

    static int Length(sbyte* s) { int n = 0; while (s[n] != 0) n++; return n; }

    public static void Invalidate(CWnd* w, int bErase) { Control c = GetControl(w); if (c != null) c.Invalidate(); }
    public static void UpdateWindow(CWnd* w) { Control c = GetControl(w); if (c != null) c.Update(); }

    public static int GetDlgCtrlID(CWnd* w) { Window win = w == null ? null : Find(w->m_hWnd); return win == null ? 0 : win.Id; }

    public static CWnd* GetDlgItem(CWnd* w, int nID)
    {
        Control c = GetControl(w);
        if (c != null)
            foreach (Control child in c.Controls)
                if (Register(child).Id == nID) return FromControl(child);
        return null;
    }

    /// <summary>GW_CHILD: the first child; GW_HWNDNEXT: the next sibling (children in creation order).</summary>
    public static CWnd* GetWindow(CWnd* w, uint nCmd)
    {
        Control c = GetControl(w);
        if (c == null) return null;
        if (nCmd == GW_CHILD) return c.Controls.Count > 0 ? FromControl(c.Controls[0]) : null;
        if (nCmd != GW_HWNDNEXT || c.Parent == null) return null;
        int next = c.Parent.Controls.GetChildIndex(c) + 1;
        return next < c.Parent.Controls.Count ? FromControl(c.Parent.Controls[next]) : null;
    }

    /// <summary>The window's rectangle in screen coordinates.</summary>
    public static void GetWindowRect(CWnd* w, tagRECT* r)
    {
        Control c = GetControl(w);
        System.Drawing.Rectangle b = c == null ? System.Drawing.Rectangle.Empty : c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
        r->left = b.Left; r->top = b.Top; r->right = b.Right; r->bottom = b.Bottom;
    }

    public static void MoveWindow(CWnd* w, int x, int y, int nWidth, int nHeight, int bRepaint)
    {
        Control c = GetControl(w);
        if (c != null) c.SetBounds(x, y, nWidth, nHeight);
    }

    public static int DestroyWindow(CWnd* w)
    {
        Control c = GetControl(w);
        if (c == null) return 0;
        c.Dispose();
        return 1;
    }
}
