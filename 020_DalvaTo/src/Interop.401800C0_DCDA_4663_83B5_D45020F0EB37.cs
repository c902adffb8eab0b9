/*
 * Static helpers that connect native playback, live-media, login and nucleus objects to managed
 * listeners and repliers. Each native object holds a 32-bit slot containing a GCHandle to a
 * managed object. The Root_Create helpers allocate that handle and write it into the slot,
 * Root_Set swaps its target, Root_Get reads it back and casts it, and Root_Free releases it and
 * zeroes the slot. A slot must be created before any Get or Set and freed only once, at the end.
 * Callback entry points take the pointer the native side hands them, step by a fixed byte offset
 * to the right slot, and forward the call to the listener they find there. Other accessors read or
 * write fields at fixed byte offsets inside the native structures.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using DalvaTo;

internal partial class Module1
{
    /// <summary>
    /// Reads the same relative status field as CqxLiveAudio_GetStatus, but from a pointer that sits
    /// 1152 bytes past that method's base. The arithmetic 1124 - 1152 = -28 means the int is read
    /// 28 bytes before c.
    /// </summary>
    internal unsafe static CqxStream.e_Status CqxLiveAudio_GetStatusAdjusted(CqxLiveAudio* c)
    {
        CqxStream.e_Status d = (CqxStream.e_Status)(*(int*)((byte*)c - 1152 + 1124));
        return d;
    }

    internal unsafe static CqxStream.e_Status CqxLiveAudio_GetStatus(CqxLiveAudio* c)
    {
        CqxStream.e_Status d = (CqxStream.e_Status)(*(int*)((byte*)c + 1124));
        return d;
    }

    /// <summary>
    /// These three handlers take a reply or an event and do nothing with it, so no listener is
    /// reached from them.
    /// </summary>
    internal unsafe static void CqxLiveAudio_IgnoreReply(CqxLiveAudio* c, e_CQ_RESULT result)
    {
    }

    internal unsafe static void CqxLiveAudio_IgnoreEventA(CqxLiveAudio* c)
    {
    }

    internal unsafe static void CqxLiveAudio_IgnoreEventB(CqxLiveAudio* c)
    {
    }

    /// <summary>
    /// The listener slot is 1148 bytes past a base pointer. It holds the handle written by
    /// LiveAudioListenerRoot_Create, and LiveAudioListenerRoot_Get turns it back into the managed
    /// listener.
    /// </summary>
    internal unsafe static void CqxiLiveAudio_OnActivateLiveAudioReply(CqxiLiveAudio* c, e_CQ_RESULT result)
    {
        LiveAudioListenerRoot_Get((ka*)((byte*)c + 1148)).OnActivateLiveAudioReply(result);
    }

    internal unsafe static void CqxiLiveAudio_OnDeactivateLiveAudioReply(CqxiLiveAudio* c, e_CQ_RESULT result)
    {
        LiveAudioListenerRoot_Get((ka*)((byte*)c + 1148)).OnDeactivateLiveAudioReply(result);
    }

    /// <summary>
    /// This entry point receives c offset by 1060 bytes. So c - 1060 + 1148 = c + 88 lands on the
    /// same slot that the activate and deactivate replies reach at c + 1148 from the base pointer.
    /// The stream-recording replies below use the same adjustment.
    /// </summary>
    internal unsafe static void CqxiLiveAudio_OnNewLiveAudioFrameEvent(CqxiLiveAudio* c, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pmi)
    {
        LiveAudioListenerRoot_Get((ka*)((byte*)c - 1060 + 1148)).OnNewLiveAudioFrameEvent(result, pmi);
    }

    internal unsafe static void CqxiLiveAudio_OnStartRecordingLiveAudioStreamReply(CqxiLiveAudio* c, e_CQ_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStartRecording* pmi)
    {
        LiveAudioListenerRoot_Get((ka*)((byte*)c - 1060 + 1148)).OnStartRecordingLiveAudioStreamReply(result, hStream, pmi);
    }

    internal unsafe static void CqxiLiveAudio_OnStopRecordingLiveAudioStreamReply(CqxiLiveAudio* c, e_CQ_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStopRecording* pmi)
    {
        LiveAudioListenerRoot_Get((ka*)((byte*)c - 1060 + 1148)).OnStopRecordingLiveAudioStreamReply(result, hStream, pmi);
    }

    /// <summary>
    /// Calls meb on the object itself first, then mdo on the CqxStream that starts 1156 bytes into
    /// it.
    /// </summary>
    internal unsafe static void CqxiLiveAudio_Destroy(CqxiLiveAudio* c)
    {
        meb(c);
        mdo((CqxStream*)((byte*)c + 1156));
    }

    /// <summary>
    /// GCHandle.Alloc with the default Normal type keeps t reachable until the handle is freed, but
    /// it does not pin t. The handle value is stored as a 32-bit int in the first four bytes of c,
    /// and c is returned.
    /// </summary>
    internal unsafe static ka* LiveAudioListenerRoot_Create(ka* c, CqxiLiveAudio.ILiveAudioListener t)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(t);
        *(int*)c = d.ToInt32();
        return c;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void LiveAudioListenerRoot_Free(ka* c)
    {
        // Rebuilds the handle from the stored int and frees it, which lets the listener be
        // collected, then zeroes the slot. A later Get or a second Free converts IntPtr.Zero to a
        // GCHandle, and GCHandle rejects that with InvalidOperationException.
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static CqxiLiveAudio.ILiveAudioListener LiveAudioListenerRoot_Get(ka* c)
    {
        CqxiLiveAudio.ILiveAudioListener d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (CqxiLiveAudio.ILiveAudioListener)m.Target;
        return d;
    }

    /// <summary>
    /// Returns an address inside the stream object, not a copy. The settings sit inline at +188, so
    /// a write through the returned pointer changes the object itself.
    /// </summary>
    internal unsafe static s_QS_PictureSettings* CqLiveVideoStream_GetPictureSettings(CqLiveVideoStream* c)
    {
        s_QS_PictureSettings* d = (s_QS_PictureSettings*)((byte*)c + 188);
        return d;
    }

    /// <summary>
    /// Like the picture settings, the frame details sit inline in the object, here starting at byte
    /// 4.
    /// </summary>
    internal unsafe static s_QS_FrameDetails* CqLiveVideoStream_GetFrameDetails(CqLiveVideoStream* c)
    {
        s_QS_FrameDetails* d = (s_QS_FrameDetails*)((byte*)c + 4);
        return d;
    }

    internal unsafe static void CqVideoOutput_IgnoreReply(CqVideoOutput* c, e_CQ_RESULT result)
    {
    }

    /// <summary>
    /// The status is read as a 32-bit int at +1340 and cast to the managed enum without any range
    /// check.
    /// </summary>
    internal unsafe static CqxLiveVideo.Status CqxLiveVideo_GetStatus(CqxLiveVideo* c)
    {
        CqxLiveVideo.Status d = (CqxLiveVideo.Status)(*(int*)((byte*)c + 1340));
        return d;
    }

    internal unsafe static void CqxLiveVideo_IgnoreReplyA(CqxLiveVideo* c, e_CQ_RESULT result)
    {
    }

    internal unsafe static void CqxLiveVideo_IgnoreReplyB(CqxLiveVideo* c, e_CQ_RESULT result)
    {
    }

    internal unsafe static void CqxLiveVideo_IgnoreReplyC(CqxLiveVideo* c, e_CQ_RESULT result)
    {
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal unsafe static CqxiLiveVideo_DeriveLocker* CqxiLiveVideo_DeriveLocker_Get(CqxiLiveVideo_DeriveLocker* c)
    {
        return c;
    }

    /// <summary>
    /// The callbacks that receive the base pointer (activate, deactivate, live-video down,
    /// control-mode changed) find the slot at c + 1356 and pass c straight to the listener.
    /// </summary>
    internal unsafe static void CqxiLiveVideo_OnActivateLiveVideoReply(CqxiLiveVideo* c, e_CQ_RESULT result, sbyte* pszCameraName)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c + 1356)).OnActivateLiveVideoReply(c, result, pszCameraName);
    }

    internal unsafe static void CqxiLiveVideo_OnDeactivateLiveVideoReply(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c + 1356)).OnDeactivateLiveVideoReply(c, result);
    }

    internal unsafe static void CqxiLiveVideo_OnStartLiveVideoRecordingReply(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_DB* hDb)
    {
        // Here c arrives 1060 bytes past the base, so c - 1060 + 1356 = c + 296 is the slot. The
        // listener is given c - 1060, the same kind of base pointer that the direct callbacks pass
        // on.
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnStartLiveVideoRecordingReply((CqxiLiveVideo*)((byte*)c - 1060), result, hDb);
    }

    internal unsafe static void CqxiLiveVideo_OnStopLiveVideoRecordingReply(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_DB* hDb)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnStopLiveVideoRecordingReply((CqxiLiveVideo*)((byte*)c - 1060), result, hDb);
    }

    internal unsafe static void CqxiLiveVideo_OnStopAllLiveVideoRecordingsReply(CqxiLiveVideo* c)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnStopAllLiveVideoRecordingsReply((CqxiLiveVideo*)((byte*)c - 1060));
    }

    internal unsafe static void CqxiLiveVideo_OnSetPictureSettingsReply(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoSetPictureSettings* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnSetPictureSettingsReply((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnChangeLiveCameraParametersReply(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoChangeLiveCameraParameters* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnChangeLiveCameraParametersReply((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnRequestToBeMasterReply(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnRequestToBeMasterReply((CqxiLiveVideo*)((byte*)c - 1060), result);
    }

    internal unsafe static void CqxiLiveVideo_OnAcknowledgeRequestToBeMasterReply(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnAcknowledgeRequestToBeMasterReply((CqxiLiveVideo*)((byte*)c - 1060), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyOpenPtzDialog(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        // The PTZ dialog and action replies arrive 1308 bytes past the base. The slot is therefore
        // at c - 1308 + 1356 = c + 48, and the listener receives c - 1308.
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyOpenPtzDialog((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyClosePtzDialog(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyClosePtzDialog((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyStartPtzDialog(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyStartPtzDialog((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyStopPtzDialog(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyStopPtzDialog((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyShowPtzDialog(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyShowPtzDialog((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyHidePtzDialog(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyHidePtzDialog((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyStartPtzAction(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyStartPtzAction((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    internal unsafe static void CqxiLiveVideo_OnReplyStopPtzAction(CqxiLiveVideo* c, e_CQ_RESULT result)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1308 + 1356)).OnReplyStopPtzAction((CqxiLiveVideo*)((byte*)c - 1308), result);
    }

    /// <summary>
    /// The bitmap reply and the events after it return to the 1060-byte adjustment, apart from the
    /// two base-pointer events further down.
    /// </summary>
    internal unsafe static void CqxiLiveVideo_OnGetCurrentBitmapReply(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentBitmap* pmi)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnGetCurrentBitmapReply((CqxiLiveVideo*)((byte*)c - 1060), result, pmi);
    }

    internal unsafe static void CqxiLiveVideo_OnGotRequestToBeMasterEvent(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoGotRequestToBeMaster* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnGotRequestToBeMasterEvent((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnNewLiveVideoFrameEvent(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnNewLiveVideoFrameEvent((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnNewConvertedVideoFrameEvent(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoConvertToFrame* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnNewConvertedVideoFrameEvent((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnPictureSettingsChangedEvent(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoPictureSettingsChanged* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnPictureSettingsChangedEvent((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnVideoFormatChangedEvent(CqxiLiveVideo* c, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnVideoFormatChangedEvent((CqxiLiveVideo*)((byte*)c - 1060), result, pMoreInfo);
    }

    internal unsafe static void CqxiLiveVideo_OnDeviceNameChangedEvent(CqxiLiveVideo* c, e_CQ_RESULT result, sbyte* pszNewCameraName)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnDeviceNameChangedEvent((CqxiLiveVideo*)((byte*)c - 1060), result, pszNewCameraName);
    }

    /// <summary>
    /// This is a base-pointer callback: no adjustment is made, and the slot is at c + 1356.
    /// </summary>
    internal unsafe static void CqxiLiveVideo_OnLiveVideoDownEvent(CqxiLiveVideo* c)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c + 1356)).OnLiveVideoDownEvent(c);
    }

    internal unsafe static void CqxiLiveVideo_OnRecordingDownEvent(CqxiLiveVideo* c, s_QS_DB* hDb)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnRecordingDownEvent((CqxiLiveVideo*)((byte*)c - 1060), hDb);
    }

    internal unsafe static void CqxiLiveVideo_OnLiveVideoControlModeChangedEvent(CqxiLiveVideo* c)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c + 1356)).OnLiveVideoControlModeChangedEvent(c);
    }

    internal unsafe static void CqxiLiveVideo_OnEventPtzCommandError(CqxiLiveVideo* c, e_CQ_RESULT eResult)
    {
        LiveVideoListenerRoot_Get((kl*)((byte*)c - 1060 + 1356)).OnEventPtzCommandError((CqxiLiveVideo*)((byte*)c - 1060), eResult);
    }

    /// <summary>
    /// Works the same way as LiveAudioListenerRoot_Create. The listener handle's value goes into
    /// the first four bytes of c.
    /// </summary>
    internal unsafe static kl* LiveVideoListenerRoot_Create(kl* c, CqxiLiveVideo.ILiveVideoListener t)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(t);
        *(int*)c = d.ToInt32();
        return c;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void LiveVideoListenerRoot_Free(kl* c)
    {
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static CqxiLiveVideo.ILiveVideoListener LiveVideoListenerRoot_Get(kl* c)
    {
        CqxiLiveVideo.ILiveVideoListener d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (CqxiLiveVideo.ILiveVideoListener)m.Target;
        return d;
    }

    /// <summary>
    /// The login listener slot is 16 bytes into the CqiLogin object. Every login reply forwards
    /// only its result and its more-info pointer.
    /// </summary>
    internal unsafe static void CqiLogin_OnLoginReply(CqiLogin* c, e_CQ_RESULT result, s_QS_MoreInfoLogin* pMoreInfo)
    {
        LoginListenerRoot_Get((ku*)((byte*)c + 16)).OnLoginReply(result, pMoreInfo);
    }

    internal unsafe static void CqiLogin_OnLogoutReply(CqiLogin* c, e_CQ_RESULT result)
    {
        LoginListenerRoot_Get((ku*)((byte*)c + 16)).OnLogoutReply(result);
    }

    internal unsafe static void CqiLogin_OnConvertValnebexFilesToCurrentNucleusIDReply(CqiLogin* c, e_CQ_RESULT result)
    {
        LoginListenerRoot_Get((ku*)((byte*)c + 16)).OnConvertValnebexFilesToCurrentNucleusIDReply(result);
    }

    internal unsafe static void CqiLogin_OnGetCurrentUserDetailsReply(CqiLogin* c, e_CQ_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo)
    {
        LoginListenerRoot_Get((ku*)((byte*)c + 16)).OnGetCurrentUserDetailsReply(result, pMoreInfo);
    }

    /// <summary>
    /// The nucleus listener slot is likewise at +16, here inside the CqiNucleus object. Each list
    /// reply forwards its result and its more-info pointer unchanged.
    /// </summary>
    internal unsafe static void CqiNucleus_OnGetListOfSitesReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetListOfSitesReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetListOfConductorsReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetListOfConductorsReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetListOfAssistantsReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetListOfAssistantsReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetListOfWorkstationsReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetListOfWorkstationsReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetListOfTxsReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetListOfTxsReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetConductorPortsForTxReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetConductorPortsForTxReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetListOfConnectionsReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetListOfConnections* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetListOfConnectionsReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetRecordingSiteReply(CqiNucleus* c, e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetRecordingSiteReply(result, pMoreInfo);
    }

    internal unsafe static void CqiNucleus_OnGetDeviceAdditionalDataReply(CqiNucleus* c, e_CQ_RESULT result, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
    {
        NucleusListenerRoot_Get((kv*)((byte*)c + 16)).OnGetDeviceAdditionalDataReply(result, pMoreInfo);
    }

    /// <summary>
    /// Follows the same create, get and free pattern as the live-media listener roots.
    /// </summary>
    internal unsafe static ku* LoginListenerRoot_Create(ku* c, CqiLogin.ILoginListener t)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(t);
        *(int*)c = d.ToInt32();
        return c;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void LoginListenerRoot_Free(ku* c)
    {
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static CqiLogin.ILoginListener LoginListenerRoot_Get(ku* c)
    {
        CqiLogin.ILoginListener d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (CqiLogin.ILoginListener)m.Target;
        return d;
    }

    internal unsafe static kv* NucleusListenerRoot_Create(kv* c, CqiNucleus.INucleusListener t)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(t);
        *(int*)c = d.ToInt32();
        return c;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void NucleusListenerRoot_Free(kv* c)
    {
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static CqiNucleus.INucleusListener NucleusListenerRoot_Get(kv* c)
    {
        CqiNucleus.INucleusListener d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (CqiNucleus.INucleusListener)m.Target;
        return d;
    }

    /// <summary>
    /// The status is a 32-bit int at +16 in the CqPlayback object.
    /// </summary>
    internal unsafe static CqPlayback.Status CqPlayback_GetStatus(CqPlayback* c)
    {
        CqPlayback.Status d = (CqPlayback.Status)(*(int*)((byte*)c + 16));
        return d;
    }

    /// <summary>
    /// The int at +20 is itself an address, which is reinterpreted as a pointer. This differs from
    /// the live-video accessors, which return addresses inside their own object.
    /// </summary>
    internal unsafe static s_QS_DBPosition* CqPlayback_GetPosition(CqPlayback* c)
    {
        s_QS_DBPosition* d = (s_QS_DBPosition*)(*(int*)((byte*)c + 20));
        return d;
    }

    /// <summary>
    /// The CqPlayback is embedded 1084 bytes into the CqxPlayback. The status that is checked is
    /// therefore the int at c + 1084 + 16 = c + 1100.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CqxPlayback_IsActive(CqxPlayback* c)
    {
        int f;
        if (CqPlayback_GetStatus((CqPlayback*)((byte*)c + 1084)) == CqPlayback.Status.Active)
        {
            f = 1;
        }
        else
        {
            f = 0;
        }
        bool d = f != 0;
        return d;
    }

    /// <summary>
    /// Returns the address stored at +1164, not a field inside the object.
    /// </summary>
    internal unsafe static s_QS_VideoOutput* CqxPlayback_GetVideoOutput(CqxPlayback* c)
    {
        s_QS_VideoOutput* d = (s_QS_VideoOutput*)(*(int*)((byte*)c + 1164));
        return d;
    }

    /// <summary>
    /// The window handle is stored as a 32-bit int at +1236.
    /// </summary>
    internal unsafe static void CqxVideoPlayback_SetTargetWindow(CqxVideoPlayback* c, void* hTargetWnd)
    {
        *(int*)((byte*)c + 1236) = (int)hTargetWnd;
    }

    /// <summary>
    /// Copies exactly 16 bytes from pTargetRect into bytes +1240 to +1255. pTargetRect must
    /// therefore point to at least 16 readable bytes.
    /// </summary>
    internal unsafe static void CqxVideoPlayback_SetTargetRect(CqxVideoPlayback* c, s_QS_WinRect* pTargetRect)
    {
        memcpy((void*)((byte*)c + 1240), (void*)pTargetRect, 16u);
    }

    /// <summary>
    /// Writes the flag as a single byte at +1236.
    /// </summary>
    internal unsafe static void CqxAudioPlayback_EnableAudioOutput(CqxAudioPlayback* c, [MarshalAs(UnmanagedType.U1)] bool enableAudioOutput)
    {
        *(bool*)((byte*)c + 1236) = enableAudioOutput;
    }

    /// <summary>
    /// The int at +4 is the address of a CqxPlayback, and zero means there is none. The &amp;&amp;
    /// short-circuits, so CqxPlayback_IsActive is never called with a zero address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool PlaybackPerformer_IsActive(PlaybackPerformer* c)
    {
        int d;
        if (*(int*)((byte*)c + 4) != 0 && CqxPlayback_IsActive((CqxPlayback*)(*(int*)((byte*)c + 4))))
        {
            d = 1;
        }
        else
        {
            d = 0;
        }
        bool f = d != 0;
        return f;
    }

    /// <summary>
    /// With no playback, the method returns DateTime.MinValue as its "no duration" value.
    /// </summary>
    internal unsafe static DateTime PlaybackPerformer_GetDuration(PlaybackPerformer* c)
    {
        DateTime d;
        if (*(int*)((byte*)c + 4) == 0)
        {
            d = DateTime.MinValue;
        }
        else
        {
            DateTime f;
            // The address at +4 plus 1084 is the embedded CqPlayback. That sum is computed as an
            // int and only then cast to a pointer, and the result is passed to sqr.
            s_QS_Time* m = sqr((CqPlayback*)(*(int*)((byte*)c + 4) + 1084));
            f = Converter.QsTimeToDateTime(m);
            d = f;
        }
        return d;
    }

    /// <summary>
    /// Returns null when there is no playback. Otherwise it builds a new MqsDBPosition from the
    /// position pointer that CqPlayback_GetPosition reads.
    /// </summary>
    internal unsafe static MqsDBPosition PlaybackPerformer_GetPosition(PlaybackPerformer* c)
    {
        MqsDBPosition d;
        MqsDBPosition f = null;
        if (*(int*)((byte*)c + 4) == 0)
        {
            d = null;
        }
        else
        {
            s_QS_DBPosition* m = CqPlayback_GetPosition((CqPlayback*)(*(int*)((byte*)c + 4) + 1084));
            f = new MqsDBPosition(m);
            d = f;
        }
        return d;
    }

    /// <summary>
    /// Each one-shot reply has its own replier slot: first +16, second +20, seek +36, step +40,
    /// third +44, fourth +48. The slots are created with a null target, so a replier must be Set
    /// before the reply arrives, or HandleReply is called on null.
    /// </summary>
    internal unsafe static void PlaybackPerformer_OnFirstReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT eResult)
    {
        MqsResult d = ResultBuilder.ToManaged(eResult);
        ResultReplierRoot_Get((la*)((byte*)c + 16)).HandleReply(d);
    }

    internal unsafe static void PlaybackPerformer_OnSecondReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT eResult)
    {
        MqsResult d = ResultBuilder.ToManaged(eResult);
        ResultReplierRoot_Get((la*)((byte*)c + 20)).HandleReply(d);
    }

    /// <summary>
    /// The reply data stays null unless the native side supplies an end time. In that case the
    /// DataReply carries only the converted result.
    /// </summary>
    internal unsafe static void PlaybackPerformer_OnEpisodeEndReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_Frame* hFrame, s_QS_DBPosition* pFoundPos, s_QS_Time* pEpisodeEndTime)
    {
        EpisodeEndData d = null;
        DateTime f = default(DateTime);
        MqsResult m = ResultBuilder.ToManaged(result);
        d = null;
        if (pEpisodeEndTime != null)
        {
            f = Converter.GetDateTimeFromQsTime(pEpisodeEndTime);
            d = new EpisodeEndData();
            d.episodeEndTime = f;
        }
        // This slot is typed ld and resolved by mly rather than ResultReplierRoot_Get. Its replier
        // receives a DataReply<EpisodeEndData>, not a bare MqsResult.
        mly((ld*)((byte*)c + 32)).HandleReply(new DataReply<EpisodeEndData>(m, d));
    }

    /// <summary>
    /// Only the result is forwarded. The frame handle, the exact-match flag and the found position
    /// are not passed on, and the same holds for the step reply.
    /// </summary>
    internal unsafe static void PlaybackPerformer_OnSeekReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT eResult, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
    {
        MqsResult d = ResultBuilder.ToManaged(eResult);
        ResultReplierRoot_Get((la*)((byte*)c + 36)).HandleReply(d);
    }

    internal unsafe static void PlaybackPerformer_OnStepReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT eResult, s_QS_Frame* hFrame, [MarshalAs(UnmanagedType.U1)] bool bFoundExact, s_QS_DBPosition* pFoundPos)
    {
        MqsResult d = ResultBuilder.ToManaged(eResult);
        ResultReplierRoot_Get((la*)((byte*)c + 40)).HandleReply(d);
    }

    internal unsafe static void PlaybackPerformer_OnThirdReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT eResult)
    {
        MqsResult d = ResultBuilder.ToManaged(eResult);
        ResultReplierRoot_Get((la*)((byte*)c + 44)).HandleReply(d);
    }

    internal unsafe static void PlaybackPerformer_OnFourthReply(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT eResult)
    {
        MqsResult d = ResultBuilder.ToManaged(eResult);
        ResultReplierRoot_Get((la*)((byte*)c + 48)).HandleReply(d);
    }

    /// <summary>
    /// Events go to the requester held at +8, not to the per-request replier slots.
    /// </summary>
    internal unsafe static void PlaybackPerformer_OnPlayEof(PlaybackPerformer* c, CqxAVPlayback* pPlayback, s_QS_Frame* hFrame)
    {
        PlaybackRequesterRoot_Get((ky*)((byte*)c + 8)).FireEvent_PlayEof();
    }

    /// <summary>
    /// When no frame can be built from pmi, the event is not fired.
    /// </summary>
    internal unsafe static void PlaybackPerformer_OnConvertedPlayFrame(PlaybackPerformer* c, CqxAVPlayback* pPlayback, s_QS_MoreInfoConvertToFrame* pmi)
    {
        IValnebexFrame d = null;
        d = ValnebexFrame.BuildFromMoreInfoConvert(pmi);
        if (d != null)
        {
            PlaybackRequesterRoot_Get((ky*)((byte*)c + 8)).FireEvent_ConvertedPlayFrame(d);
        }
    }

    internal unsafe static void PlaybackPerformer_OnPlayFrame(PlaybackPerformer* c, CqxAVPlayback* pPlayback, s_QS_MoreInfoPlaybackFrame* pmi)
    {
        IValnebexFrame d = null;
        // The first four bytes of pmi hold the frame handle's address, and the position struct
        // sits inline from byte 4.
        d = ValnebexFrame.BuildFromQSFrameHandle((s_QS_Frame*)(*(int*)pmi), (s_QS_DBPosition*)((byte*)pmi + 4));
        if (d != null)
        {
            PlaybackRequesterRoot_Get((ky*)((byte*)c + 8)).FireEvent_PlayFrame(d);
        }
    }

    /// <summary>
    /// Like the three handlers that follow, this one ignores its event.
    /// </summary>
    internal unsafe static void PlaybackPerformer_OnVideoFormatChanged(PlaybackPerformer* c, CqxAVPlayback* pPlayback, e_CQ_RESULT result, s_QS_MoreInfoVideoFormatChanged* pMoreInfo)
    {
    }

    internal unsafe static void PlaybackPerformer_IgnoreEventA(PlaybackPerformer* c, CqxAVPlayback* pPlayback)
    {
    }

    internal unsafe static void PlaybackPerformer_IgnoreEventB(PlaybackPerformer* c, CqxAVPlayback* pPlayback)
    {
    }

    internal unsafe static void PlaybackPerformer_IgnoreEventC(PlaybackPerformer* c, CqxAVPlayback* pPlayback)
    {
    }

    /// <summary>
    /// The playback address at +4 is passed on as it is, without the zero test used by IsActive,
    /// GetDuration and GetPosition.
    /// </summary>
    internal unsafe static PlaybackPlayParams PlaybackPerformer_GetPlayParams(PlaybackPerformer* c)
    {
        PlaybackPlayParams d = null;
        d = new PlaybackPlayParams((CqxPlayback*)(*(int*)((byte*)c + 4)));
        PlaybackPlayParams f = d;
        return f;
    }

    internal unsafe static IPlaybackData PlaybackPerformer_GetPlaybackData(PlaybackPerformer* c)
    {
        IPlaybackData d = null;
        // As with the play parameters, the address at +4 is handed to PlaybackDataBuilder without
        // being checked.
        d = PlaybackDataBuilder.BuildPlaybackData((CqxPlayback*)(*(int*)((byte*)c + 4)));
        IPlaybackData f = d;
        return f;
    }

    /// <summary>
    /// Roots the requester so that the events at +8 can reach it until PlaybackRequesterRoot_Free
    /// runs.
    /// </summary>
    internal unsafe static ky* PlaybackRequesterRoot_Create(ky* c, CvnPlaybackRequester t)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(t);
        *(int*)c = d.ToInt32();
        return c;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void PlaybackRequesterRoot_Free(ky* c)
    {
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static CvnPlaybackRequester PlaybackRequesterRoot_Get(ky* c)
    {
        CvnPlaybackRequester d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (CvnPlaybackRequester)m.Target;
        return d;
    }

    /// <summary>
    /// The handle is allocated with a null target, so the slot is valid before any string is
    /// stored. StringRoot_Get returns null until StringRoot_Set has been called.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static kz* StringRoot_Create(kz* c)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(null);
        *(int*)c = d.ToInt32();
        return c;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void StringRoot_Free(kz* c)
    {
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Sets Target through a copy of the GCHandle struct. That copy refers to the same handle-table
    /// entry, so the int in the slot stays the same and no new handle is allocated.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static kz* StringRoot_Set(kz* c, string t)
    {
        kz* d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        m.Target = t;
        d = c;
        return d;
    }

    /// <summary>
    /// Returns whatever string was last set, or null if none has been.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string StringRoot_Get(kz* c)
    {
        string d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (string)m.Target;
        return d;
    }

    /// <summary>
    /// Starts with a null target. Each reply slot then gets its replier through
    /// ResultReplierRoot_Set, which reuses the same handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static la* ResultReplierRoot_Create(la* c)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(null);
        *(int*)c = d.ToInt32();
        return c;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ResultReplierRoot_Free(la* c)
    {
        GCHandle f = (GCHandle)new IntPtr(*(int*)c);
        f.Free();
        *(int*)c = 0;
    }

    /// <summary>
    /// Replaces the replier in place, so a later reply on this slot goes to t. Setting it again
    /// overwrites the previous replier.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static la* ResultReplierRoot_Set(la* c, CbkReplier<MqsResult> t)
    {
        la* d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        m.Target = t;
        d = c;
        return d;
    }

    /// <summary>
    /// Returns null while no replier has been set. A target of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CbkReplier<MqsResult> ResultReplierRoot_Get(la* c)
    {
        CbkReplier<MqsResult> d;
        GCHandle m = (GCHandle)new IntPtr(*(int*)c);
        d = (CbkReplier<MqsResult>)m.Target;
        return d;
    }

    /// <summary>
    /// Follows the same null-target pattern as the string and result roots.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static lb* BoolReplierRoot_Create(lb* c)
    {
        IntPtr d = (IntPtr)GCHandle.Alloc(null);
        *(int*)c = d.ToInt32();
        return c;
    }
}
