using System;
using std;

// Stand-ins for the C++ library (STL) and ATL COM-pointer members that 025's files call under their own names:
// allocator construct/destroy, uninitialized copy and fill, iterator bookkeeping (the checked-iterator links,
// which a release build does not keep), vector capacity; COM pointers as the plain pointers they hold (there is no
// COM object here to count references on), handles and registry keys as the values they take.
internal unsafe partial class Module1
{
    private const int PointSize = 28;   // sizeof(CmxPolygon::PointPositionInfo)

    // Allocators: construct a copy in place, destroy (nothing to free for these element types).
    internal static void atps(lv* al, _Container_proxy* p) { }
    internal static void atpr(lv* al, _Container_proxy* p, _Container_proxy* value) { *(long*)p = *(long*)value; }
    internal static _Container_proxy* atqt(_Container_proxy* value) { return value; }
    internal static void atrf(md* al, kr** p, kr** value) { *p = *value; }
    internal static s_QS_MoreInfoAutoStartControl** atqr(s_QS_MoreInfoAutoStartControl** value) { return value; }
    internal static void atrh(md* al, s_QS_MoreInfoAutoStartControl** p, s_QS_MoreInfoAutoStartControl** value) { *p = *value; }
    internal static void bkba(bmd* al, CmxPolygon.PointPositionInfo* p, CmxPolygon.PointPositionInfo* value) { memmove(p, value, PointSize); }
    internal static void bkbj(bmd* al, CmxPolygon.PointPositionInfo* p, CmxPolygon.PointPositionInfo* value) { memmove(p, value, PointSize); }
    internal static void bkdi(bmd* al, CmxPolygon.PointPositionInfo* p, CmxPolygon.PointPositionInfo* value) { memmove(p, value, PointSize); }
    internal static void bkbl(bmj* al, HRGN__** p, HRGN__** value) { *p = *value; }

    // Iterators: the base's links (proxy, next) start empty and are copied; ranges are compatible.
    internal static void athx(_Iterator_base12* it) { *(long*)it = 0; }
    internal static void athx(_Iterator_base12* it, _Iterator_base12* other) { *(long*)it = *(long*)other; }
    internal static void athz(_Iterator_base12* it) { *(long*)it = 0; }
    internal static void bkbf(blv* it) { memset(it, 0, 12u); }
    internal static void bkcw(blv* it) { memset(it, 0, 12u); }
    internal static void bjqd(blw* it, blw* other) { memmove(it, other, 12u); }
    internal static void bjyd(bmy* it, bmy* right) { }
    internal static void bkbg(blw* it, blw* right) { }
    internal static blp* bjsa(blp* it) { return it; }

    /// <summary>Moves the iterator (a pointer to 4-byte elements at +8) by the offset.</summary>
    internal static blu* bjsc(blu* it, int off)
    {
        *(int*)((byte*)it + 8) += off * 4;
        return it;
    }

    // Vector (first at +8, last at +12, end of storage at +16): capacity and maximum size.
    internal static uint bjwy(bmt* v) { return (uint)(*(int*)((byte*)v + 16) - *(int*)((byte*)v + 8)) >> 2; }
    internal static uint bjxa(bmt* v) { return 1073741823u; }

