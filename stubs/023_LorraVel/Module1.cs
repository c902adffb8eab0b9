// Stand-in for the part's Module1 glue to the C++ runtime, the SDK and the crash reporter: the functions that
// the built managed classes call. The decompiled Module1*.cs files stay out of the build (see the csproj).
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // operator new / delete of the C++ runtime: blocks from the low native arena, below 2 GB, as the
    // 32-bit code keeps pointers in int slots.
    internal static void* @new(uint p0)
    {
        return NativeArena.Alloc((int)p0);
    }

    internal static void delete(void* p0)
    {
        NativeArena.Free(p0);
    }

    // The SDK's tick count in milliseconds (it wraps like GetTickCount).
    internal static ulong QSR_GetTickCount()
    {
        return (uint)Environment.TickCount;
    }

    // Destructor of the monitors list (std::list of CqsMonitor*): its nodes go; the monitors themselves
    // are the monitors manager's, freed before.
    internal static void nru(std.qh* self)
    {
        std.qh.Destroy(self);
    }

    // The C++ library's iterator debugging (orphaning a container's iterators): release builds keep none.
    internal static void tiq(std._Container_base12* self)
    {
    }

    // The list allocator's node release.
    internal static void msw(std.kq* self, std.kt* pNode)
    {
        delete(pNode);
    }

    // The settings record's base destructor (LorraVel.Lib's CsdbData, not in the tree): it holds nothing
    // of its own here.
    internal static void muc(LorraVel.VirtualMatrix.CqsMonitorsLayoutSettingsData* self)
    {
    }

    // The SDK session's frames-per-second measurement.
    internal static e_QSI_RESULT QSI_StartFps(s_QS_Session* SessionID)
    {
        return QsApi.QSI_StartFps(SessionID);
    }

    internal static e_QSI_RESULT QSI_StopFps(s_QS_Session* SessionID)
    {
        return QsApi.QSI_StopFps(SessionID);
    }

    [DllImport("CrashReportMfc.Dll", ExactSpelling = true, EntryPoint = "GenerateErrorReportForManagedCode", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
    public unsafe static extern void GenerateErrorReportForManagedCode(void* crashInstance, void* pExInfo);
}
