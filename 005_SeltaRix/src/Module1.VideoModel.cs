using System;

// The video model of the dialog's zone: it runs one live video (talkback and record modes) or one playback
// (playback mode) for each camera of the run parameters that the zone's rectangles hold (1, 4, 9 or 16, as its
// sizer lays them out), paints the rectangles' captions, keeps the selected rectangle with its PTZ and, in
// talkback mode, its audio, and the master volume.
internal unsafe partial class Module1
{
    const int CaptionHeight = 18;
    const int VolumeStep = 10, VolumeRestored = 50;

    internal static SolvetorVideoModel* SolvetorVideoModel_New(SolvetorRecorder* recorder, SolvetorVideoZone* zone)
    {
        SolvetorVideoModel* m = (SolvetorVideoModel*)@new((uint)sizeof(SolvetorVideoModel));
        m->_pRecorder = (int)recorder;
        m->_pWnd = (int)zone;
        m->_nRects = 4;
        m->_nVolume = VolumeRestored;
        m->_nPtzIndex = -1;
        m->_nAudioIndex = -1;
        lock (s_alive) s_alive.Add((IntPtr)m);
        return m;
    }

    /// <summary>The model's end: its videos, PTZ and audio stop and it is freed.</summary>
    internal static void pid(SolvetorVideoModel* b)
    {
        lock (s_alive) s_alive.Remove((IntPtr)b);
        StopAll(b);
        delete((void*)b->_playbackZone._Myfirst);
        delete((void*)b->_liveZone._Myfirst);
        delete(b);
    }

    /// <summary>Resets the zone: its model's videos stop.</summary>
    internal static void phr(SolvetorVideoZone* b)
    {
        if (b->_pVideoModel != null) StopAll(b->_pVideoModel);
    }

    /// <summary>Lays the zone out in nRects rectangles and runs the parameters' videos in them, from their start time.</summary>
    internal static bool php(SolvetorVideoZone* b, RunParams* runParams, uint nRects)
    {
        if (b->_pVideoModel == null) return false;
        pci(b->_pVideoModel, runParams, (CWnd*)b, true, nRects);
        return true;
    }

    /// <summary>
    /// Runs the model: the videos of the parameters' mode for the cameras that fit in numOfRects rectangles (0 keeps
    /// the count), playbacks from the parameters' start time when bUseTimeFilter (else from their first recording).
    /// </summary>
    internal static void pci(SolvetorVideoModel* b, RunParams* runParam, CWnd* pWnd, bool bUseTimeFilter, uint numOfRects)
    {
        StopAll(b);
        b->_pParams = (int)runParam;
        b->_pWnd = (int)pWnd;
        b->_mode = runParam->_mode;
        b->_bEpisodesOnly = runParam->_bEpisodesOnly;
        if (numOfRects != 0) b->_nRects = (int)numOfRects;
        Layout(b);
        int count = (int)pcn((uint)runParam->_nCameras, (uint)b->_nRects);
        if (b->_nCurrentIndex >= count) b->_nCurrentIndex = 0;
        for (int i = 0; i < count; i++)
        {
            RunParamsCamera* camera = RunParams.Camera(runParam, i);
            if (b->_mode == (int)SolvetorVideoModel.Mode.playback)
            {
                SolvetorPlayback* playback = SolvetorPlayback_New(b, i);
                PushBack(&b->_playbackZone, playback);
                b->_nPlaybackZones++;
                SolvetorPlayback_Start(playback, camera, bUseTimeFilter && runParam->_bHasTime != 0, runParam->_playbackTime);
            }
            else
            {
                SolvetorLiveVideo* live = SolvetorLiveVideo_New(b, i);
                PushBack(&b->_liveZone, live);
                b->_nLiveZones++;
                SolvetorLiveVideo_Start(live, camera);
            }
        }
        b->_eThreadStatus = 1;
        Select(b, b->_nCurrentIndex);
        RepaintZone(b);
    }

