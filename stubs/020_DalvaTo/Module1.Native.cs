using System;

// Stand-in for the native SDK and C runtime calls of DalvaTo's glue (Interop.401800C0_….cs):
// the playback core's current time, the live audio object's destructors, memcpy.
internal unsafe partial class Module1
{
    // The time of the playback's current position.
    internal static s_QS_Time* sqr(CqPlayback* c) { return &((s_QS_DBPosition*)c->pPosition)->time; }

    // The SDK's live audio object: destroyed, and its memory given back.
    internal static void meb(CqxiLiveAudio* c) { QsApi.Release(c); }

    // The stream part of the live audio object holds nothing of its own in the stand-in.
    internal static void mdo(CqxStream* c) { }

    internal static void* memcpy(void* dst, void* src, uint n) { Buffer.MemoryCopy(src, dst, n, n); return dst; }
}
