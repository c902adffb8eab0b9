using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

// The demo's wrappers over the SDK: the run parameters file, the recorder (its session with the Nucleus), the
// login, and one zone's live video or playback. Requests go to the SDK, whose replies come on its own thread; the
// replies that the dialog must see are posted to it (WM_SELTARIX_*), the rest are waited for.
internal unsafe partial class Module1
{
    const int ReplyTimeoutMs = 10000;
    const int NoticeSession = 1, NoticeHalt = 2, NoticeLogin = 3, NoticeLogout = 4, NoticeTerminate = 5;
    static readonly object s_notices = new object();
    // The live videos, playbacks and models not yet deleted: a late reply of the SDK leaves a deleted one alone.
    static readonly HashSet<IntPtr> s_alive = new HashSet<IntPtr>();

    /// <summary>
    /// Reads the run parameters: "name = value" lines (nucleus, user, password, mode, episodes, camera, playback;
    /// # starts a comment). A camera is "site type, site part 1, site part 2, camera id, database, name"; the
    /// playback start "yyyy-MM-dd HH:mm:ss". Answers what is wrong, or null.
    /// </summary>
    internal static string RunParams_Load(RunParams* b, SolvetorParams* login, string path)
    {
        if (!File.Exists(path)) return "The run parameters " + path + " are missing.";
        var cameras = new List<RunParamsCamera>();
        b->_mode = (int)SolvetorVideoModel.Mode.talkback;
        NativeArena.PutString(login->_szAppName, "SeltaRix", 100);
        NativeArena.PutString(login->_szNucleusIP, "127.0.0.1", 100);
        string[] lines = File.ReadAllLines(path, Encoding.Default);
        for (int n = 0; n < lines.Length; n++)
        {
            fixed (sbyte* line = Ansi(lines[n]))
            {
                sbyte* text = onb(line);
                if (*text == 0 || *text == '#') continue;
                sbyte* equal = strchr(text, '=');
                if (equal == null) return "Line " + (n + 1) + " of " + path + ": \"name = value\" expected.";
                *equal = 0;
                string name = new string(onb(text)).ToLowerInvariant(), value = new string(onb(equal + 1));
                string error = RunParams_Set(b, login, name, value, cameras);
                if (error != null) return "Line " + (n + 1) + " of " + path + ": " + error;
            }
        }
        if (cameras.Count == 0) return path + " names no camera.";
        b->_nCameras = cameras.Count;
        b->_pCameras = (int)@new((uint)(cameras.Count * sizeof(RunParamsCamera)));
        for (int i = 0; i < cameras.Count; i++) *RunParams.Camera(b, i) = cameras[i];
        return null;
    }

