// Stand-in for DalvaTo's bridge functions to the native SDK (the C++/CLI inline calls that the
// performers make on the SDK's objects), forwarding to the SDK stand-in (QsApi).
internal static unsafe class NativeBridge
{
    public static void CqiLogin_CleanUp(CqiLogin* p) { QsApi.Release(p); }
    public static void CqiNucleus_CleanUp(CqiNucleus* p) { QsApi.Release(p); }
    public static void CqxiLiveVideo_CleanUp(CqxiLiveVideo* p) { QsWindowVideo.SetLive(p, System.IntPtr.Zero, 0, 0, 0, 0); QsApi.Release(p); }
    public static void CqxiPtz_CleanUp(CqxiPtz* p) { QsApi.Release(p); }

    public static s_QS_VideoFormat* CqxLiveVideo_GetActualVideoFormat(CqxLiveVideo* p) { return &p->videoFormat; }
    // The stand-in's cameras have no gen-lock and no 60 Hz mode to adjust.
    public static void CqxLiveVideo_IssueGenLockBurstReset(CqxLiveVideo* p, bool bReset) { }
    public static void CqxLiveVideo_Change60HzTo59_94Hz(CqxLiveVideo* p, e_QS_SiteSubType subType) { }
}
