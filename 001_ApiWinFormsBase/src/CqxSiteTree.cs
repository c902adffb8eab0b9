/*
 * Wraps the site tree contract in a struct whose layout attribute fixes it at 636 bytes, so a
 * pointer to it spans that size. ISiteTree lists the hooks a tree implementer supplies. They cover
 * creation (OnPreCreation, OnCreate, OnPostCreation), status, selection, device, site and cluster
 * notifications, and operations that add, delete or rebuild CxTreeItem nodes. The struct is marked
 * non-CLS-compliant because its members use unsigned integers and pointers.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 636)]
[CLSCompliant(false)]
public partial struct CqxSiteTree
{
	unsafe public interface ISiteTree
	{
		/// <summary>
		/// Each bool return or parameter marked U1 is marshaled as a single byte rather than as the
		/// four-byte Win32 BOOL default. Removing the attribute changes the size the marshaler
		/// expects.
		/// </summary>
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe bool OnPreCreation(
			CxTreeItem* pRootItem, 
			uint nGettingStatus,
			ESelectionMode eSelectionMode);

		[return:MarshalAs(UnmanagedType.U1)]
		bool OnCreate();

		[return:MarshalAs(UnmanagedType.U1)]
		bool OnPostCreation();

		void OnInitialized(e_CQ_RESULT eResult);
		void OnTerminated(e_CQ_RESULT eResult);
		unsafe void OnItemChanged(CxTreeItem* pItem);
		void OnStatusChanged(uint nGettingStatus);
		unsafe void OnDeviceStatusChanged(s_QS_DeviceAddress* pDeviceAddress, s_QS_MoreInfoDeviceStatus* pMoreInfoDeviceStatus);
		unsafe void OnItemSelected(CxTreeItem* pItem, e_CQ_RESULT eResult);
		unsafe void OnSiteStatusChanged(s_QS_MoreInfoSiteStatus* pMoreInfoSiteStatus);
		unsafe void OnControlStatus(s_QS_MoreInfoControlStatus* pMoreInfo);
		unsafe void OnClusterModified(
			[MarshalAs(UnmanagedType.U1)] bool bNewWorkingCollection, 
			s_QS_ClusterID* pClusterID, 
			e_QS_WhatHappened eWhatHappened);
		void OnCollectionStatus([MarshalAs(UnmanagedType.U1)] bool bReloadTree);
		unsafe void OnMaxItemsOpened(CxTreeItem* pItemToBeClosed);
		unsafe void ForceRebuildTreeItemChildren(CxTreeItem* pParent);
		unsafe void AddTreeItem(CxTreeItem* pNewItem, CxTreeItem* pParent);
		unsafe void DeleteTreeItem(CxTreeItem* pItemToDelete, CxTreeItem* pParent);
		unsafe void DeleteItemBranch(CxTreeItem* pItemToDelete);
		unsafe std.dl* GetItemText(std.dl* p0, CxTreeItem* pItem);
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe bool IsItemShouldAppearOnTree(CxTreeItem* pItem);
		unsafe void OnReplyFillItemChildList(CxTreeItem* pItem, e_CQ_RESULT result);
		unsafe void OnDeleteAllItemChildren(CxTreeItem* pItem, e_CQ_RESULT result);
		unsafe void OnEventItemSaved(CxTreeItem* pItem, e_CQ_RESULT eResult);
		[return:MarshalAs(UnmanagedType.U1)]
		unsafe bool PostTreeItemEventToMainThread(
			CxTreeItem* pTreeItem, 
			uint nEventData, 
			[MarshalAs(UnmanagedType.U1)] bool bSend);
		unsafe void OnTxDeviceMapChanged(CxTreeItem* pTreeItem, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo);
	} // ISiteTree

} // CqxSiteTree
