/*
 * Supplies a logging callback that forwards a message, and an optional debug entity's time and
 * host fields, to Module1.ODS_BASIC.
 */
using System;

class OdsLogger
{
    public static Action<uint, string, IntPtr> Action
    {
        get { return Log; }
    }

    static unsafe void Log(uint qsLevel, string message, IntPtr dbgEntityPtr)
    {
        // Level 0 drops the message.
        if (qsLevel <= 0)
        {
            return; // Early exit...
        }

        if (dbgEntityPtr == IntPtr.Zero)
        {
            // Without an entity, zeros and a null pointer fill those fields.
            Module1.ODS_BASIC(qsLevel, message, 0, 0, 0, null);
        }
        else
        {
            var pDebug = (s_DebugEntity*)dbgEntityPtr.ToPointer();
            Module1.ODS_BASIC(qsLevel, message, pDebug->time.u_hi, pDebug->time.u_lo, pDebug->hostMachine, (sbyte*)pDebug->hostApp);
        }
    }
}
