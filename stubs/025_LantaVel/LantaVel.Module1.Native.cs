using System;
using System.Drawing;
using System.Windows.Forms;
using AtlString = LantaVel.ATL.fd;
using AtlSimpleString = LantaVel.ATL.fe;
using InterfacePtrBase = LantaVel.ATL.apr;
using DBInitializePtrBase = LantaVel.ATL.aqx;
using OpenRowsetPtrBase = LantaVel.ATL.ari;

// Stand-ins for the MFC, ATL, C runtime and Win32 members that the Cmx kit's copy in src/LantaVel/Module1.cs
// calls under its own names (its class is LantaVel.Module1, so they stand beside it): windows, dialogs and
// drawing forwarded to the MFC stand-in in NativeSdk, CString and CmxString text kept in NativeArena, the kit's
// message boxes shown by the Cmx kit's engine (004's CMsgBoxFactory over the MFC stand-in, see Module1.Kit.cs).
namespace LantaVel
{
    internal unsafe partial class Module1
    {
        // C runtime.
        internal static void* memcpy(void* dst, void* src, uint n) { return global::Module1.memcpy(dst, src, n); }
        internal static uint strlen(sbyte* s) { return global::Module1.strlen(s); }
        internal static int _mbscmp(byte* a, byte* b) { return string.CompareOrdinal(global::Module1.Ansi((sbyte*)a), global::Module1.Ansi((sbyte*)b)); }
        internal static void* QSSYS_RawAllocBasic(uint size, sbyte* desc) { return NativeArena.Alloc((int)size); }
        internal static void* @new(uint size, void* place) { return place; }

        // Windows and dialogs.
        internal static CWnd* bklq(CmxDialogBox* b) { return CWnd.GetParent((CWnd*)b); }
        internal static int bkmb(CWnd* w, uint message, uint wParam, int lParam) { return CWnd.PostMessage(w, message, wParam, lParam); }
        internal static int bkmb(CWnd* w, int message, uint wParam, int lParam) { return CWnd.PostMessage(w, (uint)message, wParam, lParam); }
        internal static void bkqt(CmxDialogBox* b, int nResult) { CDialog.EndDialog((CDialog*)b, nResult); }
        internal static void bkqv(CmxDialogBox* b) { }
        internal static void bkqy(CDialogHeader* b, uint nFlags, CPoint point) { }
        internal static void bkue(CmxShadeButton* b, uint nChar, uint nRepCnt, uint nFlags) { }
        internal static void bkom(CDialogHeader* b, int bErase) { CWnd.Invalidate((CWnd*)b, bErase); }
        internal static void bkom(CmxShadeButton* b, int bErase) { CWnd.Invalidate((CWnd*)b, bErase); }
        internal static int ReleaseCapture() { return 1; }
        internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl) { CDataExchange.DDX_Control(pDX, nIDC, rControl); }

        /// <summary>CDialog::CreateIndirect: the template handle names a registered dialog template.</summary>
        internal static int bbrs(CmxDialogBox* b, void* hDialogTemplate, CWnd* pParentWnd, int hInst)
        {
            return CDialog.Create((CDialog*)b, (uint)hDialogTemplate, pParentWnd);
        }

        /// <summary>The Win32 class name of the window's control.</summary>
        internal static int GetClassNameA(HWND__* hWnd, sbyte* lpClassName, int nMaxCount)
        {
            Control c = CWnd.GetControl(hWnd);
            string name = c == null ? "" : c is Form ? "#32770" : c is ButtonBase ? "Button" : c is TextBoxBase ? "Edit" : c is Label || c is PictureBox ? "Static"
                : c is ComboBox ? "ComboBox" : c is ListBox ? "ListBox" : c is ListView ? "SysListView32" : c is TreeView ? "SysTreeView32" : c.GetType().Name;
            byte[] bytes = System.Text.Encoding.Default.GetBytes(name);
            int n = Math.Min(bytes.Length, nMaxCount - 1);
            for (int i = 0; i < n; i++) lpClassName[i] = (sbyte)bytes[i];
            if (nMaxCount > 0) lpClassName[n] = 0;
            return n;
        }

        // Drawing: CRect deflation, CDC frames and fills, text over the device context's Graphics.
        internal static void bkrh(CRect* r, int x, int y) { r->left += x; r->right -= x; r->top += y; r->bottom -= y; }
        internal static void bkrh(CRect* r, int l, int t, int rr, int b) { r->left += l; r->top += t; r->right -= rr; r->bottom -= b; }
        internal static void bkrg(CDC* pDC, CRect* r, uint clrTopLeft, uint clrBottomRight) { CDC.Draw3dRect(pDC, (tagRECT*)r, clrTopLeft, clrBottomRight); }
        internal static void bkrg(CDC* pDC, tagRECT* r, uint clrTopLeft, uint clrBottomRight) { CDC.Draw3dRect(pDC, r, clrTopLeft, clrBottomRight); }