    // Uninitialized copy, fill, and copies of ranges.
    internal static CmxPolygon.PointPositionInfo* bkbv(CmxPolygon.PointPositionInfo* first, CmxPolygon.PointPositionInfo* last, CmxPolygon.PointPositionInfo* dest, bmg* al, CmxPolygon.PointPositionInfo* hint, _Nonscalar_ptr_iterator_tag tag)
    {
        uint n = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, n);
        return (CmxPolygon.PointPositionInfo*)((byte*)dest + n);
    }

    internal static HRGN__** bkbz(HRGN__** first, HRGN__** last, HRGN__** dest, bmm* al, HRGN__** hint, _Scalar_ptr_iterator_tag tag)
    {
        uint n = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, n);
        return (HRGN__**)((byte*)dest + n);
    }

    internal static uint* bkca(uint* first, uint* last, uint* dest, bnc* al, uint* hint, _Scalar_ptr_iterator_tag tag)
    {
        uint n = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, n);
        return (uint*)((byte*)dest + n);
    }

    internal static void bkar(CmxPolygon.PointPositionInfo* first, uint count, CmxPolygon.PointPositionInfo* value, bmg* al, CmxPolygon.PointPositionInfo* hint, _Nonscalar_ptr_iterator_tag tag)
    {
        for (uint i = 0; i < count; i++) memmove((byte*)first + i * PointSize, value, PointSize);
    }

    /// <summary>Copies [first, last) forward to dest; answers the end of the copy.</summary>
    internal static CmxPolygon.PointPositionInfo* bjyn(CmxPolygon.PointPositionInfo* first, CmxPolygon.PointPositionInfo* last, CmxPolygon.PointPositionInfo* dest, _Nonscalar_ptr_iterator_tag tag)
    {
        uint n = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, n);
        return (CmxPolygon.PointPositionInfo*)((byte*)dest + n);
    }

    /// <summary>Copies [first, last) backward so that it ends at dest; answers the start of the copy.</summary>
    internal static CmxPolygon.PointPositionInfo* bjyz(CmxPolygon.PointPositionInfo* first, CmxPolygon.PointPositionInfo* last, CmxPolygon.PointPositionInfo* dest, _Nonscalar_ptr_iterator_tag tag)
    {
        uint n = (uint)((byte*)last - (byte*)first);
        memmove((byte*)dest - n, first, n);
        return (CmxPolygon.PointPositionInfo*)((byte*)dest - n);
    }

    internal static void bkdh(HRGN__** left, HRGN__** right) { HRGN__* t = *left; *left = *right; *right = t; }

    // ATL: COM pointers, handles, registry keys, variants.
    internal static void audm(ATL.vo* p, int lp) { *(int*)p = lp; }
    internal static void audo(ATL.ue* p, int lp) { *(int*)p = lp; }
    internal static void audp(ATL.vp* p) { *(int*)p = 0; }
    internal static void audr(ATL.vp* p, IUnknown* lp) { *(int*)p = (int)lp; }
    internal static void auds(wv* p) { }
    internal static void audt(wv* p) { *(int*)p = 0; }
    internal static void audb(ATL.CHandle* h, void* handle) { *(int*)h = (int)handle; }
    internal static void audk(ATL.CRegKey* key, HKEY__* hKey) { *(int*)key = (int)hKey; }
    internal static int aucy(ATL.CComVariant* v, tagVARIANT* src) { return VariantCopy((tagVARIANT*)v, src); }
    internal static void aucz(ATL.CComVariant* v, tagVARIANT* src) { VariantCopy((tagVARIANT*)v, src); } // TEMP: ComVariant_InternalCopy once Module1.2 builds

    // ATL OLE DB consumer: the interface pointers the objects hold.
    internal static void CDBPropSet_Copy(ATL.CDBPropSet* dst, ATL.CDBPropSet* src) { memmove(dst, src, 16u); }
    internal static void CDBPropIDSet_Copy(ATL.CDBPropIDSet* dst, ATL.CDBPropIDSet* src) { memmove(dst, src, 16u); }
    internal static void CDBSessionClearInterface(ATL.InterfacePointer* p) { *(int*)p = 0; }
    internal static void CDBCreateCommandClearInterface(ATL.InterfacePointer* p) { *(int*)p = 0; }
    internal static void CCommonDataSourceCopyLater(ATL.CommonDataSource* dst, ATL.CommonDataSource* src) { *(int*)dst = *(int*)src; }
    internal static void CDBCreateCommandCopyLater(ATL.SessionPointer* dst, ATL.SessionPointer* src) { *(int*)dst = *(int*)src; }
    internal static void CDBSessionDefault(ATL.SessionPointer* p) { *(int*)p = 0; }
    internal static void CCommonDataSourceDefault(ATL.CommonDataSource* p) { *(int*)p = 0; }
    internal static void CCommonDbInitializeSetClose(ATL.DbInitializeSet* p) { *(int*)p = 0; }
}
