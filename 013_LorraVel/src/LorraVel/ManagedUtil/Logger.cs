/*
 * Wraps one native logging call, Module1.ODS_BASIC, in managed classes that each pass it a
 * severity flag, a message and either a debug-stream pointer, the four fields of a debug entity,
 * or zeros. Logger, MQS_DebugStream and MQS_DebugEntity each call Load on the shared Loader when
 * built and Unload in Dispose, so the Loader counts live users. The Unload that brings the count
 * to zero runs the Loader's cleanup. MQS_DebugEntity owns a block of native memory from allocation
 * until Dispose, and Logger reads that memory whenever an entity overload is called.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;


namespace LorraVel.ManagedUtil
{
    public class Loader: IDisposable
    {
        /// <summary>
        /// The single shared instance, created on the first call to Instance and returned by every
        /// later call.
        /// </summary>
        private static Loader m_Loader = null;
        /// <summary>
        /// Starts signaled and resets itself after each WaitOne, so it admits one thread at a time
        /// and acts as a lock around m_nInit.
        /// </summary>
        private AutoResetEvent m_pSyncEvent;
        /// <summary>
        /// Static count of Load calls not yet matched by an Unload, shared by every user of the
        /// Loader.
        /// </summary>
        private static uint m_nInit = 0;

        /// <summary>
        /// Lazily creates the Loader on the first call; after that every caller gets the same
        /// object.
        /// </summary>
        public static Loader Instance()
        {
            if (m_Loader == null)
            {
                m_Loader = new Loader();
            }
            return m_Loader;

        }
        /// <summary>
        /// Private, so Instance is the only way to obtain a Loader; the initial true state lets the
        /// first WaitOne pass without blocking.
        /// </summary>
        private Loader()
        {
            m_pSyncEvent = new AutoResetEvent(true);
        }

        /// <summary>
        /// Counts one more user of the library; the event serializes the count.
        /// </summary>
        public void Load()
        {
            // The wait and set pair keeps two concurrent increments from overwriting each other.
            m_pSyncEvent.WaitOne();
            m_nInit++;
            m_pSyncEvent.Set();
        }

        /// <summary>
        /// Gives one use back; the last one cleans up.
        /// </summary>
        public void Unload()
        {
            m_pSyncEvent.WaitOne();
            // The short-circuit means the decrement runs only when the count is positive, so an
            // extra Unload on a zero count leaves it at zero instead of wrapping the uint to
            // uint.MaxValue. Example: at 2 the count drops to 1 and nothing else happens; at 1 it
            // drops to 0 and CleanUp runs.
            if (m_nInit > 0 && --m_nInit == 0)
                CleanUp();
            m_pSyncEvent.Set();
        }

        unsafe private void CleanUp()
        {
            
        }
        #region IDisposable Members

        /// <summary>
        /// Only the disposing path does any work.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                CleanUp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }


    public partial class MQS_DebugStream : IDisposable
    {
        /// <summary>
        /// The shared Loader; this object holds one unit of its count from construction until
        /// CleanUp.
        /// </summary>
        Loader m_Loader;
        /*
         * handle for debugoutputstream object
         */
        unsafe s_DebugStream *m_pDebugStream;

        public unsafe MQS_DebugStream()
        {
            // Starts as a null pointer; GetDebugStream hands back whatever this field holds.
            m_pDebugStream = (s_DebugStream*)0;
            m_Loader = Loader.Instance();
            m_Loader.Load();
        }
        /// <summary>
        /// Gives back this object's unit of the Loader count and drops the reference.
        /// </summary>
        private void CleanUp()
        {
            m_Loader.Unload();
            m_Loader = null;
        }
        /// <summary>
        /// Returns the raw pointer, which Logger passes straight to ODS_BASIC.
        /// </summary>
        unsafe internal s_DebugStream *GetDebugStream()
        {
            return m_pDebugStream;
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                CleanUp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }

    public partial class MQS_DebugEntity : IDisposable
    {
        Loader m_Loader;
        unsafe void *m_pObject;
        unsafe s_DebugEntity *m_pDebugEntity;

        public unsafe MQS_DebugEntity()
        {

            m_pObject = (void*)0;
            // The entity that the Logger reads its ID, Generation, Version and Keyname from:
            // zeroed native memory, owned by this object until CleanUp.
            m_pDebugEntity = (s_DebugEntity*)Marshal.AllocHGlobal(sizeof(s_DebugEntity));
            *m_pDebugEntity = new s_DebugEntity();
            // Registering with the Loader comes after the allocation, so a failed allocation
            // leaves the count unchanged.
            m_Loader = Loader.Instance();
            m_Loader.Load();
        }
        private unsafe void CleanUp()
        {
            // Frees the entity block; the pointer is then set to null so GetDebugEntity never
            // returns the address of freed memory.
            Marshal.FreeHGlobal((IntPtr)m_pDebugEntity);
            m_pDebugEntity = (s_DebugEntity*)0;
            m_Loader.Unload();
            m_Loader = null;
        }
        /// <summary>
        /// The pointer refers to memory owned by this object and is null after Dispose.
        /// </summary>
        unsafe internal s_DebugEntity *GetDebugEntity()
        {
            return m_pDebugEntity;
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                CleanUp();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
    public class Logger:IDisposable
    {
        /// <summary>
        /// Severity flags passed as the first argument to ODS_BASIC; each value is a distinct
        /// single bit.
        /// </summary>
        private const uint ODS_ERROR = 1;
        private const uint ODS_WARNING = 2;
        private const uint ODS_INFO = 16;
        private const uint ODS_REPEATED_INFO = 32;
        private const uint ODS_ERROR_INFO = 128;

        Loader m_Loader;

        public Logger()
        {
            m_Loader = Loader.Instance();
            m_Loader.Load();
        }

        private void CleanUp()
        {
            m_Loader.Unload();
            m_Loader = null;
        }

        /// <summary>
        /// The stream overloads put the stream pointer in the third argument and zeros in the last
        /// three; a null pDebugStream throws before the native call.
        /// </summary>
        unsafe public void Error(string sDebugString, MQS_DebugStream pDebugStream)
        {
            Module1.ODS_BASIC(ODS_ERROR, sDebugString, pDebugStream.GetDebugStream(), 0, 0, 0);
        }
        /// <summary>
        /// The entity overloads read ID, Generation, Version and Keyname through the entity's
        /// native pointer, so the entity must still be undisposed here.
        /// </summary>
        unsafe public void Error(string sDebugString, MQS_DebugEntity pDebugEntity)
        {
            Module1.ODS_BASIC(ODS_ERROR, sDebugString, pDebugEntity.GetDebugEntity()->ID,
                                                   pDebugEntity.GetDebugEntity()->Generation,
                                                   pDebugEntity.GetDebugEntity()->Version,
                                                   pDebugEntity.GetDebugEntity()->Keyname);
        }
        /// <summary>
        /// With no context, the three overloads without one pass zeros in all four context
        /// positions.
        /// </summary>
        unsafe public void Error(string sDebugString)
        {
            Module1.ODS_BASIC(ODS_ERROR, sDebugString, 0, 0, 0, 0);
        }
        /// <summary>
        /// Same three shapes as Error, sent with the ODS_ERROR_INFO flag.
        /// </summary>
        unsafe public void ErrorInfo(string sDebugString, MQS_DebugStream pDebugStream)
        {
            Module1.ODS_BASIC(ODS_ERROR_INFO, sDebugString, pDebugStream.GetDebugStream(), 0, 0, 0);
        }
        unsafe public void ErrorInfo(string sDebugString, MQS_DebugEntity pDebugEntity)
        {
            Module1.ODS_BASIC(ODS_ERROR_INFO, sDebugString, pDebugEntity.GetDebugEntity()->ID,
                                                   pDebugEntity.GetDebugEntity()->Generation,
                                                   pDebugEntity.GetDebugEntity()->Version,
                                                   pDebugEntity.GetDebugEntity()->Keyname);
        }
        unsafe public void ErrorInfo(string sDebugString)
        {
            Module1.ODS_BASIC(ODS_ERROR_INFO, sDebugString, 0, 0, 0, 0);
        }
        /// <summary>
        /// Warning overloads mirror Error with ODS_WARNING.
        /// </summary>
        unsafe public void Warning(string sDebugString, MQS_DebugStream pDebugStream)
        {
            Module1.ODS_BASIC(ODS_WARNING, sDebugString, pDebugStream.GetDebugStream(), 0, 0, 0);
        }
        unsafe public void Warning(string sDebugString, MQS_DebugEntity pDebugEntity)
        {
            Module1.ODS_BASIC(ODS_WARNING, sDebugString, pDebugEntity.GetDebugEntity()->ID,
                                                   pDebugEntity.GetDebugEntity()->Generation,
                                                   pDebugEntity.GetDebugEntity()->Version,
                                                   pDebugEntity.GetDebugEntity()->Keyname);
        }
        unsafe public void Warning(string sDebugString)
        {
            Module1.ODS_BASIC(ODS_WARNING, sDebugString, 0, 0, 0, 0);
        }
        /// <summary>
        /// Info overloads mirror Error with ODS_INFO.
        /// </summary>
        unsafe public void Info(string sDebugString, MQS_DebugStream pDebugStream)
        {
            Module1.ODS_BASIC(ODS_INFO, sDebugString, pDebugStream.GetDebugStream(), 0, 0, 0);
        }
        unsafe public void Info(string sDebugString, MQS_DebugEntity pDebugEntity)
        {
            Module1.ODS_BASIC(ODS_INFO, sDebugString, pDebugEntity.GetDebugEntity()->ID,
                                                   pDebugEntity.GetDebugEntity()->Generation,
                                                   pDebugEntity.GetDebugEntity()->Version,
                                                   pDebugEntity.GetDebugEntity()->Keyname);
        }
        unsafe public void Info(string sDebugString)
        {
            Module1.ODS_BASIC(ODS_INFO, sDebugString, 0, 0, 0, 0);
        }
        /// <summary>
        /// RepeatedInfo overloads mirror Error with ODS_REPEATED_INFO.
        /// </summary>
        unsafe public void RepeatedInfo(string sDebugString, MQS_DebugStream pDebugStream)
        {
            Module1.ODS_BASIC(ODS_REPEATED_INFO, sDebugString, pDebugStream.GetDebugStream(), 0, 0, 0);
        }
        unsafe public void RepeatedInfo(string sDebugString, MQS_DebugEntity pDebugEntity)
        {
            Module1.ODS_BASIC(ODS_REPEATED_INFO, sDebugString, pDebugEntity.GetDebugEntity()->ID,
                                                   pDebugEntity.GetDebugEntity()->Generation,
                                                   pDebugEntity.GetDebugEntity()->Version,
                                                   pDebugEntity.GetDebugEntity()->Keyname);
        }
        unsafe public void RepeatedInfo(string sDebugString)
        {
            Module1.ODS_BASIC(ODS_REPEATED_INFO, sDebugString, 0, 0, 0, 0);
        }

        /// <summary>
        /// Builds a format pattern with one placeholder per argument, each surrounded by spaces,
        /// and applies string.Format to it. Example: args {"a", 5} give the pattern " {0} {1} " and
        /// the result " a 5 "; a null or empty array gives "".
        /// </summary>
        private string FormatArgsString(object[] args)
        {

            string result = null;
            result = " ";
            string final = null;
            if (args == null || args.Length == 0)
            {
                final = "";
            }
            else
            {
                for (int i = 0; i < args.Length; i += 1)
                {
                    result = result + ("{" + i) + ("}");
                    result = result + " ";
                }
                final = string.Format(result, args);
            }
            return final;

        }

        #region IDisposable Members

        /// <summary>
        /// Returns this Logger's unit of the shared Loader count.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Free other state (managed objects).
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