    static void StopAll(SolvetorVideoModel* b)
    {
        for (int i = 0; i < b->_nLiveZones; i++) SolvetorLiveVideo_Delete((SolvetorLiveVideo*)LiveAt(b, i));
        for (int i = 0; i < b->_nPlaybackZones; i++) SolvetorPlayback_Delete(PlaybackAt(b, i));
        b->_liveZone._Mylast = b->_liveZone._Myfirst;
        b->_playbackZone._Mylast = b->_playbackZone._Myfirst;
        b->_nLiveZones = 0;
        b->_nPlaybackZones = 0;
        ReleaseDevice(&b->_pPtz, &b->_nPtzIndex);
        ReleaseDevice(&b->_pAudio, &b->_nAudioIndex);
        b->_eThreadStatus = 0;
    }

    static void PushBack(std.qn* v, void* p)
    {
        pdi(v, 1);
        *(int*)v->_Mylast = (int)p;
        v->_Mylast += 4;
    }

    static void PushBack(std.qm* v, void* p)
    {
        pcz(v, 1);
        *(int*)v->_Mylast = (int)p;
        v->_Mylast += 4;
    }

    static SolvetorPlayback* PlaybackAt(SolvetorVideoModel* b, int i) { return (SolvetorPlayback*)*(int*)pcr(&b->_playbackZone, (uint)i); }
    static void* LiveAt(SolvetorVideoModel* b, int i) { return (void*)*(int*)(b->_liveZone._Myfirst + (uint)i * 4); }

    /// <summary>The zone's stop: its open playbacks pause.</summary>
    internal static void phz(SolvetorVideoZone* b)
    {
        SolvetorVideoModel* m = b->_pVideoModel;
        if (m == null) return;
        for (int i = 0; i < m->_nPlaybackZones; i++)
            if ((int)ooi(PlaybackAt(m, i)) == 2) SolvetorPlayback_Stop(PlaybackAt(m, i));
    }

    /// <summary>The zone's open playbacks play on by nStep (negative: backwards) at nSpeedPercent.</summary>
    internal static void pia(SolvetorVideoZone* b, int nStep, int nSpeedPercent)
    {
        SolvetorVideoModel* m = b->_pVideoModel;
        if (m == null) return;
        for (int i = 0; i < m->_nPlaybackZones; i++)
            if ((int)ooi(PlaybackAt(m, i)) == 2) SolvetorPlayback_Play(PlaybackAt(m, i), nStep, (uint)nSpeedPercent, m->_bEpisodesOnly != 0);
    }

    // The sizer: rows of as many rectangles as the square root of their count, over the zone's client area.
    static void Layout(SolvetorVideoModel* b)
    {
        int perRow = 1;
        while (perRow * perRow < b->_nRects) perRow++;
        b->_sizer._numVideosPerRow = perRow;
        CRect r;
        CWnd.GetClientRect((CWnd*)b->_pWnd, (tagRECT*)&r);
        b->_sizer._normalRect = r;
    }

    // A rectangle's video and, under it, its caption.
    static void TileRects(SolvetorVideoModel* b, int i, CRect* video, CRect* caption)
    {
        int perRow = (int)pbi(&b->_sizer), width = (int)pbj(&b->_sizer) / perRow, height = b->_sizer._normalRect.bottom / perRow;
        int left = i % perRow * width, top = i / perRow * height;
        *caption = new CRect { left = left, top = top + height - CaptionHeight, right = left + width - 1, bottom = top + height - 1 };
        *video = new CRect { left = left, top = top, right = left + width - 1, bottom = caption->top };
    }

    // Where the SDK draws a rectangle's video: inside the frame that marks the selected one.
    static CRect VideoRect(SolvetorVideoModel* b, int i)
    {
        CRect video, caption;
        TileRects(b, i, &video, &caption);
        ujd(&video, 2, 2);
        return video;
    }

    static void RepaintZone(SolvetorVideoModel* b) { CWnd.RedrawWindow((CWnd*)b->_pWnd, null, null, CWnd.RDW_INVALIDATE); }

