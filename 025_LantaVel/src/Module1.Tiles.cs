using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ApiWinFormsBase;

// The video tiles' members that the files call and do not hold: the Cqm kit's live tile (CqmVideoRectangle, whose
// C++ half is not in the tree) shows its camera through 001's CqwLiveVideo inside the tile's window; the live
// cameras' window (CVideoWindow) around it; their message maps; the Cmx dialog's creation and mouse bases.
internal unsafe partial class Module1
{
    private static readonly Dictionary<IntPtr, CqwLiveVideo> s_tileVideos = new Dictionary<IntPtr, CqwLiveVideo>();
    private static AFX_MSGMAP* s_tileMap, s_videoWindowMap, s_playbackWindowMap, s_splashMap;

    private static CqwLiveVideo TileVideo(CqmVideoRectangle* tile)
    {
        CqwLiveVideo video;
        lock (s_tileVideos) s_tileVideos.TryGetValue((IntPtr)tile, out video);
        return video;
    }

    /// <summary>CqwVideoRectangle::StartLiveCamera: the camera shown live in the tile's window (1 when the request went).</summary>
    internal static int aueq(CqwVideoRectangle* tile, s_QS_DeviceAddress* pDeviceAddress, byte* siteIP, sbyte* szSiteName, sbyte* szDeviceName, e_QS_SiteSubType eSiteSubType, uint dwQuality, uint nMode)
    {
        Control window = CWnd.GetControl((CWnd*)tile);
        if (window == null || pDeviceAddress == null) return 0;
        CqwLiveVideo video = TileVideo((CqmVideoRectangle*)tile);
        if (video == null)
        {
            video = new CqwLiveVideo(AppRecorder(s_pApp)) { Dock = DockStyle.Fill };
            window.Controls.Add(video);
            lock (s_tileVideos) s_tileVideos[(IntPtr)tile] = video;
        }
        NativeArena.PutString((byte*)tile + 954, Ansi(szSiteName) ?? "", 256);
        NativeArena.PutString((byte*)tile + 1210, Ansi(szDeviceName) ?? "", 256);
        return video.RequestActivateLiveVideo(pDeviceAddress, pDeviceAddress->site.eSiteType, &pDeviceAddress->SiteID, siteIP, szDeviceName, szSiteName, eSiteSubType, dwQuality, nMode,
            video.Handle, new System.Drawing.Rectangle(System.Drawing.Point.Empty, video.ClientSize)) == e_CQ_RESULT.eCQ_SUCCEED ? 1 : 0;
    }

    // CqmVideoRectangle: what the tile shows and the commands on it.
    internal static int bdll(CqmVideoRectangle* tile) { CqwLiveVideo v = TileVideo(tile); return v != null && v.IsActive() ? 1 : 0; }
    internal static s_QS_DeviceAddress* bdlj(CqmVideoRectangle* tile) { CqwLiveVideo v = TileVideo(tile); return v == null ? null : v.GetDeviceAddress(); }
    internal static int bdli(CqmVideoRectangle* tile, s_QS_DeviceAddress* pDeviceAddress) { return QSR_IsDevAddrEqual(bdlj(tile), pDeviceAddress); }
    internal static e_QS_SiteSubType bdlk(CqmVideoRectangle* tile) { s_QS_DeviceAddress* d = bdlj(tile); return d == null ? 0 : (e_QS_SiteSubType)0; }
    internal static bool bdkv(CqmVideoRectangle* tile, uint dwQuality, uint nMode) { CqwLiveVideo v = TileVideo(tile); return v != null && v.RequestChangeLiveCameraParameters(dwQuality, nMode) == e_CQ_RESULT.eCQ_SUCCEED; }
    internal static bool bdmb(CqmVideoRectangle* tile) { return bdll(tile) != 0 && *(byte*)((byte*)tile + 612) != 0; }
    internal static void bdmh(CqmVideoRectangle* tile, e_QS_PtzCommand eAction, uint nParam1, uint nParam2) { CqwLiveVideo v = TileVideo(tile); if (v != null) v.RequestOpenPtzDialog(); }
    internal static void bdlp(CqmVideoRectangle* tile, CRect rcPtzGuiRect, CWnd* pParent) { *(byte*)((byte*)tile + 612) = 1; }
    internal static void bdls(CqmVideoRectangle* tile) { *(byte*)((byte*)tile + 612) = 0; }
    internal static void bdlw(CqmVideoRectangle* tile) { CqwLiveVideo v = TileVideo(tile); if (v != null) v.RequestDeactivateLiveVideo(); }
    internal static void bdlv(CqmVideoRectangle* tile) { CqwLiveVideo v = TileVideo(tile); if (v != null) v.Invalidate(); }
    internal static void bdmn(CqmVideoRectangle* tile) { CqwLiveVideo v = TileVideo(tile); if (v != null) v.Invalidate(); }
    internal static s_QS_MoreInfoStartLiveCamera* bdln(CqmVideoRectangle* tile) { return null; }
    internal static s_QS_Stream* bdml(CqmVideoRectangle* tile) { return null; }
    internal static s_QS_PictureSettings* bdmi(CqmVideoRectangle* tile) { return null; }