    static string RunParams_Set(RunParams* b, SolvetorParams* login, string name, string value, List<RunParamsCamera> cameras)
    {
        switch (name)
        {
            case "nucleus": NativeArena.PutString(login->_szNucleusIP, value, 100); return null;
            case "user": NativeArena.PutString(login->_szUser, value, 100); return null;
            case "password": NativeArena.PutString(login->_szPassword, value, 100); return null;
            case "episodes": b->_bEpisodesOnly = value == "1" ? 1 : 0; return null;
            case "mode":
                SolvetorVideoModel.Mode mode;
                if (!Enum.TryParse(value, out mode) || !Enum.IsDefined(typeof(SolvetorVideoModel.Mode), mode)) return "the mode is talkback, playback or record.";
                b->_mode = (int)mode;
                return null;
            case "camera":
                string[] parts = value.Split(new[] { ',' }, 6);
                int siteType, part1, part2, id;
                if (parts.Length < 6 || !int.TryParse(parts[0], out siteType) || !int.TryParse(parts[1], out part1) || !int.TryParse(parts[2], out part2) || !int.TryParse(parts[3], out id))
                    return "a camera is \"site type, site part 1, site part 2, camera id, database, name\".";
                if (cameras.Count == RunParams.MaxCameras) return "at most " + RunParams.MaxCameras + " cameras.";
                RunParamsCamera camera = default(RunParamsCamera);
                camera._address.site.eSiteType = (e_QS_SiteType)siteType;
                camera._address.site.SiteID.part1 = part1;
                camera._address.site.SiteID.part2 = part2;
                camera._address.eDeviceType = 1;
                camera._address.nDeviceID = id;
                NativeArena.PutString(camera._szDatabase, parts[4].Trim(), 32);
                NativeArena.PutString(camera._szName, parts[5].Trim(), 32);
                cameras.Add(camera);
                return null;
            case "playback":
                string[] fields = value.Split(new[] { '-', ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                int[] t = new int[6];
                if (fields.Length != 6 || !int.TryParse(fields[0], out t[0]) || !int.TryParse(fields[1], out t[1]) || !int.TryParse(fields[2], out t[2])
                    || !int.TryParse(fields[3], out t[3]) || !int.TryParse(fields[4], out t[4]) || !int.TryParse(fields[5], out t[5])
                    || !IsTimeComponentsValid(t[0], t[1], t[2], t[3], t[4], t[5]) || t[2] > DateTime.DaysInMonth(t[0], t[1]))
                    return "the playback start is a time \"yyyy-MM-dd HH:mm:ss\".";
                PutTime(&b->_playbackTime, new DateTime(t[0], t[1], t[2], t[3], t[4], t[5]));
                b->_bHasTime = 1;
                return null;
        }
        return "unknown name \"" + name + "\".";
    }

    // The SDK's times: 100-ns units from 1601.
    static readonly long s_timeBase = new DateTime(1601, 1, 1).Ticks;
    internal static void PutTime(s_QS_Time* p, DateTime time)
    {
        long v = time.Ticks - s_timeBase;
        p->u_lo = (uint)v;
        p->u_hi = (uint)(v >> 32);
    }
    internal static DateTime GetTime(s_QS_Time* p) { return new DateTime(((long)p->u_hi << 32 | p->u_lo) + s_timeBase); }

    // The recorder.
    internal static SolvetorRecorder* SolvetorRecorder_New()
    {
        SolvetorRecorder* b = (SolvetorRecorder*)@new((uint)sizeof(SolvetorRecorder));
        NativeObject.Attach(ohs(b), new RecorderState());
        oqw(b);
        return b;
    }

    /// <summary>Opens the session with the Nucleus of the parameters; true once it is open.</summary>
    internal static bool SolvetorRecorder_OpenSession(SolvetorRecorder* b, SolvetorParams* p)
    {
        *(int*)((byte*)b + 52068) = 0;
        SolvetorRecorder* listener = (SolvetorRecorder*)((byte*)b + 116);
        if (QsApi.CqRecorder_Initialize(ohs(b), new string(p->_szAppName), null, new string(p->_szNucleusIP), r => orf(listener, r)))
            WaitNotice(b, NoticeSession);
        return (int)osn(b) == 1;
    }

    internal static void SolvetorRecorder_Delete(SolvetorRecorder* b)
    {
        if ((int)osn(b) == 1 && QsApi.CqRecorder_Terminate(ohs(b), r => ord(b, NoticeTerminate)))
            WaitNotice(b, NoticeTerminate);
        NativeObject.Detach(ohs(b));
        delete(b);
    }

    /// <summary>The recorder's notice of a reply (session, halt, login...): kept at +52068 for whoever waits for it.</summary>
    internal static void ord(SolvetorRecorder* b, int a1)
    {
        lock (s_notices)
        {
            *(int*)((byte*)b + 52068) = a1;
            Monitor.PulseAll(s_notices);
        }
    }

    static void WaitNotice(SolvetorRecorder* b, int notice)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ReplyTimeoutMs);
        lock (s_notices)
            while ((int)oht(b) != notice && DateTime.Now < end)
                Monitor.Wait(s_notices, end - DateTime.Now);
    }

    /// <summary>A new playback time: when its second changed since the last one, the dialog repaints the zone.</summary>
    internal static void HandleNewPlaybackTime(int a0, s_QS_Time* a1, s_QS_Time* a2, CWnd* a3)
    {
        if (a3 == null || GetTime(a1).Ticks / TimeSpan.TicksPerSecond == GetTime(a2).Ticks / TimeSpan.TicksPerSecond) return;
        *a2 = *a1;
        CWnd.PostMessage(a3->m_hWnd, WM_SELTARIX_REFRESH, (uint)a0, 0);
    }

