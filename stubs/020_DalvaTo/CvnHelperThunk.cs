using System;
using DalvaTo;

// Stand-in for DalvaTo's C++/CLI thunks that CvnPlaybackRequester calls with the address of its
// native PlaybackPerformer: each passes its arguments on to the performer (Module1.PlaybackPerformer_*).
internal static unsafe class CvnHelperThunk
{
    private static PlaybackPerformer* P(IntPtr h) { return (PlaybackPerformer*)h; }

    public static IntPtr Perform_PlaybackPerformer_Create(CvnPlaybackRequester owner, ICvnRecorder hRecorder, MqsDeviceType deviceType)
    {
        return (IntPtr)Module1.PlaybackPerformer_Create(owner, hRecorder, deviceType);
    }

    public static void Perform_PlaybackPerformer_Destroy(IntPtr h)
    {
        if (h != IntPtr.Zero) Module1.PlaybackPerformer_Destroy(P(h));
    }

    public static Status Perform_PlaybackPerformer_GetActivationStatus(IntPtr h) { return Module1.PlaybackPerformer_GetActivationStatus(P(h)); }
    public static bool Perform_PlaybackPerformer_RequestActivate(IntPtr h, DBDeviceDescriptor dbDevice, DateTime initTime, IntPtr targetWinHandle, MqsWinRect targetRectangle, MqsFrameConverter frameConverter, bool useAudio, ReplyCbk<MqsResult> callback)
    {
        return Module1.PlaybackPerformer_RequestActivate(P(h), dbDevice.DB.Site, null, dbDevice.DB.DBInfo, dbDevice.Device, initTime, targetWinHandle, targetRectangle, frameConverter, useAudio, callback);
    }
    public static bool Perform_PlaybackPerformer_RequestDeactivate(IntPtr h, ReplyCbk<MqsResult> callback) { return Module1.PlaybackPerformer_RequestDeactivate(P(h), callback); }
    public static bool Perform_PlaybackPerformer_RequestGetTimeLimits(IntPtr h, uint nRequestID, ReplyCbk<ContextDataReply<TimePair, uint>> callback) { return Module1.PlaybackPerformer_RequestGetTimeLimits(P(h), nRequestID, callback); }
    public static IntPtr Perform_PlaybackPerformer_RequestGetPointMap(IntPtr h, uint numIntervalPoints, DateTime intervalStart, DateTime intervalEnd, ReplyCbk<DataReply<byte[]>> callback) { return Module1.PlaybackPerformer_RequestGetPointMap(P(h), numIntervalPoints, intervalStart, intervalEnd, callback); }
    public static bool Perform_PlaybackPerformer_RequestMove(IntPtr h, MqsMoveType moveType, ReplyCbk<DataReply<EpisodeEndData>> callback) { return Module1.PlaybackPerformer_RequestMove(P(h), moveType, callback); }
    public static bool Perform_PlaybackPerformer_RequestMoveToPosition(IntPtr h, MqsDBPosition pos, ReplyCbk<MqsResult> callback) { return Module1.PlaybackPerformer_RequestMoveToTime(P(h), pos.time, callback); }
    public static bool Perform_PlaybackPerformer_RequestMoveToTime(IntPtr h, DateTime timeValue, ReplyCbk<MqsResult> callback) { return Module1.PlaybackPerformer_RequestMoveToTime(P(h), timeValue, callback); }
    public static bool Perform_PlaybackPerformer_RequestStartPlay(IntPtr h, int nPlayStep, uint nSpeedPercent, bool bGetFrameData, bool bEpisodesOnly, ReplyCbk<MqsResult> callback) { return Module1.PlaybackPerformer_RequestStartPlay(P(h), nPlayStep, nSpeedPercent, bGetFrameData, bEpisodesOnly, callback); }
    public static bool Perform_PlaybackPerformer_RequestStopPlay(IntPtr h, ReplyCbk<MqsResult> callback) { return Module1.PlaybackPerformer_RequestStopPlay(P(h), callback); }
    public static bool Perform_PlaybackPerformer_RequestGetJpegSnapshot(IntPtr h, string snapshotFile, ReplyCbk<MqsResult> callback) { return Module1.PlaybackPerformer_RequestGetJpegSnapshot(P(h), snapshotFile, callback); }
    public static IPlaybackData Perform_PlaybackPerformer_GetPlaybackData(IntPtr h) { return Module1.PlaybackPerformer_GetPlaybackData(P(h)); }
    public static PlaybackPlayParams Perform_PlaybackPerformer_GetPlaybackPlayParams(IntPtr h) { return Module1.PlaybackPerformer_GetPlayParams(P(h)); }
    public static DateTime Perform_PlaybackPerformer_GetCurrentPlaybackTime(IntPtr h) { return Module1.PlaybackPerformer_GetDuration(P(h)); }
    public static MqsDBPosition Perform_PlaybackPerformer_GetCurrentPlaybackPosition(IntPtr h) { return Module1.PlaybackPerformer_GetPosition(P(h)); }
    public static bool Perform_PlaybackPerformer_IsPlayStarted(IntPtr h) { return Module1.PlaybackPerformer_IsPlayStarted(P(h)); }
    public static bool Perform_PlaybackPerformer_AskRefreshVideoOutput(IntPtr h) { return Module1.PlaybackPerformer_AskRefreshVideoOutput(P(h)); }
    public static bool Perform_PlaybackPerformer_AskResizeVideoOutput(IntPtr h, MqsWinRect targetRectangle) { return Module1.PlaybackPerformer_AskResizeVideoOutput(P(h), targetRectangle); }
    public static bool Perform_PlaybackPerformer_AskClearVideoOutput(IntPtr h) { return Module1.PlaybackPerformer_AskClearVideoOutput(P(h)); }
    public static bool Perform_PlaybackPerformer_AskZoomDigitally(IntPtr h, int xMouse, int yMouse, int nZoomPercentFactor) { return Module1.PlaybackPerformer_AskZoomDigitally(P(h), xMouse, yMouse, nZoomPercentFactor); }
}
