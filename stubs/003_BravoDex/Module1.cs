using System;
using System.Runtime.InteropServices;
using System.Threading;

// Stand-ins for what BravoDex's Module1 calls and the tree does not hold: the C runtime functions,
// the obfuscated names under which the global Module1 calls BravoDex.Module1, and the driver
// framework's members. The C++ runtime and the driver host are not here.
internal unsafe partial class Module1
{
    internal static void* memcpy(void* dst, void* src, uint n) { Buffer.MemoryCopy(src, dst, n, n); return dst; }
    internal static void* memmove(void* dst, void* src, uint n) { Buffer.MemoryCopy(src, dst, n, n); return dst; }
    internal static void* memset(void* dst, int c, uint n) { for (uint i = 0; i < n; i++) ((byte*)dst)[i] = (byte)c; return dst; }
    internal static int memcmp(void* a, void* b, uint n)
    {
        for (uint i = 0; i < n; i++)
            if (((byte*)a)[i] != ((byte*)b)[i]) return ((byte*)a)[i] < ((byte*)b)[i] ? -1 : 1;
        return 0;
    }
    internal static uint strlen(sbyte* s) { uint n = 0; while (s[n] != 0) n++; return n; }
    /// <summary>
    /// Unlike the C runtime's strcpy_s, there is no check for a null dst, a null src or a zero
    /// size, and no invalid-parameter handler runs; a source too long only empties dst and returns
    /// ERANGE.
    /// </summary>
    internal static int strcpy_s(sbyte* dst, uint size, sbyte* src)
    {
        uint n = strlen(src);
        if (n >= size) { dst[0] = 0; return 34; /* ERANGE */ }
        memcpy(dst, src, n + 1);
        return 0;
    }
    internal static void Sleep(uint ms) { Thread.Sleep((int)ms); }

    // exception_ptr copy: both halves of the shared pointer.
    internal static void __ExceptionPtrCopy(void* dst, void* src) { *(std.exception_ptr*)dst = *(std.exception_ptr*)src; }

    // _Iterator_base12::_Adopt of the right-hand iterator's container.
    internal static void brj(std._Iterator_base12* pThis, std._Iterator_base12* right) { pThis->_Myproxy = right->_Myproxy; }

    // The two obfuscated names of BravoDex.Module1's HTTP request and last-error setter.
    internal static e_QSR_RESULT bvd(CqhGarnelioHttpClient* pThis, string strRequest, ref string strResponse, ref string strHeader, ref string strContentType, uint nTimeOut, int pDebugEntity)
        => BravoDex.Module1.SEND_HTTP_REQUEST(pThis, strRequest, ref strResponse, ref strHeader, ref strContentType, nTimeOut, (s_DebugEntity*)pDebugEntity);
    internal static void bvf(CqhGarnelioHttpClient* pThis, string strError) => BravoDex.Module1.setm_strLastErrMsg(pThis, strError);

    // The driver host's camera handlers and the device's model type: the host is not in the tree.
    internal static void bto(CqhGarnelioCamera* pCamera) { }
    internal static void buc(CqhGarnelioCamera* pCamera) { }
    internal static uint dev(CqhDevice* pDevice) => 0;
}

namespace BravoDex
{
    // BravoDex's Module1 calls the C runtime of the global Module1 by its plain names.
    internal unsafe partial class Module1 : global::Module1
    {
        // The four-argument form is the global SendRequest.
        internal static e_QSR_RESULT SEND_HTTP_REQUEST(CqhGarnelioHttpClient* _this, string strRequest, ref string strResponse, uint nTimeOut)
            => SendRequest(_this, strRequest, ref strResponse, nTimeOut);
        internal static bool getm_bAuthRequest(CqhGarnelioHttpClient* _this) => HasCredentials(_this);
        internal static string getm_strAuthRequestHead(CqhGarnelioHttpClient* _this) => GetAuthorizationHeader(_this);
        // The entity belongs to the driver host, which frees it; not in the tree.
        internal static void delete_GarnelioDebugEntity(GarnelioDebugEntity* p) { }

