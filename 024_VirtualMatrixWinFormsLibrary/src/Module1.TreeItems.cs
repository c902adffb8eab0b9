/*
 * Reads and writes fields of native tree items, sites, cluster devices, devices, maps, text items,
 * groups and nuclei by reinterpreting each pointer at a fixed byte offset, so every offset must
 * match the layout of the structure the caller passes. It also holds the list, iterator and
 * allocator helpers behind a site list and a tree-item list; most of them cast down through
 * several pointer types to a small set of external routines. A string-replace routine edits a
 * string buffer in place, and the GC-root helpers keep a managed PTZ-information object reachable
 * from native memory through a GCHandle.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Returns the whole status word at offset 96, while HasDataStatus below tests only the bits of
    /// one mask against the same word.
    /// </summary>
    internal unsafe static int GetDataStatus(CxTreeItem* item)
    {
        return *(int*)((byte*)item + 96);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasDataStatus(CxTreeItem* item, CxTreeItem.eDataStatusMask nMask)
    {
        // True when any bit of the mask is set. For example, a status of 0b0110 with mask 0b0100
        // gives true, and with mask 0b1000 gives false.
        return (*(int*)((byte*)item + 96) & (int)nMask) != 0;
    }

    internal unsafe static void SetItemRect(CxTreeItem* item, int x0, int y0, int x1, int y1)
    {
    }

    internal unsafe static ushort GetIdOfLinkedItems(CxTreeItem* item)
    {
        // The 16-bit linked-items id sits at offset 94, just before the status int at 96, so only
        // two bytes are read or written here.
        return *(ushort*)((byte*)item + 94);
    }

    internal unsafe static void SetIdOfLinkedItems(CxTreeItem* item, ushort nIdOfLinkedItems)
    {
        *(ushort*)((byte*)item + 94) = nIdOfLinkedItems;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsItemCursorReset(ve* cursor)
    {
        // An item cursor with position -1 at offset 8 counts as reset, meaning it is not yet on
        // any element.
        return *(int*)((byte*)cursor + 8) == -1;
    }

    internal unsafe static void DestroyStringIterator(std.fa* iterator)
    {
        // Casts to the base iterator type, because lzx takes the std.fb form of the iterator.
        lzx((std.fb*)iterator);
    }

    internal unsafe static std.fa* ConstructStringIterator(std.fa* iterator, sbyte* _Parg, std._Container_base12* _Pstring)
    {
        // Hands the character pointer and its owning string to lzw, then returns the same iterator
        // so the call can be chained.
        lzw((std.fb*)iterator, _Parg, _Pstring);
        return iterator;
    }

    internal unsafe static std.fe* ConstructIterator(std.fe* iterator)
    {
        lxb((std._Iterator_base12*)iterator);
        return iterator;
    }

    internal unsafe static int StringIteratorDistance(std.fb* iterator, std.fb* _Right)
    {
        // qac receives both iterators before their offsets are compared. The distance is the left
        // position minus the right position, both read at offset 8, so positions 7 and 3 give 4.
        qac(iterator, _Right);
        return *(int*)((byte*)iterator + 8) - *(int*)((byte*)_Right + 8);
    }

    internal unsafe static void ReleaseItemCursor(ve* cursor)
    {
        // Only the int at offset 4 of the cursor is passed to qbg. The cursor memory itself stays
        // untouched here.
        qbg(*(int*)((byte*)cursor + 4));
    }

    internal unsafe static void ReleaseRootCursor(vf* cursor)
    {
        qbj(*(int*)((byte*)cursor + 4));
    }

    internal unsafe static std.ct* ForwardString(std.ct* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsItemCursorAtLast(ve* cursor)
    {
        // The position at offset 8 is compared with the count at offset 12. Position 4 with count
        // 5 gives true, and a reset cursor (-1) is at last only when the count is 0.
        return *(int*)((byte*)cursor + 8) + 1 == *(int*)((byte*)cursor + 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRootCursorReset(vf* cursor)
    {
        return *(int*)((byte*)cursor + 8) == -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRootCursorAtLast(vf* cursor)
    {
        return *(int*)((byte*)cursor + 8) + 1 == *(int*)((byte*)cursor + 12);
    }

    internal unsafe static sbyte* StringIteratorPointer(std.fa* iterator)
    {
        // Returns whatever character pointer qbb yields for the iterator, viewed through its
        // std.fb base.
        return qbb((std.fb*)iterator);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorEquals(std.fb* iterator, std.fb* _Right)
    {
        qac(iterator, _Right);
        // Two iterators are equal when their offset-8 positions match, after qac has been given
        // both of them.
        return *(int*)((byte*)iterator + 8) == *(int*)((byte*)_Right + 8);
    }

    internal unsafe static std.ct* ReplaceString(std.ct* text, uint _Off, uint _N0, std.ct* _Right, uint _Roff, uint _Count)
    {
        // Size is read from offset 20. Both offsets are checked first: if _Off is past the end of
        // text, or _Roff is past the end of _Right as reported by lyz, lzi is called with text.
        uint size = *(uint*)((byte*)text + 20);
        if (size < _Off || lyz(_Right) < _Roff)
        {
            lzi(text);
        }
        // Clamps the replaced length to what remains after _Off. For example, size 10, _Off 8, _N0
        // 5 becomes _N0 2.
        if (size - _Off < _N0)
        {
            _N0 = size - _Off;
        }
        // Clamps the inserted count to what _Right holds after _Roff.
        uint available = lyz(_Right) - _Roff;
        if (available < _Count)
        {
            _Count = available;
        }
        // Calls lzq when the resulting size (size - _N0 + _Count) would reach uint.MaxValue.
        if (uint.MaxValue - _Count <= size - _N0)
        {
            lzq(text);
        }
        // tailCount is the number of characters after the replaced range that must slide. For
        // example, size 10, _Off 2, _N0 3 leaves 5, and with _Count 5 newSize is 12.
        uint tailCount = size - _N0 - _Off;
        uint newSize = size + _Count - _N0;
        // lzo is called only when the string grows. A shrinking or same-size replace works in the
        // existing buffer.
        if (size < newSize)
        {
            lzo(text, newSize, false);
        }

        sbyte* buffer = spv((std.er*)text);
        // With distinct strings, the tail moves first to open or close the gap, then lww copies
        // _Count bytes from _Right. In the example, 5 bytes move from buffer+5 to buffer+7, then 5
        // bytes land at buffer+2.
        if (text != _Right)
        {
            lwx(buffer + _Off + _Count, buffer + _Off + _N0, tailCount);
            lww(buffer + _Off, lzf((std.er*)_Right) + _Roff, _Count);
        }
        else if (_Count <= _N0)
        {
            lwx(buffer + _Off, buffer + _Roff, _Count);
            lwx(buffer + _Off + _Count, buffer + _Off + _N0, tailCount);
        }
        else if (_Roff <= _Off)
        {
            lwx(buffer + _Off + _Count, buffer + _Off + _N0, tailCount);
            lwx(buffer + _Off, buffer + _Roff, _Count);
        }
        else if (_Off + _N0 <= _Roff)
        {
            lwx(buffer + _Off + _Count, buffer + _Off + _N0, tailCount);
            lwx(buffer + _Off, buffer + (_Roff + _Count - _N0), _Count);
        }
        else
        {
            lwx(buffer + _Off, buffer + _Roff, _N0);
            lwx(buffer + _Off + _Count, buffer + _Off + _N0, tailCount);
            lwx(buffer + _Off + _N0, buffer + _Roff + _Count, _Count - _N0);
        }
        // newSize is handed to lzh after all moves, so the final size is recorded only once the
        // buffer contents are in place.
        lzh(text, newSize);
        return text;
    }

    /// <summary>
    /// Allocates one block of 4 + uiCount*4 bytes, stores uiCount in its first 4 bytes and returns
    /// a pointer just past that header. For example, 3 items take 16 bytes and the caller sees the
    /// slot at offset 4.
    /// </summary>
    internal unsafe static CxTreeItem** AllocTreeItemArray(uint uiCount, sbyte* szDesc)
    {
        sbyte* block = (sbyte*)QSSYS_RawAllocBasic(4u + uiCount * 4u, szDesc);
        sbyte* items = block + 4;
        for (uint index = 0u; index < uiCount; index++)
        {
            // Each 4-byte slot is passed to @new(4u, slot) before the count header is written.
            @new(4u, (void*)(items + index * 4u));
        }
        *(int*)block = (int)uiCount;
        return (CxTreeItem**)items;
    }

    internal unsafe static int* AllocIntArray(uint uiCount, sbyte* szDesc)
    {
        // Same layout as AllocTreeItemArray: a 4-byte count header followed by uiCount int slots,
        // with the returned pointer skipping the header.
        sbyte* block = (sbyte*)QSSYS_RawAllocBasic(4u + uiCount * 4u, szDesc);
        sbyte* items = block + 4;
        for (uint index = 0u; index < uiCount; index++)
        {
            @new(4u, (void*)(items + index * 4u));
        }
        *(int*)block = (int)uiCount;
        return (int*)items;
    }

    internal unsafe static byte* GetSiteIdBytes(CqxSiteItem* site)
    {
        return (byte*)site + 1180;
    }

    internal unsafe static uint GetSiteFlags(CqxSiteItem* site)
    {
        // The flags are a single byte at offset 1484, widened to uint. SetSiteFlags writes the
        // same byte.
        return *((byte*)site + 1484);
    }

    internal unsafe static s_QS_SiteInfo* GetSiteInfo(CqxNucleusItem* nucleus)
    {
        return (s_QS_SiteInfo*)((byte*)nucleus + 132);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsOwnSite(CqxSiteItem* site)
    {
        // A site is its own only when the 16 bytes obtained through pgh and nic on the embedded
        // object at offset 104 match the 16 id bytes at offset 1180, and bit value 8 of the site
        // flags is set.
        return memcmp((void*)nic(pgh((CqSite*)((byte*)site + 104))), (void*)GetSiteIdBytes(site), 16u) == 0
            && (GetSiteFlags(site) & 8u) != 0u;
    }

    internal unsafe static void SetSiteOptions(CqxSiteItem* site, int lFlags)
    {
        *(int*)((byte*)site + 1800) = lFlags;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSameSite(CqxSiteItem* site, e_QS_SiteType SiteType, s_QS_SiteID* pSiteID)
    {
        // Needs both a matching id from QSR_IsSiteIDEqual and an equal site type. A matching id
        // with a different type returns false.
        return QSR_IsSiteIDEqual(mdy(site), pSiteID) != 0 && mdx(site) == SiteType;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsUnique(CqxClusterDeviceItem* device)
    {
        // The unique flag is one byte at offset 192. Any non-zero byte reads as true.
        return *((byte*)device + 192) != 0;
    }

    internal unsafe static void SetUnique(CqxClusterDeviceItem* device, [MarshalAs(UnmanagedType.U1)] bool bUnique)
    {
        *(bool*)((byte*)device + 192) = bUnique;
    }

    internal unsafe static CqxClusterDeviceItem.ETxConnectionStatus GetTxConnectionStatus(CqxClusterDeviceItem* device)
    {
        return (CqxClusterDeviceItem.ETxConnectionStatus)(*(int*)((byte*)device + 228));
    }

    internal unsafe static void SetTxConnectionStatus(CqxClusterDeviceItem* device, CqxClusterDeviceItem.ETxConnectionStatus status)
    {
        *(int*)((byte*)device + 228) = (int)status;
    }

    internal unsafe static void SetDisplayName(CqxClusterDeviceItem* device, std.ct* str)
    {
        // The display name lives as an embedded string at offset 196 and is assigned through oiv,
        // not replaced by pointer.
        oiv((std.ct*)((byte*)device + 196), str);
    }

    internal unsafe static int GetOrder(CqxClusterDeviceItem* device)
    {
        return *(int*)((byte*)device + 224);
    }

    internal unsafe static void SetOrder(CqxClusterDeviceItem* device, int iOrder)
    {
        *(int*)((byte*)device + 224) = iOrder;
    }

    /// <summary>
    /// Storage order is x0, x1, y0, y1 at offsets 232, 236, 240 and 244, which differs from the
    /// parameter order. GetClusterRect reads back the same layout.
    /// </summary>
    internal unsafe static void SetClusterRect(CqxClusterDeviceItem* device, int x0, int y0, int x1, int y1)
    {
        *(int*)((byte*)device + 232) = x0;
        *(int*)((byte*)device + 236) = x1;
        *(int*)((byte*)device + 240) = y0;
        *(int*)((byte*)device + 244) = y1;
    }

    /// <summary>
    /// The outputs are typed uint but written as raw ints, so a negative stored coordinate comes
    /// back as a large unsigned value, for example -1 as 4294967295.
    /// </summary>
    internal unsafe static void GetClusterRect(CqxClusterDeviceItem* device, uint* x0, uint* y0, uint* x1, uint* y1)
    {
        *(int*)x0 = *(int*)((byte*)device + 232);
        *(int*)x1 = *(int*)((byte*)device + 236);
        *(int*)y0 = *(int*)((byte*)device + 240);
        *(int*)y1 = *(int*)((byte*)device + 244);
    }

    internal unsafe static void SetAngle(CqxClusterDeviceItem* device, int nAngle)
    {
        *(int*)((byte*)device + 248) = nAngle;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsDeviceTypeOne(CqxDeviceItem* device)
    {
        // True only when the int at offset 180 equals exactly 1.
        return 1 == *(int*)((byte*)device + 180);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsConnected(CqxDeviceItem* device)
    {
        // Connected is stored as an int flag at offset 164. SetConnected writes 1 or 0, and any
        // non-zero value reads as true.
        return *(int*)((byte*)device + 164) != 0;
    }

    internal unsafe static void SetConnected(CqxDeviceItem* device, [MarshalAs(UnmanagedType.U1)] bool bConnected)
    {
        *(int*)((byte*)device + 164) = bConnected ? 1 : 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsConnectedAndActive(CqxDeviceItem* device)
    {
        // Requires the connected flag and an activity state of exactly 4 at offset 156, the same
        // field that SetActivityState writes.
        return *(int*)((byte*)device + 164) != 0 && *(int*)((byte*)device + 156) == 4;
    }

    internal unsafe static void SetActivityState(CqxDeviceItem* device, e_QS_ActivityState eActivityState)
    {
        *(int*)((byte*)device + 156) = (int)eActivityState;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPtz(CqxDeviceItem* device)
    {
        return *(int*)((byte*)device + 168) != 0;
    }

    internal unsafe static void SetPtz(CqxDeviceItem* device, [MarshalAs(UnmanagedType.U1)] bool bIsPtz)
    {
        *(int*)((byte*)device + 168) = bIsPtz ? 1 : 0;
    }

    internal unsafe static void OnGetListOfClustersInCollection(CqCluster* cluster, e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfClustersInCollection* pMoreInfo)
    {
    }

    internal unsafe static CqRecorder* GetClusterRecorder(CqCluster* cluster)
    {
        // Returns the recorder pointer stored at offset 4 of the cluster. It does not copy the
        // recorder.
        return *(CqRecorder**)((byte*)cluster + 4);
    }

    internal unsafe static s_QS_ClusterID* GetGroupClusterId(CqxGroupItem* group)
    {
        // Returns an address inside the group, so the id stays owned by the group and lives only
        // as long as it does.
        return (s_QS_ClusterID*)((byte*)group + 152);
    }

    internal unsafe static s_QS_ClusterCollectionID* GetGroupCollectionId(CqxGroupItem* group)
    {
        return (s_QS_ClusterCollectionID*)((byte*)group + 168);
    }

    internal unsafe static CqRecorder* GetNucleusRecorder(CqNucleus* nucleus)
    {
        return *(CqRecorder**)((byte*)nucleus + 12);
    }

    internal unsafe static s_QS_LicenseInfo* GetLicenseInfo(CqxNucleusItem* nucleus)
    {
        // Only the pointer at offset 424 is stored and returned. SetLicenseInfo does not copy the
        // pointed-to info.
        return *(s_QS_LicenseInfo**)((byte*)nucleus + 424);
    }

    internal unsafe static void SetLicenseInfo(CqxNucleusItem* nucleus, s_QS_LicenseInfo* pInfo)
    {
        *(s_QS_LicenseInfo**)((byte*)nucleus + 424) = pInfo;
    }

    internal unsafe static void OnGetConductorPortsForTx(CqxNucleusItem* nucleus, e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
    }

    internal unsafe static void OnGetListOfConnections(CqxNucleusItem* nucleus, e_CQ_RESULT result, s_QS_MoreInfoGetListOfConnections* pMoreInfo)
    {
    }

    internal unsafe static void OnGetRecordingSite(CqxNucleusItem* nucleus, e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
    }

    internal unsafe static void OnGetDeviceAdditionalData(CqxNucleusItem* nucleus, e_CQ_RESULT result, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {
    }

    internal unsafe static void SetSiteFlags(CqxSiteItem* site, byte lFlags)
    {
        *((byte*)site + 1484) = lFlags;
    }

    internal unsafe static ulong GetSiteLongValue(CqxSiteItem* site)
    {
        return (ulong)(*(long*)((byte*)site + 1784));
    }

    internal unsafe static std.vh* SiteListEnd(std.og* list, std.vh* result)
    {
        // The end iterator wraps the node pointer held at offset 4 of the list together with the
        // list itself.
        ConstructSiteListIterator(result, *(std.pf**)((byte*)list + 4), (std.pe*)list);
        return result;
    }

    internal unsafe static std.vh* ConstructSiteListIterator(std.vh* iterator, std.pf* _Pnode, std.pe* _Plist)
    {
        ConstructSiteListConstIterator((std.vg*)iterator, _Pnode, _Plist);
        return iterator;
    }

    internal unsafe static std.vg* ConstructSiteListConstIterator(std.vg* iterator, std.pf* _Pnode, std.pe* _Plist)
    {
        *(std.pf**)iterator = _Pnode;
        mna((std._Iterator_base0*)iterator, (void*)_Plist);
        return iterator;
    }

    internal unsafe static CqxSiteItem** ForwardSitePointer(CqxSiteItem** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.pf* SiteListIteratorNode(std.vg* iterator)
    {
        return *(std.pf**)iterator;
    }

    internal unsafe static uint SiteListMaxSize(std.po* list)
    {
        // Passes down through SiteAllocatorMaxSize to SiteAllocatorMaxCount, which returns a fixed
        // count and ignores the allocator.
        return SiteAllocatorMaxSize((std.ps*)list);
    }

    internal unsafe static uint SiteAllocatorMaxSize(std.ps* _Al)
    {
        return SiteAllocatorMaxCount(_Al);
    }

    internal unsafe static uint SiteAllocatorMaxCount(std.ps* allocator)
    {
        return 357913941u;
    }

    internal unsafe static CqxSiteItem** MoveSitePointer(CqxSiteItem** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void ConstructSiteValue(std.po* list, CqxSiteItem** _Ptr, CqxSiteItem** _V0)
    {
        // The copy path goes through qjh, and ConstructSiteValueMoved routes the same pointer
        // through qji instead. Both pass the pointer argument on unchanged.
        AllocatorConstructSite((std.ps*)list, _Ptr, ForwardSitePointer(_V0));
    }

    internal unsafe static void ConstructSiteValueMoved(std.po* list, CqxSiteItem** _Ptr, CqxSiteItem** _V0)
    {
        AllocatorConstructSiteMoved((std.ps*)list, _Ptr, MoveSitePointer(_V0));
    }

    internal unsafe static void AllocatorConstructSite(std.ps* _Al, CqxSiteItem** _Ptr, CqxSiteItem** _V0)
    {
        qjh(_Al, _Ptr, ForwardSitePointer(_V0));
    }

    internal unsafe static void AllocatorConstructSiteMoved(std.ps* _Al, CqxSiteItem** _Ptr, CqxSiteItem** _V0)
    {
        qji(_Al, _Ptr, MoveSitePointer(_V0));
    }

    internal unsafe static s_QS_Ptz* GetPtzData(CqPTZ* ptz)
    {
        // Returns the PTZ data pointer held at offset 16 of the PTZ object.
        return *(s_QS_Ptz**)((byte*)ptz + 16);
    }

    internal unsafe static void OnPtzResult(CqxPtz* ptz, e_CQ_RESULT eResult)
    {
    }

    internal unsafe static void OnPtzCompleted(CqxPtz* ptz, e_CQ_RESULT eResult)
    {
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static qc* ConstructGcRoot(qc* root)
    {
        // Allocates a normal GCHandle with no target and stores its IntPtr in the native root. A
        // target must be assigned elsewhere before GetGcRootTarget returns anything other than
        // null.
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)root = handle;
        return root;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void DestroyGcRoot(qc* root)
    {
        // Frees the handle and zeroes the slot. The handle must not be freed twice, and
        // GCHandle.FromIntPtr throws on the zeroed slot if the root is read after this.
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)root);
        handle.Free();
        *(IntPtr*)root = IntPtr.Zero;
    }

    [SecuritySafeCritical]
    internal unsafe static CqxPtz.IPtzInformation GetGcRootTarget(qc* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)root);
        // The cast throws InvalidCastException if the handle holds an object that is not an
        // IPtzInformation. An empty handle yields null.
        return (CqxPtz.IPtzInformation)handle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static CqxPtz.IPtzInformation GetGcRootTargetConst(qc* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)root);
        return (CqxPtz.IPtzInformation)handle.Target;
    }

    internal unsafe static s_QS_ClusterID* GetMapClusterId(CqxMapItem* map)
    {
        return (s_QS_ClusterID*)((byte*)map + 152);
    }

    internal unsafe static e_QS_MapBitmapType GetMapBitmapType(CqxMapItem* map)
    {
        return (e_QS_MapBitmapType)(*(int*)((byte*)map + 444));
    }

    internal unsafe static void SetMapBitmapType(CqxMapItem* map, e_QS_MapBitmapType eBitmapType)
    {
        *(int*)((byte*)map + 444) = (int)eBitmapType;
    }

    internal unsafe static sbyte* GetMapBitmapPath(CqxMapItem* map)
    {
        // Returns the in-place path buffer at offset 188. SetMapBitmapPath treats that buffer as
        // 256 bytes.
        return (sbyte*)((byte*)map + 188);
    }

    internal unsafe static void SetMapBitmapPath(CqxMapItem* map, sbyte* szNewPath)
    {
        // A null path clears all 256 bytes. Otherwise strncpy writes at most 255 bytes, so the
        // 256th byte of the field is not written by this call.
        if (szNewPath == null)
        {
            memset((void*)((byte*)map + 188), 0, 256u);
        }
        else
        {
            strncpy((sbyte*)((byte*)map + 188), szNewPath, 255u);
        }
    }

    internal unsafe static void SetChildPriority(CqxMapItem* map, uint nChildPriority)
    {
        *(int*)((byte*)map + 472) = (int)nChildPriority;
    }

    internal unsafe static uint GetChildPriority(CqxMapItem* map)
    {
        return (uint)(*(int*)((byte*)map + 472));
    }

    internal unsafe static int GetMapLinkState(CqxMapItem* map)
    {
        // Returns -1 when the int at offset 464 is -1. Otherwise it returns the low bit of the int
        // at offset 468, so 0x3 gives 1 and 0x2 gives 0.
        if (*(int*)((byte*)map + 464) == -1)
        {
            return -1;
        }
        return (*(int*)((byte*)map + 468) & 1) != 0 ? 1 : 0;
    }

    internal unsafe static s_QS_ClusterCollectionID* GetMapCollectionId(CqxMapItem* map)
    {
        return (s_QS_ClusterCollectionID*)((byte*)map + 168);
    }

    internal unsafe static s_QS_ClusterID* GetMapLinkedClusterId(CqxMapItem* map)
    {
        return (s_QS_ClusterID*)((byte*)map + 448);
    }

    internal unsafe static void SetText(CqxTextItem* textItem, std.ct* szText)
    {
        // Assigns into the string embedded at offset 108 through oiv, the same routine
        // SetDisplayName uses.
        oiv((std.ct*)((byte*)textItem + 108), szText);
    }

    internal unsafe static void SetDynamicText(CqxTextItem* textItem, [MarshalAs(UnmanagedType.U1)] bool bDynamicText)
    {
        *(bool*)((byte*)textItem + 136) = bDynamicText;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsDynamicText(CqxTextItem* textItem)
    {
        return *((byte*)textItem + 136) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringsEqual(std.ct* _Left, std.ct* _Right)
    {
        // Equality is a zero result from puu on the two strings.
        return puu(_Left, _Right) == 0;
    }

    internal unsafe static void OnTxDeviceMapChanged(CxTreeController* controller, CxTreeItem* pTreeItem, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo)
    {
    }

    internal unsafe static void OnTreeItemChanged(CxTreeController* controller, CxTreeItem* pItem)
    {
    }

    internal unsafe static void OnTreeItemResult(CxTreeController* controller, CxTreeItem* pItem, e_CQ_RESULT eResult)
    {
    }

    internal unsafe static void DestroyTreeListIterator(std.vk* iterator)
    {
        // Destruction descends through the const, unchecked and base iterator layers to lxd.
        DestroyTreeListConstIterator((std.vl*)iterator);
    }

    internal unsafe static std.vl* CopyTreeListConstIterator(std.vl* iterator, std.vl* source)
    {
        qni((std.vm*)iterator, (std.vm*)source);
        return iterator;
    }

    internal unsafe static void DestroyTreeListConstIterator(std.vl* iterator)
    {
        DestroyTreeListUncheckedIterator((std.vm*)iterator);
    }

    internal unsafe static std.vk* CopyTreeListIterator(std.vk* iterator, std.vk* source)
    {
        CopyTreeListConstIterator((std.vl*)iterator, (std.vl*)source);
        return iterator;
    }

    internal unsafe static void DestroyTreeListUncheckedIterator(std.vm* iterator)
    {
        DestroyTreeListIteratorBase((std.vn*)iterator);
    }

    internal unsafe static std.vn* CopyTreeListIteratorBase(std.vn* iterator, std.vn* source)
    {
        lxb((std._Iterator_base12*)iterator, (std._Iterator_base12*)source);
        return iterator;
    }

    internal unsafe static void DestroyTreeListIteratorBase(std.vn* iterator)
    {
        lxd((std._Iterator_base12*)iterator);
    }

    internal unsafe static void NotifyTreeItemEvent(CxTreeController* controller, CxTreeItem* pTreeItem, uint nEventData)
    {
        // Only the item and event data reach pyi. The controller argument is not used.
        pyi(pTreeItem, nEventData);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TreeListIteratorsDiffer(std.vl* iterator, std.vl* _Right)
    {
        return !qoh(iterator, _Right);
    }

    internal unsafe static void DestroyTreeListValue(std.vp* value)
    {
        qor((std.vs*)value);
    }

    internal unsafe static std.vj* TreeListEnd(std.vo* list, std.vj* result)
    {
        // Builds the end iterator from the list's node pointer at offset 4, the same pointer that
        // ClearTreeList treats as the head.
        TreeListIteratorFromNode(result, *(std.vq**)((byte*)list + 4), (std.vt*)list);
        return result;
    }

    internal unsafe static void TidyTreeList(std.vo* list)
    {
        ClearTreeList(list);
    }

    internal unsafe static std.vp* ConstructTreeListValue(std.vp* value, std.vr* _Al)
    {
        qoy((std.vs*)value, _Al);
        return value;
    }

    internal unsafe static std.vr* CopyTreeListAllocator(std.vr* allocator)
    {
        return allocator;
    }

    internal unsafe static std.vq** TreeListNextNode(std.vq* _Pnode)
    {
        // A tree-list node keeps its next pointer at offset 0, its previous pointer at 4 and its
        // CxTreeItem pointer at 8, as read by TreeListNodeValue.
        return (std.vq**)_Pnode;
    }

    internal unsafe static std.vq** TreeListPrevNode(std.vq* _Pnode)
    {
        return (std.vq**)((byte*)_Pnode + 4);
    }

    internal unsafe static std.vq* TreeListIteratorNode(std.vm* iterator)
    {
        return *(std.vq**)((byte*)iterator + 8);
    }

    internal unsafe static std.vk* ConstructTreeListIterator(std.vk* iterator, std.vq* _Pnode, std.vt* _Plist)
    {
        ConstructTreeListConstIterator((std.vl*)iterator, _Pnode, _Plist);
        return iterator;
    }

    internal unsafe static void DestroyTreeListContainer(std.vt* container)
    {
        sip((std._Container_base12*)container);
    }

    internal unsafe static void ClearTreeList(std.vo* list)
    {
        // The head is relinked to itself and the count at offset 8 is zeroed before any node is
        // released, so the list already reads as empty while the saved chain is walked.
        siq((std._Container_base12*)list);
        std.vq* head = *(std.vq**)((byte*)list + 4);
        std.vq* node = *TreeListNextNode(head);
        *TreeListNextNode(head) = head;
        *TreeListPrevNode(head) = head;
        *(int*)((byte*)list + 8) = 0;
        // Each node's successor is saved before qop receives the node, and the walk stops on
        // returning to the head. For an empty list the first node is the head, so qop is never
        // called.
        while (node != *(std.vq**)((byte*)list + 4))
        {
            std.vq* next = *TreeListNextNode(node);
            qop((std.vp*)list, node);
            node = next;
        }
    }

    internal unsafe static std.vu* GetTreeListAllocator(std.vs* value, std.vu* result)
    {
        CopyTreeListNodeAllocator(result);
        return result;
    }

    internal unsafe static void DeallocateTreeListNode(std.vu* allocator, std.vq* _Ptr, uint _Count)
    {
        AllocatorDeallocateNode((std.vw*)allocator, _Ptr, _Count);
    }

    internal unsafe static CxTreeItem** TreeListNodeValue(std.vq* _Pnode)
    {
        return (CxTreeItem**)((byte*)_Pnode + 8);
    }

    internal unsafe static std.vl* ConstructTreeListConstIterator(std.vl* iterator, std.vq* _Pnode, std.vt* _Plist)
    {
        qni((std.vm*)iterator, _Pnode, _Plist);
        return iterator;
    }

    internal unsafe static std.vj* TreeListIteratorFromNode(std.vj* iterator, std.vq* _Pnode, std.vt* _Plist)
    {
        AssignTreeListIterator((std.vi*)iterator, _Pnode, _Plist);
        return iterator;
    }

    internal unsafe static std.vq* BuyTreeListHead(std.vs* value)
    {
        return qpl(value, null, null);
    }

    internal unsafe static std.vu* CopyTreeListNodeAllocator(std.vu* allocator)
    {
        ConstructNodeAllocator((std.vw*)allocator);
        return allocator;
    }

    internal unsafe static void AllocatorDeallocateNode(std.vw* allocator, std.vq* _Ptr, uint count)
    {
        // The count is ignored: the whole block is passed to delete in one call.
        delete((void*)_Ptr);
    }

    internal unsafe static std.vi* AssignTreeListIterator(std.vi* iterator, std.vq* _Pnode, std.vt* _Plist)
    {
        *(std.vq**)iterator = _Pnode;
        mna((std._Iterator_base0*)iterator, (void*)_Plist);
        return iterator;
    }

    internal unsafe static std.vn* ConstructTreeListIteratorBase(std.vn* iterator)
    {
        lxb((std._Iterator_base12*)iterator);
        return iterator;
    }

    internal unsafe static std.vw* ConstructNodeAllocator(std.vw* allocator)
    {
        return allocator;
    }

    internal unsafe static std.vq* AllocateTreeListNodes(std.vu* allocator, uint _Count)
    {
        return AllocatorAllocateNodes((std.vw*)allocator, _Count);
    }

    internal unsafe static std.vq* AllocatorAllocateNodes(std.vw* allocator, uint _Count)
    {
        return AllocateNodes(_Count, null);
    }

    internal unsafe static std.vq** ForwardNodePointer(std.vq** _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyNodePointer(std.vu* allocator, std.vq** _Ptr)
    {
        AllocatorDestroyNodePointer((std.vw*)allocator, _Ptr);
    }

    internal unsafe static CxTreeItem** ForwardTreeItemPointer(CxTreeItem** _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyTreeItemPointer(std.vu* allocator, CxTreeItem** _Ptr)
    {
        AllocatorDestroyTreeItemPointer((std.vw*)allocator, _Ptr);
    }

    internal unsafe static void ConstructNodePointer(std.vu* allocator, std.vq** _Ptr, std.vq** _V0)
    {
        qqu((std.vw*)allocator, _Ptr, ForwardNodePointerArgument(_V0));
    }

    internal unsafe static std.vq* AllocateNodes(uint _Count, std.vq* hint)
    {
        void* memory = null;
        // A zero count returns null without calling sis.
        if (_Count != 0u)
        {
            // Counts above the fixed limit skip allocation, so memory stays null and sis is
            // called. At the limit, 357913941 * 12 is 4294967292, which still fits in uint.
            if (357913941u >= _Count)
            {
                memory = @new(_Count * 12u);
            }
            if (memory == null)
            {
                sis();
            }
        }
        return (std.vq*)memory;
    }

    internal unsafe static std.vq* IteratorNode(std.vi* iterator)
    {
        return *(std.vq**)iterator;
    }

    internal unsafe static uint TreeListMaxSize(std.vu* allocator)
    {
        return NodeAllocatorMaxSize((std.vw*)allocator);
    }

    internal unsafe static uint NodeAllocatorMaxSize(std.vw* _Al)
    {
        return NodeAllocatorMaxCount(_Al);
    }

    internal unsafe static uint NodeAllocatorMaxCount(std.vw* allocator)
    {
        // Returns the same fixed limit that AllocateNodes checks before multiplying by 12, and
        // ignores the allocator.
        return 357913941u;
    }

    internal unsafe static std.vk* RecheckTreeListIterator(std.vk* _Iter, std.vj _Right)
    {
        // Passes the iterator and the right-hand end iterator to qqv and returns its result.
        return qqv(_Iter, _Right);
    }

    internal unsafe static CxTreeItem** ForwardTreeItemPointerArgument(CxTreeItem** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void AllocatorDestroyNodePointer(std.vw* _Al, std.vq** _Ptr)
    {
        qrg(_Al, _Ptr);
    }

    internal unsafe static void AllocatorDestroyTreeItemPointer(std.vw* _Al, CxTreeItem** _Ptr)
    {
        qrh(_Al, _Ptr);
    }

    internal unsafe static std.vq** ForwardNodePointerArgument(std.vq** _Arg)
    {
        return _Arg;
    }
}
