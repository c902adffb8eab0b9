// Stand-in for the part's Module1 glue to the C++ runtime, the SDK and the crash reporter: the functions that
// the built managed classes call. The decompiled Module1*.cs files stay out of the build (see the csproj).
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    // operator new / delete of the C++ runtime: blocks from the low native arena (see PLAN.md, 64-bit notes).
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

    // Scalar deleting destructor of the native monitors list: the list holds nothing of its own here, so
    // tearing it down is freeing it when bit 0 of flags is set.
    internal static void* nra(std.qh* self, uint flags)
    {
        if ((1 & flags) != 0)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    [DllImport("CrashReportMfc.Dll", ExactSpelling = true, EntryPoint = "GenerateErrorReportForManagedCode", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, SetLastError = true)]
    public unsafe static extern void GenerateErrorReportForManagedCode(void* crashInstance, void* pExInfo);
}
