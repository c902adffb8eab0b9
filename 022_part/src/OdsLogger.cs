/*
 * Supplies a delegate that forwards log messages to ODS_BASIC, dropping level 0. When given a
 * pointer, which must address a live s_DebugEntity, it also passes the entity's time halves, host
 * machine and host app.
 */
using System;

internal class OdsLogger {
    public static Action<uint, string, IntPtr> Action {
        get {
            Action<uint, string, IntPtr> action = new Action<uint, string, IntPtr>(Log);
            return action;
        }
    }
    unsafe private static void Log(uint qsLevel, string message, IntPtr dbgEntityPtr) {
        if (qsLevel <= 0)
            return;
        if (IntPtr.Zero == dbgEntityPtr)
            Module1.ODS_BASIC(qsLevel, message, 0, 0, 0, null);
        else {
            s_DebugEntity* entity = (s_DebugEntity*)(dbgEntityPtr.ToPointer());
            Module1.ODS_BASIC(qsLevel, message, entity->time.u_hi, entity->time.u_lo, entity->hostMachine, entity->hostApp);
        }
    }
}