        // MSVC STL internals that the rebuilt string helpers call.
        internal static uint npos => _Npos();
        internal static void _Xlen(void* s) => throw new InvalidOperationException("string too long");
        internal static void _Xran(void* s) => throw new ArgumentOutOfRangeException("invalid string position");
        internal static uint _Max_size(std.basic_string* s) => _Npos() - 1;
        internal static uint _Max_size(std.basic_wstring* s) => _Npos() / 2 - 1;
        internal static void _Eos(std.basic_string* s, uint n) { ((std._String_val*)s)->_Mysize = n; tptr((std._String_val*)s)[n] = 0; }
        internal static void _Eos(std.basic_wstring* s, uint n) { ((std._Wstring_val*)s)->_Mysize = n; tptr((std._Wstring_val*)s)[n] = '\0'; }
        internal static char* tptr(std._Wstring_val* s) => 8 <= s->_Myres ? s->_Bx._Ptr : (char*)&s->_Bx;
        internal static void _Chassign(std.basic_string* s, uint off, uint count, sbyte ch) => _Fill(tptr((std._String_val*)s) + off, count, ch);
        internal static std.basic_string* assign(std.basic_string* s, sbyte* ptr)
        {
            uint n = _Length(ptr);
            if (_Grow(s, n, false)) { _Copy(tptr((std._String_val*)s), ptr, n); _Eos(s, n); }
            return s;
        }
        internal static std.basic_string* erase(std.basic_string* s, uint off, uint count)
        {
            uint size = ((std._String_val*)s)->_Mysize;
            if (size < off) _Xran(s);
            if (size - off < count) count = size - off;
            if (0 < count) { sbyte* p = tptr((std._String_val*)s) + off; _Move(p, p + count, size - off - count); _Eos(s, size - count); }
            return s;
        }
        internal static std.basic_wstring* erase(std.basic_wstring* s, uint off, uint count)
        {
            uint size = ((std._Wstring_val*)s)->_Mysize;
            if (size < off) _Xran(s);
            if (size - off < count) count = size - off;
            if (0 < count) { char* p = tptr((std._Wstring_val*)s) + off; _Move(p, p + count, size - off - count); _Eos(s, size - count); }
            return s;
        }
        // Reallocation to a heap buffer that holds at least newSize characters, keeping oldLen.
        internal static void _Copy(std.basic_string* s, uint newSize, uint oldLen)
        {
            std._String_val* v = (std._String_val*)s;
            // MSVC's string also grows the capacity to one and a half times the old one when that
            // is larger, and caps it at max_size; here the capacity is newSize with the low bits
            // set, so a newSize of 20 gives 31.
            uint res = newSize | 15;
            sbyte* p = (sbyte*)Marshal.AllocHGlobal((int)res + 1);
            _Copy(p, tptr(v), oldLen);
            _Tidy(s, true, 0);
            v->_Bx._Ptr = p; v->_Myres = res; _Eos(s, oldLen);
        }
        internal static void _Copy(std.basic_wstring* s, uint newSize, uint oldLen)
        {
            std._Wstring_val* v = (std._Wstring_val*)s;
            uint res = newSize | 7;
            char* p = (char*)Marshal.AllocHGlobal(((int)res + 1) * 2);
            _Copy(p, tptr(v), oldLen);
            _Tidy(s, true, 0);
            v->_Bx._Ptr = p; v->_Myres = res; _Eos(s, oldLen);
        }
        // Back to the inline buffer, keeping newSize characters.
        internal static void _Tidy(std.basic_string* s, bool built, uint newSize)
        {
            std._String_val* v = (std._String_val*)s;
            if (built && 16 <= v->_Myres)
            {
                sbyte* p = v->_Bx._Ptr;
                if (0 < newSize) _Copy((sbyte*)&v->_Bx, p, newSize);
                Marshal.FreeHGlobal((IntPtr)p);
            }
            v->_Myres = 15; _Eos(s, newSize);
        }
        internal static void _Tidy(std.basic_wstring* s, bool built, uint newSize)
        {
            std._Wstring_val* v = (std._Wstring_val*)s;
            if (built && 8 <= v->_Myres)
            {
                char* p = v->_Bx._Ptr;
                if (0 < newSize) _Copy((char*)&v->_Bx, p, newSize);
                Marshal.FreeHGlobal((IntPtr)p);
            }
            v->_Myres = 7; _Eos(s, newSize);
        }
        internal static void deallocate(std.char_allocator_base* a, sbyte* p, uint count) => Marshal.FreeHGlobal((IntPtr)p);

        internal static void exception_dtor(std.exception* e) { }
        internal static void error_category_dtor(std.error_category* c) { }
        internal static void _Container_base12_dtor(std._Container_base12* c) { }
        internal static void _Iterator_base12_dtor(std._Iterator_base12* i) { i->_Myproxy = null; }
        internal static void _Iterator_base12_copy(std._Iterator_base12* i, std._Iterator_base12* right) => brj(i, right);
        internal static void _Iterator_base12_assign(std._Iterator_base12* i, std._Iterator_base12* right) => brj(i, right);

        // The runtime's global locale and error categories, one object each.
        static void* s_locale, s_winerror, s_syserror;
        static void* Once(ref void* p) { if (p == null) p = (void*)Marshal.AllocHGlobal(16); return p; }
        /// <summary>
        /// doIncref is ignored and the result is a bare 16-byte block, whereas the runtime returns
        /// the global locale and adds a reference to it when doIncref is true.
        /// </summary>
        internal static void* _Init(bool doIncref) => Once(ref s_locale);
        internal static std.error_category* _Winerror_category() => (std.error_category*)Once(ref s_winerror);
        internal static std.error_category* _Syserror_category() => (std.error_category*)Once(ref s_syserror);
        // No Windows error codes are mapped on this machine.
        internal static sbyte* _Winerror_map(int errval) => null;

        /// <summary>
        /// These are plain increments, not the atomic ones boost uses.
        /// </summary>
        internal static void boost_detail_sp_counted_base_add_ref_copy(boost.detail.sp_counted_base* p) => p->use_count_++;
        internal static void boost_detail_sp_counted_base_weak_add_ref(boost.detail.sp_counted_base* p) => p->weak_count_++;
        /// <summary>
        /// Unlike boost, release only decrements: when the count reaches zero nothing is disposed
        /// or destroyed.
        /// </summary>
        internal static void boost_detail_sp_counted_base_release(boost.detail.sp_counted_base* p) => p->use_count_--;
        internal static void refcount_ptr_add_ref(boost.exception_detail.refcount_ptr* p) { if (p->m_data != null) p->m_data->count_++; }
        /// <summary>
        /// A count that reaches zero frees nothing here, whereas boost deletes the container.
        /// </summary>
        internal static void refcount_ptr_release(boost.exception_detail.refcount_ptr* p) { if (p->m_data != null) p->m_data->count_--; }
        /// <summary>
        /// boost destroys the held value and marks the optional empty; this stub does neither.
        /// </summary>
        internal static void optional_base_destroy(boost.optional_detail.optional_base* p) { }
    }
}
