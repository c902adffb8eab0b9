/*
 * Forwards log messages to Module1.ODS_BASIC through a static callback, and unpacks an optional
 * debug-entity record passed as a raw pointer.
 */
using System;

/// <summary>
/// Facilitates logging to ODS
/// </summary>
internal class OdsLogger
{
    public static Action<uint, string, nint> Action
    {
        get
        {
            return Log;
        }
    }

    unsafe private static void Log(uint qsLevel, string message, IntPtr dbgEntityPtr)
    {
        // A level of 0 drops the message.
        if (qsLevel > 0)
        {
            if (dbgEntityPtr == IntPtr.Zero)
            {
                Module1.ODS_BASIC(qsLevel, message, 0, 0u, 0, null);
            }
            else
            {
                s_DebugEntity* dbgEntity = (s_DebugEntity*)dbgEntityPtr.ToPointer();
                // The record is read at byte offsets 0 (int), 4 (uint) and 8 (int), and from
                // offset 12 onward it is passed as an sbyte pointer.
                Module1.ODS_BASIC(qsLevel, message, *(int*)dbgEntity, *(uint*)((byte*)dbgEntity + sizeof(int)), *(int*)((byte*)dbgEntity + sizeof(int) + sizeof(uint)), (sbyte*)((byte*)dbgEntity + sizeof(int) + sizeof(uint) + sizeof(int)));
            }
        }
    }
}
