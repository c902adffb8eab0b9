using System;
using System.Runtime.InteropServices;

// The workstation's own MFC dialog and window classes, as blocks laid out the way the Module1 functions read
// them (32-bit MFC: CDialog 148 bytes, the Cqm kit's dialog base 432 bytes, a Cmx shade button 796 bytes, a
// CButton 116 bytes). Their members are the Module1 functions named after them; a delegate_proxy_type is the
// managed object through which WinForms events reach the native class (msclr's delegate map).

/// <summary>The layouts dialog: ten layout buttons from +436 (796 bytes apart), "apply to all" (+8396), the
/// display-mode actions that the main dialog allows (+8512).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8516)]
internal struct CRectsDialog { }

/// <summary>The live quality dialog: eight quality buttons from +436, "apply to all" (+6804), a flag (+6920).</summary>
[StructLayout(LayoutKind.Sequential, Size = 6924)]
internal struct CQualityDialog { }

/// <summary>The playback time selection: its playback (+432), the device controls (+1640, +2436, +2552), the
/// chosen time (+2684), the device and transmitter names (+2700, +2704), its stream (+2724).</summary>
[StructLayout(LayoutKind.Sequential, Size = 2848)]
internal struct CqwPlaybackTimeSelection { }

/// <summary>The settings hub: twenty-two buttons from +1528 (796 bytes apart), two flags (+1510, +1511), its delegate
/// map (+1512, the proxy's gcroot at +1516), the open Cqm dialog (+19040), the gcroots of the open settings dialog
/// (+19044) and of the backup and restore (+19048).</summary>
[StructLayout(LayoutKind.Sequential, Size = 19052)]
internal struct CqwSettingsMainScreen
{
    internal sealed class delegate_proxy_type
    {
        private readonly IntPtr m_pNativeTarget;

        internal unsafe delegate_proxy_type(CqwSettingsMainScreen* pNativeTarget) { m_pNativeTarget = (IntPtr)pNativeTarget; }

        internal unsafe void OnClose(object sender, EventArgs e) { Module1.SettingsMainScreenOnClose((CqwSettingsMainScreen*)m_pNativeTarget, sender, e); }
    }
}

/// <summary>The site map window: its map window (+120), the site name (+124, 256 bytes... ), the refresh interval (+656).</summary>
[StructLayout(LayoutKind.Sequential, Size = 660)]
internal struct CqwSiteMapInterface { }

/// <summary>The full-screen dialog: a flag (+432), its frame control (+436), the hosted window's former parent
/// (+1232), the hosted window (+1236) and its former rectangle (+1240).</summary>
[StructLayout(LayoutKind.Sequential, Size = 1256)]
internal struct CqwFullScreen { }

/// <summary>The PTZ controls' container window.</summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
internal struct CqwPtzContainer { }

/// <summary>The splash window.</summary>
[StructLayout(LayoutKind.Sequential, Size = 432)]
internal struct CValnebexSplash { }

/// <summary>The explorer dialog; its tree items carry a TreeItemData.</summary>
[StructLayout(LayoutKind.Sequential, Size = 432)]
internal struct CqwExplorerDlg
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct TreeItemData { }
}

/// <summary>A copy of an SDK device map that the box owns (the copy's handle at +0).</summary>
[StructLayout(LayoutKind.Sequential)]
internal struct DeviceMapBox
{
    public int Unmanaged;
}

/// <summary>Waits for the reply of one numbered request: the number awaited and the event that its reply sets.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct RequestSyncer
{
    public int _next_request;
    public void* _hEvent;
}

/// <summary>A pair of VARIANT_BOOL values and the pointer that one of them owns.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct CVariantBoolPair
{
    public int* _p;
    public int _true;
    public int _false;
}

/// <summary>What a playback is doing, as the workstation names its states.</summary>
internal enum PlaybackCurrentState
{
    eUNKNOWN,
    ePLAYNORMALSPEED,
    ePLAYPLAYBACK100PERCENT,
    ePLAYREVERSE100PERCENT,
    eFASTFORWARD,
    eFASTFORWARD3SPEED,
    eFASTFORWARD5SPEED,
    eFASTFORWARD8SPEED,
    eFASTFORWARD16SPEED,
    eFASTFORWARDOTHERSPEED,
    ePLAYREVERSEOTHERSPEED,
}

/// <summary>Which login a browser control asks for.</summary>
internal enum LoginType
{
    eGenericLogin,
    eAlarmBrowserLogin,
}
