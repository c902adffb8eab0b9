using System;
using System.Runtime.InteropServices;
using System.Threading;

// Stand-ins for what the IQeye driver's Module1 calls and the tree does not hold: the C runtime,
// the stream resolution query, the bit reader and the quality-mapper table, and the driver
// host's callbacks (video items, timers, events, audio delivery, thread handles), which are not here
// and do nothing. Pointers are kept in 32-bit slots as the driver does.
internal unsafe partial class Module1
{
    internal static void* memcpy(void* dst, void* src, uint n) { Buffer.MemoryCopy(src, dst, n, n); return dst; }
    internal static void* memset(void* dst, int c, uint n) { for (uint i = 0; i < n; i++) ((byte*)dst)[i] = (byte)c; return dst; }
    internal static int strcpy_s(sbyte* dst, uint size, sbyte* src)
    {
        uint n = 0; while (src[n] != 0) n++;
        if (n >= size) { dst[0] = 0; return 34; /* ERANGE */ }
        memcpy(dst, src, n + 1);
        return 0;
    }
    internal static void Sleep(uint ms) { Thread.Sleep((int)ms); }
    internal static void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }
    internal static int closesocket(uint socket) => 0;
    internal static void QSR_CloseThreadHandle(void* handle) { }

    // A stream's resolution: the OID that holds it is not in the tree.
    internal static bool ced(CqhIQeyeHttpClient* s, int stream, int* width, int* height) => false;

    // Reads count bits, most significant first, from the bit stream (+0 data, +4 size, +8 bit position).
    internal static uint cpe(CMemoryBitstream* s, uint count)
    {
        byte* data = (byte*)*(int*)s;
        uint size = *(uint*)((int)s + 4), value = 0;
        for (uint i = 0; i < count; i++)
        {
            uint pos = *(uint*)((int)s + 8);
            uint bit = pos / 8 < size ? (uint)(data[pos / 8] >> (7 - (int)(pos % 8))) & 1 : 0;
            value = (value << 1) | bit;
            *(uint*)((int)s + 8) = pos + 1;
        }
        return value;
    }

    // The quality-mapper table: 36-byte entries (format, then its mapper) between +4 and +8.
    internal static void brd(std.lv* s) { *(int*)((int)s + 4) = 0; *(int*)((int)s + 8) = 0; }
    internal static void bpp(std.lv* s) { if (*(int*)((int)s + 4) != 0) Marshal.FreeHGlobal((IntPtr)(*(int*)((int)s + 4))); brd(s); }
    internal static void* brg(std.lv* s, uint idx) => (void*)(*(int*)((int)s + 4) + idx * 36);
    internal static std.lx* brc(kn* s, e_QS_FrameFormat id)
    {
        for (uint i = 0; i < GetEntryCount((std.lv*)s); i++)
            if (*(int*)brg((std.lv*)s, i) == (int)id) return (std.lx*)brg((std.lv*)s, i);
        return null;
    }
    // A mapper's spot for a size: the mapper data is the host's and not here.
    internal static e_QsQualitySpot cqe(QsQualityMapper* mapper, uint width, uint height) => e_QsQualitySpot.QsQualitySpot_None;

    // The driver host's callbacks.
    internal static void bka(CqhIQeyeCamera* s, byte[] payload) { }
    internal static void cjk(int eventer, s_QS_Time* pEventTime) { }
    internal static void blm(IVideoItem* item) { }
    internal static void cqx(CqhMicrophone* microphone, s_QSR_HWAFrame* pAFrame) { }
    internal static void cku(CqhHardware* hardware) { }
    internal static void cgq(WaitableTimer* timer) { }
    internal static void cis(CqhIQeyeVision* vision) { }
    internal static void cjj(CqhIQeyeVision* vision, e_QSR_RESULT eResult, uint nContextID) { }
}
