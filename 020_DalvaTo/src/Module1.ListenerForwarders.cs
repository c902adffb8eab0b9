/*
 * Bridges native callback entry points to managed listener objects. Each native object keeps a
 * 32-bit GCHandle value in a slot at a fixed byte offset. The Set helpers allocate that handle and
 * write it into the slot, the Get and Resolve helpers read it back and cast its Target, and the
 * Free helpers release it and zero the slot. Callback methods find the slot by adding an offset to
 * the native `self` pointer, convert the native result where needed, and forward the call. The
 * rest reproduces native vector, iterator and allocator arithmetic over `uint` elements, where
 * begin, end and capacity-end pointers sit at offsets 4, 8 and 12.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using DalvaTo;

partial class Module1
{
	/// <summary>
	/// Reads the first four bytes of `self` as a GCHandle value and returns its Target as the
	/// cluster listener. The slot must already hold a live handle; the cast throws
	/// InvalidCastException if the target is not an IClusterListener.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CqiCluster.IClusterListener GetClusterListener(jl* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    return (CqiCluster.IClusterListener)handle.Target;
	}

	internal unsafe static void OnGetListOfTxsReply(CqDatabase* self, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo)
	{
	}

	internal unsafe static void OnGetListOfDevicesReply(CqDatabase* self, e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId)
	{
	}

	internal unsafe static void OnListOfDevicesChangedEvent(CqxDatabase* self, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
	{
	}

	internal unsafe static void OnDatabaseConnectionDownEvent(CqxDatabase* self)
	{
	}

	internal unsafe static void OnLiveActivateReply(CqxLiveVideo* self, e_CQ_RESULT result, sbyte* pszCameraName)
	{
	}

	internal unsafe static void OnLiveDeactivateReply(CqxLiveVideo* self, e_CQ_RESULT result)
	{
	}

	internal unsafe static void OnConnectToDatabaseReply(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_DB* hDb)
	{
	}

	internal unsafe static void OnDisconnectFromDatabaseReply(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_DB* hDb)
	{
	}

	internal unsafe static void OnLiveVideoDownEvent(CqxLiveVideo* self)
	{
	}

	internal unsafe static void OnSetPictureSettingsReply(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo)
	{
	}

	internal unsafe static void OnChangeLiveCameraParametersReply(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo)
	{
	}

	internal unsafe static void OnRequestToBeMasterReply(CqxLiveVideo* self, e_CQ_RESULT result)
	{
	}

	internal unsafe static void OnReleaseMasterReply(CqxLiveVideo* self, e_CQ_RESULT result)
	{
	}

	internal unsafe static void OnGotRequestToBeMasterEvent(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfoGotRequestToBeMaster)
	{
	}

	internal unsafe static void OnLiveFrameEvent(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo)
	{
	}

	internal unsafe static void OnConvertToFrameReply(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo)
	{
	}

	internal unsafe static void OnPictureSettingsChangedEvent(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo)
	{
	}

	internal unsafe static void OnVideoFormatChangedEvent(CqxLiveVideo* self, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
	{
	}

	internal unsafe static void OnCameraNameChangedEvent(CqxLiveVideo* self, e_CQ_RESULT result, sbyte* pszNewCameraName)
	{
	}

	internal unsafe static void OnLiveSiteConnectionDownEvent(CqxLiveVideo* self)
	{
	}

	internal unsafe static void OnDatabaseChangedEvent(CqxLiveVideo* self, s_QS_DB* hDb)
	{
	}

	internal unsafe static void OnMasterLostEvent(CqxLiveVideo* self)
	{
	}

	internal unsafe static void OnLiveStatusEvent(CqxLiveVideo* self, e_CQ_RESULT eResult)
	{
	}

	internal unsafe static void OnIsBookmarkDbAccessibleReply(CqxBookmarkDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoIsBookmarkDBAccessible* pMoreInfoIsBookmarkDBAccessible)
	{
	}

	internal unsafe static void OnActivateBookmarksRecordSetReply(CqxiBookmarksRecordSet* self, e_CQ_RESULT eResult)
	{
		// The bookmarks listener slot sits 2552 bytes into the native record set, so this and the
		// next two callbacks all add 2552 before reading the handle.
		GetBookmarksListener((nb*)((byte*)self + 2552)).OnActivateBookmarksRecordSetReply(eResult);
	}

	internal unsafe static void OnDeactivateBookmarksRecordSetReply(CqxiBookmarksRecordSet* self, e_CQ_RESULT eResult)
	{
		GetBookmarksListener((nb*)((byte*)self + 2552)).OnDeactivateBookmarksRecordSetReply(eResult);
	}

	internal unsafe static void OnNewBookmarkRecordEvent(CqxiBookmarksRecordSet* self, sbyte* pszBookmarkXml)
	{
		GetBookmarksListener((nb*)((byte*)self + 2552)).OnNewBookmarkRecordEvent(pszBookmarkXml);
	}

	/// <summary>
	/// Pins nothing but keeps `t` reachable by allocating a normal GCHandle, then stores the handle
	/// value as an int in the slot's first four bytes. The listener stays alive until
	/// FreeBookmarksListener runs, so each Set needs exactly one matching Free.
	/// </summary>
	internal unsafe static nb* SetBookmarksListener(nb* self, CqxiBookmarksRecordSet.IListener t)
	{
		System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(t);
		*(int*)self = handlePtr.ToInt32();
		return self;
	}

	/// <summary>
	/// Frees the handle stored in the slot and writes 0 back, so the slot no longer names a handle.
	/// GetBookmarksListener must not be called on the slot after this, and a second Free would pass
	/// handle value 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeBookmarksListener(nb* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the int at the slot and casts its Target; this only works between
	/// SetBookmarksListener and FreeBookmarksListener.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CqxiBookmarksRecordSet.IListener GetBookmarksListener(nb* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    return (CqxiBookmarksRecordSet.IListener)handle.Target;
	}

	/// <summary>
	/// The reply manager handle slot is 8 bytes into the native playback listener; this reads it
	/// through GetReplyManagerFromRoot, while the callbacks below read the same slot through
	/// ResolveReplyManager.
	/// </summary>
	internal unsafe static PlaybackReplyManager GetListenerReplyManager(AuxPlaybackListener* self)
	{
		return GetReplyManagerFromRoot((nk*)((byte*)self + 8));
	}

	/// <summary>
	/// Converts the native result once, wraps it as the only argument, and hands it to the reply
	/// manager tagged as an Activate reply. The Deactivate, GetDbFrameByPositionEx,
	/// GetDbFrameByTimeEx, StartPlayEx and StopPlayEx callbacks follow the same steps with their
	/// own ReplyKind.
	/// </summary>
	internal unsafe static void OnActivatePlaybackReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		args = new object[]
		{
			managedResult
		};
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.Activate, args);
	}

	internal unsafe static void OnDeactivatePlaybackReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		args = new object[]
		{
			managedResult
		};
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.Deactivate, args);
	}

	internal unsafe static void OnGetPointMapReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_MoreInfoDBPointMap* pMoreInfo)
	{
		throw new NotImplementedException("AuxPlaybackListener::OnGetPointMapReply - not Implemented");
	}

	/// <summary>
	/// Forwards a two-element argument array: the converted result, and either an EpisodeEndData or
	/// null. The frame handle and found position are not passed on.
	/// </summary>
	internal unsafe static void OnGetDbFrameExReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_Frame* hFrame, s_QS_DBPosition* pFoundPos, s_QS_Time* pEpisodeEndTime)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		EpisodeEndData episodeEndData = null;
		// A null episode end time leaves args[1] null, so the reply manager must accept a missing
		// EpisodeEndData.
		if (pEpisodeEndTime != null)
		{
			// The converter returns a boxed value; the unboxing cast below throws
			// InvalidCastException unless it is a DateTime.
			ValueType dateTimeFromQsTime = Converter.GetDateTimeFromQsTime(pEpisodeEndTime);
			episodeEndData = new EpisodeEndData();
			episodeEndData.episodeEndTime = (DateTime)dateTimeFromQsTime;
		}
		args = new object[2];
		args[0] = managedResult;
		args[1] = episodeEndData;
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.GetDbFrameEx, args);
	}

	/// <summary>
	/// Only the converted result reaches the reply manager; `hFrame`, `bFoundExact` and `pFoundPos`
	/// are dropped here, as in the by-time variant below.
	/// </summary>
	internal unsafe static void OnGetDbFrameByPositionExReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		args = new object[]
		{
			managedResult
		};
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.GetDbFrameByPositionEx, args);
	}

	internal unsafe static void OnGetDbFrameByTimeExReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		args = new object[]
		{
			managedResult
		};
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.GetDbFrameByTimeEx, args);
	}

	internal unsafe static void OnStartPlayExReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		args = new object[]
		{
			managedResult
		};
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.StartPlayEx, args);
	}

	internal unsafe static void OnStopPlayExReply(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result)
	{
		object[] args = null;
		MqsResult managedResult = ResultBuilder.ToManaged(result);
		args = new object[]
		{
			managedResult
		};
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformReply(PlaybackReplyManager.ReplyKind.StopPlayEx, args);
	}

	/// <summary>
	/// An end-of-file stop is reported as an event, not a reply, and carries no arguments.
	/// </summary>
	internal unsafe static void OnPlayEofStoppedEvent(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, s_QS_Frame* hFrame)
	{
		ResolveReplyManager((nk*)((byte*)self + 8)).DoPerformEvent(PlaybackReplyManager.EventKind.PlayEofStopped, null);
	}

	/// <summary>
	/// Unlike the reply callbacks, this reads the playback handle slot at offset 4 rather than the
	/// reply manager at offset 8, and raises the play-frame event without using `moreInfo`.
	/// </summary>
	internal unsafe static void OnPlaybackFrameEvent(AuxPlaybackListener* self, CqxAVPlayback* playback, s_QS_MoreInfoPlaybackFrame* moreInfo)
	{
		GetPlayback((nj*)((byte*)self + 4)).FireEvent_PlayFrame();
	}

	internal unsafe static void OnPlaybackConvertToFrameEvent(AuxPlaybackListener* self, CqxAVPlayback* playback, s_QS_MoreInfoConvertToFrame* pmi)
	{
	}

	internal unsafe static void OnPlaybackVideoFormatChangedEvent(AuxPlaybackListener* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
	{
	}

	internal unsafe static void OnAuxSiteConnectionDownEvent(AuxPlaybackListener* self, CqxAVPlayback* pPlayback)
	{
	}

	internal unsafe static void OnAuxDatabaseDownEvent(AuxPlaybackListener* self, CqxAVPlayback* pPlayback)
	{
	}

	internal unsafe static void OnAuxPlaybackDownEvent(AuxPlaybackListener* self, CqxAVPlayback* pPlayback)
	{
	}

	/// <summary>
	/// Same handle scheme as SetBookmarksListener: allocates a GCHandle for the playback and stores
	/// its value as an int in the first four bytes of `self`.
	/// </summary>
	internal unsafe static nj* SetPlayback(nj* self, CvnPlayback t)
	{
		System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(t);
		*(int*)self = handlePtr.ToInt32();
		return self;
	}

	/// <summary>
	/// Releases the playback handle and zeroes the slot; GetPlayback must not run on this slot
	/// afterwards.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePlayback(nj* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Rebuilds the handle from the slot's int value and returns its target as a CvnPlayback.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static global::DalvaTo.CvnPlayback GetPlayback(nj* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    return (CvnPlayback)handle.Target;
	}

	/// <summary>
	/// Stores a new GCHandle for the reply manager in the slot; the playback callbacks reach this
	/// slot at offset 8 of the listener.
	/// </summary>
	internal unsafe static nk* SetReplyManager(nk* self, PlaybackReplyManager t)
	{
		System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(t);
		*(int*)self = handlePtr.ToInt32();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeReplyManager(nk* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    handle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Has the same body as ResolveReplyManager: both read the slot's int, rebuild the GCHandle and
	/// cast the Target.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static PlaybackReplyManager GetReplyManagerFromRoot(nk* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    return (PlaybackReplyManager)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static PlaybackReplyManager ResolveReplyManager(nk* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    return (PlaybackReplyManager)handle.Target;
	}

	/// <summary>
	/// Zeroes the first four bytes, the iterator base's leading pointer-sized field on a 32-bit
	/// layout.
	/// </summary>
	internal unsafe static void InitIteratorBase(std._Iterator_base12* self)
	{
		*(int*)self = 0;
	}

	/// <summary>
	/// Returns the address of the field at offset 4, not its value, so callers can read or
	/// overwrite that link in place.
	/// </summary>
	internal unsafe static std._Iterator_base12** GetNextIteratorSlot(std._Iterator_base12* self)
	{
		std._Iterator_base12** slot = (std._Iterator_base12**)((byte*)self + 4);
		return slot;
	}

	/// <summary>
	/// Destruction passes straight to vhl with the object viewed as its exception base.
	/// </summary>
	internal unsafe static void DestroyLogicError(std.logic_error* self)
	{
		vhl((std.exception*)self);
	}

	/// <summary>
	/// Destruction runs as a chain of pointer casts, og to oi to oj, ending in lvt on the iterator
	/// base; no layer adds its own work.
	/// </summary>
	internal unsafe static void DestroyIterator(std.og* self)
	{
		DestroyConstIterator((std.oi*)self);
	}

	[SpecialName]
	internal unsafe static std.og* AssignIterator(std.og* self, std.og* other)
	{
		ncn((std.oi*)self, (std.oi*)other);
		return self;
	}

	internal unsafe static void DestroyConstIterator(std.oi* self)
	{
		DestroyIteratorBase((std.oj*)self);
	}

	/// <summary>
	/// Terminal step of both iterator destroy chains above and of the uint iterator chain below.
	/// </summary>
	internal unsafe static void DestroyIteratorBase(std.oj* self)
	{
		lvt((std._Iterator_base12*)self);
	}

	[SpecialName]
	internal unsafe static std.oj* AssignIteratorBase(std.oj* self, std.oj* other)
	{
		lvr((std._Iterator_base12*)self, (std._Iterator_base12*)other);
		return self;
	}

	/// <summary>
	/// Returns the address of the field at offset 16 when the int stored there is nonzero, and null
	/// otherwise. For example, a stored value of 5 yields `self + 16`, not 5.
	/// </summary>
	internal unsafe static s_DebugEntity* GetDebugEntity(CqxAVPlaybackGroup* self)
	{
		System.IntPtr entity;
		if (*(int*)((byte*)self + 16) != 0)
		{
			entity = (System.IntPtr)((byte*)self + 16);
		}
		else
		{
			entity = (System.IntPtr)0;
		}
		s_DebugEntity* debugEntity = (s_DebugEntity*)entity;
		return debugEntity;
	}

	/// <summary>
	/// Stores the listener pointer as a 32-bit int at offset 12, which assumes pointers fit in 32
	/// bits.
	/// </summary>
	internal unsafe static void SetNativeGroupListener(CqxAVPlaybackGroup* self, AVPlaybackGroupListener* pListener)
	{
		*(int*)((byte*)self + 12) = (int)pListener;
	}

	/// <summary>
	/// Reads the int at offset 8 and reinterprets it as the recorder pointer.
	/// </summary>
	internal unsafe static CqRecorder* GetRecorder(CqxAVPlaybackGroup* self)
	{
		CqRecorder* recorder = (CqRecorder*)(*(int*)((byte*)self + 8));
		return recorder;
	}

	internal unsafe static void OnGroupPlaybackFrameReply(CqxAVPlaybackGroup* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
	{
	}

	internal unsafe static void OnGroupGetCurrentBitmapReply(CqxAVPlaybackGroup* self, CqxAVPlayback* pPlayback, e_CQ_RESULT cqResult, s_QS_MoreInfoGetCurrentBitmap* pmi)
	{
	}

	internal unsafe static void OnGroupConvertToFrameEvent(CqxAVPlaybackGroup* self, CqxAVPlayback* pPlayback, s_QS_MoreInfoConvertToFrame* pMoreInfo)
	{
	}

	internal unsafe static void OnGroupVideoFormatChangedEvent(CqxAVPlaybackGroup* self, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
	{
	}

	/// <summary>
	/// The group listener slot is found at `self - 92 + 96`, a net offset of +4 bytes. Every group
	/// reply and event callback down to OnPlaybackDownEvent uses the same offset and forwards its
	/// arguments unchanged.
	/// </summary>
	internal unsafe static void OnActivatePlaybacksReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnActivatePlaybacksReply(result);
	}

	internal unsafe static void OnDeactivatePlaybacksReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnDeactivatePlaybacksReply(result);
	}

	internal unsafe static void OnDeactivateGivenPlaybacksReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnDeactivateGivenPlaybacksReply(result);
	}

	internal unsafe static void OnStartPlayReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnStartPlayReply(result);
	}

	internal unsafe static void OnStopPlayReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnStopPlayReply(result);
	}

	internal unsafe static void OnMoveReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnMoveReply(result);
	}

	internal unsafe static void OnMoveToTimeReply(CqxiAVPlaybackGroup* self, e_CQ_RESULT result)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnMoveToTimeReply(result);
	}

	/// <summary>
	/// Passes the raw native `pMoreInfo` pointer through, so the listener reads it during the
	/// callback.
	/// </summary>
	internal unsafe static void OnGetPlaybackTimeLimitsReply(CqxiAVPlaybackGroup* self, uint playbackID, e_CQ_RESULT result, s_QS_MoreInfoDBGetTimeLimits* pMoreInfo, uint nContextID)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnGetPlaybackTimeLimitsReply(playbackID, result, pMoreInfo, nContextID);
	}

	internal unsafe static void OnGroupPlayEofStoppedEvent(CqxiAVPlaybackGroup* self, uint playbackID)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnPlayEofStoppedEvent(playbackID);
	}

	internal unsafe static void OnSiteConnectionDownEvent(CqxiAVPlaybackGroup* self, uint playbackID)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnSiteConnectionDownEvent(playbackID);
	}

	internal unsafe static void OnDatabaseDownEvent(CqxiAVPlaybackGroup* self, uint playbackID)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnDatabaseDownEvent(playbackID);
	}

	internal unsafe static void OnPlaybackDownEvent(CqxiAVPlaybackGroup* self, uint playbackID)
	{
		GetPlaybackGroupListener((oq*)((byte*)self - 92 + 96)).OnPlaybackDownEvent(playbackID);
	}

	internal unsafe static void DestroyUIntIterator(std.ok* self)
	{
		DestroyUIntConstIterator((std.ol*)self);
	}

	internal unsafe static void DestroyUIntConstIterator(std.ol* self)
	{
		DestroyUIntIteratorBase((std.om*)self);
	}

	[SpecialName]
	internal unsafe static std.om* AssignUIntIteratorBase(std.om* self, std.om* other)
	{
		lvr((std._Iterator_base12*)self, (std._Iterator_base12*)other);
		return self;
	}

	internal unsafe static void DestroyUIntIteratorBase(std.om* self)
	{
		lvt((std._Iterator_base12*)self);
	}

	internal unsafe static oq* SetPlaybackGroupListener(oq* self, CqxiAVPlaybackGroup.IAVPlaybackGroupListener t)
	{
		System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(t);
		*(int*)self = handlePtr.ToInt32();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePlaybackGroupListener(oq* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    handle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	internal unsafe static CqxiAVPlaybackGroup.IAVPlaybackGroupListener GetPlaybackGroupListener(oq* self)
	{
		System.Runtime.InteropServices.GCHandle handle;
    System.IntPtr handlePtr;
		handlePtr = new System.IntPtr( *(int*)(self));
    handle = (System.Runtime.InteropServices.GCHandle)handlePtr;
    return (CqxiAVPlaybackGroup.IAVPlaybackGroupListener)handle.Target;
	}

	/// <summary>
	/// Returns the negation of IteratorsEqual, built through an int flag and then converted to
	/// bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorsDiffer(std.ol* self, std.ol* _Right)
	{
		int flag;
		if (!IteratorsEqual(self, _Right))
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool differ = flag != 0;
		return differ;
	}

	[SpecialName]
	internal unsafe static std.oh* AssignIteratorWrapper(std.oh* self, std.oh* other)
	{
		AssignIterator((std.og*)self, (std.og*)other);
		return self;
	}

	/// <summary>
	/// True only when `_Ptr` lies in the half-open range from begin (offset 4) up to end (offset
	/// 8). With begin 0x1000 and end 0x1010, 0x100C is inside and 0x1010 is not.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInside(std.os* self, uint* _Ptr)
	{
		int flag;
		// Both bounds are compared as unsigned 32-bit addresses.
		if ((uint)_Ptr < *(uint*)((byte*)self + 8)
		    && *(uint*)((byte*)self + 4) <= (uint)_Ptr)
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool inside = flag != 0;
		return inside;
	}

	/// <summary>
	/// Ensures room for `_Count` more elements beyond the current size, reallocating only when the
	/// unused capacity is too small.
	/// </summary>
	internal unsafe static void ReserveExtra(std.os* self, uint _Count)
	{
		// With size 8, capacity 8 and `_Count` 3, unused is 0 < 3, so growth goes ahead.
		if (GetUnusedCapacity(self) < _Count)
		{
			// The gap between net's value and the current size is checked before growing, and ney
			// is called when `_Count` exceeds it.
			if (net(self) - GetSize(self) < _Count)
			{
				ney(self);
			}
			// GrowTo gets the required total, size + count. In the example, 8 + 3 = 11, and
			// GrowTo(11) with capacity 8 returns 12.
			nex(self, GrowTo(self, GetSize(self) + _Count));
		}
	}

	internal unsafe static std.pb* InitAllocator(std.pb* self)
	{
		return self;
	}

	internal unsafe static std.pe* CopyAllocator(std.pd* self, std.pe* target)
	{
		InitUIntAllocator(target);
		return target;
	}

	/// <summary>
	/// nfe runs on both iterators first; equality then depends only on the int at offset 8 of each,
	/// not on any other field.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorsEqual(std.ol* self, std.ol* _Right)
	{
		nfe(self, _Right);
		int flag;
		if (*(int*)((byte*)self + 8) == *(int*)((byte*)_Right + 8))
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		bool equal = flag != 0;
		return equal;
	}

	internal unsafe static std.ok* InitIterator(std.ok* self, uint* _Parg, std._Container_base12* _Pvector)
	{
		ndq((std.ol*)self, _Parg, _Pvector);
		return self;
	}

	internal unsafe static void ReleaseContainer(std.pi* self)
	{
		vhc((std._Container_base12*)self);
	}

	/// <summary>
	/// Unused slots are (capacity-end − end) in bytes shifted right by 2, i.e. divided by
	/// sizeof(uint). Pointers 40 bytes apart give 10.
	/// </summary>
	internal unsafe static uint GetUnusedCapacity(std.os* self)
	{
		uint unused = (uint)(*(int*)((byte*)self + 12) - *(int*)((byte*)self + 8) >> 2);
		return unused;
	}

	internal unsafe static uint GetSize(std.os* self)
	{
		// Element count is (end − begin) / 4; end 0x1028 minus begin 0x1000 is 40 bytes, giving 10
		// elements.
		uint size = (uint)(*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4) >> 2);
		return size;
	}

	/// <summary>
	/// Proposes capacity × 1.5 using integer division, but uses 0 when adding half the capacity
	/// would go past net's value, then raises the result to at least `_Count`.
	/// </summary>
	internal unsafe static uint GrowTo(std.os* self, uint _Count)
	{
		uint capacity = GetCapacity(self);
		uint grown;
		// Capacity 8 with a large enough value from net gives 8 + 4 = 12; capacity 7 gives 7 + 3 =
		// 10.
		if (net(self) - capacity / 2u < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = capacity + capacity / 2u;
		}
		capacity = grown;
		// The requested count always wins when larger. Capacity 8 asked for 20 returns 20, and the
		// 0 case above always ends as `_Count`.
		if (capacity < _Count)
		{
			capacity = _Count;
		}
		uint newCapacity = capacity;
		return newCapacity;
	}

	internal unsafe static std.pe* InitUIntAllocator(std.pe* self)
	{
		InitAllocator((std.pb*)self);
		return self;
	}

	internal unsafe static void DeallocateUInts(std.pe* self, uint* _Ptr, uint _Count)
	{
		Deallocate((std.pb*)self, _Ptr, _Count);
	}

	internal unsafe static std.om* InitUIntIteratorBase(std.om* self)
	{
		lvr((std._Iterator_base12*)self);
		return self;
	}

	internal unsafe static uint GetCapacity(std.os* self)
	{
		// Total capacity in elements is (capacity-end − begin) / 4.
		uint capacity = (uint)(*(int*)((byte*)self + 12) - *(int*)((byte*)self + 4) >> 2);
		return capacity;
	}

	/// <summary>
	/// The element count is ignored; the block is released with a single delete.
	/// </summary>
	internal unsafe static void Deallocate(std.pb* self, uint* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static uint* AllocateUInts(std.pe* self, uint _Count)
	{
		uint* memory = Allocate((std.pb*)self, _Count);
		return memory;
	}

	internal unsafe static uint GetUIntMaxSize(std.pe* self)
	{
		uint maxSize = GetAllocatorMaxSize((std.pb*)self);
		return maxSize;
	}

	internal unsafe static uint* Allocate(std.pb* self, uint _Count)
	{
		uint* memory = AllocateRaw(_Count, null);
		return memory;
	}

	internal unsafe static uint GetAllocatorMaxSize(std.pb* _Al)
	{
		uint maxSize = GetMaxSize(_Al);
		return maxSize;
	}

	/// <summary>
	/// Fixed at 1073741823, the same bound AllocateRaw checks, so count × 4 stays within a 32-bit
	/// uint (1073741823 × 4 = 4294967292).
	/// </summary>
	internal unsafe static uint GetMaxSize(std.pb* self)
	{
		uint maxSize = 1073741823u;
		return maxSize;
	}

	internal unsafe static uint* MoveValue(uint* _Val)
	{
		return _Val;
	}

	internal unsafe static void ConstructMoved(std.pe* self, uint* _Ptr, uint* _V0)
	{
		ConstructMovedAt((std.pb*)self, _Ptr, ForwardMoved(_V0));
	}

	internal unsafe static void ConstructCopied(std.pe* self, uint* _Ptr, uint* _V0)
	{
		ConstructCopiedAt((std.pb*)self, _Ptr, ForwardCopied(_V0));
	}

	internal unsafe static void DestroyRange(uint* _First, uint* _Last, std.pe* _Al)
	{
		std._Scalar_ptr_iterator_tag category = GetPointerCategory(_First, _Last);
		DestroyRange(_First, _Last, _Al, category);
	}

	/// <summary>
	/// Returns null for a zero count without allocating or calling vhm. Otherwise it requests
	/// `_Count × 4` bytes and calls vhm if the count is above the limit or if `new` returns null.
	/// </summary>
	internal unsafe static uint* AllocateRaw(uint _Count, uint* hint)
	{
		void* memory = (void*)null;
		// Short-circuit order matters: the size check runs before `new`, so an oversized count
		// never reaches the multiplication.
		if (_Count == 0u
		    || (1073741823u >= _Count
		        && (memory = @new(_Count * (uint)sizeof(uint))) != null))
		{
		}
		else
		{
			vhm();
		}
		uint* allocated = (uint*)memory;
		return allocated;
	}

	internal unsafe static uint* ForwardMoved(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructMovedAt(std.pb* _Al, uint* _Ptr, uint* _V0)
	{
		ngi(_Al, _Ptr, ForwardMoved(_V0));
	}

	internal unsafe static uint* ForwardCopied(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructCopiedAt(std.pb* _Al, uint* _Ptr, uint* _V0)
	{
		ConstructAt(_Al, _Ptr, ForwardCopied(_V0));
	}

	internal unsafe static std._Scalar_ptr_iterator_tag GetPointerCategory(uint* first, uint* last)
	{
		std._Scalar_ptr_iterator_tag category = default(std._Scalar_ptr_iterator_tag);
		return category;
	}

	internal unsafe static void DestroyRange(uint* _First, uint* _Last, std.pe* _Al, std._Scalar_ptr_iterator_tag category)
	{
	}

	/// <summary>
	/// The category tag comes from `_First` and `_Dest`, and GetValueCategory always supplies null;
	/// ngk does the move and returns the end of the destination range.
	/// </summary>
	internal unsafe static uint* UninitializedMove(uint* _First, uint* _Last, uint* _Dest, std.pe* _Al)
	{
		std._Scalar_ptr_iterator_tag category = GetPointerCategory(_First, _Dest);
		uint* end = ngk(
				_First,
				_Last,
				_Dest,
				_Al,
				GetValueCategory(_First),
				category);
		return end;
	}

	/// <summary>
	/// Placement-constructs one uint at `_Ptr` and copies `*_Val` into it only when the placement
	/// `new` returns non-null.
	/// </summary>
	internal unsafe static void ConstructAt(std.pb* self, uint* _Ptr, uint* _Val)
	{
		uint* target = (uint*)@new(4u, (void*)_Ptr);
		if (target != null)
		{
			*target = *_Val;
		}
	}

	internal unsafe static uint* GetValueCategory(uint* first)
	{
		return null;
	}

	/// <summary>
	/// The PTZ status is the int stored at byte offset 1112, cast directly to the enum without a
	/// range check.
	/// </summary>
	internal unsafe static CqxPtz.PTZStatus GetPtzStatus(CqxPtz* self)
	{
		CqxPtz.PTZStatus status = (CqxPtz.PTZStatus)(*(int*)((byte*)self + 1112));
		return status;
	}

	internal unsafe static void OnDatabaseListOfDevicesChangedEvent(CqDatabase* self, e_CQ_RESULT result, s_QS_MoreInfoDBListOfDevicesChanged* pMoreInfo)
	{
	}

	internal unsafe static void OnGetBookmarkDatabaseConfigurationReply(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pMoreInfo)
	{
	}

	internal unsafe static void OnSetBookmarkDatabaseConfigurationReply(CqDatabase* self, e_CQ_RESULT eResult)
	{
	}

	internal unsafe static void OnTestBookmarkDatabaseReply(CqDatabase* self, e_CQ_RESULT eResult)
	{
	}

	internal unsafe static void OnAddBookmarkReply(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoAddBookmark* pMoreInfoAddBookmark)
	{
	}

	internal unsafe static void OnGetBookmarkCurrentFieldsReply(CqDatabase* self, e_CQ_RESULT eResult, s_QS_MoreInfoGetBookmarkCurrentFields* pMoreInfoGetBookmarkCurrentFields)
	{
	}

	internal unsafe static void OnUpdateBookmarkReply(CqDatabase* self, e_CQ_RESULT eResult)
	{
	}

	internal unsafe static void OnDeleteBookmarkReply(CqDatabase* self, e_CQ_RESULT eResult)
	{
	}

	internal unsafe static void OnSetBookmarkCurrentFieldsReply(CqDatabase* self, e_CQ_RESULT eResult)
	{
	}

	internal unsafe static void OnGettingStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfoGettingStatus)
	{
	}

	internal unsafe static void OnRecordingStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoRecordingStatus* pMoreInfoRecordingStatus)
	{
	}

	internal unsafe static void OnClusterStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoClusterStatus* pMoreInfo)
	{
	}

	internal unsafe static void OnClusterCollectionStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoClusterCollectionStatus* pMoreInfo)
	{
	}

	internal unsafe static void OnControlStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoControlStatus* pMoreInfoControlStatus)
	{
	}

	internal unsafe static void OnAlarmStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoAlarmStatus* pMoreInfo)
	{
	}

	internal unsafe static void OnSchedulerStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfoSchedulerStatus)
	{
	}

	internal unsafe static void OnSwitcherStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoSwitcherStatus* pMoreInfoSwitcherStatus)
	{
	}

	internal unsafe static void OnThirdPartyStatusReply(CqGettingStatus* self, e_CQ_RESULT result, s_QS_MoreInfoThirdPartyStatus* pMoreInfoThirdPartyStatus)
	{
	}

	internal unsafe static void OnConnectionStatusEvent(CqGettingStatus* self, s_QS_MoreInfoConnectionStatus* pConnectioStatus)
	{
	}

	internal unsafe static void OnReportDownEvent(CqxReport* self)
	{
	}

	/// <summary>
	/// The report listener slot is 1420 bytes into the native report. niy receives that address,
	/// and the reply goes to the object it returns; the other report callbacks below use the same
	/// offset.
	/// </summary>
	internal unsafe static void OnActivateReportReply(CqxiReport* self, e_CQ_RESULT result)
	{
		niy((px*)((byte*)self + 1420)).OnActivateReply(result);
	}

	internal unsafe static void OnDeactivateReportReply(CqxiReport* self, e_CQ_RESULT result)
	{
		niy((px*)((byte*)self + 1420)).OnDeactivateReply(result);
	}

	internal unsafe static void OnGetAlarmListReply(CqxiReport* self, e_CQ_RESULT result, s_QS_MoreInfoDBGetAlarmEvents* pMoreInfo)
	{
		niy((px*)((byte*)self + 1420)).OnGetAlarmListReply(result, pMoreInfo);
	}

	internal unsafe static void OnGetLogRecordsReply(CqxiReport* self, e_CQ_RESULT result, s_QS_MoreInfoGetLogRecords* pMoreInfo)
	{
		niy((px*)((byte*)self + 1420)).OnGetLogRecordsReply(result, pMoreInfo);
	}
}