    // The login.
    internal static SolvetorLogin* SolvetorLogin_New(SolvetorRecorder* recorder)
    {
        SolvetorLogin* b = (SolvetorLogin*)@new((uint)sizeof(SolvetorLogin));
        *(int*)((byte*)b + 16) = (int)recorder;
        *(int*)((byte*)b + 20) = 1;
        return b;
    }

    /// <summary>Logs the user of the parameters in; the status (osp) is 0 once the Nucleus accepted.</summary>
    internal static void SolvetorLogin_Login(SolvetorLogin* b, SolvetorParams* p)
    {
        SolvetorRecorder* recorder = (SolvetorRecorder*)*(int*)((byte*)b + 16);
        *(int*)((byte*)recorder + 52068) = 0;
        *(int*)((byte*)b + 4) = (int)e_CQ_RESULT.eCQ_NOT_READY;
        if (QsApi.CqLogin_Login(ohs(recorder), new string(p->_szUser), new string(p->_szPassword), (r, info) =>
        {
            *(int*)((byte*)b + 4) = (int)r;
            orq(b, r, info);
        }))
            WaitNotice(recorder, NoticeLogin);
    }

    /// <summary>Why the Nucleus refused the login.</summary>
    internal static string SolvetorLogin_Reason(SolvetorLogin* b)
    {
        switch ((e_CQ_RESULT)(*(int*)((byte*)b + 4)))
        {
            case e_CQ_RESULT.eCQ_INVALID_PASSWORD: return "wrong password";
            case e_CQ_RESULT.eCQ_INVALID_USER: return "unknown user";
            case e_CQ_RESULT.eCQ_NOT_READY: return "the Nucleus does not answer";
        }
        return ResultText(*(int*)((byte*)b + 4));
    }

    /// <summary>Logs out and waits for the Nucleus's answer; the status goes back to 1.</summary>
    internal static void orp(SolvetorLogin* b)
    {
        SolvetorRecorder* recorder = (SolvetorRecorder*)*(int*)((byte*)b + 16);
        *(int*)((byte*)recorder + 52068) = 0;
        if (QsApi.CqLogin_Logout(ohs(recorder), r =>
        {
            *(int*)((byte*)b + 4) = (int)r;
            *(int*)((byte*)b + 20) = 1;
            ord(recorder, NoticeLogout);
        }))
            WaitNotice(recorder, NoticeLogout);
    }

    internal static void oys(SolvetorLogin* b) { delete(b); }

    internal static string ResultText(int result) { return ((e_CQ_RESULT)result).ToString(); }

    static bool Alive(void* p) { lock (s_alive) return s_alive.Contains((IntPtr)p); }

    // Posts a notice of one of the model's objects to the dialog of its recorder.
    static void PostNotice(SolvetorVideoModel* m, uint message, void* p)
    {
        CWnd* dialog = oko((SolvetorRecorder*)m->_pRecorder);
        if (dialog != null) CWnd.PostMessage(dialog->m_hWnd, message, (uint)p, 0);
    }

    // One zone's live video.
    internal static SolvetorLiveVideo* SolvetorLiveVideo_New(SolvetorVideoModel* m, int index)
    {
        SolvetorLiveVideo* b = (SolvetorLiveVideo*)@new((uint)sizeof(SolvetorLiveVideo));
        b->_pModel = (int)m;
        b->_nIndex = index;
        b->_pLiveVideo = (int)QsApi.Device_Create(ohs((SolvetorRecorder*)m->_pRecorder), sizeof(CqxLiveVideo));
        lock (s_alive) s_alive.Add((IntPtr)b);
        return b;
    }

    /// <summary>Activates the camera's live video; the reply is posted to the dialog (omm).</summary>
    internal static void SolvetorLiveVideo_Start(SolvetorLiveVideo* b, RunParamsCamera* camera)
    {
        CqxLiveVideo* p = (CqxLiveVideo*)b->_pLiveVideo;
        s_QS_DeviceAddress address = camera->_address;
        p->devAddr = address;
        b->_status = 1;
        if (!QsApi.Device_Activate(p, &address, 1, r =>
        {
            lock (s_alive)
            {
                if (!s_alive.Contains((IntPtr)b)) return;
                b->_result = (int)r;
                b->_status = r == e_CQ_RESULT.isS_OK ? 2 : 3;
            }
            PostNotice((SolvetorVideoModel*)b->_pModel, WM_SELTARIX_LIVE, b);
        }))
            b->_status = 3;
    }

