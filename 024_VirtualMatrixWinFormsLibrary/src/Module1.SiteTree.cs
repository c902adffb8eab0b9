/*
 * Reads and writes fields of native objects at fixed byte offsets, and wraps container and
 * iterator routines used elsewhere in Module1. Most wrappers cast the same pointer down a chain
 * until a base routine such as lxc, lxb or lxd does the work, then return their first argument so
 * calls can be chained. The list helpers treat each std.wk node as 12 bytes: a link at offset 0, a
 * second link at offset 4 and a CxTreeItem pointer at offset 8, while the list keeps its head node
 * at offset 4 and its count at offset 8. A CqxSiteTree keeps a GCHandle to its
 * CqxSiteTree.ISiteTree at offset 628; qzy creates it, raa and rab read it and qzz frees it.
 * Offsets and the 32-bit reads of handles assume 4-byte pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Runs _V0 through qqt first, then hands allocator, target slot and the converted value to
    /// qri.
    /// </summary>
    internal static unsafe void qqu(std.vw* _Al, std.vq** _Ptr, std.vq** _V0) {
        qri(_Al, _Ptr, qqt(_V0));
    }
    /// <summary>
    /// Fills b from a: the int at offset 8 of a and the value mfe derives from a's iterator base go
    /// to qpe. It returns b so the caller can use the result directly.
    /// </summary>
    internal static unsafe std.vj* qqw(std.vk* a, std.vj* b) {
        qpe(b, *(int*)((nint)a + 8), (std.vt*)mfe((std._Iterator_base12*)a));
        std.vj* c = b;
        return c;
    }
    /// <summary>
    /// Treats the iterator as a std.vi and lets qra turn its stored position into a CxTreeItem
    /// pointer slot.
    /// </summary>
    internal static unsafe CxTreeItem** qqx(std.vj* a) {
        CxTreeItem** b = qra((std.vi*)a);
        return b;
    }
    /// <summary>
    /// Moves a in place through qrb and returns the same pointer, so the caller sees the updated
    /// position.
    /// </summary>
    internal static unsafe std.vj* qqy(std.vj* a) {
        qrb((std.vi*)a);
        std.vj* b = a;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qqz(std.vi* a, std.vi* _Right) {
        // Returns the negation of qrc: true only when the two position words differ.
        int c;
        if (!qrc(a, _Right)) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe CxTreeItem** qra(std.vi* a) {
        // The first 32-bit word of the iterator is its position, and qpd maps that position to the
        // slot holding the item pointer.
        CxTreeItem** b = qpd(*(int*)a);
        return b;
    }
    /// <summary>
    /// Replaces the stored position with the int found at the address qos returns for it. This
    /// follows one link; a is changed in place and returned.
    /// </summary>
    internal static unsafe std.vi* qrb(std.vi* a) {
        *(int*)a = *(int*)qos(*(int*)a);
        std.vi* b = a;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qrc(std.vi* a, std.vi* _Right) {
        int c;
        // Only the first 32-bit words are compared, so two iterators at the same position are
        // equal whatever their other fields hold.
        if (*(int*)a == *(int*)_Right) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe void qrf(std.vu* a, CxTreeItem** _Ptr, CxTreeItem** _V0) {
        // _V0 passes through qqp before qrj, which runs it through qqp again on the way to qrk.
        qrj((std.vw*)a, _Ptr, qqp(_V0));
    }
    internal static unsafe void qrg(std.vw* a, std.vq** _Ptr) {
    }
    internal static unsafe void qrh(std.vw* a, CxTreeItem** _Ptr) {
    }
    internal static unsafe void qrj(std.vw* _Al, CxTreeItem** _Ptr, CxTreeItem** _V0) {
        qrk(_Al, _Ptr, qqp(_V0));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qrt(CqxControlItem* a, s_QS_ControlSettings* pControlSettings) {
        // Compares the settings stored inside a at offset 108 with the caller's settings. a itself
        // only serves to locate them.
        bool b = qru(a, (s_QS_ControlSettings*)((nint)a + 108), pControlSettings);
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qru(CqxControlItem* a, s_QS_ControlSettings* pControlSettings1, s_QS_ControlSettings* pControlSettings2) {
        // A null on either side counts as a mismatch, never as equality.
        if (pControlSettings1 == null || pControlSettings2 == null) {
            return false;
        }
        // The strings at offset 8 must match byte for byte. Otherwise the settings differ,
        // whatever their type.
        if (strcmp((sbyte*)((nint)pControlSettings1 + 8), (sbyte*)((nint)pControlSettings2 + 8)) != 0) {
            return false;
        }
        // The int at offset 652 selects which fields take part in the comparison.
        int type1 = *(int*)((nint)pControlSettings1 + 652);
        int type2 = *(int*)((nint)pControlSettings2 + 652);
        // Types 0 and 1 are interchangeable: a type 0 setting and a type 1 setting compare equal
        // when their ints at 612 and at 628 both match.
        if ((type1 == 0 || type1 == 1) && (type2 == 0 || type2 == 1)) {
            return *(int*)((nint)pControlSettings1 + 612) == *(int*)((nint)pControlSettings2 + 612) && *(int*)((nint)pControlSettings1 + 628) == *(int*)((nint)pControlSettings2 + 628);
        }
        // For type 2 on both sides, the 16 bytes at 632 and the int at 648 must match.
        if (type1 == 2 && type2 == 2) {
            return memcmp((void*)((nint)pControlSettings1 + 632), (void*)((nint)pControlSettings2 + 632), 16u) == 0 && *(int*)((nint)pControlSettings1 + 648) == *(int*)((nint)pControlSettings2 + 648);
        }
        // For type 4 on both sides, only the int at 648 decides.
        if (type1 == 4 && type2 == 4) {
            return *(int*)((nint)pControlSettings1 + 648) == *(int*)((nint)pControlSettings2 + 648);
        }
        // Any other pair returns false, even for identical structs. This covers mixed pairs such
        // as 2 with 4, and types 3 or above 4.
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qrx(CqxControlItem* a) {
        bool b;
        // Reads the flag at offset 404 that qry writes, so it reports the last value set there.
        if (*(int*)((nint)a + 404) != 0) {
            b = true;
        } else {
            b = false;
        }
        bool c = b;
        return c;
    }
    internal static unsafe void qry(CqxControlItem* a, [MarshalAs(UnmanagedType.U1)] bool bActive) {
        int b;
        // The bool is stored as a full int of 1 or 0, which qrx tests against zero.
        if (bActive) {
            b = 1;
        } else {
            b = 0;
        }
        *(int*)((nint)a + 404) = b;
    }
    internal static unsafe CqDatabase.Status qsj(CqDatabase* a) {
        // The int at offset 16 is cast straight to the enum, so an out-of-range value passes
        // through unchanged.
        CqDatabase.Status b = (CqDatabase.Status)(*(int*)((nint)a + 16));
        return b;
    }
    internal static unsafe void qsk(CqDatabase* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo) {
    }
    internal static unsafe void qsl(CqDatabase* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qsm(CqDatabase* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qsn(CqDatabase* a, e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark) {
    }
    internal static unsafe void qso(CqDatabase* a, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields) {
    }
    internal static unsafe void qsp(CqDatabase* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qsq(CqDatabase* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qsr(CqDatabase* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qss(CqDatabase* a, e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible) {
    }
    internal static unsafe CqRecorder* qst(CqDatabase* a) {
        // The recorder pointer sits in the second word of the database object.
        CqRecorder* b = *(CqRecorder**)((nint)a + 4);
        return b;
    }
    internal static unsafe void qsv(CqxDbItem* a) {
    }
    internal static unsafe void qti(CqxDbItem* a, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo) {
    }
    /// <summary>
    /// Writes the flag as a single byte at offset 92 of the item.
    /// </summary>
    internal static unsafe void qut(CxTreeItem* a, [MarshalAs(UnmanagedType.U1)] bool bHighlighted) {
        *(bool*)((nint)a + 92) = bHighlighted;
    }
    internal static unsafe void quu(CqGettingStatus* a, e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus) {
    }
    internal static unsafe s_DebugEntity* quv(CqxSiteTree* a) {
        // Returns the debug entity pointer that qys stores at offset 308.
        s_DebugEntity* b = *(s_DebugEntity**)((nint)a + 308);
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool quw(CqxSiteTree* a, CxTreeItem* pRootItem, uint nGettingStatus, CqxSiteTree.ESelectionMode eSelectionMode) {
        bool b = false;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qux(CqxSiteTree* a) {
        bool b = false;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool quy(CqxSiteTree* a) {
        bool b = false;
        return b;
    }
    internal static unsafe void quz(CqxSiteTree* a, CxTreeItem* pParent) {
    }
    internal static unsafe void qva(CqxSiteTree* a, CxTreeItem* pItem, e_CQ_RESULT result) {
    }
    internal static unsafe void qvb(CqxSiteTree* a, CxTreeItem* pNewItem, CxTreeItem* pParent) {
    }
    internal static unsafe void qvc(CqxSiteTree* a, CxTreeItem* pItemToDelete, CxTreeItem* pParent) {
    }
    internal static unsafe void qvd(CqxSiteTree* a, CxTreeItem* pItemToDelete) {
    }
    internal static unsafe void qve(CqxSiteTree* a, e_CQ_RESULT result, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus) {
    }
    internal static unsafe void qvf(CqxSiteTree* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qvg(CqxSiteTree* a, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qvh(CqxSiteTree* a, CxTreeItem* pItem) {
    }
    internal static unsafe void qvi(CqxSiteTree* a, uint nGettingStatus) {
    }
    internal static unsafe void qvj(CqxSiteTree* a, s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus) {
    }
    internal static unsafe void qvk(CqxSiteTree* a, CxTreeItem* pItem, e_CQ_RESULT eResult) {
    }
    internal static unsafe void qvl(CqxSiteTree* a, s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus) {
    }
    internal static unsafe void qvm(CqxSiteTree* a, s_QS_MoreInfoControlStatus* pMoreInfo) {
    }
    internal static unsafe void qvn(CqxSiteTree* a, [MarshalAs(UnmanagedType.U1)] bool bNewWorkingCollection, s_QS_ClusterID* pClusterID, e_QS_WhatHappened eWhatHappened) {
    }
    internal static unsafe void qvo(CqxSiteTree* a, [MarshalAs(UnmanagedType.U1)] bool bReloadTree) {
    }
    internal static unsafe void qvp(CqxSiteTree* a, CxTreeItem* pItemToBeClosed) {
    }
    internal static unsafe void qvq(CqxSiteTree* a, CxTreeItem* pTreeItem, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo) {
    }
    internal static unsafe void qvr(CqxSiteTree* a, CxTreeItem* pItem, e_CQ_RESULT result) {
    }
    internal static unsafe s_QS_DeviceMap* qvs(CqxSiteItem* a) {
        // The device map pointer is at offset 1772 and the int that qvt returns is at 1800.
        s_QS_DeviceMap* b = *(s_QS_DeviceMap**)((nint)a + 1772);
        return b;
    }
    internal static unsafe int qvt(CqxSiteItem* a) {
        int b = *(int*)((nint)a + 1800);
        return b;
    }
    internal static unsafe void qvw(std.wc* a) {
        // Each level only recasts a, so the chain ends at lxd on the iterator base.
        qvx((std.wd*)a);
    }
    internal static unsafe void qvx(std.wd* a) {
        qvy((std.we*)a);
    }
    internal static unsafe void qvy(std.we* a) {
        qvz((std.wf*)a);
    }
    internal static unsafe void qvz(std.wf* a) {
        lxd((std._Iterator_base12*)a);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qwd(CqxSiteTree* a, CxTreeItem* pItem) {
        bool b;
        // A null item gives false. When no ISiteTree is held at offset 628 every item is accepted;
        // otherwise the held object decides through IsItemShouldAppearOnTree.
        if (pItem != null) {
            // raa and rab read the same handle: the first result is only tested, the second is
            // called.
            if (raa((li*)((nint)a + 628)) != null) {
                b = rab((li*)((nint)a + 628)).IsItemShouldAppearOnTree(pItem);
            } else {
                b = true;
            }
        } else {
            b = false;
        }
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qwf(CqxSiteTree* a, CxTreeItem.ItemType eItemType, CqxSiteTree.ItemTypeBehavior* pItemTypeBehavior) {
        bool b;
        // Only types 1 through 13 are accepted; 0, negatives and 14 or more return false and leave
        // the table untouched. Entries are 16 bytes from offset 28, so type 3 writes bytes 76 to
        // 88: two ints and then five single bytes, 13 bytes in all.
        if (0 < (int)eItemType && (int)eItemType < 14) {
            *(int*)((nint)a + 28 + (int)eItemType * 16) = *(int*)pItemTypeBehavior;
            *(int*)((nint)a + 28 + (int)eItemType * 16 + 4) = *(int*)((nint)pItemTypeBehavior + 4);
            *(byte*)((nint)a + 28 + (int)eItemType * 16 + 8) = *(byte*)((nint)pItemTypeBehavior + 8);
            *(byte*)((nint)a + 28 + (int)eItemType * 16 + 9) = *(byte*)((nint)pItemTypeBehavior + 9);
            *(byte*)((nint)a + 28 + (int)eItemType * 16 + 10) = *(byte*)((nint)pItemTypeBehavior + 10);
            *(byte*)((nint)a + 28 + (int)eItemType * 16 + 11) = *(byte*)((nint)pItemTypeBehavior + 11);
            *(byte*)((nint)a + 28 + (int)eItemType * 16 + 12) = *(byte*)((nint)pItemTypeBehavior + 12);
            b = true;
        } else {
            b = false;
        }
        return b;
    }
    internal static unsafe std.wc* qwl(std.wc* a, std.wc* A_0) {
        // Copies a down the cast chain: qwn lets qwo copy the iterator base through lxc, then
        // copies the int at offset 8.
        qwm((std.wd*)a, (std.wd*)A_0);
        std.wc* b = a;
        return b;
    }
    internal static unsafe std.wd* qwm(std.wd* a, std.wd* A_0) {
        qwn((std.we*)a, (std.we*)A_0);
        std.wd* b = a;
        return b;
    }
    internal static unsafe std.we* qwn(std.we* a, std.we* A_0) {
        qwo((std.wf*)a, (std.wf*)A_0);
        *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
        std.we* b = a;
        return b;
    }
    internal static unsafe std.wf* qwo(std.wf* a, std.wf* A_0) {
        lxc((std._Iterator_base12*)a, (std._Iterator_base12*)A_0);
        std.wf* b = a;
        return b;
    }
    internal static unsafe std.vk* qwu(std.vk* a, std.vk* A_0) {
        // Same copy chain for std.vk: qww copies the base through lxc and then the int at offset
        // 8.
        qwv((std.vl*)a, (std.vl*)A_0);
        std.vk* b = a;
        return b;
    }
    internal static unsafe std.vl* qwv(std.vl* a, std.vl* A_0) {
        qww((std.vm*)a, (std.vm*)A_0);
        std.vl* b = a;
        return b;
    }
    internal static unsafe std.vm* qww(std.vm* a, std.vm* A_0) {
        qwx((std.vn*)a, (std.vn*)A_0);
        *(int*)((nint)a + 8) = *(int*)((nint)A_0 + 8);
        std.vm* b = a;
        return b;
    }
    internal static unsafe std.vn* qwx(std.vn* a, std.vn* A_0) {
        lxc((std._Iterator_base12*)a, (std._Iterator_base12*)A_0);
        std.vn* b = a;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qxd(CxTreeItem* pTreeItem, int nItemDepth, int nContext, void* data) {
        // Ignores depth, context and data, calls pzr with the item as both first and third
        // argument, and returns true in every case.
        pzr(pTreeItem, 0u, pTreeItem);
        bool a = true;
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qxf(CqxSiteTree* a) {
        bool b;
        // Returns true when no item is held at offset 252 or when mcs, the count qyv uses as a
        // child count, is zero for it. The null test comes first, so mcs never sees a null.
        if (*(int*)((nint)a + 252) != 0 && mcs(*(CxTreeItem**)((nint)a + 252)) != 0) {
            b = false;
        } else {
            b = true;
        }
        return b;
    }
    internal static unsafe void qys(CqxSiteTree* a, sbyte* szLogDescriptor, s_DebugEntity* pDebugEntity) {
        // Copies the descriptor into the buffer inside a at offset 312, so the argument must be
        // null-terminated. It then stores the debug entity that quv reads back and sets the byte
        // at 568 to 1.
        strcpy((sbyte*)((nint)a + 312), szLogDescriptor);
        *(s_DebugEntity**)((nint)a + 308) = pDebugEntity;
        *(sbyte*)((nint)a + 568) = 1;
    }
    internal static unsafe int qyv(CqxSiteTree* a, CxTreeItem* pItem, CxTreeItem* pParent, [MarshalAs(UnmanagedType.U1)] bool bScanOnlyDisplayedItems) {
        // The result stays -1 when either pointer is null or the item is not among the parent's
        // children.
        int index = -1;
        if (pItem != null && pParent != null) {
            int childCount = mcs(pParent);
            // In displayed mode the index counts only earlier siblings for which pzq is nonzero.
            // The match is tested before the item's own pzq, so it need not be displayed. For
            // children A (pzq 0), B (pzq 1) and the item, this mode returns 1 and the other mode
            // returns 2.
            if (bScanOnlyDisplayedItems) {
                int displayedCount = 0;
                for (int childIndex = 0; childIndex < childCount; childIndex++) {
                    CxTreeItem* child = pyn(pParent, childIndex);
                    if (child == pItem) {
                        index = displayedCount;
                        break;
                    }
                    if (pzq(child) != 0u) {
                        displayedCount = displayedCount + 1;
                    }
                }
            } else {
                // Without the filter the index is the plain position among all children.
                for (int childIndex = 0; childIndex < childCount; childIndex++) {
                    if (pyn(pParent, childIndex) == pItem) {
                        index = childIndex;
                        break;
                    }
                }
            }
        }
        return index;
    }
    internal static unsafe void qzj(std.ct* a) {
        // Passes 0u to lzh as the only argument.
        lzh(a, 0u);
    }
    internal static unsafe uint qzk(std.ct* a, std.ct* _Right, uint _Off) {
        // Calls the four-argument overload with the values lzf and lyz take from _Right, keeping
        // the same starting offset.
        uint b = qzk(a, lzf((std.er*)_Right), _Off, lyz(_Right));
        return b;
    }
    internal static unsafe uint qzl(std.vo* a) {
        // The count is at offset 8 and is read as an unsigned value; qzm tests the same word for
        // zero.
        uint b = (uint)(*(int*)((nint)a + 8));
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qzm(std.vo* a) {
        int c;
        if (*(int*)((nint)a + 8) == 0) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qzr(std.wg* a) {
        int c;
        // True only when the count at offset 8 of the std.wg is zero.
        if (*(int*)((nint)a + 8) == 0) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe void qzs(std.wg* a) {
        // After siq, the chain is detached: the first node is saved, both links of the head point
        // back to it, and the count is zeroed, so the list looks empty before any node is
        // released.
        siq((std._Container_base12*)a);
        std.wk* head = *(std.wk**)((nint)a + 4);
        std.wk* node = *rao(head);
        *rao(head) = head;
        *rap(head) = head;
        *(int*)((nint)a + 8) = 0;
        // The walk stops when it reaches the head again; for an empty list the first node is the
        // head, so ral never runs. next is read before ral receives each node.
        while (node != head) {
            std.wk* next = *rao(node);
            ral((std.wi*)a, node);
            node = next;
        }
    }
    internal static unsafe std.wc* qzt(std.wc* a) {
        rag((std.wd*)a);
        return a;
    }
    internal static unsafe CxTreeItem** qzu(std.wc* a) {
        CxTreeItem** b = raq((std.wd*)a);
        return b;
    }
    internal static unsafe std.wc* qzw(std.wc* a) {
        rar((std.wd*)a);
        std.wc* b = a;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qzx(std.wd* a, std.wd* _Right) {
        int c;
        if (!ras(a, _Right)) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe li* qzy(li* a, CqxSiteTree.ISiteTree t) {
        // Allocates a normal GCHandle, which keeps t reachable until qzz frees it, and stores the
        // handle in the first word of a.
        IntPtr b = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)t);
        *(void**)a = b.ToPointer();
        return a;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void qzz(li* a) {
        // Rebuilds the handle from the first 32-bit word, frees it and zeroes the word.
        nint b = new IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle c = (System.Runtime.InteropServices.GCHandle)b;
        c.Free();
        *(int*)a = 0;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CqxSiteTree.ISiteTree raa(li* a) {
        CqxSiteTree.ISiteTree b;
        // Rebuilds the handle from the stored word and casts its target to ISiteTree; rab below
        // does the same.
        nint c = new IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle e = (System.Runtime.InteropServices.GCHandle)c;
        b = (CqxSiteTree.ISiteTree)e.Target;
        return b;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe CqxSiteTree.ISiteTree rab(li* a) {
        CqxSiteTree.ISiteTree b;
        nint c = new IntPtr(*(int*)a);
        System.Runtime.InteropServices.GCHandle e = (System.Runtime.InteropServices.GCHandle)c;
        b = (CqxSiteTree.ISiteTree)e.Target;
        return b;
    }
    internal static unsafe std.vk* qnh(std.vk* a) {
        // Initializes a through qnf and qni and returns it.
        qnf((std.vl*)a);
        return a;
    }
    internal static unsafe CxTreeItem** rac(std.vk* a) {
        // Hands the iterator to rat as a std.vl to get the item pointer slot.
        CxTreeItem** b = rat((std.vl*)a);
        return b;
    }
    /// <summary>
    /// Sets both 32-bit words of the object to zero.
    /// </summary>
    internal static unsafe std.wh* rae(std.wh* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe void raf(std.wi* a) {
        ran((std.wl*)a);
    }
    [SpecialName]
    internal static unsafe std.wc* qzt(std.wc* a, std.wc* A_0) {
        // Copy-constructs a from A_0 through rag and rah.
        rag((std.wd*)a, (std.wd*)A_0);
        return a;
    }
    [SpecialName]
    internal static unsafe std.wd* rag(std.wd* a, std.wd* A_0) {
        rah((std.we*)a, (std.we*)A_0);
        return a;
    }
    [SpecialName]
    internal static unsafe std.wf* rai(std.wf* a, std.wf* A_0) {
        // Copies the iterator base from A_0 through lxb.
        lxb((std._Iterator_base12*)a, (std._Iterator_base12*)A_0);
        return a;
    }
    internal static unsafe void raj(std.wg* a) {
        // Delegates to qzs, which releases every node and leaves the list empty.
        qzs(a);
    }
    internal static unsafe std.wi* rak(std.wi* a, std.wj* _Al) {
        // Passes the allocator on to rav and returns the initialized object.
        rav((std.wl*)a, _Al);
        return a;
    }
    internal static unsafe std.wj* ram(std.wj* a) {
        return a;
    }
    /// <summary>
    /// The first link of a node is at offset 0; qzs follows it to walk the list and resets it to
    /// the head.
    /// </summary>
    internal static unsafe std.wk** rao(std.wk* _Pnode) {
        std.wk** a = (std.wk**)_Pnode;
        return a;
    }
    internal static unsafe std.wk** rap(std.wk* _Pnode) {
        // The second link of a node is at offset 4; qzs resets it to the head as well.
        std.wk** a = (std.wk**)((nint)_Pnode + 4);
        return a;
    }
    internal static unsafe std.wc* qzt(std.wc* a, std.wk* _Pnode, std.wm* _Plist) {
        // Builds an iterator for _Pnode owned by _Plist through rag and rah.
        rag((std.wd*)a, _Pnode, _Plist);
        return a;
    }
    internal static unsafe std.wc* qzv(std.wc* a) {
        // Passes a to rbb and returns the same pointer.
        rbb((std.wd*)a);
        std.wc* b = a;
        return b;
    }
    internal static unsafe std.wd* rag(std.wd* a) {
        rah((std.we*)a);
        return a;
    }
    internal static unsafe std.vl* qnf(std.vl* a) {
        qni((std.vm*)a);
        return a;
    }
    internal static unsafe std.vk* rad(std.vk* a) {
        qou((std.vl*)a);
        std.vk* b = a;
        return b;
    }
    internal static unsafe void rau(std.wm* a) {
        // Hands the container base to sip.
        sip((std._Container_base12*)a);
    }
    internal static unsafe std.wn* ray(std.wl* a, std.wn* b) {
        // Prepares b through rbe and returns b; a is not read.
        rbe(b);
        std.wn* c = b;
        return c;
    }
    internal static unsafe void raz(std.wn* a, std.wk* _Ptr, uint _Count) {
        // Forwards to rbf, which releases the node with delete and ignores the count.
        rbf((std.wp*)a, _Ptr, _Count);
    }
    internal static unsafe CxTreeItem** rba(std.wk* _Pnode) {
        // The CxTreeItem pointer held by a node is at offset 8, after its two links.
        CxTreeItem** a = (CxTreeItem**)((nint)_Pnode + 8);
        return a;
    }
    internal static unsafe std.wd* rag(std.wd* a, std.wk* _Pnode, std.wm* _Plist) {
        rah((std.we*)a, _Pnode, _Plist);
        return a;
    }
    internal static unsafe std.wf* rai(std.wf* a) {
        lxb((std._Iterator_base12*)a);
        return a;
    }
    internal static unsafe std.wk* rbd(std.wl* a) {
        // Asks rbh for a node, passing two zero arguments.
        std.wk* b = rbh(a, 0, 0);
        return b;
    }
    internal static unsafe std.wn* rbe(std.wn* a) {
        rbi((std.wp*)a);
        return a;
    }
    internal static unsafe void rbf(std.wp* a, std.wk* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }
    internal static unsafe std.wp* rbi(std.wp* a) {
        return a;
    }
    internal static unsafe std.wk* rbj(std.wn* a, uint _Count) {
        // Requests raw memory for _Count nodes from rbl and, through it, from rcb.
        std.wk* b = rbl((std.wp*)a, _Count);
        return b;
    }
    internal static unsafe std.wk* rbl(std.wp* a, uint _Count) {
        std.wk* b = rcb(_Count, null);
        return b;
    }
    internal static unsafe std.fa* rbm(std.fa* a, int _Off) {
        rbn((std.fb*)a, _Off);
        std.fa* b = a;
        return b;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool qmp(std.ct* _Left, sbyte* _Right) {
        int b;
        if (puu(_Left, _Right) == 0) {
            b = 1;
        } else {
            b = 0;
        }
        bool a = b != 0;
        return a;
    }
    internal static unsafe std.wk** rbw(std.wk** _Val) {
        std.wk** a = _Val;
        return a;
    }
    internal static unsafe void rbx(std.wn* a, std.wk** _Ptr) {
        rcy((std.wp*)a, _Ptr);
    }
    internal static unsafe CxTreeItem** rby(CxTreeItem** _Val) {
        CxTreeItem** a = _Val;
        return a;
    }
    internal static unsafe void rbz(std.wn* a, CxTreeItem** _Ptr) {
        rcz((std.wp*)a, _Ptr);
    }
    internal static unsafe void rca(std.wn* a, std.wk** _Ptr, std.wk** _V0) {
        rdb((std.wp*)a, _Ptr, rda(_V0));
    }
    internal static unsafe std.wk* rcb(uint _Count, std.wk* __unnamed001) {
        void* memory = null;
        // A zero count returns null without calling sis. Counts above 357913941 are not allocated,
        // because 357913941 times 12 is 4294967292, the largest multiple of 12 that fits in a
        // uint, so the product cannot wrap. A failed or refused allocation calls sis. For example,
        // a count of 2 requests 24 bytes.
        if (_Count != 0u) {
            if (357913941u >= _Count) {
                memory = @new(_Count * 12u);
            }
            if (memory == null) {
                sis();
            }
        }
        std.wk* b = (std.wk*)memory;
        return b;
    }
    internal static unsafe std.wq* rcf(std.wg* a, std.wq* b) {
        // Builds b as an iterator at the list's head node, read from offset 4, and registers it
        // with the list.
        rcj(b, *(std.wk**)((nint)a + 4), (std.wm*)a);
        std.wq* c = b;
        return c;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rch(std.fb* a, std.fb* _Right) {
        int c;
        if (!qba(a, _Right)) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe std.wq* rcj(std.wq* a, std.wk* _Pnode, std.wm* _Plist) {
        rcm((std.wa*)a, _Pnode, _Plist);
        return a;
    }
    internal static unsafe std.wk* rcl(std.we* a) {
        // Reads the node pointer from offset 8 of the iterator.
        std.wk* b = *(std.wk**)((nint)a + 8);
        return b;
    }
    internal static unsafe std.wa* rcm(std.wa* a, std.wk* _Pnode, std.wm* _Plist) {
        *(std.wk**)a = _Pnode;
        mna((std._Iterator_base0*)a, (void*)_Plist);
        return a;
    }
    internal static unsafe void rcs(std.fa* A_0, char* A_1, uint A_2) {
    }
    internal static unsafe void rcy(std.wp* _Al, std.wk** _Ptr) {
        rdo(_Al, _Ptr);
    }
    internal static unsafe void rcz(std.wp* _Al, CxTreeItem** _Ptr) {
        rdp(_Al, _Ptr);
    }
    internal static unsafe std.wk** rda(std.wk** _Arg) {
        // Returns its argument unchanged; rca and rdb pass values through it.
        std.wk** a = _Arg;
        return a;
    }
    internal static unsafe void rdb(std.wp* _Al, std.wk** _Ptr, std.wk** _V0) {
        rdq(_Al, _Ptr, rda(_V0));
    }
    internal static unsafe sbyte* rdd(std.fa* a) {
        // Returns the character pointer stored at offset 8.
        sbyte* b = *(sbyte**)((nint)a + 8);
        return b;
    }
    internal static unsafe std.wk* rde(std.wa* a) {
        // Returns the node pointer held in the iterator's first word.
        std.wk* b = *(std.wk**)a;
        return b;
    }
    internal static unsafe uint rdg(std.wn* a) {
        uint b = rdh((std.wp*)a);
        return b;
    }
    internal static unsafe uint rdh(std.wp* _Al) {
        uint a = rdi(_Al);
        return a;
    }
    internal static unsafe uint rdi(std.wp* a) {
        // This limit is the same 357913941 that rcb checks, so the reported maximum matches what
        // allocation accepts.
        uint b = 357913941u;
        return b;
    }
    internal static unsafe CxTreeItem** rdm(CxTreeItem** _Arg) {
        CxTreeItem** a = _Arg;
        return a;
    }
    internal static unsafe void rdo(std.wp* a, std.wk** _Ptr) {
    }
    internal static unsafe void rdp(std.wp* a, CxTreeItem** _Ptr) {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rdr(std.fb* a, std.fb* _Right) {
        // qac runs before the comparison. The ints at offset 8 are then compared as unsigned, so
        // values with the high bit set count as large, not negative.
        qac(a, _Right);
        int c;
        if ((uint)(*(int*)((nint)a + 8)) < (uint)(*(int*)((nint)_Right + 8))) {
            c = 1;
        } else {
            c = 0;
        }
        bool b = c != 0;
        return b;
    }
    internal static unsafe void rds(std.wn* a, CxTreeItem** _Ptr, CxTreeItem** _V0) {
        // _V0 passes through qqp, and rdv passes it through qqp again before rdx.
        rdv((std.wp*)a, _Ptr, qqp(_V0));
    }
    internal static unsafe void rdu(std.vu* a, CxTreeItem** _Ptr, CxTreeItem** _V0) {
        // _V0 passes through rdm, which returns it unchanged, on the way to rdw and then rdy.
        rdw((std.vw*)a, _Ptr, rdm(_V0));
    }
    internal static unsafe void rdv(std.wp* _Al, CxTreeItem** _Ptr, CxTreeItem** _V0) {
        rdx(_Al, _Ptr, qqp(_V0));
    }
    internal static unsafe void rdw(std.vw* _Al, CxTreeItem** _Ptr, CxTreeItem** _V0) {
        rdy(_Al, _Ptr, rdm(_V0));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool reu() {
        int b;
        // True unless __native_dllmain_reason holds uint.MaxValue.
        if (__native_dllmain_reason != uint.MaxValue) {
            b = 1;
        } else {
            b = 0;
        }
        bool a = b != 0;
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool rev() {
        int b;
        // True only when __native_dllmain_reason equals 1.
        if (__native_dllmain_reason == 1u) {
            b = 1;
        } else {
            b = 0;
        }
        bool a = b != 0;
        return a;
    }
}
