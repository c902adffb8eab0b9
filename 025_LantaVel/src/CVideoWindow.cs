using System;
using System.Runtime.InteropServices;
using ApiWinFormsBase;

/// <summary>
/// The live cameras' popup window (a Cqm dialog): its state bytes (+432 shown, +433 maximized, +434 title),
/// its frame, title and buttons (+436, +1232, +2028, +2824), its rectangle before it was maximized (+2940), its
/// tile (+2956, a CqwVideoRectangle), the auxiliary rectangle it was made with (+2968), its title text (+3012)
/// and its lock (+4036).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4040)]
internal struct CVideoWindow { }

/// <summary>
/// A video tile (the Cqm kit's CqmVideoRectangle, 676 bytes) that also plays back: the live video object it shows
/// (+436), the gcroot of its playback control (+676), of its video icons (+796), its playback window (+800, a
/// CqwPlaybackWindow), its site and device names (+954, +1210).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1468)]
internal unsafe struct CqwVideoRectangle
{
    /// <summary>The tile's playback window (a CWnd).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 116)]
    internal struct CqwPlaybackWindow { }

    /// <summary>The managed handlers of the tile: its playback's events reach its Module1 functions.</summary>
    internal sealed class delegate_proxy_type
    {
        private readonly IntPtr m_pNativeTarget;

        internal delegate_proxy_type(CqwVideoRectangle* pNativeTarget) { m_pNativeTarget = (IntPtr)pNativeTarget; }

        internal void OnPlaybackError(e_CQ_RESULT eResult, IntPtr ptrNotUsed) { Module1.VideoRectangle_OnPlaybackError((CqwVideoRectangle*)m_pNativeTarget, eResult, ptrNotUsed); }
        internal void OnPlaybackEvent(uint nPlaybackHandle, IntPtr ptrNotUsed) { Module1.VideoRectangle_OnPlaybackEvent((CqwVideoRectangle*)m_pNativeTarget, nPlaybackHandle, ptrNotUsed); }
    }
}