    /// <summary>Paints the zone: each rectangle with its caption, the selected one framed.</summary>
    internal static void pby(SolvetorVideoModel* b, CWnd* pWnd, int nZoneId)
    {
        CClientDC* dc = CClientDC.Create(pWnd);
        if (dc == null) return;
        CDC.SetTextColor((CDC*)dc, 0xFFFFFF);
        b->_pDC = (int)dc;
        Layout(b);
        if (b->_mode == (int)SolvetorVideoModel.Mode.record) pcc(b);
        else pcb(b);
        b->_pDC = 0;
        CClientDC.Delete(dc);
    }

    /// <summary>The live rectangles: the camera and what its video, its recording, talkback and PTZ answered.</summary>
    internal static void pcc(SolvetorVideoModel* b)
    {
        for (int i = 0; i < b->_nRects; i++)
        {
            string text = "no camera";
            if (i < b->_nLiveZones)
            {
                SolvetorLiveVideo* live = (SolvetorLiveVideo*)LiveAt(b, i);
                text = CameraName(b, i) + ": " + (live->_status == 1 ? "starting" : live->_status == 2 ? "live" : "refused, " + ResultText(live->_result));
                if (live->_bRecording == 2) text += ", recording";
                else if (live->_bRecording == 3) text += ", not recorded: " + ResultText(live->_recordResult);
                if (i == b->_nCurrentIndex) text += SelectedText(b);
            }
            DrawTile(b, i, text);
        }
    }

    /// <summary>The playback rectangles: the camera and its playback's time and state.</summary>
    internal static void pce(SolvetorVideoModel* b)
    {
        for (int i = 0; i < b->_nRects; i++)
        {
            string text = "no camera";
            if (i < b->_nPlaybackZones)
            {
                SolvetorPlayback* playback = PlaybackAt(b, i);
                int status = (int)ooi(playback);
                text = CameraName(b, i) + ": " + (status == 1 ? "opening" : status == 2
                    ? GetTime((s_QS_Time*)((byte*)playback + 1252)).ToString("yyyy-MM-dd HH:mm:ss") + (*(int*)((byte*)playback + 1100) == 4 ? " playing" : " paused")
                    : "no playback, " + ResultText(((int*)playback)[3]));
                if (i == b->_nCurrentIndex) text += SelectedText(b);
            }
            DrawTile(b, i, text);
        }
    }

    static string SelectedText(SolvetorVideoModel* b)
    {
        string text = "";
        if (b->_mode == (int)SolvetorVideoModel.Mode.talkback)
            text += b->_audioResult == -1 ? ", talkback starting" : b->_audioResult == 0 ? ", talkback on" : ", no talkback: " + ResultText(b->_audioResult);
        if (b->_ptzResult != 0) text += ", PTZ: " + ResultText(b->_ptzResult);
        return text;
    }

    static string CameraName(SolvetorVideoModel* b, int i) { return new string(RunParams.Camera((RunParams*)b->_pParams, i)->_szName); }

    static void DrawTile(SolvetorVideoModel* b, int i, string text)
    {
        CRect video, caption;
        TileRects(b, i, &video, &caption);
        fixed (sbyte* t = Ansi(text))
            pbw(b, (CClientDC*)b->_pDC, &video, &caption, (uint)i, t);
    }

    /// <summary>A click in the zone chooses the rectangle under it (posted to the dialog as the camera chosen).</summary>
    internal static void pbz(SolvetorVideoModel* b, CWnd* pWnd, CPoint point)
    {
        Layout(b);
        int perRow = b->_sizer._numVideosPerRow, width = b->_sizer._normalRect.right / perRow, height = b->_sizer._normalRect.bottom / perRow;
        if (width <= 0 || height <= 0 || point.x < 0 || point.y < 0) return;
        int i = Math.Min(point.y / height, perRow - 1) * perRow + Math.Min(point.x / width, perRow - 1);
        if (i < b->_nRects) PostNotice(b, WM_SELTARIX_CAMERA, (void*)i);
    }

