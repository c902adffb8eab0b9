// Stand-ins for the C runtime, Win32 and SDK functions that 015's Module1 calls and that are not in this
// tree: ODS_BASIC (the SDK's debug output, written to Trace), tick counts, Sleep, the CRT memory and string
// helpers, operator new and delete (from the native arena), and the driver's default HTTP timeout.
using System;
using System.Diagnostics;
using System.Threading;

internal partial class Module1
{
    internal unsafe static void ODS_BASIC(uint nLevel, string sMessage, int nTimeHi, uint nTimeLo, int nHostMachine, sbyte* pszHostApp)
    {
        Trace.Write(string.Format("[{0}] {1}", nLevel, sMessage));
    }

    internal unsafe static void ODS_BASIC(uint nLevel, string sMessage, uint nTimeHi, uint nTimeLo, uint nHostMachine, sbyte* pszHostApp)
    {
        ODS_BASIC(nLevel, sMessage, (int)nTimeHi, nTimeLo, (int)nHostMachine, pszHostApp);
    }

    internal unsafe static void ODS_BASIC(uint nLevel, string sMessage, int nTimeHi, uint nTimeLo, int nHostMachine, int pszHostApp)
    {
        ODS_BASIC(nLevel, sMessage, nTimeHi, nTimeLo, nHostMachine, (sbyte*)pszHostApp);
    }

    // Seconds the driver waits for one ONVIF web-service call.
    internal static int GetDefaultHttpTimeoutSeconds()
    {
        return 10;
    }

    internal static uint ZENMEREX_GetTickCount()
    {
        return (uint)Environment.TickCount;
    }

    internal static long QSR_GetTickCount()
    {
        return (uint)Environment.TickCount;
    }

    internal static void Sleep(uint dwMilliseconds)
    {
        Thread.Sleep((int)dwMilliseconds);
    }

    internal unsafe static long _time64(long* pTime)
    {
        long t = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (pTime != null)
            *pTime = t;
        return t;
    }

    internal unsafe static int memcmp(void* a, void* b, uint count)
    {
        for (uint i = 0; i < count; i++)
        {
            int d = ((byte*)a)[i] - ((byte*)b)[i];
            if (d != 0)
                return d;
        }
        return 0;
    }

    internal unsafe static void strncpy_s(sbyte* dest, uint destSize, sbyte* src, uint count)
    {
        uint i = 0;
        for (; i < count && i + 1 < destSize && src[i] != 0; i++)
            dest[i] = src[i];
        dest[i] = 0;
    }

    internal unsafe static uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
    {
        throw new NotSupportedException("015: native event handles are not in this tree");
    }

    internal unsafe static void* @new(uint size)
    {
        return NativeArena.Alloc((int)size);
    }

    internal unsafe static void delete(void* p)
    {
        NativeArena.Free(p);
    }
}
