// The part's own native functions that built code calls, moved here from the decompiled Module1 files
// that stay out of the build (Module1.PlaybackGroups.cs: nra, odd, ode; Module1.SiteAndDatabase.cs: mmn, mqw, msk, msz, mta;
// Module1.LiveAndGroupPlayback.cs: qtq), with the globals they read (kdp, ocx).
using LorraVel.VirtualMatrix;

internal unsafe partial class Module1
{
    // The shared SDK recorder of the VMC's session, set when the VMC creates its recorder.
    internal static CqRecorder* kdp;

    // The VMC's own recorder object.
    internal static CqsRecorder* ocx()
    {
        return CqsVmcManager.Instance().Recorder;
    }

    internal static void* nra(std.qh* self, uint flags)
    {
        // The object is torn down first, and freed only when bit 0 of flags is set. The
        // returned pointer is the same address even after @delete, so it must not be
        // dereferenced when that bit was set.
        nru(self);
        if (((1 & flags) != 0))
        {
            @delete((void*) self);
        }
        return (void*) self;
    }

    internal static void odd(CqsRecorder* self)
    {
        // The same handle chain, ocx then mmn then qtq, is used to stop the measurement in
        // ode.
        QSI_StartFps(qtq(mmn(ocx())));
    }

    internal static void ode(CqsRecorder* self)
    {
        QSI_StopFps(qtq(mmn(ocx())));
    }

    /// <summary>
    /// The argument is ignored, and the shared kdp pointer is returned.
    /// </summary>
    internal static unsafe CqRecorder* mmn(global::LorraVel.VirtualMatrix.CqsRecorder* e) { var m = kdp; return m; }

    /// <summary>
    /// The list at offset 4 is cleared before muc runs on the whole object.
    /// </summary>
    internal static unsafe void mqw(global::LorraVel.VirtualMatrix.CqsMonitorsLayoutSettingsData* e) { msk((global::std.je*)((sbyte*)e + 4)); muc(e); }

    /// <summary>
    /// The head is relinked to itself and _Mysize set to 0 before any node is freed, so the list is
    /// already empty while the nodes are released. Each node's next link is read before msw frees
    /// it, because the node cannot be read afterwards. The walk stops when it comes back to the
    /// head sentinel.
    /// </summary>
    internal static unsafe void msk(global::std.je* e) { tiq((global::std._Container_base12*)(e)); var _Pnode = *(msz(((e)->_Myhead))); *(msz(((e)->_Myhead))) = ((e)->_Myhead); *(mta(((e)->_Myhead))) = ((e)->_Myhead); ((e)->_Mysize) = (0); while (_Pnode != (((e)->_Myhead))) { var _Pnodeu = *(msz(_Pnode)); msw((global::std.kq*)e, _Pnode); _Pnode = _Pnodeu ; } }

    /// <summary>
    /// Node layout: next link at offset 0, previous link at offset 4 (mta), value at offset 8
    /// (mtb). These offsets must match the 568-byte node size used in mup.
    /// </summary>
    internal static unsafe global::std.kt** msz(global::std.kt* _Pnode) { var e = (global::std.kt**)(_Pnode); return e; }

    internal static unsafe global::std.kt** mta(global::std.kt* _Pnode) { var e = ((global::std.kt**)((sbyte*)(_Pnode) + 4)); return e; }

    internal static unsafe s_QS_Session* qtq(CqRecorder *e)
    {
        s_QS_Session* calc_deref = (e->hSn_mDelegate);
        return calc_deref;
    }
}
