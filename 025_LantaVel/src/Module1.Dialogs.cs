using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// The message maps of the workstation's own dialogs (MFC's BEGIN_MESSAGE_MAP blocks, which were not rendered),
// their teardown and layout members that the files call and do not hold, and the gcroot of the settings hub's
// delegate proxy.
internal unsafe partial class Module1
{
    private static AFX_MSGMAP* s_rectsMap, s_qualityMap, s_fullScreenMap, s_timeSelectionMap, s_ptzContainerMap;

    // The layouts dialog: each layout button (ids as its data exchange binds them) sends its layout to the parent.
    internal static AFX_MSGMAP* atzk()
    {
        if (s_rectsMap == null)
            s_rectsMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5536, p => CRectsDialog_OnLayout1((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5537, p => CRectsDialog_OnLayout4((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5544, p => CRectsDialog_OnLayout6((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5538, p => CRectsDialog_OnLayout9((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5545, p => CRectsDialog_OnLayout10((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5539, p => CRectsDialog_OnLayout16((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5540, p => CRectsDialog_OnLayout25((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5541, p => CRectsDialog_OnLayout36((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5542, p => CRectsDialog_OnLayout64((CRectsDialog*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(5543, p => CRectsDialog_OnCustomLayout((CRectsDialog*)p)));
        return s_rectsMap;
    }

    // The quality dialog: its eight quality buttons are one command range.
    internal static AFX_MSGMAP* atyv()
    {
        if (s_qualityMap == null)
            s_qualityMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_COMMAND_RANGE(49006, 49013, (p, nID) => CQualityDialog_OnQualityButton((CQualityDialog*)p, nID)));
        return s_qualityMap;
    }

    // The full-screen dialog: its size and its close.
    internal static AFX_MSGMAP* atrr()
    {
        if (s_fullScreenMap == null)
            s_fullScreenMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_WM_SIZE((p, nType, cx, cy) => CqwFullScreen_OnSize((CqwFullScreen*)p, nType, cx, cy)),
                AFX_MSGMAP_ENTRY.ON_COMMAND(49507, p => CqwFullScreen_OnClose((CqwFullScreen*)p)),
                AFX_MSGMAP_ENTRY.ON_WM_CLOSE(p => CqwFullScreen_OnClose((CqwFullScreen*)p)));
        return s_fullScreenMap;
    }

    internal static AFX_MSGMAP* atui()
    {
        if (s_timeSelectionMap == null)
            s_timeSelectionMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_COMMAND(IDC_PT_PLAY, p => PlaybackTime_OnPlay((CqwPlaybackTimeSelection*)p)));
        return s_timeSelectionMap;
    }

    internal static AFX_MSGMAP* atwv()
    {
        if (s_ptzContainerMap == null)
            s_ptzContainerMap = AFX_MSGMAP.Create(null);
        return s_ptzContainerMap;
    }

    /// <summary>The full-screen dialog's layout: the hosted window (+1236) fills its client area.</summary>
    internal static void atrv(CqwFullScreen* self)
    {
        int hosted = *(int*)((byte*)self + 1236);
        Control dialog = CWnd.GetControl((CWnd*)self);
        if (hosted != 0 && dialog != null)
            CWnd.MoveWindow((CWnd*)hosted, 0, 0, dialog.ClientSize.Width, dialog.ClientSize.Height, 1);
    }

    /// <summary>The playback time selection's own teardown: its window goes.</summary>
    internal static void atuc(CqwPlaybackTimeSelection* self)
    {
        CWnd.DestroyWindow((CWnd*)self);
    }

    // gcroot<CqwSettingsMainScreen::delegate_proxy_type> (the settings hub's delegate map, its +4).
    internal static CqwSettingsMainScreen.delegate_proxy_type avip(aga* root)
    {
        return *(int*)root == 0 ? null : (CqwSettingsMainScreen.delegate_proxy_type)GCHandle.FromIntPtr((IntPtr)(*(int*)root)).Target;
    }
}