        /// <summary>CDC::FillRect: the stand-in's brushes keep no colour, so the fill is the dialog face colour.</summary>
        internal static void bkri(CDC* pDC, CRect* r, CBrush* pBrush)
        {
            Graphics g = CDC.GetGraphics(pDC);
            if (g != null)
                using (SolidBrush brush = new SolidBrush(SystemColors.Control))
                    g.FillRectangle(brush, r->left, r->top, r->right - r->left, r->bottom - r->top);
        }

        private static Graphics GraphicsOf(HDC__* hdc)
        {
            CDC dc;
            *(int*)((byte*)&dc + 4) = (int)hdc;
            return CDC.GetGraphics(&dc);
        }

        internal static int DrawTextA(HDC__* hdc, sbyte* lpchText, int cchText, tagRECT* lprc, uint format)
        {
            Graphics g = GraphicsOf(hdc);
            string text = cchText < 0 ? global::Module1.Ansi(lpchText) : new string(lpchText, 0, cchText, System.Text.Encoding.Default);
            if (g == null) return 0;
            TextRenderer.DrawText(g, text, SystemFonts.DefaultFont, Rectangle.FromLTRB(lprc->left, lprc->top, lprc->right, lprc->bottom), SystemColors.ControlText, TextFormatFlags.Left);
            return SystemFonts.DefaultFont.Height;
        }

        internal static int GetTextMetricsA(HDC__* hdc, tagTEXTMETRICA* lptm)
        {
            lptm->tmHeight = SystemFonts.DefaultFont.Height;
            return 1;
        }

        // Tool tips: the text a window shows under the mouse.
        private static readonly ToolTip s_toolTip = new ToolTip();

        internal static void bkuy(CToolTipCtrl* t, sbyte* text, CWnd* w, int nIDTool)
        {
            Control c = CWnd.GetControl(w);
            if (c != null) s_toolTip.SetToolTip(c, global::Module1.Ansi(text));
        }

        // CString (LantaVel.ATL.fd / fe) and the kit's CmxString: the text's NativeArena address in the first slot.
        internal static sbyte* bklj(AtlSimpleString* s) { return global::Module1.bklj((global::ATL.fe*)s); }
        internal static void bkmm(AtlString* s, sbyte* text) { global::Module1.bkmm((global::ATL.fd*)s, text); }

        private static void SetCmx(CmxString* b, string text)
        {
            int old = *(int*)b;
            *(int*)b = (int)global::Module1.NewAnsi(text);
            if (old != 0) NativeArena.Free((void*)old);
        }

        internal static void bkmn(CmxString* b) { *(int*)b = 0; SetCmx(b, ""); }
        internal static void bkmn(CmxString* b, CmxString* src) { *(int*)b = 0; SetCmx(b, global::Module1.Ansi((sbyte*)*(int*)src) ?? ""); }
        internal static void bkmn(CmxString* b, sbyte ch, int nRepeat) { *(int*)b = 0; SetCmx(b, new string((char)(byte)ch, Math.Max(0, nRepeat))); }
        internal static void bkmn(CmxString* b, sbyte* lpch, int nLength) { *(int*)b = 0; SetCmx(b, lpch == null ? "" : new string(lpch, 0, nLength, System.Text.Encoding.Default)); }
        internal static void bkmn(CmxString* b, byte* psz) { *(int*)b = 0; SetCmx(b, global::Module1.Ansi((sbyte*)psz) ?? ""); }
        internal static void bkmn(CmxString* b, char* lpsz) { *(int*)b = 0; SetCmx(b, lpsz == null ? "" : new string(lpsz)); }
        internal static void bkmn(CmxString* b, sbyte* lpsz) { *(int*)b = 0; SetCmx(b, global::Module1.Ansi(lpsz) ?? ""); }

        /// <summary>GetBuffer: room for n characters (and the terminator) that the caller fills.</summary>
        internal static sbyte* bksd(CmxString* b, int n)
        {
            int old = *(int*)b;
            sbyte* p = (sbyte*)NativeArena.Alloc(n + 1);
            p[0] = 0; p[n] = 0;
            *(int*)b = (int)p;
            if (old != 0) NativeArena.Free((void*)old);
            return p;
        }

        /// <summary>ReleaseBuffer: the text ends at nNewLength, or at its terminator for -1.</summary>
        internal static void bkrb(CmxString* b, int nNewLength)
        {
            if (nNewLength >= 0 && *(int*)b != 0) ((sbyte*)*(int*)b)[nNewLength] = 0;
        }

        internal static void bkkn(CRect* r) { }

        // ATL COM pointers: the interface pointer they hold.
        internal static void bbso(InterfacePtrBase* p, int lp) { *(int*)p = lp; }
        internal static void bbsh(DBInitializePtrBase* p, int lp) { *(int*)p = lp; }
        internal static void bbsk(OpenRowsetPtrBase* p, int lp) { *(int*)p = lp; }
    }
}
