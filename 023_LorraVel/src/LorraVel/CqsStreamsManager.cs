/*
 * Tracks streams and stream groups in eleven native lists, named by state (activating,
 * deactivating, deactivated, Termorary) and, for streams, also by kind (video, audio), together
 * with a recording status and a termination phase. Its public helpers call wider overloads with a
 * fixed extra argument: FindStream adds 0 and DeleteUnusedStreams passes false. Disposal deletes
 * every list whose pointer is set. The sites list, database and debug entity pointers are only
 * referenced and are not freed here.
 */
using System;
using LorraVel.ManagedUtil;
using System.Threading;
namespace LorraVel
{
    namespace VirtualMatrix
    {
        public sealed partial class CqsStreamsManager : IDisposable
        {
            public enum Status
            {
                Starting,
                Started,
                Stopping,
                Stopped
            }
            private Status m_RecordingStatus = Status.Stopped;
            /// <summary>
            /// Read-only outside the class; the underlying field starts at Stopped.
            /// </summary>
            public Status RecordingStatus
            {
                get
                {
                    return m_RecordingStatus;
                }
            }

            private uint m_HandlingRequestContext = 0;

            /// <summary>
            /// Stored in m_TerminatePhase, which starts at None.
            /// </summary>
            private enum TerminatePhase
            {
                Streams,
                Database,
                None
            }

            private TerminatePhase m_TerminatePhase = TerminatePhase.None;

            private Thread m_pDebugThread = null;
            private unsafe std.pb* m_pListOfDeactivatedStreams = null;
            private unsafe std.pb* m_pListOfDeactivatingStreams = null;
            private unsafe std.pb* m_pListOfActivatingStreams = null;
            private unsafe std.pb* m_pListOfVideoStreams = null;
            private unsafe std.pb* m_pListOfAudioStreams = null;
            private unsafe std.pb* m_pListOfTermoraryStreams = null;
            private unsafe std.pc* m_pListOfDeactivatedGroups = null;
            private unsafe std.pc* m_pListOfDeactivatingGroups = null;
            private unsafe std.pc* m_pListOfActivatingGroups = null;
            private unsafe std.pc* m_pListOfTermoraryGroups = null;
            private unsafe std.pc* m_pListOfGroups = null;
            private AutoResetEvent m_pDebugEvent = null;
            bool m_ContinueDebug = false;
            

            private int m_NumOfStreams = 0;
            private int m_NumOfStreamsLimit;
            private unsafe s_DebugEntity* m_pDebugEntity;
            private unsafe s_DebugEntity* m_pStreamsDebugEntity = null;
            private unsafe CqsDatabase* m_pDatabase;
            private unsafe CqsSitesList* m_pListOfSites;
            private AutoResetEvent m_pLockWaitEvent = null;
            private bool m_Terminating = false;

            /// <summary>
            /// Passes 0 as the third argument to the three-parameter overload and returns that
            /// overload's pointer unchanged.
            /// </summary>
            public unsafe lq* FindStream(s_QS_DeviceAddress* deviceAddress, CqxStream.e_QS_StreamType type)
            {
                lq* pSreamInterf = FindStream(deviceAddress, type, 0);
                return pSreamInterf;
            }
            /// <summary>
            /// Write-only; the pointer is stored as given, and DeleteStreamsLists does not free it.
            /// </summary>
            public unsafe CqsSitesList* ListOfSites
            {
                set
                {
                    m_pListOfSites = value;
                }
            }

            /// <summary>
            /// Calls the overload that takes a flag, with false.
            /// </summary>
            public void DeleteUnusedStreams()
            {
                DeleteUnusedStreams(false);
            }

            /// <summary>
            /// Covers all eleven list fields, six of type std.pb and five of type std.pc, each
            /// deleted with Delete(1u) only when non-null, so a list that was never created is
            /// skipped.
            /// </summary>
            private unsafe void DeleteStreamsLists()
            {
                if (m_pListOfDeactivatedStreams != null)
                {
                    m_pListOfDeactivatedStreams->Delete(1u);
                }
                if (m_pListOfVideoStreams != null)
                {
                    m_pListOfVideoStreams->Delete(1u);
                }
                if (m_pListOfAudioStreams != null)
                {
                    m_pListOfAudioStreams->Delete(1u);
                }
                if (m_pListOfTermoraryStreams != null)
                {
                    m_pListOfTermoraryStreams->Delete(1u);
                }
                if (m_pListOfGroups != null)
                {
                    m_pListOfGroups->Delete(1u);
                }
                if (m_pListOfActivatingStreams != null)
                {
                    m_pListOfActivatingStreams->Delete(1u);
                }
                if (m_pListOfDeactivatingStreams != null)
                {
                    m_pListOfDeactivatingStreams->Delete(1u);
                }
                if (m_pListOfDeactivatedGroups != null)
                {
                    m_pListOfDeactivatedGroups->Delete(1u);
                }
                if (m_pListOfDeactivatingGroups != null)
                {
                    m_pListOfDeactivatingGroups->Delete(1u);
                }
                if (m_pListOfTermoraryGroups != null)
                {
                    m_pListOfTermoraryGroups->Delete(1u);
                }
                if (m_pListOfActivatingGroups != null)
                {
                    m_pListOfActivatingGroups->Delete(1u);
                }
            }
            

            /// <summary>
            /// Only the disposing path deletes the lists, and the public Dispose always takes that
            /// path.
            /// </summary>
            protected unsafe void Dispose(bool disposing)
            {
                if (disposing)
                {
                    DeleteStreamsLists();
                }
                else
                {
                    // Runtime artifact;
                    //   this never gets called.
                    GC.SuppressFinalize(this);
                }
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}