    /// <summary>
    /// The live video's change, in the dialog: an active one shows in its zone (and, in record mode, starts
    /// recording), another leaves it; the zone repaints its captions.
    /// </summary>
    internal static void omm(SolvetorLiveVideo* b)
    {
        if (!Alive(b)) return;
        SolvetorVideoModel* m = (SolvetorVideoModel*)b->_pModel;
        void* p = (void*)b->_pLiveVideo;
        IntPtr hWnd = (IntPtr)((CWnd*)m->_pWnd)->m_hWnd;
        if (b->_status == 2)
        {
            CRect r = VideoRect(m, b->_nIndex);
            QsWindowVideo.SetLive(p, hWnd, r.left, r.top, r.right, r.bottom);
            if (m->_mode == (int)SolvetorVideoModel.Mode.record && b->_bRecording == 0)
            {
                b->_bRecording = 1;
                QsApi.Live_StartRecording(p, r2 =>
                {
                    lock (s_alive)
                    {
                        if (!s_alive.Contains((IntPtr)b)) return;
                        b->_recordResult = (int)r2;
                        b->_bRecording = r2 == e_CQ_RESULT.isS_OK ? 2 : 3;
                    }
                    PostNotice(m, WM_SELTARIX_LIVE, b);
                });
            }
        }
        else QsWindowVideo.SetLive(p, IntPtr.Zero, 0, 0, 0, 0);
        RepaintZone(m);
    }

    internal static void SolvetorLiveVideo_Delete(SolvetorLiveVideo* b)
    {
        lock (s_alive) s_alive.Remove((IntPtr)b);
        void* p = (void*)b->_pLiveVideo;
        QsWindowVideo.SetLive(p, IntPtr.Zero, 0, 0, 0, 0);
        if (b->_bRecording != 0) QsApi.Live_StopRecording(p, r => { });
        QsApi.Object_Deactivate(p, r => QsApi.Release(p));
        delete(b);
    }

    // One zone's playback.
    internal static SolvetorPlayback* SolvetorPlayback_New(SolvetorVideoModel* m, int index)
    {
        SolvetorPlayback* b = (SolvetorPlayback*)@new((uint)sizeof(SolvetorPlayback));
        SolvetorRecorder* recorder = (SolvetorRecorder*)m->_pRecorder;
        ((int*)b)[1] = (int)m;
        ((int*)b)[2] = index;
        *(int*)((byte*)b + 1236) = (int)recorder;
        ((int*)b)[0] = (int)QsApi.Playback_Create(ohs(recorder), () =>
        {
            if (!Alive(b)) return;
            *(int*)((byte*)b + 1100) = 0;
            ope(b);
        }, frame =>
        {
            if (!Alive(b)) return;
            int info = (int)frame;
            opb((SolvetorPlayback*)((byte*)b + 1084), (s_QS_MoreInfoPlaybackFrame*)&info);
            if (index == m->_nCurrentIndex) ork(recorder, &((s_QS_Frame*)frame)->time);
        });
        lock (s_alive) s_alive.Add((IntPtr)b);
        return b;
    }

    static CqxAVPlayback* PlaybackOf(SolvetorPlayback* b) { return (CqxAVPlayback*)((int*)b)[0]; }

