/*
 * Connects native callback objects to managed listener objects and provides helper routines for a
 * native vector of URL records. Each native object holds a slot at a fixed byte offset, and the
 * first four bytes of that slot store a GCHandle as an int. The Attach methods create that handle
 * for a listener. The Report, Settings and Tree trampolines read the handle back through the
 * matching Get method and forward each reply. The Free methods release the handle and zero the
 * slot, so Attach must come before any forwarding and Free must come last. The Default methods are
 * empty handlers. The Url helpers read begin, end and end-of-storage pointers at offsets 4, 8 and
 * 12 of the vector object, and they treat each element as 512 bytes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Security;
using DalvaTo;

internal partial class Module1
{
	/// <summary>
	/// Each Report trampoline moves 1420 bytes past the start of the native report object to reach
	/// the listener slot. It gets the managed listener from the handle stored there and passes the
	/// result code and the reply pointer through unchanged, without reading or copying the reply.
	/// </summary>
	internal	unsafe static	void ReportOnGetTxStatusReply ( CqxiReport * self , e_CQ_RESULT result , s_QS_MoreInfoGetTxDeviceMap * pMoreInfo )
	{
		// The slot at self + 1420 must have been filled by AttachReportListener and not yet
		// cleared by FreeReportListener. After a free the stored int is zero, and no listener can
		// be recovered from it.
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnGetTxStatusReply ( result , pMoreInfo ) ;
	}

	internal	unsafe static	void ReportOnGetRecordingStatusReply ( CqxiReport * self , e_CQ_RESULT result , s_QS_MoreInfoGetAssistantRecordingStatus * pMoreInfo )
	{
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnGetRecordingStatusReply ( result , pMoreInfo ) ;
	}

	/// <summary>
	/// The open and close bookmark query replies carry only a result code and no reply structure.
	/// </summary>
	internal	unsafe static	void ReportOnOpenBookmarkQueryReply ( CqxiReport * self , e_CQ_RESULT result )
	{
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnOpenBookmarkQueryReply ( result ) ;
	}

	internal	unsafe static	void ReportOnCloseBookmarkQueryReply ( CqxiReport * self , e_CQ_RESULT result )
	{
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnCloseBookmarkQueryReply ( result ) ;
	}

	internal	unsafe static	void ReportOnGetBookmarksByXmlQueryReply ( CqxiReport * self , e_CQ_RESULT result , s_QS_MoreInfoDBGetBookmarksByXMLQuery * pMoreInfo )
	{
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnGetBookmarksByXmlQueryReply ( result , pMoreInfo ) ;
	}

	internal	unsafe static	void ReportOnGetBookmarksReply ( CqxiReport * self , e_CQ_RESULT result , s_QS_MoreInfoDBGetBookmarks * pMoreInfo )
	{
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnGetBookmarksReply ( result , pMoreInfo ) ;
	}

	internal	unsafe static	void ReportOnGetBookmarkListReply ( CqxiReport * self , e_CQ_RESULT result , s_QS_MoreInfoGetListOfBookmarks * pMoreInfo )
	{
		GetReportListener ( ( ( px * ) ( ( ( byte * ) self ) + 1420 ) ) ).OnGetBookmarkListReply ( result , pMoreInfo ) ;
	}

	/// <summary>
	/// Allocates a normal GCHandle for the listener, which keeps the listener reachable while
	/// native memory holds only the integer. Returns the slot pointer it was given, unchanged.
	/// </summary>
	internal	unsafe static	px * AttachReportListener ( px * self , CqxiReport.IReportListener listener )
	{
		// The handle value is truncated to a 32-bit int and written into the first four bytes of
		// the slot. Every later Get or Free call rebuilds the IntPtr from exactly those four
		// bytes.
		System.IntPtr handle = ( System.IntPtr ) GCHandle.Alloc ( listener ) ;
		* ( ( int * ) self ) = handle.ToInt32 ( ) ;
		return self ;
	}

	/// <summary>
	/// Must be called once for each AttachReportListener on the same slot. After it runs, the slot
	/// reads as zero.
	/// </summary>
	[ DebuggerStepThrough , SecurityCritical ]
	internal	unsafe static	void FreeReportListener ( px * self )
	{
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		// Freeing lets the listener be collected once nothing else references it. Zeroing the slot
		// afterwards stops a later Get from reusing the released handle value.
		gcHandle.Free ( ) ;
		* ( ( int * ) self ) = 0 ;
	}

	/// <summary>
	/// Only reads the handle; ownership stays with the slot, and the handle remains allocated until
	/// FreeReportListener is called.
	/// </summary>
	[ SecuritySafeCritical ]
	internal	unsafe static	CqxiReport.IReportListener GetReportListener ( px * self )
	{
		CqxiReport.IReportListener listener ;
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		// Target is cast straight to the listener interface, so the slot must hold a handle that
		// was created for an IReportListener.
		listener = ( CqxiReport.IReportListener ) gcHandle.Target ;
		return listener ;
	}

	/// <summary>
	/// The default settings handlers have empty bodies, so each reply routed to them is dropped.
	/// Any moreInfo pointer is neither read nor released here.
	/// </summary>
	internal	unsafe static	void DefaultSettingsOnGetPrioritySettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetPrioritySettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetPrioritySettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnApplyPrioritySettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetCameraSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetCameraSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetCameraSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetTxSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetTxSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetTxSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnApplyTxSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetBitRateOfAllCamerasReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetBitRateOfAllCameras * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetBitRateReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetGroupSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetGroupSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetGroupSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetListOfUsersReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetListOfUsers * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetUserSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetUserSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetUserSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetActiveDirectorySettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetActiveDirectorySettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetActiveDirectorySettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetDBDiskMaxUtilizationReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetDBDiskMaxUtilization * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetDBDiskMaxUtilizationReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetAuthenticationSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetAuthenticationSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetAuthenticationSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetPrealarmSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetPrealarmSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetPrealarmSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetAutoRecordingSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetAutoRecordingSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetAutoRecordingSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnStartAutoRecordingReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnStopAutoRecordingReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetListOfThirdPartySitesReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetListOfThirdPartySites * pMoreInfoGetListOfThirdPartySites )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetThirdPartySiteSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoSetThirdPartySiteSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetThirdPartySiteSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetThirdPartySiteSettings * pMoreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetThirdPartyFrameFormatReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetThirdPartyFrameFormat * pMoreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnDeleteThirdPartySiteReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetListOfNonUPNPSitesReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetListOfNonUPNPSites * pMoreInfoGetListOfThirdPartySites )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetThirdPartySiteAuthorizationReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetThirdPartySiteAuthorization * pMoreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetThirdPartySiteAuthorizationReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetListOfAssistantsReply ( CqSettings * self , e_CQ_RESULT Result , s_QS_MoreInfoGetListOfAssistants * pMoreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetListOfURLsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetListOfURLs * pMoreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetListOfURLsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetArchiveSettingsReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetArchiveSettings * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetArchiveSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnApplyArchiveSettingsReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetCentralNotificationSettingsReply ( CqSettings * self , e_CQ_RESULT eResult , s_QS_MoreInfoGetCentralNotificationSettings * pMoreInfoCentralNotificationSettings )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetCentralNotificationSettingsReply ( CqSettings * self , e_CQ_RESULT eResult )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetRVSSettingsReply ( CqSettings * self , e_CQ_RESULT eResult , s_QS_MoreInfoGetRVSSettings * pMoreInfoGetRVSSettings )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetRVSSettingsReply ( CqSettings * self , e_CQ_RESULT eResult )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetFPSSettingsReply ( CqSettings * self , e_CQ_RESULT eResult , s_QS_MoreInfoGetFPSSettings * pMoreInfoGetFPSSettings )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetFPSSettingsReply ( CqSettings * self , e_CQ_RESULT eResult )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetSwitcherSettingsReply ( CqSettings * self , e_CQ_RESULT eResult , s_QS_MoreInfoGetSwitcherSettings * pMoreInfoGetRearPanelSettings )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetSwitcherSettingsReply ( CqSettings * self , e_CQ_RESULT eResult )
	{
	}

	internal	unsafe static	void DefaultSettingsOnGetSoundCardSpeakerVolumeReply ( CqSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetSoundCardSpeakerVolume * moreInfo )
	{
	}

	internal	unsafe static	void DefaultSettingsOnSetSoundCardSpeakerVolumeReply ( CqSettings * self , e_CQ_RESULT result )
	{
	}

	/// <summary>
	/// The default status handlers discard site and device status in the same way. The device
	/// address and status pointers go unused.
	/// </summary>
	internal	unsafe static	void DefaultStatusOnSiteStatus ( CqGettingStatus * self , e_CQ_RESULT result , s_QS_MoreInfoSiteStatus * pMoreInfoSiteStatus )
	{
	}

	internal	unsafe static	void DefaultStatusOnDeviceStatus ( CqGettingStatus * self , e_CQ_RESULT result , s_QS_DeviceAddress * pDeviceAddress , s_QS_MoreInfoDeviceStatus * pMoreInfoDeviceStatus )
	{
	}

	/// <summary>
	/// Settings trampolines reach the qd listener slot at 1424 bytes into the native settings
	/// object. Otherwise they follow the same get-and-forward pattern as the Report trampolines.
	/// </summary>
	internal	unsafe static	void SettingsOnActivateReply ( CqxiSettings * self , e_CQ_RESULT result )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnActivateReply ( result ) ;
	}

	internal	unsafe static	void SettingsOnDeactivateReply ( CqxiSettings * self , e_CQ_RESULT result )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnDeactivateReply ( result ) ;
	}

	internal	unsafe static	void SettingsOnGetListOfURLsReply ( CqxiSettings * self , e_CQ_RESULT result , s_QS_MoreInfoGetListOfURLs * pMoreInfo )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnGetListOfURLsReply ( result , pMoreInfo ) ;
	}

	internal	unsafe static	void SettingsOnSetListOfURLsReply ( CqxiSettings * self , e_CQ_RESULT result )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnSetListOfURLsReply ( result ) ;
	}

	/// <summary>
	/// The bookmark, motion recording and masking replies pass the result and the reply pointer
	/// through under the short names res and pmi, without touching them.
	/// </summary>
	internal	unsafe static	void SettingsOnGetBookmarkSettingsReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoGetBookmarkSettings * pmi )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnGetBookmarkSettingsReply ( res , pmi ) ;
	}

	internal	unsafe static	void SettingsOnSetBookmarkSettingsReply ( CqxiSettings * self , e_CQ_RESULT res )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnSetBookmarkSettingsReply ( res ) ;
	}

	internal	unsafe static	void SettingsOnGetMotionRecordingSettingsReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoGetMotionRecordingSettings * pmi )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnGetMotionRecordingSettingsReply ( res , pmi ) ;
	}

	internal	unsafe static	void SettingsOnSetMotionRecordingSettingsReply ( CqxiSettings * self , e_CQ_RESULT res )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnSetMotionRecordingSettingsReply ( res ) ;
	}

	internal	unsafe static	void SettingsOnGetCameraMaskingSettingsReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoGetCameraMaskingSettings * pmi )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnGetCameraMaskingSettingsReply ( res , pmi ) ;
	}

	internal	unsafe static	void SettingsOnGetClusterSettingsReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoGetClusterSettings * pmi )
	{
		// The offset nets to 1424 - 1088 = 336 bytes from this self. It reaches the same slot as
		// the other settings trampolines only if self here points 1088 bytes past the address they
		// receive.
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) - 1088 + 1424 ) ) ).OnGetClusterSettingsReply ( res , pmi ) ;
	}

	internal	unsafe static	void SettingsOnSetClusterSettingsReply ( CqxiSettings * self , e_CQ_RESULT res )
	{
		// Uses the same 336-byte net offset as the cluster get reply above.
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) - 1088 + 1424 ) ) ).OnSetClusterSettingsReply ( res ) ;
	}

	internal	unsafe static	void SettingsOnGetNetworkSettingsReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoGetNetworkSettings * pmi )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnGetNetworkSettingsReply ( res , pmi ) ;
	}

	internal	unsafe static	void SettingsOnSetNetworkSettingsReply ( CqxiSettings * self , e_CQ_RESULT res )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnSetNetworkSettingsReply ( res ) ;
	}

	internal	unsafe static	void SettingsOnGetListOfThirdPartySitesReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoGetListOfThirdPartySites * pmi )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnGetListOfThirdPartySitesReply ( res , pmi ) ;
	}

	internal	unsafe static	void SettingsOnSetThirdPartySiteReply ( CqxiSettings * self , e_CQ_RESULT res , s_QS_MoreInfoSetThirdPartySiteSettings * pmi )
	{
		GetSettingsListener ( ( ( qd * ) ( ( ( byte * ) self ) + 1424 ) ) ).OnSetThirdPartySiteReply ( res , pmi ) ;
	}

	/// <summary>
	/// Performs the same release-then-zero sequence as the listener Free methods, but on a qc slot.
	/// </summary>
	[ SecurityCritical , DebuggerStepThrough ]
	internal	unsafe static	void FreeHandle ( qc * self )
	{
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		gcHandle.Free ( ) ;
		* ( ( int * ) self ) = 0 ;
	}

	/// <summary>
	/// Same pattern as AttachReportListener, but for the settings slot: a strong GCHandle is stored
	/// as an int in the first four bytes, and the slot pointer is returned.
	/// </summary>
	internal	unsafe static	qd * AttachSettingsListener ( qd * self , CqxiSettings.ISettingsListener listener )
	{
		System.IntPtr handle = ( System.IntPtr ) GCHandle.Alloc ( listener ) ;
		* ( ( int * ) self ) = handle.ToInt32 ( ) ;
		return self ;
	}

	/// <summary>
	/// Pairs with AttachSettingsListener; the slot is zeroed after the handle is freed.
	/// </summary>
	[ SecurityCritical , DebuggerStepThrough ]
	internal	unsafe static	void FreeSettingsListener ( qd * self )
	{
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		gcHandle.Free ( ) ;
		* ( ( int * ) self ) = 0 ;
	}

	/// <summary>
	/// Reads without freeing, and casts the handle target to ISettingsListener. The slot must
	/// therefore hold a handle created by AttachSettingsListener.
	/// </summary>
	[ SecuritySafeCritical ]
	internal	unsafe static	CqxiSettings.ISettingsListener GetSettingsListener ( qd * self )
	{
		CqxiSettings.ISettingsListener listener ;
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		listener = ( CqxiSettings.ISettingsListener ) gcHandle.Target ;
		return listener ;
	}

	/// <summary>
	/// Size is the byte distance from begin (offset 4) to end (offset 8), shifted right by 9, which
	/// divides by the 512-byte element size. Example: begin 0x1000 and end 0x1600 give 0x600 = 1536
	/// bytes, which is 3 elements.
	/// </summary>
	internal	unsafe static	uint UrlVectorSize ( std.qe * self )
	{
		uint size = ( uint ) ( ( * ( ( int * ) ( ( ( byte * ) self ) + 8 ) ) - * ( ( int * ) ( ( ( byte * ) self ) + 4 ) ) ) >> 9 ) ;
		return size ;
	}

	[ return: MarshalAs ( UnmanagedType.U1 ) ]
	internal	unsafe static	bool UrlVectorInside ( std.qe * self , s_QS_URL * _Ptr )
	{
		int inside ;
		// The two negated tests reduce to begin <= _Ptr < end, with both compared as unsigned
		// 32-bit values. A pointer equal to end counts as outside. A pointer into the middle of an
		// element still counts as inside.
		if ( !( ( uint ) _Ptr >= ( uint ) ( * ( ( int * ) ( ( ( byte * ) self ) + 8 ) ) ) ) && !( ( uint ) ( * ( ( int * ) ( ( ( byte * ) self ) + 4 ) ) ) > ( uint ) _Ptr ) )
		{
			inside = 1 ;
		}
		else
		{
			inside = 0 ;
		}

		bool result = inside != 0 ;
		return result ;
	}

	/// <summary>
	/// Acts only when the unused capacity is smaller than _Count. If nnb(self) minus the current
	/// size is also smaller than _Count, nnf is called first. nne then receives the target computed
	/// by UrlVectorGrowTo for size + _Count.
	/// </summary>
	internal	unsafe static	void UrlVectorReserve ( std.qe * self , uint _Count )
	{
		// Example: size 3, capacity 4 and _Count 2 give unused 1 < 2, so reservation proceeds.
		// UrlVectorGrowTo(5) yields 4 + 2 = 6 when nnb allows it, and nne is passed 6.
		if ( UrlVectorUnusedCapacity ( self ) < _Count )
		{
			if ( nnb ( self ) - UrlVectorSize ( self ) < _Count )
				nnf ( self ) ;
			nne ( self , UrlVectorGrowTo ( self , UrlVectorSize ( self ) + _Count ) ) ;
		}
	}

	/// <summary>
	/// Holds no state; initialization just returns the same pointer.
	/// </summary>
	internal	unsafe static	std.qf * UrlAllocatorInit ( std.qf * self )
	{
		return self ;
	}

	/// <summary>
	/// Initializes and returns the allocator passed in. self is not consulted.
	/// </summary>
	internal	unsafe static	std.qi * UrlAllocatorSelect ( std.qh * self , std.qi * allocator )
	{
		UrlWrappedAllocatorInit ( allocator ) ;
		std.qi * result = allocator ;
		return result ;
	}

	/// <summary>
	/// Reinterprets the container as its _Container_base12 base before handing it to vhc.
	/// </summary>
	internal	unsafe static	void ReleaseContainer ( std.ql * self )
	{
		vhc ( ( ( std._Container_base12 * ) self ) ) ;
	}

	/// <summary>
	/// Unused capacity is (end of storage at offset 12 minus end at offset 8) &gt;&gt; 9, counted
	/// in 512-byte elements.
	/// </summary>
	internal	unsafe static	uint UrlVectorUnusedCapacity ( std.qe * self )
	{
		uint unused = ( uint ) ( ( * ( ( int * ) ( ( ( byte * ) self ) + 12 ) ) - * ( ( int * ) ( ( ( byte * ) self ) + 8 ) ) ) >> 9 ) ;
		return unused ;
	}

	/// <summary>
	/// Proposes 1.5 times the current capacity, using integer halving, but never returns less than
	/// _Count. If nnb(self) - capacity/2 &lt; capacity, the proposal is 0, and _Count wins.
	/// </summary>
	internal	unsafe static	uint UrlVectorGrowTo ( std.qe * self , uint _Count )
	{
		uint capacity = UrlVectorCapacity ( self ) ;

		int grown ;
		// Examples: capacity 4 proposes 6; capacity 5 proposes 5 + 2 = 7; capacity 0 proposes 0,
		// so the result equals _Count.
		if ( nnb ( self ) - capacity / 2u < capacity )
		{
			grown = 0 ;
		}
		else
		{
			grown = ( int ) ( capacity + capacity / 2u ) ;
		}

		capacity = ( uint ) grown ;
		// A request larger than the proposal replaces it. For instance, capacity 4 with _Count 7
		// returns 7, not 6.
		if ( capacity < _Count )
		{
			capacity = _Count ;
		}

		uint result = capacity ;
		return result ;
	}

	internal	unsafe static	std.qi * UrlWrappedAllocatorInit ( std.qi * self )
	{
		UrlAllocatorInit ( ( ( std.qf * ) self ) ) ;
		std.qi * result = self ;
		return result ;
	}

	internal	unsafe static	void UrlWrappedDeallocate ( std.qi * self , s_QS_URL * _Ptr , uint _Count )
	{
		UrlAllocatorDeallocate ( ( ( std.qf * ) self ) , _Ptr , _Count ) ;
	}

	/// <summary>
	/// Capacity is (end of storage at offset 12 minus begin at offset 4) &gt;&gt; 9. It always
	/// equals size plus unused capacity.
	/// </summary>
	internal	unsafe static	uint UrlVectorCapacity ( std.qe * self )
	{
		uint capacity = ( uint ) ( ( * ( ( int * ) ( ( ( byte * ) self ) + 12 ) ) - * ( ( int * ) ( ( ( byte * ) self ) + 4 ) ) ) >> 9 ) ;
		return capacity ;
	}

	/// <summary>
	/// The element count is ignored; the whole block is released with a single delete on its start
	/// address.
	/// </summary>
	internal	unsafe static	void UrlAllocatorDeallocate ( std.qf * self , s_QS_URL * _Ptr , uint count )
	{
		delete ( ( ( void * ) _Ptr ) ) ;
	}

	/// <summary>
	/// Forwards to the base allocator by reinterpreting the wrapper as std.qf.
	/// </summary>
	internal	unsafe static	s_QS_URL * UrlWrappedAllocate ( std.qi * self , uint _Count )
	{
		s_QS_URL * block = UrlAllocatorAllocate ( ( ( std.qf * ) self ) , _Count ) ;
		return block ;
	}

	internal	unsafe static	uint UrlWrappedMaxSize ( std.qi * self )
	{
		uint maxSize = UrlTraitsMaxSize ( ( ( std.qf * ) self ) ) ;
		return maxSize ;
	}

	/// <summary>
	/// Passes a null hint; UrlAllocateBlock does not use the hint.
	/// </summary>
	internal	unsafe static	s_QS_URL * UrlAllocatorAllocate ( std.qf * self , uint _Count )
	{
		s_QS_URL * block = UrlAllocateBlock ( _Count , ( ( s_QS_URL * ) null ) ) ;
		return block ;
	}

	internal	unsafe static	uint UrlTraitsMaxSize ( std.qf * _Al )
	{
		uint maxSize = UrlAllocatorMaxSize ( _Al ) ;
		return maxSize ;
	}

	/// <summary>
	/// Fixed element limit, the same one UrlAllocateBlock checks. Since 8388607 * 512 = 4294966784,
	/// which still fits in a uint, the byte count for any allowed request cannot wrap.
	/// </summary>
	internal	unsafe static	uint UrlAllocatorMaxSize ( std.qf * self )
	{
		uint maxSize = 8388607u ;
		return maxSize ;
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal	unsafe static	s_QS_URL * UrlAddressOf ( s_QS_URL * _Val )
	{
		s_QS_URL * address = _Val ;
		return address ;
	}

	/// <summary>
	/// Move construction passes the unchanged source pointer down to noo through the traits layer.
	/// </summary>
	internal	unsafe static	void UrlWrappedConstructMove ( std.qi * self , s_QS_URL * _Ptr , s_QS_URL * _V0 )
	{
		UrlTraitsConstructMove ( ( ( std.qf * ) self ) , _Ptr , ForwardUrlMove ( _V0 ) ) ;
	}

	/// <summary>
	/// Copy construction follows the same path as move construction, but ends in non.
	/// </summary>
	internal	unsafe static	void UrlWrappedConstructCopy ( std.qi * self , s_QS_URL * _Ptr , s_QS_URL * _V0 )
	{
		UrlTraitsConstructCopy ( ( ( std.qf * ) self ) , _Ptr , ForwardUrlCopy ( _V0 ) ) ;
	}

	/// <summary>
	/// Selects the pointer category tag and then calls the four-argument overload, which does the
	/// actual walk.
	/// </summary>
	internal	unsafe static	void UrlDestroyRange ( s_QS_URL * _First , s_QS_URL * _Last , std.qi * _Al )
	{
		std._Nonscalar_ptr_iterator_tag category = UrlPointerCategory ( _First , _Last ) ;
		UrlDestroyRange ( _First , _Last , _Al , category ) ;
	}

	/// <summary>
	/// A zero count returns null without allocating and without calling vhm. A count within the
	/// limit allocates count * 512 bytes; for example, 3 elements need 1536 bytes.
	/// </summary>
	internal	unsafe static	s_QS_URL * UrlAllocateBlock ( uint _Count , s_QS_URL * hint )
	{
		void * block = null ;
		if ( _Count != 0u )
		{
			// Counts above the limit skip allocation, so block stays null and the null check below
			// calls vhm.
			if ( 8388607u >= _Count )
			{
				block = @new ( _Count * 512u ) ;
			}

			// The same path is taken when @new itself returns null.
			if ( block == null )
			{
				vhm ( ) ;
			}
		}

		s_QS_URL * result = ( ( s_QS_URL * ) block ) ;
		return result ;
	}

	/// <summary>
	/// Returns its argument unchanged; only the static pointer type matters here.
	/// </summary>
	internal	unsafe static	s_QS_URL * ForwardUrlMove ( s_QS_URL * _Arg )
	{
		s_QS_URL * result = _Arg ;
		return result ;
	}

	internal	unsafe static	void UrlTraitsConstructMove ( std.qf * _Al , s_QS_URL * _Ptr , s_QS_URL * _V0 )
	{
		noo ( _Al , _Ptr , ForwardUrlMove ( _V0 ) ) ;
	}

	internal	unsafe static	s_QS_URL * ForwardUrlCopy ( s_QS_URL * _Arg )
	{
		s_QS_URL * result = _Arg ;
		return result ;
	}

	internal	unsafe static	void UrlTraitsConstructCopy ( std.qf * _Al , s_QS_URL * _Ptr , s_QS_URL * _V0 )
	{
		non ( _Al , _Ptr , ForwardUrlCopy ( _V0 ) ) ;
	}

	/// <summary>
	/// Always returns a fresh tag regardless of its arguments. Callers use it only to choose an
	/// overload.
	/// </summary>
	internal	unsafe static	std._Nonscalar_ptr_iterator_tag UrlPointerCategory ( s_QS_URL * first , s_QS_URL * last )
	{
		std._Nonscalar_ptr_iterator_tag category = new std._Nonscalar_ptr_iterator_tag ( ) ;
		return category ;
	}

	/// <summary>
	/// Calls UrlWrappedDestroy on each element from _First up to, but not including, _Last,
	/// stepping 512 bytes at a time. _Last must lie a whole number of elements after _First. An
	/// equal pair destroys nothing.
	/// </summary>
	internal	unsafe static	void UrlDestroyRange ( s_QS_URL * _First , s_QS_URL * _Last , std.qi * _Al , std._Nonscalar_ptr_iterator_tag category )
	{
		while ( _First != _Last )
		{
			UrlWrappedDestroy ( _Al , _First ) ;
			_First = ( ( s_QS_URL * ) ( ( ( byte * ) _First ) + 512 ) ) ;
		}
	}

	/// <summary>
	/// The category comes from _First and _Dest, and UrlValueType supplies a typed null whose only
	/// use is as an argument. nor performs the move and returns the result.
	/// </summary>
	internal	unsafe static	s_QS_URL * UrlUninitializedMove ( s_QS_URL * _First , s_QS_URL * _Last , s_QS_URL * _Dest , std.qi * _Al )
	{
		s_QS_URL * result ;
		std._Nonscalar_ptr_iterator_tag category = UrlPointerCategory ( _First , _Dest ) ;
		result = nor ( _First , _Last , _Dest , _Al , UrlValueType ( _First ) , category ) ;
		return result ;
	}

	internal	unsafe static	void UrlWrappedDestroy ( std.qi * self , s_QS_URL * _Ptr )
	{
		UrlTraitsDestroy ( ( ( std.qf * ) self ) , _Ptr ) ;
	}

	/// <summary>
	/// Always null; callers rely only on the pointer's type.
	/// </summary>
	internal	unsafe static	s_QS_URL * UrlValueType ( s_QS_URL * first )
	{
		s_QS_URL * valueType = null ;
		return valueType ;
	}

	internal	unsafe static	void UrlTraitsDestroy ( std.qf * _Al , s_QS_URL * _Ptr )
	{
		UrlAllocatorDestroy ( _Al , _Ptr ) ;
	}

	internal	unsafe static	void UrlWrappedConstruct ( std.qi * self , s_QS_URL * _Ptr , s_QS_URL * _V0 )
	{
		UrlTraitsConstruct ( ( ( std.qf * ) self ) , _Ptr , ForwardUrl ( _V0 ) ) ;
	}

	/// <summary>
	/// Has an empty body, so destroying a range releases nothing per element. Memory is returned
	/// only through UrlAllocatorDeallocate.
	/// </summary>
	internal	unsafe static	void UrlAllocatorDestroy ( std.qf * self , s_QS_URL * _Ptr )
	{
	}

	internal	unsafe static	s_QS_URL * ForwardUrl ( s_QS_URL * _Arg )
	{
		s_QS_URL * result = _Arg ;
		return result ;
	}

	/// <summary>
	/// Plain construction ends in npc, with the source pointer forwarded unchanged.
	/// </summary>
	internal	unsafe static	void UrlTraitsConstruct ( std.qf * _Al , s_QS_URL * _Ptr , s_QS_URL * _V0 )
	{
		npc ( _Al , _Ptr , ForwardUrl ( _V0 ) ) ;
	}

	/// <summary>
	/// The default tree handlers have empty bodies and ignore device map changes and per-item
	/// results.
	/// </summary>
	internal	unsafe static	void DefaultTreeOnTxDeviceMapChanged ( CxTreeController * self , CxTreeItem * pTreeItem , s_QS_MoreInfoTxDeviceMapChanged * pMoreInfo )
	{
	}

	internal	unsafe static	void DefaultTreeOnItemResult ( CxTreeController * self , CxTreeItem * pItem , e_CQ_RESULT eResult )
	{
	}

	/// <summary>
	/// The tree listener slot sits 16 bytes into the native tree controller. The listener's bool is
	/// returned and marshaled as a single byte, matching the parameter bSend.
	/// </summary>
	[ return: MarshalAs ( UnmanagedType.U1 ) ]
	internal	unsafe static	bool TreePostTreeItemEventToMainThread ( CxiTreeController * self , CxTreeItem * pTreeItem , uint nEventData , [ MarshalAs ( UnmanagedType.U1 ) ] bool bSend )
	{
		bool posted = GetTreeListener ( ( ( ms * ) ( ( ( byte * ) self ) + 16 ) ) ).PostTreeItemEventToMainThread ( pTreeItem , nEventData , bSend ) ;
		return posted ;
	}

	/// <summary>
	/// The fill, delete, unlink and about-to-be-deleted callbacks pass the item pointer and result
	/// through to the listener without inspecting them.
	/// </summary>
	internal	unsafe static	void TreeOnFillItemChildListReply ( CxiTreeController * self , CxTreeItem * pItem , CxTreeItem.Request eRequest , e_CQ_RESULT result )
	{
		GetTreeListener ( ( ( ms * ) ( ( ( byte * ) self ) + 16 ) ) ).OnFillItemChildListReply ( pItem , eRequest , result ) ;
	}

	internal	unsafe static	void TreeOnDeleteAllItemChildrenReply ( CxiTreeController * self , CxTreeItem * pItem , e_CQ_RESULT result )
	{
		GetTreeListener ( ( ( ms * ) ( ( ( byte * ) self ) + 16 ) ) ).OnDeleteAllItemChildrenReply ( pItem , result ) ;
	}

	internal	unsafe static	void TreeOnUnlinkItemReply ( CxiTreeController * self , CxTreeItem * pItem , e_CQ_RESULT result )
	{
		GetTreeListener ( ( ( ms * ) ( ( ( byte * ) self ) + 16 ) ) ).OnUnlinkItemReply ( pItem , result ) ;
	}

	internal	unsafe static	void TreeOnItemAboutToBeDeletedEvent ( CxiTreeController * self , CxTreeItem * pItem )
	{
		GetTreeListener ( ( ( ms * ) ( ( ( byte * ) self ) + 16 ) ) ).OnItemAboutToBeDeletedEvent ( pItem ) ;
	}

	/// <summary>
	/// Same storage scheme as the other Attach methods: a strong GCHandle held as an int in the
	/// first four bytes of the ms slot.
	/// </summary>
	internal	unsafe static	ms * AttachTreeListener ( ms * self , CxiTreeController.ITreeControllerListener listener )
	{
		System.IntPtr handle = ( System.IntPtr ) GCHandle.Alloc ( listener ) ;
		* ( ( int * ) self ) = handle.ToInt32 ( ) ;
		return self ;
	}

	/// <summary>
	/// Pairs with AttachTreeListener; it frees the handle and zeroes the slot.
	/// </summary>
	[ DebuggerStepThrough , SecurityCritical ]
	internal	unsafe static	void FreeTreeListener ( ms * self )
	{
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		gcHandle.Free ( ) ;
		* ( ( int * ) self ) = 0 ;
	}

	/// <summary>
	/// Reads without freeing; the slot must hold a handle created for an ITreeControllerListener.
	/// </summary>
	[ SecuritySafeCritical ]
	internal	unsafe static	CxiTreeController.ITreeControllerListener GetTreeListener ( ms * self )
	{
		CxiTreeController.ITreeControllerListener listener ;
		System.IntPtr handle = new System.IntPtr ( * ( ( int * ) self ) ) ;
		GCHandle gcHandle = ( GCHandle ) handle ;
		listener = ( CxiTreeController.ITreeControllerListener ) gcHandle.Target ;
		return listener ;
	}

	/// <summary>
	/// The first four bytes of the NAL unit hold the data address as an int, which is turned back
	/// into a byte pointer. The bytes are not copied.
	/// </summary>
	internal	unsafe static	byte * GetNalUnitData ( H264NalUnit * self )
	{
		byte * data = ( byte * ) ( * ( ( int * ) self ) ) ;
		return data ;
	}

	/// <summary>
	/// The length at offset 4 is read as an int and reinterpreted as a uint.
	/// </summary>
	internal	unsafe static	uint GetNalUnitSize ( H264NalUnit * self )
	{
		uint size = ( uint ) ( * ( ( int * ) ( ( ( byte * ) self ) + 4 ) ) ) ;
		return size ;
	}

	/// <summary>
	/// Only MJPEG, MPEG format 1 and H.264 format 1 are recognized; every other output format maps
	/// to Unknown.
	/// </summary>
	internal	static	EncodingType GetEncodingFromVideoOutputFormat ( e_QS_OutputFormat frameFormat )
	{
		EncodingType encoding = EncodingType.Unknown ;

		e_QS_OutputFormat format = frameFormat ;
		if ( format == e_QS_OutputFormat.QS_OF_MJPEG_FORMAT )
		{
			encoding = EncodingType.MJpeg ;
		}
		else if ( format == e_QS_OutputFormat.QS_OF_MPEG_FORMAT_1 )
		{
			encoding = EncodingType.Mpeg4 ;
		}
		else if ( format == e_QS_OutputFormat.QS_OF_H264_FORMAT_1 )
		{
			encoding = EncodingType.H264 ;
		}

		return encoding ;
	}

	/// <summary>
	/// Maps frame formats VIDEO_0, VIDEO_1 and VIDEO_2 to MJpeg, Mpeg4 and H264; all other frame
	/// formats, including non-video ones, return Unknown.
	/// </summary>
	internal	static	EncodingType GetEncodingFromVideoFrameFormat ( e_QS_FrameFormat frameFormat )
	{
		EncodingType encoding = EncodingType.Unknown ;

		e_QS_FrameFormat format = frameFormat ;
		if ( format == e_QS_FrameFormat.QS_FS_FRAME_FORMAT_VIDEO_0 )
		{
			encoding = EncodingType.MJpeg ;
		}
		else if ( format == e_QS_FrameFormat.QS_FS_FRAME_FORMAT_VIDEO_1 )
		{
			encoding = EncodingType.Mpeg4 ;
		}
		else if ( format == e_QS_FrameFormat.QS_FS_FRAME_FORMAT_VIDEO_2 )
		{
			encoding = EncodingType.H264 ;
		}

		return encoding ;
	}

}
