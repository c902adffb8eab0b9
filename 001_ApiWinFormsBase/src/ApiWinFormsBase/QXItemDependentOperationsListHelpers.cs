/*
 * Declares callback delegates and a playback-control contract in which each request takes a
 * playback handle plus its own handler type and returns an e_CQ_RESULT.
 */
using System;
using ApiWinFormsBase;

namespace ApiWinFormsBase
{
    public unsafe delegate void QueryDelegate(Object sender, IntPtr ptrNotUsed);
    public unsafe delegate void ResultDelegate(e_CQ_RESULT result);
    public unsafe delegate void ResultDelegateWithPtr(e_CQ_RESULT eResult, IntPtr ptr);

    public unsafe delegate void EmptyDelegate();

    public unsafe delegate void PauseCompletedEventHandler(e_QS_RESULT eResult, uint nPlaybackHandle);
    public unsafe delegate void NextFrameCompletedEventHandler(e_QS_RESULT eResult, uint nPlaybackHandle, e_QS_MoveType eMoveType);
    public unsafe delegate void PlayCompletedEventHandler(e_QS_RESULT eResult, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent);

    /// <summary>
    /// Each handler gets a result and the playback handle, then repeats the request's other
    /// arguments: the move type for next frame, and the step and speed percent for play.
    /// </summary>
    public unsafe interface IPlaybackService
    {
        e_CQ_RESULT RequestPause(uint nPlaybackHandle, PauseCompletedEventHandler handler);
        e_CQ_RESULT RequestNextFrame(uint nPlaybackHandle, e_QS_MoveType eMoveType, NextFrameCompletedEventHandler handler);
        e_CQ_RESULT RequestPlay(uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent, PlayCompletedEventHandler handler);
    }
}
