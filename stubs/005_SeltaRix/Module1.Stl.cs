// Stand-ins for the C++ runtime, STL and ATL functions that 005's Module1 calls, as the 32-bit library lays out
// their objects: std::string (buffer or pointer +4, size +20, capacity +24), vectors of pointers (first, last, end;
// 4-byte elements), the tree of unsigned values (head node +4, size +8; nodes as in std.cs), iterators (container
// proxy +0, node +8), exceptions (what +4, owned +8), error categories, exception_ptr; ATL's handle, registry key,
// COM pointers (AddRef and Release counted here: no COM server runs in this process), BSTRs (length before the
// text) and VARIANTs. The library's errors are thrown as managed exceptions.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // Exceptions and error categories.
    internal static unsafe void __ExceptionPtrCopy(std.exception_ptr* a0, std.exception_ptr* a1) { ((int*)a0)[0] = ((int*)a1)[0]; ((int*)a0)[1] = ((int*)a1)[1]; }
    internal static unsafe void uhb(std.exception* a0) // ~exception: frees the text it owns
    {
        if (*((byte*)a0 + 8) != 0) delete((void*)*(int*)((byte*)a0 + 4));
        *(int*)((byte*)a0 + 4) = 0;
    }
    internal static unsafe void ofz(std.error_category* a0) { } // ~error_category
    static std.error_category* s_genericCategory, s_systemCategory;
    /// <summary>
    /// Gives a bare 8-byte block, allocated once and shared by every caller, with none of the name
    /// or message behaviour of the library's category object; ohd does the same for the system
    /// category.
    /// </summary>
    internal static unsafe std.error_category* ohc() { if (s_genericCategory == null) s_genericCategory = (std.error_category*)@new(8); return s_genericCategory; }
    internal static unsafe std.error_category* ohd() { if (s_systemCategory == null) s_systemCategory = (std.error_category*)@new(8); return s_systemCategory; }
    static readonly Dictionary<int, IntPtr> s_errnoNames = new Dictionary<int, IntPtr>();
    static readonly string[] s_errnoTexts = { null, "operation not permitted", "no such file or directory", "no such process", "interrupted",
        "io error", "no such device or address", "argument list too long", "executable format error", "bad file descriptor",
        "no child process", "resource unavailable try again", "not enough memory", "permission denied", "bad address", null,
        "device or resource busy", "file exists", "cross device link", "no such device", "not a directory", "is a directory",
        "invalid argument", "too many files open in system", "too many files open", "inappropriate io control operation", null,
        "file too large", "no space on device", "invalid seek", "read only file system", "too many links", "broken pipe",
        "argument out of domain", "result out of range", null, "resource deadlock would occur", null, "filename too long",
        "no lock available", "function not supported", "directory not empty", "illegal byte sequence" };
    internal static unsafe sbyte* ugw(int a0) // the generic name of an errno value, or null
    {
        if (a0 <= 0 || a0 >= s_errnoTexts.Length || s_errnoTexts[a0] == null) return null;
        lock (s_errnoNames)
        {
            IntPtr name;
            if (!s_errnoNames.TryGetValue(a0, out name)) s_errnoNames[a0] = name = (IntPtr)NativeArena.NewString(s_errnoTexts[a0]);
            return (sbyte*)name;
        }
    }
    internal static void ugs() { throw new OutOfMemoryException("bad allocation"); }

    // Containers and iterators (no iterator is checked, so none is ever listed in a container's proxy).
    internal static unsafe void ugp(std._Container_base12* a0) // orphans the iterators of the container
    {
        int* proxy = (int*)*(int*)a0;
        if (proxy == null) return;
        for (int* it = (int*)proxy[1]; it != null; it = (int*)it[1]) it[0] = 0;
        proxy[1] = 0;
    }
    internal static unsafe void ofo(std._Iterator_base12* a0, std._Iterator_base12* a1) { *(int*)a0 = *(int*)a1; }
    internal static unsafe void ofp(std._Iterator_base12* a0) { *(int*)a0 = 0; }
    internal static unsafe void oja(std.js* a0, std.js* a1) { ofo((std._Iterator_base12*)a0, (std._Iterator_base12*)a1); *(int*)((byte*)a0 + 8) = *(int*)((byte*)a1 + 8); }
    internal static unsafe void ojc(std.ju* a0, std.ju* a1) { oja((std.js*)a0, (std.js*)a1); }
    internal static unsafe void okm(std.jc* a0, sbyte** a1, sbyte** a2) { *(int*)a1 = *(int*)a2; }
    internal static unsafe void ojz(std.jq* a0, std._Container_proxy* a1, std._Container_proxy* a2) { *(long*)a1 = *(long*)a2; }

    // std::string.
    internal static void oim(std.hh* a0) { throw new ArgumentOutOfRangeException("_Off", "invalid string position"); }
    internal static void oiu(std.hh* a0) { throw new InvalidOperationException("string too long"); }
    internal static unsafe uint ojj(std.hh* a0) { uint n = ojm((std.jf*)a0); return n <= 1 ? 1 : n - 1; } // max_size
    internal static unsafe void oil(std.hh* a0, uint a1) { *(int*)((byte*)a0 + 20) = (int)a1; utt((std.ji*)a0)[a1] = 0; } // _Eos
    internal static unsafe void ojk(std.hh* a0, uint a1, uint a2) // _Copy: a buffer for a1 characters keeping the first a2
    {
        uint res = *(uint*)((byte*)a0 + 24), max = ojj(a0), newRes = a1 | 15;
        if (max < newRes) newRes = a1;
        else if (res / 2 > newRes / 3) newRes = res <= max - res / 2 ? res + res / 2 : max;
        sbyte* p = ojl((std.jf*)a0, newRes + 1);
        if (a2 > 0) ofi(p, utt((std.ji*)a0), a2);
        oie(a0, true, 0);
        *(int*)((byte*)a0 + 4) = (int)p;
        *(uint*)((byte*)a0 + 24) = newRes;
        oil(a0, a2);
    }
    internal static unsafe void oie(std.hh* a0, bool a1, uint a2) // _Tidy: back to the inline buffer, keeping a2 characters
    {
        if (a1 && *(uint*)((byte*)a0 + 24) >= 16)
        {
            sbyte* p = (sbyte*)*(int*)((byte*)a0 + 4);
            if (a2 > 0) ofi((sbyte*)a0 + 4, p, a2);
            delete(p);
        }
        *(uint*)((byte*)a0 + 24) = 15;
        oil(a0, a2);
    }

    // Vectors of pointers.
    static unsafe void Reallocate(uint* v, uint count)
    {
        uint size = v[1] - v[0];
        byte* p = (byte*)@new(count * 4);
        if (size > 0) Buffer.MemoryCopy((void*)v[0], p, size, size);
        if (v[0] != 0) delete((void*)v[0]);
        v[0] = (uint)p;
        v[1] = (uint)p + size;
        v[2] = (uint)p + count * 4;
    }
    internal static unsafe SolvetorPlayback** pcr(std.qn* a0, uint a1) { return (SolvetorPlayback**)(a0->_Myfirst + a1 * 4); }
    internal static unsafe uint pds(std.qm* a0) { return 1073741823; }
    internal static void pdw(std.qm* a0) { throw new InvalidOperationException("vector<T> too long"); }
    internal static unsafe void pdv(std.qm* a0, uint a1) { if (a1 > pds(a0)) pdw(a0); if (pen(a0) < a1) Reallocate((uint*)a0, a1); }
    internal static unsafe uint ped(std.qn* a0) { return 1073741823; }
    internal static void peh(std.qn* a0) { throw new InvalidOperationException("vector<T> too long"); }
    internal static unsafe void peg(std.qn* a0, uint a1) { if (a1 > ped(a0)) peh(a0); if (per(a0) < a1) Reallocate((uint*)a0, a1); }
    internal static unsafe void pgl(std.qo* a0, SolvetorPlayback** a1, SolvetorPlayback** a2) { *(int*)a1 = *(int*)a2; }
    internal static unsafe void pgm(std.qu* a0, SolvetorLiveVideo** a1, SolvetorLiveVideo** a2) { *(int*)a1 = *(int*)a2; }
    internal static unsafe SolvetorPlayback** pgo(SolvetorPlayback** a0, SolvetorPlayback** a1, SolvetorPlayback** a2, std.qr* a3, SolvetorPlayback** a4, std._Scalar_ptr_iterator_tag a5)
    {
        long n = (byte*)a1 - (byte*)a0;
        Buffer.MemoryCopy(a0, a2, n, n);
        return (SolvetorPlayback**)((byte*)a2 + n);
    }
    internal static unsafe SolvetorLiveVideo** pgq(SolvetorLiveVideo** a0, SolvetorLiveVideo** a1, SolvetorLiveVideo** a2, std.qx* a3, SolvetorLiveVideo** a4, std._Scalar_ptr_iterator_tag a5)
    {
        return (SolvetorLiveVideo**)pgo((SolvetorPlayback**)a0, (SolvetorPlayback**)a1, (SolvetorPlayback**)a2, null, null, a5);
    }

    // The tree of unsigned values and its iterators.
    internal static unsafe void ovo(std.ot* a0) { ((int*)a0)[0] = 0; ((int*)a0)[1] = 0; ((int*)a0)[2] = 0; }
    internal static unsafe void ovo(std.ot* a0, std.ot* a1) { ovo(a0); ofo((std._Iterator_base12*)a0, (std._Iterator_base12*)a1); ((int*)a0)[2] = ((int*)a1)[2]; }
    internal static unsafe void ovo(std.ot* a0, std.pa* a1, std.pc* a2) { ovo(a0); ((int*)a0)[0] = *(int*)a2; ((int*)a0)[2] = (int)a1; }
    internal static unsafe std.ow* oww(std.os* a0) { return oxn(a0->_Ptr); }
    internal static unsafe bool owx(std.os* a0, std.os* a1) { return a0->_Ptr == a1->_Ptr; }
    internal static unsafe void pah(std.os* a0) { ofp((std._Iterator_base12*)a0); }
    internal static unsafe void pap(std.pi* a0, std.pa** a1, std.pa** a2) { *(int*)a1 = *(int*)a2; }
    internal static unsafe void paz(std.pi* a0, std.ow* a1, std.pj* a2) { *(uint*)a1 = *(uint*)a2; }
    internal static unsafe void oyc(std.pb* a0, std.oz* a1) // _Tree_val(): an empty tree, its head node the nil sentinel
    {
        std.pa* head = ozi(1, null);
        head->_Left = head->_Parent = head->_Right = head;
        *oyf(head) = 1;
        *owv(head) = 1;
        ((int*)a0)[0] = 0;
        ((int*)a0)[1] = (int)head;
        ((int*)a0)[2] = 0;
    }
    internal static unsafe void owu(std.pb* a0) { ugp((std._Container_base12*)a0); } // ~_Tree_val
    internal static unsafe void owa(std.ov* a0) // ~_Tree: its nodes, then its head node
    {
        oxr(a0);
        delete((void*)((int*)a0)[1]);
        ((int*)a0)[1] = 0;
        owu((std.pb*)a0);
    }
    internal static unsafe void oxx(std.ov* a0, std.pa* a1) // erases the subtree without rebalancing
    {
        for (std.pa* p = a1; *owv(p) == 0; )
        {
            oxx(a0, p->_Right);
            std.pa* next = p->_Left;
            delete(p);
            p = next;
        }
    }
    internal static unsafe void oyb(std.ov* a0, std.ov* a1, int a2) // orphans a1's iterators on node a2 (0: on any node)
    {
        int* proxy = (int*)*(int*)a1;
        if (proxy == null) return;
        int head = ((int*)a1)[1];
        for (int** link = (int**)&proxy[1]; *link != null; )
        {
            int* it = *link;
            if (it[2] == head || (a2 != 0 && it[2] != a2)) link = (int**)&it[1];
            else { it[0] = 0; *(int*)link = it[1]; }
        }
    }

    // ATL.
    internal static unsafe void AtlTraceVA(uint a0, sbyte* a1, int a2, uint a3, uint a4, sbyte* a5, sbyte* a6)
    {
        // The text in a5 is written as it stands and a6 is never read, so no argument is formatted
        // into it, and a0, a3 and a4 filter nothing; ATL's trace formats its arguments and filters
        // by category and level.
        Trace.WriteLine((a1 == null ? "" : new string(a1)) + "(" + a2 + "): " + (a5 == null ? "" : new string(a5)));
    }
    /// <summary>
    /// Does nothing, where Win32 frees the resources the critical section holds.
    /// </summary>
    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* a0) { }
    internal static void pih(int a0) { throw new COMException("ATL: HRESULT 0x" + a0.ToString("X8"), a0); } // AtlThrow
    internal static unsafe void pjz(ATL.CHandle* a0, void* a1) { a0->_Handle = a1; }
    internal static unsafe void pki(ATL.CRegKey* a0, HKEY__* a1) { a0->m_hKey = a1; }
    static readonly Dictionary<IntPtr, int> s_comReferences = new Dictionary<IntPtr, int>();
    /// <summary>
    /// Only this table's count changes: the object's own AddRef is never called, and Release below
    /// never calls the object's Release either, so no object is freed through these helpers.
    /// </summary>
    static unsafe void AddRef(IUnknown* p) { if (p != null) lock (s_comReferences) { int n; s_comReferences.TryGetValue((IntPtr)p, out n); s_comReferences[(IntPtr)p] = n + 1; } }
    static unsafe void Release(IUnknown* p)
    {
        if (p == null) return;
        lock (s_comReferences)
        {
            int n;
            if (s_comReferences.TryGetValue((IntPtr)p, out n) && n > 1) s_comReferences[(IntPtr)p] = n - 1;
            else s_comReferences.Remove((IntPtr)p);
        }
    }
    internal static unsafe void pkk(ATL.sz* a0, IUnknown* a1) // CComPtr = p
    {
        IUnknown* old = ((ATL.ro*)a0)->_Obj;
        AddRef(a1);
        ((ATL.ro*)a0)->_Obj = a1;
        Release(old);
    }
    internal static unsafe void pkn(ATL.ta* a0) { IUnknown* p = ((ATL.ro*)a0)->_Obj; ((ATL.ro*)a0)->_Obj = null; Release(p); }
    internal static unsafe void pkp(ATL.ta* a0, IUnknown* a1) { ((ATL.ro*)a0)->_Obj = a1; AddRef(a1); }
    internal static unsafe void pkq(uh* a0) { AddRef(a0->p); }
    internal static unsafe void pkr(uh* a0) { Release(a0->p); }
    internal static unsafe char* SysAllocStringByteLen(sbyte* a0, uint a1)
    {
        byte* p = (byte*)NativeArena.Alloc((int)a1 + 6);
        *(uint*)p = a1;
        if (a0 != null) Buffer.MemoryCopy(a0, p + 4, a1, a1);
        return (char*)(p + 4);
    }
    internal static unsafe uint SysStringByteLen(char* a0) { return a0 == null ? 0 : *(uint*)((byte*)a0 - 4); }
    internal static unsafe int VariantCopy(tagVARIANT* a0, tagVARIANT* a1) // a BSTR (VT_BSTR, 8) is copied, the rest by value
    {
        *a0 = *a1;
        // Only VT_BSTR gets a fresh copy, and the result is always 0; OLE's VariantCopy also
        // clears the old destination, AddRefs interface pointers and copies arrays, none of which
        // happens here.
        if (*(ushort*)a1 == 8)
        {
            char* s = (char*)*(int*)((byte*)a1 + 8);
            *(int*)((byte*)a0 + 8) = s == null ? 0 : (int)SysAllocStringByteLen((sbyte*)s, SysStringByteLen(s));
        }
        return 0;
    }
}
