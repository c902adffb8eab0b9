using System;
using System.Runtime.InteropServices;

namespace LorraVel.ManagedUtil
{
    public partial class MQS_DebugStream
    {
        /// <summary>
        /// Opens the stream for the application (sSystemId names the system it belongs to; null:
        /// this one). False when the stream is open already; Terminate closes it.
        /// </summary>
        public unsafe bool Initialize(string sSystemId, string sApplicationName)
        {
            IntPtr pSystemId = Marshal.StringToHGlobalAnsi(sSystemId);
            IntPtr pApplicationName = Marshal.StringToHGlobalAnsi(sApplicationName);
            try
            {
                fixed (s_DebugStream** ppDebugStream = &m_pDebugStream)
                    return Module1.InitializeDebugStream(ppDebugStream, (sbyte*)pSystemId, (sbyte*)pApplicationName) == e_QSR_RESULT.e_QSRR_SUCCESS;
            }
            finally
            {
                Marshal.FreeHGlobal(pSystemId);
                Marshal.FreeHGlobal(pApplicationName);
            }
        }

        public unsafe void Terminate()
        {
            fixed (s_DebugStream** ppDebugStream = &m_pDebugStream)
                Module1.TerminateDebugStream(ppDebugStream);
        }
    }

    public partial class MQS_DebugEntity
    {
        /// <summary>
        /// Makes this the debug entity of an object of class nID on the stream; the lines that the
        /// Logger writes for it carry the class ID and the object's generation on the stream.
        /// </summary>
        public unsafe void Initialize(MQS_DebugStream pDebugStream, uint nID, object pOwner, string sName)
        {
            IntPtr pName = Marshal.StringToHGlobalAnsi(sName);
            Module1.InitializeDebugEntity(pDebugStream.GetDebugStream(), m_pDebugEntity, nID, m_pObject, (sbyte*)pName);
            Marshal.FreeHGlobal(pName);
        }
    }
}
