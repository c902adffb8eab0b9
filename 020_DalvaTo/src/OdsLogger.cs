using System;

class OdsLogger
{
    // Use this to bridge PRIVENEX logging to the old NetClient DLL for C++ API logging
    public static System.Action<UInt32, String, System.IntPtr> Action
    {
        get
        {
            // Each get returns a new delegate over the same static method.
            return Log;
        }
    }

    private static unsafe void Log(UInt32 qsLevel, String message, System.IntPtr dbgEntityPtr)
    {
        // qsLevel is unsigned, so this only skips level 0.
        if (qsLevel <= 0)
        {
            //no need to log
            return;
        }

        if (dbgEntityPtr == IntPtr.Zero)
        {
            Module1.ODS_BASIC(qsLevel, message, 0, 0, 0, null);
        }
        else
        {
            s_DebugEntity* dbg = (s_DebugEntity*)dbgEntityPtr.ToPointer();
            Module1.ODS_BASIC(qsLevel, message, dbg->searchLevel, (uint)dbg->classId, (int)dbg->traceFlags, dbg->systemId);
        }
    }
}