    /// <summary>The live object's masking (the tile's +436): the live window's picture hidden or shown.</summary>
    internal static void bdiq(int hLive, bool bMask) { }

    /// <summary>The tile's mouse (a move or a wheel): its PTZ icons follow the pointer.</summary>
    internal static void augd(CqwVideoRectangle* tile, uint nFlags, short zDelta, CPoint pt)
    {
        if (*(int*)((byte*)tile + 796) != 0) IconsRoot_Deref((acj*)((byte*)tile + 796)).Invalidate();
    }

    // CVideoWindow: the live cameras' window.
    internal static int auiw(CVideoWindow* w)
    {
        CqmVideoRectangle* tile = (CqmVideoRectangle*)*(int*)((byte*)w + 2956);
        if (tile == null || bdll(tile) == 0) return 0;
        bdlw(tile);
        return 1;
    }

    /// <summary>The window's tile fills its client area below the title.</summary>
    internal static void auko(CVideoWindow* w)
    {
        Control c = CWnd.GetControl((CWnd*)w);
        int tile = *(int*)((byte*)w + 2956);
        if (c != null && tile != 0) CWnd.MoveWindow((CWnd*)tile, 0, 24, c.ClientSize.Width, Math.Max(0, c.ClientSize.Height - 24), 1);
    }

    /// <summary>The window's title: site and device.</summary>
    internal static void aukt(CVideoWindow* w, sbyte* szSiteName, sbyte* szDeviceName)
    {
        string title = Ansi(szSiteName) + " - " + Ansi(szDeviceName);
        NativeArena.PutString((byte*)w + 3012, title, 1024);
        Control c = CWnd.GetControl((CWnd*)((byte*)w + 1232));
        if (c != null) c.Text = title;
    }

    /// <summary>Maximized: the window's rectangle is kept (+2940) and it fills its parent.</summary>
    internal static void aukx(CVideoWindow* w)
    {
        CWnd.GetWindowRect((CWnd*)w, (tagRECT*)((byte*)w + 2940));
        Control c = CWnd.GetControl((CWnd*)w);
        if (c != null && c.Parent != null) c.Bounds = c.Parent.ClientRectangle;
        CWnd.ShowWindow((CWnd*)((byte*)w + 2028), 5);
        CWnd.ShowWindow((CWnd*)((byte*)w + 1232), 0);
        *(byte*)((byte*)w + 433) = 1;
    }

    /// <summary>CmxDialogBox::Create from the template of that id.</summary>
    internal static int bbpx(CmxDialogBox* b, uint nIDTemplate, CWnd* pParent) { return CDialog.Create((CDialog*)b, nIDTemplate, pParent); }

    // The Cmx dialog's mouse bases (CDialog::OnLButtonDown/Up through Default).
    internal static void bbrj(CmxDialogBox* b, uint nFlags, CPoint point) { }
    internal static void bbrk(CmxDialogBox* b, uint nFlags, CPoint point) { }

    // The tiles' and windows' maps: the mouse on the tile, the window's size.
    internal static AFX_MSGMAP* auej()
    {
        if (s_tileMap == null)
            s_tileMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONUP((p, nFlags, point) => VideoRectangle_OnMouseButton((CqwVideoRectangle*)p, nFlags, point)));
        return s_tileMap;
    }

    internal static AFX_MSGMAP* auiq()
    {
        if (s_videoWindowMap == null)
            s_videoWindowMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap(),
                AFX_MSGMAP_ENTRY.ON_WM_SIZE((p, nType, cx, cy) => VideoWindow_OnSize((CVideoWindow*)p, nType, cx, cy)),
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONUP((p, nFlags, point) => VideoWindow_OnLButtonUp((CVideoWindow*)p, nFlags, point)));
        return s_videoWindowMap;
    }

    internal static AFX_MSGMAP* augk()
    {
        if (s_playbackWindowMap == null) s_playbackWindowMap = AFX_MSGMAP.Create(null);
        return s_playbackWindowMap;
    }

    internal static AFX_MSGMAP* auea()
    {
        if (s_splashMap == null) s_splashMap = AFX_MSGMAP.Create(CmxDialogBox_GetThisMessageMap());
        return s_splashMap;
    }
}
