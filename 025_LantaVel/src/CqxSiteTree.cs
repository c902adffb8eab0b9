/*
 * Declares a 636-byte value type with no managed fields, for a tree of CxTreeItem nodes, and the
 * interface it calls back into. Three creation hooks (pre, main and post) each return a bool, and
 * the other members report item, status, device, site and cluster changes. Several members take
 * tree item pointers to act on rather than to report on: AddTreeItem, DeleteTreeItem,
 * DeleteItemBranch and ForceRebuildTreeItemChildren. GetItemText and IsItemShouldAppearOnTree
 * return values to the caller.
 */
using System;
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[CLSCompliant(false)]
[StructLayout(LayoutKind.Sequential, Size = 636)]
[System.Runtime.CompilerServices.UnsafeValueType]
public partial struct CqxSiteTree
{
    public interface ISiteTree
    {
        /// <summary>
        /// U1 marshals this bool as a single byte holding 0 or 1, instead of the default four-byte
        /// Win32 BOOL. The same applies to every U1-marked return and parameter in this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool OnPreCreation(CxTreeItem* pRootItem, uint nGettingStatus, CqxSiteTree.ESelectionMode eSelectionMode);

        [return: MarshalAs(UnmanagedType.U1)]
        bool OnCreate();

        [return: MarshalAs(UnmanagedType.U1)]
        bool OnPostCreation();

        void OnInitialized(e_CQ_RESULT eResult);

        void OnTerminated(e_CQ_RESULT eResult);

        unsafe void OnItemChanged(CxTreeItem* pItem);

        void OnStatusChanged(uint nGettingStatus);

        unsafe void OnDeviceStatusChanged(s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus);

        unsafe void OnItemSelected(CxTreeItem* pItem, e_CQ_RESULT eResult);

        unsafe void OnSiteStatusChanged(s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus);

        unsafe void OnControlStatus(s_QS_MoreInfoControlStatus* pMoreInfo);

        /// <summary>
        /// The bool parameter is also passed as a single byte; the cluster ID and e_QS_WhatHappened
        /// describe the change.
        /// </summary>
        unsafe void OnClusterModified([MarshalAs(UnmanagedType.U1)] bool bNewWorkingCollection, s_QS_ClusterID* pClusterID, e_QS_WhatHappened eWhatHappened);

        void OnCollectionStatus([MarshalAs(UnmanagedType.U1)] bool bReloadTree);

        unsafe void OnMaxItemsOpened(CxTreeItem* pItemToBeClosed);

        unsafe void ForceRebuildTreeItemChildren(CxTreeItem* pParent);

        unsafe void AddTreeItem(CxTreeItem* pNewItem, CxTreeItem* pParent);
		
        unsafe void DeleteTreeItem(CxTreeItem* pItemToDelete, CxTreeItem* pParent);
		
        unsafe void DeleteItemBranch(CxTreeItem* pItemToDelete);
		
        /// <summary>
        /// The method receives a destination pointer of the same type it returns.
        /// </summary>
        unsafe std.ft* GetItemText(std.ft* pText, CxTreeItem* pItem);

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool IsItemShouldAppearOnTree(CxTreeItem* pItem);

        unsafe void OnReplyFillItemChildList(CxTreeItem* pItem, e_CQ_RESULT result);

        unsafe void OnDeleteAllItemChildren(CxTreeItem* pItem, e_CQ_RESULT result);

        unsafe void OnEventItemSaved(CxTreeItem* pItem, e_CQ_RESULT eResult);

        /// <summary>
        /// Both bSend and the return value cross as one-byte bools; nEventData is a plain uint.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool PostTreeItemEventToMainThread(CxTreeItem* pTreeItem, uint nEventData, [MarshalAs(UnmanagedType.U1)] bool bSend);
		
        unsafe void OnTxDeviceMapChanged(CxTreeItem* pTreeItem, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo);
	}
}
