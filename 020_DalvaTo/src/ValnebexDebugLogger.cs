using System;
using System.Net.Sockets;

// Provide .Net Classes meeting managed library standard
// encapsulating and abstracting the managed service C API.
namespace DalvaTo
{
    // Instances of this class can be used to get log messages
    // of the Valnebex APIs in C#.
    public class ValnebexDebugLogger : IPrivenexLogger
    {
        public ValnebexDebugLogger(IntPtr ptrDebugEntity)
        {
            m_ptrDbg = ptrDebugEntity;
        }

        public virtual unsafe void Log(PrivenexLogLevel level, string message)
        {
            unsafe
            {
                UInt32 osLevel = Module1.ToNativeLogMask(level);

                // Note special cases where Debug entity passed in was NULL
                if (m_ptrDbg == IntPtr.Zero)
                {
                    Module1.ODS_BASIC(osLevel, message, 0, 0, 0, null);
                }
                else
                {
                    // The pointer must still refer to a live native debug entity whenever Log
                    // runs.
                    s_DebugEntity* p = (s_DebugEntity*)m_ptrDbg.ToPointer();
                    Module1.ODS_BASIC(osLevel, message, p->searchLevel, (uint)p->classId, (int)p->traceFlags, p->systemId);
                }
            }
        }

        private IntPtr m_ptrDbg;
    }
}