    /// <summary>The camera chosen: its rectangle becomes the selected one.</summary>
    internal static void pbx(SolvetorVideoModel* b, CWnd* pWnd, uint cameraParam)
    {
        if (cameraParam >= (uint)b->_nRects) return;
        Select(b, (int)cameraParam);
        RepaintZone(b);
    }

    // The selected camera gets the PTZ and, in talkback mode, the audio (the microphone of its number on its site).
    static void Select(SolvetorVideoModel* b, int i)
    {
        b->_nCurrentIndex = i;
        RunParams* runParams = (RunParams*)b->_pParams;
        if (runParams == null || i >= Math.Max(b->_nLiveZones, b->_nPlaybackZones)) return;
        s_QS_DeviceAddress address = RunParams.Camera(runParams, i)->_address;
        if (b->_nPtzIndex != i)
        {
            ReleaseDevice(&b->_pPtz, &b->_nPtzIndex);
            b->_ptzResult = 0;
            ActivateDevice(b, address, 64, &b->_pPtz, &b->_ptzResult);
            b->_nPtzIndex = i;
        }
        if (b->_mode == (int)SolvetorVideoModel.Mode.talkback && b->_nAudioIndex != i)
        {
            ReleaseDevice(&b->_pAudio, &b->_nAudioIndex);
            address.eDeviceType = 2;
            b->_audioResult = -1;
            ActivateDevice(b, address, sizeof(CqxLiveAudio), &b->_pAudio, &b->_audioResult);
            ((CqxLiveAudio*)b->_pAudio)->devAddr = address;
            b->_nAudioIndex = i;
        }
    }

    // An SDK object on the device, kept in *device before it is activated (the reply may come first): the reply's
    // error (0 when it is active) goes to *result and the zone repaints.
    static void ActivateDevice(SolvetorVideoModel* b, s_QS_DeviceAddress address, int size, int* device, int* result)
    {
        void* p = QsApi.Device_Create(ohs((SolvetorRecorder*)b->_pRecorder), size);
        lock (s_alive) *device = (int)p;
        QsApi.Device_Activate(p, &address, address.eDeviceType, r =>
        {
            lock (s_alive)
            {
                if (!s_alive.Contains((IntPtr)b) || (b->_pPtz != (int)p && b->_pAudio != (int)p)) return;
                *result = (int)r;
            }
            PostNotice(b, WM_SELTARIX_REFRESH, null);
        });
    }

    static void ReleaseDevice(int* p, int* index)
    {
        void* device = (void*)*p;
        *p = 0;
        *index = -1;
        if (device != null) QsApi.Object_Deactivate(device, r => QsApi.Release(device));
    }

    /// <summary>A PTZ command to the selected camera; a refusal shows in its caption.</summary>
    internal static void pcd(SolvetorVideoModel* b, e_QS_PtzCommand eAction, uint nParam1, uint nParam2)
    {
        if (b == null || b->_pPtz == 0) return;
        void* ptz = (void*)b->_pPtz;
        QsApi.Ptz_Command(ptz, (int)eAction, r =>
        {
            lock (s_alive)
            {
                if (!s_alive.Contains((IntPtr)b) || b->_pPtz != (int)ptz || b->_ptzResult == (int)r) return;
                b->_ptzResult = (int)r;
            }
            PostNotice(b, WM_SELTARIX_REFRESH, null);
        });
    }

    /// <summary>The master volume lowered, raised or restored; its left and right levels in percent.</summary>
    internal static void pbs(SolvetorVideoModel* b, CSize* c, e_SolvetorDlgVolume eVolume)
    {
        if (eVolume == e_SolvetorDlgVolume.lower) b->_nVolume = Math.Max(0, b->_nVolume - VolumeStep);
        else if (eVolume == e_SolvetorDlgVolume.raise) b->_nVolume = Math.Min(100, b->_nVolume + VolumeStep);
        else b->_nVolume = VolumeRestored;
        ((int*)c)[0] = b->_nVolume;
        ((int*)c)[1] = b->_nVolume;
    }
}
