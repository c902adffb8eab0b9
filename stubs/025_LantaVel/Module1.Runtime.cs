using System;
using System.Runtime.InteropServices;
using System.Text;

// Stand-ins for the C and C++ runtime, COM (OLE automation) and Win32 functions that 025's files call under their
// own names: memory from NativeArena (so the 32-bit pointers the code keeps hold), ANSI strings, BSTRs and
// VARIANTs in that memory, ATL's throw (a COMException with the HRESULT) and trace (the SDK's log), the screen
// metrics of the X display, and a process that ends with its exit code.
internal unsafe partial class Module1
{
    // operator new / delete, and the vector's length error (std::_Xbad_alloc).
    internal static void* @new(uint size) { return NativeArena.Alloc((int)size); }
    internal static void delete(void* p) { if (p != null) NativeArena.Free(p); }
    internal static void bkkk() { throw new OutOfMemoryException("bad allocation"); }

    internal static void* memset(void* dst, int value, uint n)
    {
        for (uint i = 0; i < n; i++) ((byte*)dst)[i] = (byte)value;
        return dst;
    }

    internal static void* memset(void* dst, int value, int n) { return memset(dst, value, (uint)n); }
    internal static void* memcpy(void* dst, void* src, int n) { return memcpy(dst, src, (uint)n); }

    internal static void* memmove(void* dst, void* src, uint n)
    {
        Buffer.MemoryCopy(src, dst, n, n);
        return dst;
    }

    internal static sbyte* strcpy(sbyte* dst, sbyte* src)
    {
        int i = 0;
        do dst[i] = src[i]; while (src[i++] != 0);
        return dst;
    }

    /// <summary>0, or ERANGE (34) with an empty destination when the text does not fit.</summary>
    internal static int strcpy_s(sbyte* dst, uint size, sbyte* src)
    {
        if (dst == null || src == null) return 22;
        if (strlen(src) >= size) { if (size > 0) dst[0] = 0; return 34; }
        strcpy(dst, src);
        return 0;
    }

    // Multi-byte string functions over the ANSI code page (single-byte here).
    internal static byte* _mbschr(byte* s, uint c)
    {
        for (; ; s++) { if (*s == (byte)c) return s; if (*s == 0) return null; }
    }

    internal static byte* _mbsrchr(byte* s, uint c)
    {
        byte* found = null;
        for (; ; s++) { if (*s == (byte)c) found = s; if (*s == 0) return found; }
    }

    internal static byte* _mbsinc(byte* s) { return s + 1; }

    internal static int _mbsicmp(byte* a, byte* b)
    {
        return string.Compare(Ansi((sbyte*)a), Ansi((sbyte*)b), StringComparison.OrdinalIgnoreCase);
    }

    internal static string Ansi(sbyte* s) { return s == null ? null : new string(s, 0, (int)strlen(s), Encoding.Default); }

    /// <summary>A zero-terminated ANSI copy of the text in NativeArena (the caller frees it).</summary>
    internal static sbyte* NewAnsi(string text)
    {
        byte[] bytes = Encoding.Default.GetBytes(text ?? "");
        sbyte* p = (sbyte*)NativeArena.Alloc(bytes.Length + 1);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        p[bytes.Length] = 0;
        return p;
    }

    // BSTR: the byte length at -4, the bytes, then two zero bytes.
    internal static char* SysAllocStringByteLen(sbyte* psz, uint len)
    {
        byte* p = (byte*)NativeArena.Alloc((int)len + 6);
        *(uint*)p = len;
        if (psz != null) Buffer.MemoryCopy(psz, p + 4, len, len);
        p[4 + len] = 0; p[5 + len] = 0;
        return (char*)(p + 4);
    }

    internal static uint SysStringByteLen(char* bstr) { return bstr == null ? 0 : *(uint*)((byte*)bstr - 4); }

    internal static void SysFreeString(char* bstr) { if (bstr != null) NativeArena.Free((byte*)bstr - 4); }

    /// <summary>VARIANT copy: the 16 bytes; a BSTR (VT_BSTR, 8) gets its own copy.</summary>
    internal static int VariantCopy(tagVARIANT* dst, tagVARIANT* src)
    {
        Buffer.MemoryCopy(src, dst, 16, 16);
        if (*(short*)src == 8 && *(int*)((byte*)src + 8) != 0)
        {
            char* b = (char*)*(int*)((byte*)src + 8);
            *(int*)((byte*)dst + 8) = (int)SysAllocStringByteLen((sbyte*)b, SysStringByteLen(b));
        }
        return 0;
    }

    // ATL: a failed HRESULT is thrown (AtlThrow); trace lines go to the SDK's log.
    internal static void aubj(int hr) { throw new COMException("ATL error", hr); }

    internal static void AtlTraceVA(uint module, sbyte* pszFileName, int nLine, uint dwCategory, uint nLevel, sbyte* pszFmt, sbyte* args)
    {
        QsLog.Write(nLevel, Ansi(pszFmt), 0, dwCategory, 0, Ansi(pszFileName) + "(" + nLine + ")");
    }

    internal static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* cs) { }

    internal static ATL.IAtlStringMgr* AfxGetStringManager() { return null; }

    // Win32.
    internal static int GetSystemMetrics(int nIndex)
    {
        System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
        switch (nIndex)
        {
            case 0: return screen.Width;                 // SM_CXSCREEN
            case 1: return screen.Height;                // SM_CYSCREEN
            case 5: case 6: return 1;                    // SM_CXBORDER, SM_CYBORDER
            case 7: case 8: return 3;                    // SM_CXDLGFRAME, SM_CYDLGFRAME
            default: return 0;
        }
    }

    internal static int InflateRect(tagRECT* r, int dx, int dy)
    {
        r->left -= dx; r->right += dx; r->top -= dy; r->bottom += dy;
        return 1;
    }

    internal static int IsWindow(int hWnd) { return CWnd.IsWindow((HWND__*)hWnd); }

    internal static int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        System.Windows.Forms.MessageBoxButtons buttons = (System.Windows.Forms.MessageBoxButtons)(uType & 0xF);
        return (int)System.Windows.Forms.MessageBox.Show(CWnd.GetControl(hWnd), Ansi(lpText), Ansi(lpCaption), buttons);
    }

    /// <summary>Ends the process with the exit code (the forced shutdown).</summary>
    internal static void ExitProcess(uint uExitCode) { Environment.Exit((int)uExitCode); }
}