    /// <summary>
    /// Opens the camera's recordings in its database, at the parameters' start when bUseTime (else at the first
    /// recording); the reply is posted to the dialog (oph).
    /// </summary>
    internal static void SolvetorPlayback_Start(SolvetorPlayback* b, RunParamsCamera* camera, bool bUseTime, s_QS_Time time)
    {
        ooj(b);
        *(int*)((byte*)b + 1240) = 1;
        s_QS_DeviceAddress address = camera->_address;
        s_QS_SiteAddress site = address.site;
        byte* dbInfo = stackalloc byte[sizeof(s_QS_DBInformation)];
        for (int i = 0; i < sizeof(s_QS_DBInformation); i++) dbInfo[i] = 0;
        // The database's name, where the SDK's s_QS_DBInformation keeps it.
        for (int i = 0; i < 31 && camera->_szDatabase[i] != 0; i++) dbInfo[260 + i] = (byte)camera->_szDatabase[i];
        CqxAVPlayback* p = PlaybackOf(b);
        if (!QsApi.Playback_Activate(p, &site, null, (s_QS_DBInformation*)dbInfo, &address, bUseTime ? GetTime(&time) : default(DateTime), r =>
        {
            lock (s_alive)
            {
                if (!s_alive.Contains((IntPtr)b)) return;
                ((int*)b)[3] = (int)r;
                *(int*)((byte*)b + 1240) = r == e_CQ_RESULT.isS_OK ? 2 : 3;
                ((CqxStream*)((byte*)b + 1268))->eStatus = r == e_CQ_RESULT.isS_OK ? CqxStream.e_Status.Status_On : CqxStream.e_Status.Status_Off;
                if (r == e_CQ_RESULT.isS_OK) *(s_QS_Time*)((byte*)b + 1252) = p->playback.position.time;
            }
            ope(b);
        }))
            *(int*)((byte*)b + 1240) = 3;
    }

    /// <summary>Plays on by the step (negative: backwards) at the speed; the reply is posted to the dialog.</summary>
    internal static void SolvetorPlayback_Play(SolvetorPlayback* b, int nStep, uint nSpeedPercent, bool bEpisodesOnly)
    {
        QsApi.Playback_StartPlay(PlaybackOf(b), nStep, nSpeedPercent, true, bEpisodesOnly, r =>
        {
            lock (s_alive)
            {
                if (!s_alive.Contains((IntPtr)b)) return;
                ((int*)b)[3] = (int)r;
                if (r == e_CQ_RESULT.isS_OK) *(int*)((byte*)b + 1100) = 4;
            }
            ope(b);
        });
    }

    internal static void SolvetorPlayback_Stop(SolvetorPlayback* b)
    {
        QsApi.Playback_StopPlay(PlaybackOf(b), r =>
        {
            lock (s_alive)
            {
                if (!s_alive.Contains((IntPtr)b)) return;
                ((int*)b)[3] = (int)r;
                *(int*)((byte*)b + 1100) = 0;
            }
            ope(b);
        });
    }

    /// <summary>The playback's end: it leaves its zone and the SDK closes and releases it.</summary>
    internal static void ooo(SolvetorPlayback* b)
    {
        lock (s_alive) s_alive.Remove((IntPtr)b);
        CqxAVPlayback* p = PlaybackOf(b);
        QsWindowVideo.SetPlayback(p, IntPtr.Zero, 0, 0, 0, 0);
        *(int*)((byte*)b + 1240) = 0;
        QsApi.Playback_Deactivate(p, r => QsApi.Release(p));
    }

    internal static void SolvetorPlayback_Delete(SolvetorPlayback* b)
    {
        oon(b);
        delete(b);
    }

    /// <summary>A new frame of the playback (a0 its s_QS_Frame): its time is the playback's time.</summary>
    internal static void opc(SolvetorPlayback* b, int a1)
    {
        *(s_QS_Time*)((byte*)b + 1252) = ((s_QS_Frame*)a1)->time;
    }

    /// <summary>The playback's change, in the dialog: an open one shows in its zone, another leaves it.</summary>
    internal static void oph(SolvetorPlayback* b)
    {
        if (!Alive(b)) return;
        SolvetorVideoModel* m = (SolvetorVideoModel*)((int*)b)[1];
        CqxAVPlayback* p = PlaybackOf(b);
        if ((int)ooi(b) == 2)
        {
            CRect r = VideoRect(m, ((int*)b)[2]);
            QsWindowVideo.SetPlayback(p, (IntPtr)((CWnd*)m->_pWnd)->m_hWnd, r.left, r.top, r.right, r.bottom);
        }
        else QsWindowVideo.SetPlayback(p, IntPtr.Zero, 0, 0, 0, 0);
        RepaintZone(m);
    }
}
