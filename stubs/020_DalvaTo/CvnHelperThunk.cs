using System;
using System.Runtime.InteropServices;
using DalvaTo;

// Stand-in for DalvaTo's C++/CLI thunks that CvnPlaybackRequester calls with the handle of its
// PlaybackPerformer: the handle is a GCHandle of the performer, and each thunk calls it.
internal static class CvnHelperThunk
{
    private static PlaybackPerformer P(IntPtr h) { return (PlaybackPerformer)GCHandle.FromIntPtr(h).Target; }

    public static IntPtr Perform_PlaybackPerformer_Create(CvnPlaybackRequester owner, ICvnRecorder hRecorder, MqsDeviceType deviceType)
    {
        return GCHandle.ToIntPtr(GCHandle.Alloc(new PlaybackPerformer(owner.FireEvent_PlayEof, owner.FireEvent_PlayFrame, hRecorder, deviceType)));
    }

    public static void Perform_PlaybackPerformer_Destroy(IntPtr h)
    {
        if (h == IntPtr.Zero) return;
        GCHandle handle = GCHandle.FromIntPtr(h);
        if (!handle.IsAllocated) return;
        ((PlaybackPerformer)handle.Target).Dispose();
        handle.Free();
    }

    public static Status Perform_PlaybackPerformer_GetActivationStatus(IntPtr h) { return P(h).GetActivationStatus(); }
    public static bool Perform_PlaybackPerformer_RequestActivate(IntPtr h, DBDeviceDescriptor dbDevice, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter, bool useAudio, ReplyCbk<MqsResult> callback)
    {
        return P(h).RequestActivate(dbDevice, initTime, targetWinHandle, targetRectangle, frameConverter, useAudio, callback);
    }
    public static bool Perform_PlaybackPerformer_RequestDeactivate(IntPtr h, ReplyCbk<MqsResult> callback) { return P(h).RequestDeactivate(callback); }
    public static bool Perform_PlaybackPerformer_RequestGetTimeLimits(IntPtr h, uint nRequestID, ReplyCbk<ContextDataReply<TimePair, uint>> callback) { return P(h).RequestGetTimeLimits(nRequestID, callback); }
    // The stand-in SDK serves no point maps: the request is refused.
    public static IntPtr Perform_PlaybackPerformer_RequestGetPointMap(IntPtr h, uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd, ReplyCbk<DataReply<byte[]>> callback) { return IntPtr.Zero; }
    public static bool Perform_PlaybackPerformer_RequestMove(IntPtr h, MqsMoveType moveType, ReplyCbk<DataReply<EpisodeEndData>> callback) { return P(h).RequestMove(moveType, callback); }
    public static bool Perform_PlaybackPerformer_RequestMoveToPosition(IntPtr h, MqsDBPosition pos, ReplyCbk<MqsResult> callback) { return P(h).RequestMoveToPosition(pos, callback); }
    public static bool Perform_PlaybackPerformer_RequestMoveToTime(IntPtr h, DateTime timeValue, ReplyCbk<MqsResult> callback) { return P(h).RequestMoveToTime(timeValue, callback); }
    public static bool Perform_PlaybackPerformer_RequestStartPlay(IntPtr h, int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ReplyCbk<MqsResult> callback) { return P(h).RequestStartPlay(nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, callback); }
    public static bool Perform_PlaybackPerformer_RequestStopPlay(IntPtr h, ReplyCbk<MqsResult> callback) { return P(h).RequestStopPlay(callback); }
    public static bool Perform_PlaybackPerformer_RequestGetJpegSnapshot(IntPtr h, string snapshotFile, ReplyCbk<MqsResult> callback) { return P(h).RequestGetJpegSnapshot(snapshotFile, callback); }
    public static IPlaybackData Perform_PlaybackPerformer_GetPlaybackData(IntPtr h) { return P(h).GetPlaybackData(); }
    public static PlaybackPlayParams Perform_PlaybackPerformer_GetPlaybackPlayParams(IntPtr h) { return P(h).GetPlaybackPlayParams(); }
    public static DateTime Perform_PlaybackPerformer_GetCurrentPlaybackTime(IntPtr h) { return P(h).GetCurrentPlaybackTime(); }
    public static MqsDBPosition Perform_PlaybackPerformer_GetCurrentPlaybackPosition(IntPtr h) { return P(h).GetCurrentPlaybackPosition(); }
    public static bool Perform_PlaybackPerformer_IsPlayStarted(IntPtr h) { return P(h).IsPlayStarted(); }
    public static bool Perform_PlaybackPerformer_AskRefreshVideoOutput(IntPtr h) { return P(h).AskVideoOutput(); }
    public static bool Perform_PlaybackPerformer_AskResizeVideoOutput(IntPtr h, MqsWinRect targetRectangle) { return P(h).AskVideoOutput(); }
    public static bool Perform_PlaybackPerformer_AskClearVideoOutput(IntPtr h) { return P(h).AskVideoOutput(); }
    public static bool Perform_PlaybackPerformer_AskZoomDigitally(IntPtr h, int xMouse, int yMouse, int nZoomPercentFactor) { return P(h).AskVideoOutput(); }
}
