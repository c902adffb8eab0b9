/*
 * Static handlers that drive a virtual-matrix workstation dialog through a raw
 * `CVirtualMatrixWorkstationDlg` pointer, covering tab choice, live quality, monitor modes,
 * playback requests, wall layout and window messages. The flag `m_bWallIsLongCqArea` decides, in
 * most handlers, whether work goes to `m_cqLongLiveVideoArea` or to `m_cqLiveVideoArea`. `auud`
 * stores the requested live quality, and `Dlg_OnLiveDeviceDropped` reads it back later. Layout
 * switches (`avah`, `avcc`) end with the same steps in the same order: they push the current
 * long-wall flag into the time control bar, then call `avco`, then call `auuf`. Many message
 * handlers return 0 whatever they do.
 */
using System;
using Microsoft.VisualC;
using VirtualMatrixWinFormsLibrary;

partial class Module1
{
     /// <summary>
     /// Keeps the selected tab usable. If the selected wall tab's availability flag is 0, it falls
     /// back to the first available tab in a fixed order, and to client settings if none is
     /// available. For example, with TVWall selected, no live TV wall, no local display wall and
     /// live display cams present, the selection becomes LiveDispCams.
     /// </summary>
     internal static unsafe void autc(CVirtualMatrixWorkstationDlg *b)
    {
	if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall)
	{
		if (b->m_bHasLiveTVWall == 0)
		{
			if (b->m_bHasLocalDisplayTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall;
			else if (b->m_bHasLiveDispCams != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams;
			else if (b->m_bHasPlaybackTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
			else
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabClientSettings;
		}
	}
	else if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall)
	{
		if (b->m_bHasLocalDisplayTVWall == 0)
		{
			if (b->m_bHasLiveTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
			else if (b->m_bHasLiveDispCams != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams;
			else if (b->m_bHasPlaybackTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
			else
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabClientSettings;
		}
	}
	else if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams)
	{
		if (b->m_bHasLiveDispCams == 0)
		{
			if (b->m_bHasLiveTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
			else if (b->m_bHasLocalDisplayTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall;
			else if (b->m_bHasPlaybackTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
			else
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabClientSettings;
		}
	}
	else if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall)
	{
		if (b->m_bHasPlaybackTVWall == 0)
		{
			if (b->m_bHasLiveTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
			else if (b->m_bHasLiveDispCams != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams;
			else if (b->m_bHasLocalDisplayTVWall != 0)
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall;
			else
				b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabClientSettings;
		}
	}
	else
	{
		// Any other selected tab, client settings included, is replaced by the first available
		// wall tab in this order. If no flag is set, the selection stays as it was.
		if (b->m_bHasLiveTVWall != 0)
			b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
		else if (b->m_bHasLocalDisplayTVWall != 0)
			b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall;
		else if (b->m_bHasLiveDispCams != 0)
			b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams;
		else if (b->m_bHasPlaybackTVWall != 0)
			b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall;
	}

	// This runs in every branch, after the selection is settled, so `autd` always sees the final
	// tab.
	autd(b);
    }

     internal static unsafe void auto(CVirtualMatrixWorkstationDlg *b, tagWINDOWPOS *lpwndpos)
    {
bkol((CWnd *)b, lpwndpos);
    }

     internal static unsafe HICON__ *autv(CVirtualMatrixWorkstationDlg *b)
    {
	HICON__ *hIcon = b->m_hIcon;

	return hIcon;
    }

     internal static unsafe int auua(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
auub(b);
	int result = 0;
	return result;
    }

     /// <summary>
     /// `wParam` carries the requested quality and a nonzero `lParam` means apply to all. The
     /// quality is stored first, so a later device drop uses it even when no stream change is
     /// reported below.
     /// </summary>
     internal static unsafe int auud(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	uint nLiveVideoQuality = wParam;
	// Every quality request in this file, and the stream mode set on dropped devices, uses this
	// same rate-type value 82.
	uint nRateType = 82u;
	int bApplyAll = lParam;

	b->m_nRequestLiveVideoQuality = (int)nLiveVideoQuality;

	// On the long wall, requests go straight to the long area and no wait box is shown.
	if (b->m_bWallIsLongCqArea != 0)
	{
		if (bApplyAll != 0)
			b->m_cqLongLiveVideoArea.RequestChangeLiveCamerasParameters(nLiveVideoQuality, nRateType);
		else
			b->m_cqLongLiveVideoArea.RequestChangeLiveCameraParameters(b->m_cqLongLiveVideoArea.SelectedRectangle, nLiveVideoQuality, nRateType);
	}
	else
	{
		if (bApplyAll != 0)
		{
			// The wait box appears only when the area reports that it actually changed something.
			if (b->m_cqLiveVideoArea.ChangeParamsForLiveStreams(nLiveVideoQuality, nRateType))
				avdw(b, CmxDialogBox.e_WaitBoxKind.eWaitBoxDefault, 1);
		}
		else
		{
			if (b->m_cqLiveVideoArea.ChangeParamsForLiveStream(b->m_cqLiveVideoArea.SelectedMonitor, nLiveVideoQuality, nRateType))
				avdw(b, CmxDialogBox.e_WaitBoxKind.eWaitBoxDefault, 1);
		}

		// The live display camera area, when it exists, gets the same quality whether or not
		// `bApplyAll` is set.
		if (b->m_nLiveDispCamArea != 0)
			aujc(b->m_nLiveDispCamArea, nLiveVideoQuality, 82u);
	}

	int result = 0;
	return result;
    }

     internal static unsafe int auue(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
auuf(b);
	int result = 0;
	return result;
    }

     /// <summary>
     /// A live camera dropped on a monitor is asked at the requested live quality (the last one that Quality… asked
     /// or showed; before any, the live video request's own default) and the rate type of the quality requests.
     /// </summary>
     internal static unsafe void Dlg_OnLiveDeviceDropped(CVirtualMatrixWorkstationDlg *b, VirtualMatrixMonitor.MonitorStream stream)
    {
	stream.nStreamQuality = b->m_nRequestLiveVideoQuality != 0 ? (uint)b->m_nRequestLiveVideoQuality : new ApiWinFormsBase.CqwActivateLiveVideoRequest().Quality;
	stream.nMode = 82u;
    }

     /// <summary>
     /// Updates `m_nShuttlerQuality` and passes the selected stream's quality to `avdt`. If `auye`
     /// refuses `eLockmon`, the control gets 0 and nothing else happens.
     /// </summary>
     internal static unsafe void auuf(CVirtualMatrixWorkstationDlg *b)
    {
	VirtualMatrixMonitor.MonitorStream stream = null;
	bool bSelectedIsPlaying, bHasPlaying = false;

	bSelectedIsPlaying = false;
	stream = null;
	if (!auye(b, e_QS_ActionType.eLockmon))
	{
		bkme(b->m_nShuttlerQuality, 0);
		return;
	}

	// In the long area both flags come from the long area itself, and `stream` stays null, so the
	// regular-area branch at the end cannot run.
	if (b->m_bWallIsLongCqArea != 0)
	{
		bHasPlaying = b->m_cqLongLiveVideoArea.AreAnyLiveCamerasDisplayed();
		bSelectedIsPlaying = b->m_cqLongLiveVideoArea.IsLiveVideoOnRect(b->m_cqLongLiveVideoArea.SelectedRectangle);
	}
	else
	{
		bHasPlaying = b->m_cqLiveVideoArea.AreAnyManualLiveStream();

		stream = b->m_cqLiveVideoArea.GetSelectedStream();
		// Only LIVEVIDEO counts as playing here; playback and macro-driven streams leave the flag
		// false.
		if (stream != null && stream.eStreamType == LorraVel.ManagedUtil.MQS_StreamType.LIVEVIDEO)
			bSelectedIsPlaying = true;
		else
			bSelectedIsPlaying = false;
	}

	// This passes 1 when the selection plays live video, or when anything plays and `atzc` agrees.
	// For example, with an empty monitor selected, another monitor live and `atzc` true, the
	// result is 1.
	if (bSelectedIsPlaying)
		bkme(b->m_nShuttlerQuality, 1);
	else if (bHasPlaying && atzc(b->m_nShuttlerQuality))
		bkme(b->m_nShuttlerQuality, 1);
	else
		bkme(b->m_nShuttlerQuality, 0);

	// `avdt` is called only when a selected format or stream exists. Otherwise it keeps its
	// previous value.
	if (b->m_bWallIsLongCqArea != 0)
	{
		s_QS_VideoFormat *pFormat = (s_QS_VideoFormat *)b->m_cqLongLiveVideoArea.GetLiveCameraVideoFormat(b->m_cqLongLiveVideoArea.SelectedRectangle);
		if (pFormat != null)
		{
			avdt(b, (uint)pFormat->nStreamQuality, 82u);
		}
	}
	else
	{
		// Any selected stream, including a non-live one, passes its quality here.
		if (stream != null)
		{
			avdt(b, stream.nStreamQuality, 82u);
		}
	}
    }

     /// <summary>
     /// For these two IDs, message 4991 is sent before the ID is forwarded to `bkpr`. All other IDs
     /// are only forwarded.
     /// </summary>
     internal static unsafe void auun(CVirtualMatrixWorkstationDlg *b, uint nID, int lParam)
    {
	if (nID == 61488u || nID == 61728u)
		bkko((CWnd *)b, 4991u, 0u, 0);

bkpr((CWnd *)b, nID, lParam);
    }

     internal static unsafe int auuo(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	// The login-type check gates only `avdq`; the three areas are invalidated in every case.
	if (b->m_nCurLoginTypeGeneric == 2)
		avdq(b);

	b->m_cqLiveDispCamsVideoArea.Invalidate();
	b->m_cqFsLiveVideoArea.Invalidate();
	b->m_cqPlaybackVideoArea.Invalidate();

	int result = 0;
	return result;
    }

     internal static unsafe int auur(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	// `bdzj` receives the result of `auju` here. `avdg` feeds the same target from the long area's
	// picture settings instead.
	bdzj(b->m_nPSId, auju(b->m_nLiveDispCamArea));

	int result = 0;
	return result;
    }

     internal static unsafe void auut(CVirtualMatrixWorkstationDlg *b)
    {
	// `bdze` runs before `m_nPSId` is given 0 through `bkkp`.
	bdze(b->m_nPSId);
	bkkp(b->m_nPSId, 0);
    }

     internal static unsafe int auuz(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	int result = 0;
	return result;
    }

     internal static unsafe int auvd(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	// `wParam` carries a pointer to FPS data.
	s_QS_MsgFPS *pMessage = (s_QS_MsgFPS *)wParam;

	// Both calls below need a non-null message and an existing graph. Otherwise nothing is
	// forwarded, and the result is still 0.
	if (pMessage != null && b->m_nClFpsGraph != 0)
	{
		beao(b->m_nClFpsGraph, pMessage);
		aykg(ojd, 90010u, (void *)pMessage);
	}

	int result = 0;
	return result;
    }

     internal static unsafe void auve(CVirtualMatrixWorkstationDlg *b, nint A_0, nint A_1)
    {
bkko((CWnd *)b, 4994u, 0u, 0);
    }

     /// <summary>
     /// A monitor address not found in the live area is ignored. A found monitor gets the same
     /// `avew` call, with -1 and 0, that `avad` uses for a single monitor.
     /// </summary>
     internal static unsafe void auvh(CVirtualMatrixWorkstationDlg *b, LorraVel.ManagedUtil.MQS_DeviceAddressBuffer A_0, nint A_1)
    {
	VirtualMatrixMonitor pMonitor = null;
	pMonitor = b->m_cqLiveVideoArea.FindMonitor(A_0);
	if (pMonitor != null)
		avew(b->m_nBwManager, pMonitor, -1, 0);
    }

     internal static unsafe void auvk(CVirtualMatrixWorkstationDlg *b, LorraVel.ManagedUtil.MQS_DeviceAddressBuffer A_0, nint A_1)
    {
    }

     internal static unsafe void auvm(CVirtualMatrixWorkstationDlg *b, LorraVel.ManagedUtil.MQS_DeviceAddressBuffer A_0, LorraVel.VirtualMatrix.CwsMonitorState A_1)
    {
	// The monitor is marked online before its new state is applied.
	b->m_cqLiveVideoArea.ChangeMonitorOnlineStatus(A_0, true);
	b->m_cqLiveVideoArea.UpdateMonitor(A_0, A_1);
    }

     internal static unsafe void auvn(CVirtualMatrixWorkstationDlg *b, VirtualMatrixMonitor A_0, VirtualMatrixMonitor.MonitorStream[] A_1, VirtualMatrixMonitor.MonitorStream[] A_2, nint A_3)
    {
auvp(b, A_0, A_1, A_2);
    }

     internal static unsafe int auvz(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	// `wParam` carries the closing window's pointer.
	CWnd *pWnd = (CWnd *)wParam;
	// Only the stored notice dialog is released. Clearing the field stops `avcc` from sending it
	// further messages.
	if ((nint)pWnd == (nint)(uint)b->m_nNoticeMsgDlg)
	{
avmt(b->m_nNoticeMsgDlg);
		b->m_nNoticeMsgDlg = 0;
		b->m_cqLongLiveVideoArea.SetExpandedMode(false);
	}
	int result = 0;
	return result;
    }

     internal static unsafe int auwe(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	int result = 0;
	return result;
    }

     /// <summary>
     /// Calls `auwf(b, nRect)` for every index from 1 up to `MaxRectangles` - 1; index 0 is never
     /// passed. For example, `MaxRectangles` 4 gives calls for 1, 2 and 3.
     /// </summary>
     internal static unsafe void auwf(CVirtualMatrixWorkstationDlg *b)
    {
	int nRect = 1;

	while (nRect < ApiWinFormsBase.CqwVideoArea.MaxRectangles)
	{
		auwf(b, nRect);
		nRect += 1;
	}
    }

     /// <summary>
     /// `auwr`, `auwt`, `auwv` and `auwx` form one chain that only reinterprets the pointer at each
     /// step and ends in `athz` on the `_Iterator_base12` view.
     /// </summary>
     internal static unsafe void auwr(std.aez *b)
    {
	auwt((std.afa *)b);
    }

     /// <summary>
     /// Forwards both pointers to `auwu` and returns the first one so calls can be chained.
     /// </summary>
     internal static unsafe std.afa *auws(std.afa *b, std.afa *A_0)
    {
auwu((std.afb *)b, (std.afb *)A_0);
    return b;
    }

     internal static unsafe void auwt(std.afa *b)
    {
auwv((std.afb *)b);
    }

     internal static unsafe void auwv(std.afb *b)
    {
auwx((std.afc *)b);
    }

     /// <summary>
     /// Passes both pointers to `athx` as `_Iterator_base12` and returns `b`.
     /// </summary>
     internal static unsafe std.afc *auww(std.afc *b, std.afc *A_0)
    {
athx((std._Iterator_base12 *)b, (std._Iterator_base12 *)A_0);
    return b;
    }

     internal static unsafe void auwx(std.afc *b)
    {
athz((std._Iterator_base12 *)b);
    }

     /// <summary>
     /// Per-item callback that returns true in every case. When bit 1073741824 is set in the item's
     /// state, it calls `awnt` with -1073741825, which is that bit inverted, and then hands the
     /// item to `avnr`.
     /// </summary>
     [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
     internal static unsafe bool auxd(CxTreeItem *pTreeItem, int nItemDepth, int nContext, void *data)
    {
	bool bContinue;
	int nState;

	CqwExplorerDlg.TreeItemData *pData = (CqwExplorerDlg.TreeItemData *)data;

	nState = awnr(pTreeItem);
	// For example, a state of 0x40000001 has the bit set, and a state of 0x00000001 skips both
	// calls.
	if ((nState & 1073741824) != 0)
	{
		awnt(pTreeItem, -1073741825, 1073741824);
		avnr(pData, pTreeItem);
	}
	bContinue = true;
	return bContinue;
    }

     internal static unsafe void auxv(CVirtualMatrixWorkstationDlg *b, s_QS_DeviceAddress *pDevAddr, string strSiteName)
    {
auxx(b, pDevAddr, strSiteName);
    }

     internal static unsafe void auxw(CVirtualMatrixWorkstationDlg *b, nint pNotUsed1, nint pNotUsed2)
    {
bkmb((CWnd *)b, 3429u, 0u, 0);
    }

     /// <summary>
     /// `wParam` carries a camera browser pointer. The scan covers the three slots and stops at the
     /// first match, calling `avoa` on it and zeroing its slot. An unknown pointer changes nothing,
     /// and the result is 0 either way.
     /// </summary>
     internal static unsafe int auya(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	uint nIndex;

	CqmCameraBrowser *pBrowser = (CqmCameraBrowser *)wParam;

	for (nIndex = 0; nIndex < 3; ++nIndex)
	{
		if ((nint)(uint)(b->m_nCameraBrowser[nIndex]) == (nint)pBrowser)
		{
avoa(pBrowser);
			b->m_nCameraBrowser[nIndex] = 0;
			return 0;
		}
	}

	return 0;
    }

     /// <summary>
     /// Calls `bkme` with 0 on a fixed set of child controls at offsets inside the dialog and
     /// handles two buttons specially. It then calls `bdzp` if `m_nPSId` exists and clears every
     /// tab availability flag.
     /// </summary>
     internal static unsafe void auyi(CVirtualMatrixWorkstationDlg *b)
    {
bkme((CWnd *)((nint)b + 10000), 0);
bkme((CWnd *)((nint)b + 6816), 0);
bkme((CWnd *)((nint)b + 7612), 0);
bkme((CWnd *)((nint)b + 448), 0);
bkme((CWnd *)((nint)b + 2836), 0);
bkme((CWnd *)((nint)b + 3632), 0);
bkme((CWnd *)((nint)b + 4428), 0);
bkme((CWnd *)((nint)b + 6020), 0);
bkme((CWnd *)((nint)b + 5224), 0);
bkme((CWnd *)((nint)b + 10796), 0);
bkme((CWnd *)((nint)b + 2040), 0);
bkme((CWnd *)((nint)b + 12388), 0);
bkme((CWnd *)((nint)b + 13184), 0);
bkme((CWnd *)((nint)b + 11592), 0);
bkme((CWnd *)((nint)b + 11592), 0);
bkme((CWnd *)((nint)b + 13980), 0);
bkme((CWnd *)((nint)b + 9204), 0);
bkme((CWnd *)((nint)b + 21940), 0);
bkme((CWnd *)((nint)b + 15572), 0);
bkme((CWnd *)((nint)b + 16368), 0);
// For each of these two buttons the order is `bknk` 0, then the paired call (`avae` or `avaf`),
// then `bkme` 0.
bknk((CButton *)((nint)b + 24444), 0);
avae(b);
bkme((CWnd *)((nint)b + 24444), 0);
bknk((CButton *)((nint)b + 25240), 0);
avaf(b);
bkme((CWnd *)((nint)b + 25240), 0);
	if (b->m_nPSId!= 0)
		bdzp(b->m_nPSId);
	// With all four flags at zero, a later `autc` moves any wall tab to client settings.
	b->m_bHasLocalDisplayTVWall = 0;
	b->m_bHasLiveDispCams = 0;
	b->m_bHasLiveTVWall = 0;
	b->m_bHasPlaybackTVWall = 0;
    }

     /// <summary>
     /// When `bknj` is nonzero for the control at 8408, each of the four controls that also reports
     /// nonzero gets `ausg` then `ausf` with its matching type, followed by `auwj` and `auyp`.
     /// Otherwise only `auwi` and `aush` run.
     /// </summary>
     internal static unsafe void auyk(CVirtualMatrixWorkstationDlg *b)
    {
	if (bknj((CButton *)((nint)b + 8408)) != 0)
	{
		if (bknj((CButton *)((nint)b + 2836)) != 0)
		{
			ausg(b, CVirtualMatrixWorkstationDlg.DlgControlType.eLive);
			ausf(b, CVirtualMatrixWorkstationDlg.DlgControlType.eLive);
		}
		if (bknj((CButton *)((nint)b + 6816)) != 0)
		{
			ausg(b, CVirtualMatrixWorkstationDlg.DlgControlType.eLocalDisplay);
			ausf(b, CVirtualMatrixWorkstationDlg.DlgControlType.eLocalDisplay);
		}
		if (bknj((CButton *)((nint)b + 7612)) != 0)
		{
			ausg(b, CVirtualMatrixWorkstationDlg.DlgControlType.ePlayback);
			ausf(b, CVirtualMatrixWorkstationDlg.DlgControlType.ePlayback);
		}
		if (bknj((CButton *)((nint)b + 9204)) != 0)
		{
			ausg(b, CVirtualMatrixWorkstationDlg.DlgControlType.eSeparatePopupWindow);
			ausf(b, CVirtualMatrixWorkstationDlg.DlgControlType.eSeparatePopupWindow);
		}
		auwj(b);
		auyp(b);
	}
	else
	{
		auwi(b);
		aush(b);
	}
    }

     internal static unsafe int auyt(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
atyn((CmxShadeButton *)((nint)b + 9204));
	int result = 0;
	return result;
    }

     internal static unsafe int auyu(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
atyn((CmxShadeButton *)((nint)b + 9204));
	int result = 0;
	return result;
    }

     /// <summary>
     /// This calls `bkqa` with 15 and then `auyv` with false. The same `bkqa` call starts both key
     /// branches in `auyy`.
     /// </summary>
     internal static unsafe void auyw(CVirtualMatrixWorkstationDlg *b)
    {
	bkqa((CWnd *)b, 15u);
auyv(b, false);
    }

     /// <summary>
     /// Routes the request to the widget for the selected tab. The playback tab uses `bdtm`, and
     /// client settings does nothing.
     /// </summary>
     internal static unsafe void auyx(CVirtualMatrixWorkstationDlg *b)
    {
	if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall)
		b->m_liveTVWallWidget.GetPrevItemInSearch();
	else if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLocalDisplayTVWall)
		b->m_localDisplayWidget.GetPrevItemInSearch();
	else if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabLiveDispCams)
		b->m_liveDispCamsWidget.GetPrevItemInSearch();
	else if (b->m_eSelectedTab == CVirtualMatrixWorkstationDlg.eTabPageType.eTabPlaybackTVWall)
		bdtm(b->m_nPlaybackBrowserCtrl);
    }

     /// <summary>
     /// Only message 256 is inspected, and only when the window from `bkpz` is
     /// `m_wndWsInfoEditTab`. Every message, inspected or not, still reaches `bkpn`, and its result
     /// is returned, so no key is swallowed here.
     /// </summary>
     internal static unsafe int auyy(CVirtualMatrixWorkstationDlg *b, tagMSG *pMsg)
    {
	uint vkey;
	CWnd *pWnd;
	int result;

	if (pMsg->message == 256)
	{
		pWnd = bkpz();
		if (pWnd != null && pWnd->m_hWnd == b->m_wndWsInfoEditTab.m_hWnd)
		{
			vkey = (uint)pMsg->wParam;
			if (256 == pMsg->message)
			{
				if (13u == vkey)
				{
					int lParam;
					uint wParam;

					// Only the low four bits of `lParam` are checked. For example, 0x001C0001
					// gives 1 and passes, while 0x001C0002 gives 2 and is ignored.
					if ((pMsg->lParam & 15) == 1)
					{
						bkqa((CWnd *)b, 15u);
						wParam = 48211U;
						lParam = (int)b->m_cqTabInfoGenericView.m_hWnd;
						// The command is sent as message 273, with ID 48211 and the generic info
						// view's handle as `lParam`.
						bkko((CWnd *)b, 273u, wParam, lParam);
					}
				}
				else if (27u == vkey)
				{
					bkqa((CWnd *)b, 15u);
					bkqb((CWnd *)b, 16u, 100u, 0);
				}
			}
		}
	}
	result = bkpn((CDialog *)b, pMsg);
	return result;
    }

     internal static unsafe int auzp(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	int result = 0;
	return result;
    }

     internal static unsafe int auzq(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	System.IntPtr handle;

	CxTreeItem *pTreeItem = (CxTreeItem *)wParam;

	handle = new System.IntPtr((void *)pTreeItem);

	// `wParam` carries a tree item pointer, which travels as the drag data in an `IntPtr`.
	// `DoDragDrop` returns only after the drag ends, so `bdsw` runs after the drop has finished.
	b->m_cqLiveVideoArea.DoDragDrop((object)handle, System.Windows.Forms.DragDropEffects.Link);
	if (b->m_nPlaybackBrowserCtrl != 0)
	{
		bdsw(b->m_nPlaybackBrowserCtrl, 0);
	}

	int result = 0;
	return result;
    }

     internal static unsafe int auzz(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	// Sets TVWall directly, without the availability fallback that `autc` applies.
	b->m_eSelectedTab = CVirtualMatrixWorkstationDlg.eTabPageType.eTabTVWall;
	autd(b);
	if (b->m_nPlaybackBrowserCtrl!= 0)
		bdth(b->m_nPlaybackBrowserCtrl);

	int result = 0;
	return result;
    }

     internal static unsafe void avad(CVirtualMatrixWorkstationDlg *b, LorraVel.ManagedUtil.MQS_MonitorMode eMode, int bApplyAll)
    {
	VirtualMatrixMonitor.MonitorStream stream = null;
	stream = null;
	// Before the mode changes, a selected playback or macro-driven stream on a monitor whose mode
	// differs triggers `auix`. A nonzero result shows the wait box.
	if (b->m_cqLiveVideoArea.SelectedMonitor != null && b->m_cqLiveVideoArea.SelectedMonitor.Data.Mode != eMode)
	{
		stream = b->m_cqLiveVideoArea.GetSelectedStream();
		if (stream != null)
		{
			if (stream.eStreamType == LorraVel.ManagedUtil.MQS_StreamType.PLAYBACK || stream.eStreamType == LorraVel.ManagedUtil.MQS_StreamType.LIVEVIDEO_BY_MACRO)
			{
				if (auix(b->m_nLiveDispCamArea) != 0)
					avdw(b, CmxDialogBox.e_WaitBoxKind.eWaitBoxDefault, 1);
			}
		}
	}

	// Apply-all updates every monitor and calls `avex`, while the single case updates only the
	// selected monitor through `avew`. In both cases the wait box appears only when the set call
	// reports true.
	if (bApplyAll != 0)
	{
		if (b->m_cqLiveVideoArea.SetModeToAllMonitors(eMode))
		{
			avex(b->m_nBwManager);
			avdw(b, CmxDialogBox.e_WaitBoxKind.eWaitBoxDefault, 1);
		}
	}
	else
	{
		if (b->m_cqLiveVideoArea.SetMode(eMode))
		{
			avew(b->m_nBwManager, b->m_cqLiveVideoArea.SelectedMonitor, -1, 0);
			avdw(b, CmxDialogBox.e_WaitBoxKind.eWaitBoxDefault, 1);
		}
	}
    }

     /// <summary>
     /// Reads the long-wall choice from the control at 22736. Turning it off calls `auiw` (showing
     /// a wait box on nonzero) and then `bkkp` with 0. Turning it on calls `bkkp` with 5 and
     /// `avdq`, but only when the long wall is not already active; otherwise nothing happens.
     /// </summary>
     internal static unsafe void avag(CVirtualMatrixWorkstationDlg *b)
    {
	b->m_bCreateLongWall = (byte)(bknj((CButton *)((nint)b + 22736)) != 0 ? 1 : 0);
	if (b->m_bCreateLongWall == 0)
	{
		if (auiw(b->m_nLiveDispCamArea) != 0)
			avdw(b, CmxDialogBox.e_WaitBoxKind.eWaitBoxDefault, 1);
		bkkp(b->m_nLiveDispCamArea, 0);
	}
	else if (b->m_bWallIsLongCqArea == 0)
	{
		bkkp(b->m_nLiveDispCamArea, 5);
		avdq(b);
	}
    }

     internal static unsafe void avah(CVirtualMatrixWorkstationDlg *b)
    {
	if (b->m_bWallIsLongCqArea != 0)
		avcv(b);
	else
		avcw(b);

	// The flag is read again after `avcv` or `avcw`, so the bar and the clock follow whatever
	// value those calls leave. The clock is enabled only when the long wall is off.
	atzn(b->m_nTimeControlBar, b->m_bWallIsLongCqArea != 0);

	int bEnableClock;
	if (b->m_bWallIsLongCqArea == 0)
		bEnableClock = 1;
	else
		bEnableClock = 0;
	auaa(b->m_nTimeControlBar, bEnableClock);

	avco(b);
	auuf(b);
    }

     internal static unsafe void avak(CVirtualMatrixWorkstationDlg *b)
    {
	autd(b);
	b->m_cqLiveVideoArea.IsInPlaybackMode = false;
    }

     internal static unsafe void avba(CVirtualMatrixWorkstationDlg *b, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent, bool *bHandled)
    {
    // Acts only on the long wall. Any result other than 255 sets `*bHandled`, while 255 or a
    // regular wall leaves it as the caller set it. For example, a start request returning 0 counts
    // as handled.
    if (b->m_bWallIsLongCqArea != 0 && (int)b->m_cqLongLiveVideoArea.RequestStartPlay(b->m_cqLongLiveVideoArea.SelectedRectangle, nPlayStep, nSpeedPrecent) != 255)
		*bHandled = true;
    
    }

     internal static unsafe void avbb(CVirtualMatrixWorkstationDlg *b, uint nPlaybackHandle, bool *bHandled)
    {
    if (b->m_bWallIsLongCqArea != 0 && (int)b->m_cqLongLiveVideoArea.RequestStopPlay(b->m_cqLongLiveVideoArea.SelectedRectangle) != 255)
		*bHandled = true;
    
    }

     internal static unsafe void avbc(CVirtualMatrixWorkstationDlg *b, uint nPlaybackHandle, LorraVel.ManagedUtil.MQS_MoveType eMoveType, bool *bHandled, nint ptrNotUsed)
    {
    if (b->m_bWallIsLongCqArea != 0 && (int)b->m_cqLongLiveVideoArea.RequestMovePlaybackVideo(b->m_cqLongLiveVideoArea.SelectedRectangle, ToQsMoveType(eMoveType)) != 255)
		*bHandled = true;
    
    }

     /// <summary>
     /// A secondary ID of 0 refreshes the rectangle through `auwf`; any other ID goes to `auwh`
     /// with the same rectangle.
     /// </summary>
     internal static unsafe void avbk(CVirtualMatrixWorkstationDlg *b, uint nMonitorSecondaryId, e_QS_MonitorRect eRect)
    {
	if (nMonitorSecondaryId == 0)
		auwf(b, (int)eRect);
	else
		auwh(b, nMonitorSecondaryId, eRect);
    }

     internal static unsafe void avbp(CVirtualMatrixWorkstationDlg *b)
    {
	__POSITION *pos;

	int nIndex = 0;

	// Each list entry is read as an int and passed to `aykg` with 10900. `avjq` runs on the list
	// only after every entry has been sent.
	while (nIndex < avjo(&b->m_monitorListForSetupChanged))
	{
		pos = avju(&b->m_monitorListForSetupChanged, nIndex);
		aykg(ojd, 10900u, (void *)*(int *)avjt(&b->m_monitorListForSetupChanged, pos));
		nIndex += 1;
	}

	avjq(&b->m_monitorListForSetupChanged);
    }

     internal static unsafe void avbu(CVirtualMatrixWorkstationDlg *b)
    {
	// Acts only when `bkpx` is nonzero and `bknj` is 0, so repeated calls send message 245 once.
	// `avbv` mirrors this for the opposite state and uses `bkmb` instead of `SendMessage`.
	if (bkpx((CWnd *)((nint)b + 4428)) != 0 && bknj((CButton *)((nint)b + 4428)) == 0)
	{
		bknk((CButton *)((nint)b + 4428), 1);
		SendMessage(((CWnd *)((nint)b + 4428))->m_hWnd, 245u, 0u, 0);
	}
    }

     internal static unsafe void avbv(CVirtualMatrixWorkstationDlg *b)
    {
	if (bkpx((CWnd *)((nint)b + 4428)) != 0 && bknj((CButton *)((nint)b + 4428)) != 0)
	{
		bknk((CButton *)((nint)b + 4428), 0);
		bkmb((CWnd *)((nint)b + 4428), 245u, 0u, 0);
	}
    }

     internal static unsafe void avcc(CVirtualMatrixWorkstationDlg *b, int bIsLocalDisplyMode)
    {
	// An open notice dialog is sent 5013, and `auky` runs when `aukw` agrees, before any layout
	// change.
	if (b->m_nNoticeMsgDlg != 0)
		bkmb(b->m_nNoticeMsgDlg, 5013u, 0u, 0);
	if (aukw(b->m_nLiveDispCamArea))
		auky(b->m_nLiveDispCamArea);

	// Layout is switched only when the requested mode differs from the current one: `avcw` runs
	// when local display is requested on a regular wall, and `avcv` runs when it is not requested
	// on a long wall.
	if (bIsLocalDisplyMode != 0)
	{
		if (b->m_bWallIsLongCqArea == 0)
			avcw(b);
	}
	else if (b->m_bWallIsLongCqArea != 0)
	{
avcv(b);
	}

	atzn(b->m_nTimeControlBar, b->m_bWallIsLongCqArea != 0);

	int bEnableClock;
	if (b->m_bWallIsLongCqArea == 0)
		bEnableClock = 1;
	else
		bEnableClock = 0;
	auaa(b->m_nTimeControlBar, bEnableClock);

	avco(b);
	auuf(b);
    }

     internal static unsafe void avce(CVirtualMatrixWorkstationDlg *b, s_QS_MoreInfoDisplayMessageBox *pMoreInfo)
    {
	// Passes the strings at offsets 264 and 8 of the info block, flag 131072, the block's leading
	// int and the dialog's int at offset 32 to `QSR_MessageBox`.
	QSR_MessageBox((CWnd *)b, (sbyte *)((nint)pMoreInfo + 264), (sbyte *)((nint)pMoreInfo + 8), 131072u, 0, (uint)(*(int *)pMoreInfo), (uint)(*(int *)((nint)b + 32)));
    }

     internal static unsafe void avcf(CVirtualMatrixWorkstationDlg *b)
    {
	// Has no effect once `m_nAlarmBrowserCtrl` is set or `bdfs` returns true.
	if (!bdfs((CqmDialogBox *)b) && b->m_nAlarmBrowserCtrl == 0)
		auta(b, LoginType.eAlarmBrowserLogin);
    }

     internal static unsafe int avci(CVirtualMatrixWorkstationDlg *b, uint wParam, int lParam)
    {
	int bIsTab;

	if (b->m_nAlarmBrowserCtrl != 0)
		bIsTab = 1;
	else
		bIsTab = 0;
	// The alarm notification at offset 31912 gets 1 when an alarm browser control exists and 0
	// otherwise.
	begy((CqmAlarmNotification *)((nint)b + 31912), bIsTab);
	int result = 0;
	return result;
    }

     /// <summary>
     /// Same graph update as `auvd`, but without forwarding to `aykg`.
     /// </summary>
     internal static unsafe void avcj(CVirtualMatrixWorkstationDlg *b, e_QS_RESULT eResult, s_QS_MsgFPS *pFpsData)
    {
	if (b->m_nClFpsGraph != 0 && pFpsData != null)
		beao(b->m_nClFpsGraph, pFpsData);
    }

     internal static unsafe void avck(CVirtualMatrixWorkstationDlg *b)
    {
	aury(b);
	ausa(b);
	// `aveb` runs last, after `aury` and `ausa`.
	aveb(b, CVirtualMatrixWorkstationDlg.Status.eStreamInfoCleared, CVirtualMatrixWorkstationDlg.eOperationState.eHAVE_NO_LOCAL_DISPLAY_VIDEO_SPACE);
    }

     internal static unsafe void avcy(CVirtualMatrixWorkstationDlg *b, object A_0, System.EventArgs A_1)
    {
	if (bknj((CButton *)((nint)b + 9204)) != 0)
		b->m_cqLongLiveVideoArea.RequestClosePtzDialog();
    }

     /// <summary>
     /// Refreshes `avco` and `auuf` on every call. The selected rectangle goes to `auwf` only while
     /// the long wall tab is selected and selection events are not blocked.
     /// </summary>
     internal static unsafe void avcz(CVirtualMatrixWorkstationDlg *b, object A_0, System.EventArgs A_1)
    {
	avco(b);
	auuf(b);
	if (bknj((CButton *)((nint)b + 9204)) != 0)
		auym(b);
	if (b->m_bLongWallTabSelected != 0 && b->m_bBlockSelectionEvent == 0)
		auwf(b, b->m_cqLongLiveVideoArea.SelectedRectangle);
    }

     internal static unsafe void avdc(CVirtualMatrixWorkstationDlg *b, int iRect, e_CQ_RESULT eResult, ApiWinFormsBase.CqwVideoArea.PlaybackVideoEventArgs args, nint ptrNotUsed)
    {
	VirtualMatrixMonitor.MonitorStream stream = null;

	// Only a successful result (0) with arguments builds a playback stream, which is passed to
	// `avcp` with true. `avde` runs even on failure.
	if (eResult == 0 && args != null)
	{
		stream = new VirtualMatrixMonitor.MonitorStream();

		stream.eStreamType = LorraVel.ManagedUtil.MQS_StreamType.PLAYBACK;
		stream.devAddr = args.deviceAddress;
		stream.pAssistant = args.assistantSiteAddress;
		stream.pDbInfo = args.dbInformation;

		avcp(b, stream, true);
	}

	avde(b, iRect, eResult);
    }

     internal static unsafe void avdd(CVirtualMatrixWorkstationDlg *b, int iRect, e_CQ_RESULT eResult, ApiWinFormsBase.CqwVideoArea.PlaybackVideoEventArgs args, nint ptrNotUsed)
    {
	VirtualMatrixMonitor.MonitorStream stream = null;

	if (args != null)
	{
		// Ignores `eResult`. A stream already known by device, assistant site and database info is
		// reused, and only new ones reach `avcp`, with false.
		stream = b->m_cqLiveVideoArea.FindPlaybackStream(args.deviceAddress, args.assistantSiteAddress, args.dbInformation);
		if (stream == null)
		{
			stream = new VirtualMatrixMonitor.MonitorStream();

			stream.eStreamType = LorraVel.ManagedUtil.MQS_StreamType.PLAYBACK;
	stream.devAddr = args.deviceAddress;
	stream.pAssistant = args.assistantSiteAddress;
	stream.pDbInfo = args.dbInformation;

			avcp(b, stream, false);
		}
	}

	avde(b, iRect, eResult);
    }

     /// <summary>
     /// Shared tail for both playback handlers: `auuf`, then `avco`, then `auwf` for the rectangle.
     /// </summary>
     internal static unsafe void avde(CVirtualMatrixWorkstationDlg *b, int iRect, e_CQ_RESULT eResult)
    {
	auuf(b);
	avco(b);
	auwf(b, iRect);
    }

     internal static unsafe void avdf(CVirtualMatrixWorkstationDlg *b, int iRect, nint ptrNotused)
    {
	avco(b);
    }

     internal static unsafe void avdg(CVirtualMatrixWorkstationDlg *b, int iRect, e_CQ_RESULT eResult)
    {
	// Events for rectangles other than the selected one are ignored, so the settings passed to
	// `bdzj` always belong to the selection.
	if (iRect == b->m_cqLongLiveVideoArea.SelectedRectangle)
	{
		s_QS_PictureSettings *pSettings = (s_QS_PictureSettings *)b->m_cqLongLiveVideoArea.GetLiveCameraPictureSettings(iRect);
		bdzj(b->m_nPSId, pSettings);
	}
    }

     internal static unsafe void avdh(CVirtualMatrixWorkstationDlg *b, int iRect, e_CQ_RESULT eResult)
    {
	// Only the selected rectangle triggers a refresh.
	if (iRect == b->m_cqLongLiveVideoArea.SelectedRectangle)
		auuf(b);
    }
}
