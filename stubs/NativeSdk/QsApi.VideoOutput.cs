/*
 * Each output's VideoOutputState holds its playback and mask flag, and Mask and Refresh act at
 * once. A mask set before Open is applied when Open runs, Resize before Open answers
 * eCQ_NOT_READY, and Close without an open playback answers eCQ_NOT_VALID.
 */
using System;

// Stand-in for the SDK's video output object (CqxVideoOutput, CqVideoOutput): it shows a playback's
// frames in a rectangle of a window through QsVideoOutput, blacked out while masked. Open, resize and
// close answer on the SDK thread; an unknown playback or no window answers eCQ_NOT_FOUND.
public static unsafe partial class QsApi
{
    private sealed class VideoOutputState
    {
        public IntPtr Playback;
        public bool Masked;
    }

    public static void* VideoOutput_Create(int size)
    {
        return NativeObject.New(size, new VideoOutputState());
    }

    public static bool VideoOutput_Open(void* p, void* pPlayback, IntPtr hWnd, s_QS_WinRect rect, ResultReply reply)
    {
        VideoOutputState state = NativeObject.State<VideoOutputState>(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (Playback_Get(pPlayback) == null || hWnd == IntPtr.Zero) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            state.Playback = (IntPtr)pPlayback;
            QsVideoOutput.Set(pPlayback, hWnd, rect.left, rect.top, rect.right, rect.bottom);
            QsVideoOutput.SetMask(pPlayback, state.Masked);
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool VideoOutput_Resize(void* p, IntPtr hWnd, s_QS_WinRect rect, ResultReply reply)
    {
        VideoOutputState state = NativeObject.State<VideoOutputState>(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (state.Playback == IntPtr.Zero) { reply(e_CQ_RESULT.eCQ_NOT_READY); return; }
            QsVideoOutput.Set((void*)state.Playback, hWnd, rect.left, rect.top, rect.right, rect.bottom);
            QsVideoOutput.SetMask((void*)state.Playback, state.Masked);
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool VideoOutput_Close(void* p, ResultReply reply)
    {
        VideoOutputState state = NativeObject.State<VideoOutputState>(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            e_CQ_RESULT r = state.Playback == IntPtr.Zero ? e_CQ_RESULT.eCQ_NOT_VALID : e_CQ_RESULT.isS_OK;
            if (state.Playback != IntPtr.Zero) QsVideoOutput.Set((void*)state.Playback, IntPtr.Zero, 0, 0, 0, 0);
            state.Playback = IntPtr.Zero;
            reply(r);
        });
        return true;
    }

    public static void VideoOutput_Mask(void* p, bool bMask)
    {
        VideoOutputState state = NativeObject.State<VideoOutputState>(p);
        if (state == null) return;
        state.Masked = bMask;
        if (state.Playback != IntPtr.Zero) QsVideoOutput.SetMask((void*)state.Playback, bMask);
    }

    public static void VideoOutput_Refresh(void* p)
    {
        VideoOutputState state = NativeObject.State<VideoOutputState>(p);
        if (state != null && state.Playback != IntPtr.Zero) QsVideoOutput.Refresh((void*)state.Playback);
    }
}
