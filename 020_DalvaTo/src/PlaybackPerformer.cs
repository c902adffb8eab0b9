/*
 * Drives one SDK playback from managed code through a fixed-layout native performer.
 * PlaybackPerformer_Create allocates the struct, fills its reply slots and creates the SDK
 * playback with its end-of-file and frame callbacks. Each Request function registers a callback in
 * the slot of its kind and sends the SDK call, whose reply lambda brings the performer and
 * playback pointers back to the handlers. PlaybackPerformer_Destroy closes the playback and frees
 * the rest later on the SDK's thread. Time-limit requests are matched by request ID, and the
 * others in request order.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using DalvaTo;

/// <summary>
/// DalvaTo's native playback performer, the C++ half behind a CvnPlaybackRequester (its thunks
/// call it with the performer's address): the SDK's playback of one device (+4), the requester
/// that gets the play events (+8) and one reply slot per request kind, at the offsets that its
/// reply handlers and accessors (Module1.PlaybackPerformer_*, Interop.401800C0_….cs) read.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
internal struct PlaybackPerformer
{
    [FieldOffset(0)] public MqsDeviceType deviceType;
    /// <summary>
    /// Holds the SDK playback pointer as an int; Create writes it once and PlaybackOf reads it
    /// back.
    /// </summary>
    [FieldOffset(4)] public int pPlayback;
    [FieldOffset(8)] public ky requester;
    [FieldOffset(16)] public la activateReplier;
    [FieldOffset(20)] public la deactivateReplier;
    [FieldOffset(24)] public lb timeLimitsReplier;
    [FieldOffset(28)] public lc pointMapReplier;
    [FieldOffset(32)] public ld moveReplier;
    [FieldOffset(36)] public la moveToTimeReplier;
    [FieldOffset(44)] public la startPlayReplier;
    [FieldOffset(48)] public la stopPlayReplier;
    [FieldOffset(52)] public la jpegSnapshotReplier;
}

/// <summary>
/// The request half of the native playback performer: it creates the SDK's playback for the
/// recorder's session, registers each request's callback in its slot and sends the request; the
/// replies and the play events come back through the performer's handlers.
/// </summary>
internal unsafe partial class Module1
{
    private static CqxAVPlayback* PlaybackOf(PlaybackPerformer* c) { return (CqxAVPlayback*)c->pPlayback; }

    /// <summary>
    /// Creates the slot's root and stores a new result replier in it; the same slot address is
    /// later passed to ResultReplierRoot_Get and ResultReplierRoot_Free.
    /// </summary>
    private static la* NewResultSlot(la* c)
    {
        return ResultReplierRoot_Set(ResultReplierRoot_Create(c), new CbkReplier<MqsResult>());
    }

    internal static PlaybackPerformer* PlaybackPerformer_Create(CvnPlaybackRequester owner, ICvnRecorder hRecorder, MqsDeviceType deviceType)
    {
        // The struct is allocated with NativeArena.Alloc and freed only in Destroy with
        // NativeArena.Free, and the lambdas below capture its pointer c.
        PlaybackPerformer* c = (PlaybackPerformer*)NativeArena.Alloc(sizeof(PlaybackPerformer));
        c->deviceType = deviceType;
        PlaybackRequesterRoot_Create(&c->requester, owner);
        // Six slots get a result replier, while time limits, point map and move get repliers typed
        // for their own replies.
        NewResultSlot(&c->activateReplier);
        NewResultSlot(&c->deactivateReplier);
        NewResultSlot(&c->moveToTimeReplier);
        NewResultSlot(&c->startPlayReplier);
        NewResultSlot(&c->stopPlayReplier);
        NewResultSlot(&c->jpegSnapshotReplier);
        // Time limits use a keyed replier so that each reply is matched by its request ID.
        mlp(BoolReplierRoot_Create(&c->timeLimitsReplier), new CbkKeyReplier<uint, ContextDataReply<TimePair, uint>>());
        mlt(mlr(&c->pointMapReplier), new CbkReplier<DataReply<byte[]>>());
        mlx(mlv(&c->moveReplier), new CbkReplier<DataReply<EpisodeEndData>>());
        // pb starts as null and the lambdas capture the variable, not its value, so they see the
        // playback once Playback_Create has returned and pb has been assigned.
        CqxAVPlayback* pb = null;
        pb = QsApi.Playback_Create(hRecorder.GetRecorderPtr().ToPointer(), () => PlaybackPerformer_OnPlayEof(c, pb, null), hFrame =>
        {
            s_QS_MoreInfoPlaybackFrame mi;
            mi.hFrame = (int)hFrame;
            // The position is read from the playback when the frame arrives, and it is passed
            // together with the frame handle in a stack struct.
            mi.position = *CqPlayback_GetPosition(&pb->playback.core);
            PlaybackPerformer_OnPlayFrame(c, pb, &mi);
        }, pMoreInfo => PlaybackPerformer_OnConvertedPlayFrame(c, pb, pMoreInfo));
        c->pPlayback = (int)pb;
        return c;
    }

    /// <summary>
    /// Closes and releases the SDK's playback; the slots and the performer are freed on the SDK's
    /// thread, after the replies and events already queued there.
    /// </summary>
    internal static void PlaybackPerformer_Destroy(PlaybackPerformer* c)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        // Close runs at once on the caller's thread; only the release and the freeing are
        // deferred.
        QsApi.Playback_Get(pb).Close();
        QsSystem.Post(() =>
        {
            // The SDK playback is released before the slots, and the performer memory is freed
            // last, because every slot lives inside it.
            QsApi.Release(pb);
            PlaybackRequesterRoot_Free(&c->requester);
            ResultReplierRoot_Free(&c->activateReplier);
            ResultReplierRoot_Free(&c->deactivateReplier);
            ResultReplierRoot_Free(&c->moveToTimeReplier);
            ResultReplierRoot_Free(&c->startPlayReplier);
            ResultReplierRoot_Free(&c->stopPlayReplier);
            ResultReplierRoot_Free(&c->jpegSnapshotReplier);
            mlo(&c->timeLimitsReplier);
            mls(&c->pointMapReplier);
            mlw(&c->moveReplier);
            NativeArena.Free(c);
        });
    }

    /// <summary>
    /// Registers, sends and cancels on a refused send. The send is a lambda so that the
    /// registration always comes before the SDK call.
    /// </summary>
    private static bool Sent<T>(CbkReplier<T> replier, ReplyCbk<T> callback, Func<bool> send)
    {
        replier.Register(callback);
        bool sent = send();
        if (!sent)
            replier.Cancel();
        return sent;
    }

    internal static Status PlaybackPerformer_GetActivationStatus(PlaybackPerformer* c)
    {
        return PlaybackPerformer_IsActive(c) ? Status.On : Status.Off;
    }

    /// <summary>
    /// Opens the device's recordings in the database of the given site; a video playback is
    /// drawn into the given window and rectangle, an audio playback's output is switched as asked;
    /// with a frame converter the playback sends converted frames while it plays.
    /// </summary>
    internal static bool PlaybackPerformer_RequestActivate(PlaybackPerformer* c, MqsSiteAddress dbSite, IPAddress dbSiteIP, MqsDBInformation dbInfo,
        MqsDeviceAddress device, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter, bool useAudio, ReplyCbk<MqsResult> callback)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        // The same playback pointer is treated as an audio playback for a Microphone and as a
        // video playback for any other device type.
        if (c->deviceType == MqsDeviceType.Microphone)
        {
            CqxAudioPlayback_EnableAudioOutput((CqxAudioPlayback*)pb, useAudio);
        }
        else
        {
            CqxVideoPlayback_SetTargetWindow((CqxVideoPlayback*)pb, targetWinHandle.ToPointer());
            PlaybackPerformer_SetTargetRect(c, targetRectangle);
        }
        s_QS_SiteAddress site;
        s_QS_DBInformation nativeDbInfo;
        s_QS_DeviceAddress dev;
        s_QS_ConvertToFrame converter;
        dbSite.GetNative(&site);
        dbInfo.GetNative(&nativeDbInfo);
        device.GetNative(&dev);
        // This request registers and cancels by hand rather than through Sent, but in the same
        // order.
        CbkReplier<MqsResult> replier = ResultReplierRoot_Get(&c->activateReplier);
        replier.Register(callback);
        // A null IP is passed as a null string. The converter is either null or the address of a
        // local struct that lasts only for this call.
        bool sent = QsApi.Playback_Activate(pb, &site, dbSiteIP == null ? null : dbSiteIP.ToString(), &nativeDbInfo, &dev, initTime,
            r => PlaybackPerformer_OnFirstReply(c, pb, r), frameConverter == null ? null : frameConverter.GetNative(&converter));
        if (!sent)
            replier.Cancel();
        return sent;
    }

    private static void PlaybackPerformer_SetTargetRect(PlaybackPerformer* c, MqsWinRect targetRectangle)
    {
        // A null rectangle becomes all zeros before it is copied field by field into the native
        // struct.
        MqsWinRect r = targetRectangle ?? new MqsWinRect(0, 0, 0, 0);
        s_QS_WinRect rect;
        rect.left = r.left;
        rect.top = r.top;
        rect.right = r.right;
        rect.bottom = r.bottom;
        CqxVideoPlayback_SetTargetRect((CqxVideoPlayback*)PlaybackOf(c), &rect);
    }

    internal static bool PlaybackPerformer_RequestDeactivate(PlaybackPerformer* c, ReplyCbk<MqsResult> callback)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        return Sent(ResultReplierRoot_Get(&c->deactivateReplier), callback, () => QsApi.Playback_Deactivate(pb, r => PlaybackPerformer_OnSecondReply(c, pb, r)));
    }

    internal static bool PlaybackPerformer_RequestGetTimeLimits(PlaybackPerformer* c, uint nRequestID, ReplyCbk<ContextDataReply<TimePair, uint>> callback)
    {
        CbkKeyReplier<uint, ContextDataReply<TimePair, uint>> replier = mlq(&c->timeLimitsReplier);
        // A request ID that is still pending is refused with false before sending; two requests
        // with ID 7 leave only the first one registered.
        if (!replier.Register(nRequestID, callback))
            return false;
        bool sent = QsApi.Playback_GetTimeLimits(PlaybackOf(c), nRequestID, (result, pMoreInfo, nContextID) =>
        {
            var reply = new ContextDataReply<TimePair, uint>(ResultBuilder.ToManaged(result), nContextID, null);
            // Data stays null unless the result is OK and the extra info is present; only then are
            // the first and last times converted into the pair.
            if (reply.Result == MqsResult.OK && pMoreInfo != null)
            {
                reply.Data = new TimePair();
                reply.Data.time1 = (DateTime)Converter.GetDateTimeFromQsTime(&pMoreInfo->firstTime);
                reply.Data.time2 = (DateTime)Converter.GetDateTimeFromQsTime(&pMoreInfo->lastTime);
            }
            // The reply is routed by the context ID the SDK hands back, so the callback registered
            // under ID 7 is found only when that context is 7.
            mlq(&c->timeLimitsReplier).HandleReply(nContextID, reply);
        });
        // A refused send cancels only this ID's registration.
        if (!sent)
            replier.Cancel(nRequestID);
        return sent;
    }

    /// <summary>The point map query, or null when the SDK refuses the request.</summary>
    internal static IntPtr PlaybackPerformer_RequestGetPointMap(PlaybackPerformer* c, uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd, ReplyCbk<DataReply<byte[]>> callback)
    {
        CbkReplier<DataReply<byte[]>> replier = mlu(&c->pointMapReplier);
        replier.Register(callback);
        // The point map returns a query object instead of a bool, and a null query counts as
        // refused and cancels the registration.
        s_QS_DBPointMapQuery* query = QsApi.Playback_GetPointMap(PlaybackOf(c), numIntervalPoints, intervalStart, intervalEnd);
        if (query == null)
            replier.Cancel();
        // The query pointer is returned as an IntPtr, which is zero when the request was refused.
        return (IntPtr)query;
    }

    internal static bool PlaybackPerformer_RequestMove(PlaybackPerformer* c, MqsMoveType moveType, ReplyCbk<DataReply<EpisodeEndData>> callback)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        // The move reply carries the episode end time, which is passed on to the episode end
        // handler with two null arguments.
        return Sent(mly(&c->moveReplier), callback, () => QsApi.Playback_Move(pb, (int)moveType,
            (r, pEpisodeEndTime) => PlaybackPerformer_OnEpisodeEndReply(c, pb, r, null, null, pEpisodeEndTime)));
    }

    internal static bool PlaybackPerformer_RequestMoveToTime(PlaybackPerformer* c, DateTime timeValue, ReplyCbk<MqsResult> callback)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        return Sent(ResultReplierRoot_Get(&c->moveToTimeReplier), callback, () => QsApi.Playback_MoveToTime(pb, timeValue,
            r => PlaybackPerformer_OnSeekReply(c, pb, r, null, false, null)));
    }

    internal static bool PlaybackPerformer_RequestStartPlay(PlaybackPerformer* c, int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ReplyCbk<MqsResult> callback)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        return Sent(ResultReplierRoot_Get(&c->startPlayReplier), callback, () => QsApi.Playback_StartPlay(pb, nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly,
            r => PlaybackPerformer_OnThirdReply(c, pb, r)));
    }

    internal static bool PlaybackPerformer_RequestStopPlay(PlaybackPerformer* c, ReplyCbk<MqsResult> callback)
    {
        CqxAVPlayback* pb = PlaybackOf(c);
        return Sent(ResultReplierRoot_Get(&c->stopPlayReplier), callback, () => QsApi.Playback_StopPlay(pb, r => PlaybackPerformer_OnFourthReply(c, pb, r)));
    }

    internal static bool PlaybackPerformer_RequestGetJpegSnapshot(PlaybackPerformer* c, string snapshotFile, ReplyCbk<MqsResult> callback)
    {
        // The snapshot reply is converted by ResultBuilder and handed straight to the snapshot
        // slot's replier, with no separate handler.
        return Sent(ResultReplierRoot_Get(&c->jpegSnapshotReplier), callback, () => QsApi.Playback_GetJpegSnapshot(PlaybackOf(c), snapshotFile,
            r => ResultReplierRoot_Get(&c->jpegSnapshotReplier).HandleReply(ResultBuilder.ToManaged(r))));
    }

    internal static bool PlaybackPerformer_IsPlayStarted(PlaybackPerformer* c)
    {
        // Only Play (7) and PlayBackwards (9) count as started; FastForward (8), Rewind (10) and
        // every paused state return false.
        PlaybackCurrentState state = oka(&PlaybackOf(c)->playback);
        return state == PlaybackCurrentState.Play || state == PlaybackCurrentState.PlayBackwards;
    }

    // The video output: drawn again, moved to a new rectangle, blanked, or zoomed.
    internal static bool PlaybackPerformer_AskRefreshVideoOutput(PlaybackPerformer* c)
    {
        return QsVideoOutput.Refresh(PlaybackOf(c));
    }

    internal static bool PlaybackPerformer_AskResizeVideoOutput(PlaybackPerformer* c, MqsWinRect targetRectangle)
    {
        // The new rectangle is set first so that the refresh draws into it, and the refresh's
        // result is returned.
        PlaybackPerformer_SetTargetRect(c, targetRectangle);
        return QsVideoOutput.Refresh(PlaybackOf(c));
    }

    internal static bool PlaybackPerformer_AskClearVideoOutput(PlaybackPerformer* c)
    {
        return QsVideoOutput.Clear(PlaybackOf(c));
    }

    internal static bool PlaybackPerformer_AskZoomDigitally(PlaybackPerformer* c, int xMouse, int yMouse, int nZoomPercentFactor)
    {
        return QsVideoOutput.Zoom(PlaybackOf(c), xMouse, yMouse, nZoomPercentFactor);
    }
}
