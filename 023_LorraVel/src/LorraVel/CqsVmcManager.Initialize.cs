/*
 * Starts the VMC as a chain of SDK replies. Initialize claims the status under the mutex, queues
 * the caller's request and starts the recorder. Each reply handler moves on only on success, and
 * any failure, like the final success, goes through EndInitialize, which answers that one request.
 * The recorder and the sites list are made once and kept for later starts, and the monitors,
 * streams and macros managers all share the same sites list. m_InitializePhase names the step in
 * flight and goes back to None at the end.
 */
using System.Threading;
using LorraVel.ManagedUtil;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // The VMC starts on its own session with the Nucleus: the recorder connects, the user logs in, the
        // monitors of the layout settings are made and learn from the list of connections what the
        // receivers show, and the receivers are put in the monitors' modes. The caller's callback hears
        // the result (MQS_OK once the VMC is Initialized).
        public partial class CqsVmcManager
        {
            public unsafe CqsRecorder* Recorder
            {
                get { return m_pRecorder; }
            }

            /// <summary>
            /// Only a Terminated VMC can start. The check and the move to Initializing happen in
            /// one mutex hold, so of two concurrent calls one gets MQS_BUSY. MQS_OK here means only
            /// that the start is under way. The outcome reaches the caller through pCallback, and
            /// that includes a recorder that refuses to start at once.
            /// </summary>
            public unsafe MQS_RESULT Initialize(string pUserName, string pPassword, WaitCallback pCallback, object pUserObject)
            {
                m_pStatusMutex.WaitOne();
                bool bTerminated = m_Status == Status.Terminated;
                if (bTerminated)
                {
                    m_Status = Status.Initializing;
                }
                m_pStatusMutex.ReleaseMutex();
                if (!bTerminated)
                {
                    return MQS_RESULT.MQS_BUSY;
                }

                m_pUserName = pUserName;
                m_pPassword = pPassword;
                NativeArena.PutString(m_pDebugEntity->hostApp, "VMC", 64);
                m_pDebugEntity->m_Component = NativeArena.NewString("CqsVmcManager");
                // The request thread and request monitoring are started by the first Initialize
                // only; a later restart reuses them.
                if (m_ProcessRequestThread == null)
                {
                    StartProcessRequestThread();
                    m_pRequestsManager.StartMonitorRequests();
                }

                m_pInitializeRequest = new CqsRequest();
                m_pInitializeRequest.pUserCallback = pCallback;
                m_pInitializeRequest.pUserObject = pUserObject;
                m_pRequestsManager.AddRequest(m_pInitializeRequest);

                // Made on the first start only; later starts reuse this recorder, and Module1.kdp
                // is set to the same SDK recorder.
                if (m_pRecorder == null)
                {
                    m_pRecorder = (CqsRecorder*)Module1.@new((uint)sizeof(CqsRecorder));
                    m_pRecorder->pRecorder = QsApi.CqRecorder_Create();
                    Module1.kdp = m_pRecorder->pRecorder;
                    m_pListOfSites = (CqsSitesList*)Module1.@new((uint)sizeof(CqsSitesList));
                    m_pMonitorsManager.ListOfSites = m_pListOfSites;
                    m_pStreamsManager.ListOfSites = m_pListOfSites;
                    m_pMacrosManager.ListOfSites = m_pListOfSites;
                }
                m_InitializePhase = InitializePhase.Recorder;
                if (!QsApi.CqRecorder_Initialize(m_pRecorder->pRecorder, "VMC", null, null, OnReplyRecorderInitialized))
                {
                    EndInitialize(MQS_RESULT.MQS_ERROR);
                }
                return MQS_RESULT.MQS_OK;
            }

            private unsafe void OnReplyRecorderInitialized(e_QS_RESULT eResult)
            {
                // The timestamp is refreshed for every reply, failed ones included, before the
                // result is checked.
                m_pRecorder->SetLiveApplicationTimestamp();
                if (eResult != e_QS_RESULT.QS_SUCCESS)
                {
                    EndInitialize(MQS_RESULT.MQS_ERROR);
                    return;
                }
                QsApi.CqLogin_Login(m_pRecorder->pRecorder, m_pUserName, m_pPassword, OnReplyLogin);
            }

            private unsafe void OnReplyLogin(e_CQ_RESULT eResult, s_QS_MoreInfoLogin* pMoreInfo)
            {
                m_pRecorder->SetLiveApplicationTimestamp();
                if (eResult != e_CQ_RESULT.isS_OK)
                {
                    // The SDK's failure code is passed on cast to MQS_RESULT rather than turned
                    // into MQS_ERROR.
                    EndInitialize((MQS_RESULT)eResult);
                    return;
                }
                m_InitializePhase = InitializePhase.MonitorConnections;
                CwsMonitorSettings[] aSettings = null;
                // The monitors are made from the stored layout before the connections are asked
                // for, so the reply can be matched against them.
                GetMonitorsSettings(ref aSettings);
                m_pMonitorsManager.CreateMonitors(aSettings);
                QsApi.CqNucleus_GetListOfConnections(m_pRecorder->pRecorder, OnReplyListOfConnections);
            }

            private unsafe void OnReplyListOfConnections(e_CQ_RESULT eResult, s_QS_MoreInfoGetListOfConnections* pMoreInfo)
            {
                m_pRecorder->SetLiveApplicationTimestamp();
                if (eResult != e_CQ_RESULT.isS_OK)
                {
                    EndInitialize((MQS_RESULT)eResult);
                    return;
                }
                m_pListOfSites->Set(pMoreInfo);
                OnReplyGetListOfConnections((MQS_RESULT)eResult);
                // This runs after the list is stored and sets each monitor's receiver to the
                // monitor's mode. The replies are not awaited, so the VMC becomes Initialized
                // before they arrive.
                foreach (System.IntPtr p in m_pMonitorsManager.GetMonitors())
                {
                    SetReceiverMode((CqsMonitor*)p);
                }
                VmcStatus = Status.Initialized;
                EndInitialize(MQS_RESULT.MQS_OK);
            }

            // The monitor's receiver is put in the monitor's mode.
            private unsafe void SetReceiverMode(CqsMonitor* pMonitor)
            {
                QsApi.Rx_SetMode(m_pRecorder->pRecorder, &pMonitor->devAddr, PackRect(pMonitor->eMode, 0), GetNumberOfRects(pMonitor->eMode), delegate(e_CQ_RESULT r) { });
            }

            /// <summary>
            /// Clearing the phase, and on failure falling back to Terminated, lets a later
            /// Initialize pass its status check. The request is released last, so the caller's
            /// callback runs after the status is final.
            /// </summary>
            private void EndInitialize(MQS_RESULT eResult)
            {
                m_InitializePhase = InitializePhase.None;
                if (eResult != MQS_RESULT.MQS_OK)
                {
                    VmcStatus = Status.Terminated;
                }
                m_pRequestsManager.ReleaseRequest(m_pInitializeRequest.nContext, eResult);
            }
        }
    }
}
