/*
 * A singleton that ties the virtual matrix components together. Its constructor allocates one
 * native debug entity, builds the events, requests, macros, settings, streams, monitors and
 * playback components around it, and tries to publish CqsRemoteDBSettingsManager over a TCP
 * remoting channel. The OnMsg and OnReply methods pass incoming messages to the matching
 * sub-manager. Database settings requests are added by QueueRequest and handled one at a time,
 * oldest first, by ProcessRequest on a background thread, which posts each result to the caller's
 * callback on the thread pool. The status is read and written under a mutex, and RegisterClient
 * and PollEvent return empty values unless the status is Initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorraVel.ManagedUtil;
using System.Threading;
using System.Runtime.ExceptionServices;


namespace LorraVel
{
    namespace VirtualMatrix
    {
        public partial class CqsVmcManager : IDisposable
        {
            /// <summary>
            /// The lifecycle value reported by VmcStatus; the constructor sets it to Terminated.
            /// </summary>
            public enum Status
            {
                Initializing,
                Initialized,
                Terminating,
                Terminated
            }

            private enum InitializePhase
            {
                Recorder,
                MonitorConnections,
                GettingSatus,
                None
            }

            private enum TerminatePhase
            {
                MonitorsManager,
                StreamsManager,
                RequestsManager,
                Logout,
                Recorder,
                Terminated,
                None
            }
            
            /// <summary>
            /// This and the getters below hand out the sub-manager objects the constructor built,
            /// not copies.
            /// </summary>
            private CqsStreamsManager m_pStreamsManager;
            public CqsStreamsManager StreamsManager
            {
                get{
                    return m_pStreamsManager;
                }
            }

            private CqsRequestsManager m_pRequestsManager = null;
            public CqsRequestsManager RequestsManager
            {
                get
                {
                    return m_pRequestsManager;
                }
            }

            private CqsMonitorsManager m_pMonitorsManager;
            public CqsMonitorsManager MonitorsManager
            {
                get
                {
                    return m_pMonitorsManager;
                }
            }

            private CqsMacrosContainer m_pMacrosManager = null;
            private CqsEventHandler m_pEventsHandler = null;
            public CqsEventHandler EventHandler
            {
                get
                {
                    return m_pEventsHandler;
                }
            }
            private CqsDBSettingsManager m_pDBSettingManager = null;
            public CqsDBSettingsManager DBSettingsManager
            {
                get
                {
                    return m_pDBSettingManager;
                }
            }

            private CqsPlaybackListener m_pPlaybackListener = null;
            /// <summary>
            /// Null until it is assigned; StartFPS, StopFPS and IsLorraVelAlive check it for null
            /// before use.
            /// </summary>
            private unsafe CqsRecorder* m_pRecorder = null;
            private unsafe CqsLogin* m_pLogin = null;
            private unsafe s_DebugEntity* m_pDebugEntity = null;
            private unsafe CqsSitesList* m_pListOfSites = null;
            /// <summary>
            /// Both lock events are created signaled, so each behaves as a lock: one WaitOne
            /// passes, and every Set admits one more waiter.
            /// </summary>
            private AutoResetEvent m_pMacroLockObject = null;
            private AutoResetEvent m_pVmcLockObject = null;
            private string m_pUserName = null;
            private string m_pPassword = null;
            private bool m_bIsUsingCrashReport = false;
            private uint m_hCrashReportDll = 0;
            private unsafe void* m_pCrashInstance = null;
            private TerminatePhase m_TerminatePhase;
            private CqsRequest m_pTerminateRequest = null;
            private InitializePhase m_InitializePhase;
            private CqsRequest m_pInitializeRequest = null;
            private Status m_Status;
            private bool m_StartTerminate = false;
            private bool m_InitFailedStartTerminate = false;
            /// <summary>
            /// Guards m_Status in both accessors of VmcStatus; it is created unowned.
            /// </summary>
            private Mutex m_pStatusMutex = null;
            private System.Runtime.Remoting.Channels.Ipc.IpcServerChannel m_Channel = null;
            private System.Runtime.Remoting.Channels.Tcp.TcpServerChannel m_TcpChannel = null;
            private Thread m_MemoryLogThread = null;
            private byte[] m_FrameBuffer = null;
            /// <summary>
            /// Pending database settings requests, touched only while holding
            /// m_pListOfRequestsMutex; the entry being handled stays at index 0 until
            /// ProcessRequest removes it.
            /// </summary>
            private List<CqsVMCRequestToQueue> m_pListOfRequests = null;
            private Mutex m_pListOfRequestsMutex = null;
            private Thread m_ProcessRequestThread = null;
            private Thread m_pMacroRestartThread = null;
            /// <summary>
            /// Created set. QueueRequest sets it after every add, and ProcessRequest resets it only
            /// while holding the mutex and seeing an empty queue, so an add made after that reset
            /// is always followed by a Set and cannot be missed.
            /// </summary>
            private ManualResetEvent m_pProcessRequestThreadEvent = null;

            
            /// <summary>
            /// Created by the static initializer the first time the type is used; Instance()
            /// returns this object, or null once DestroyInstance has run.
            /// </summary>
            private static CqsVmcManager m_pInstance = new CqsVmcManager();
            public static CqsVmcManager Instance()
            {
                return m_pInstance;
            }
            /// <summary>
            /// Disposes the current instance and clears the reference; a second call only sets null
            /// again, and every later Instance() call returns null.
            /// </summary>
            public static void DestroyInstance()
            {
                if (m_pInstance != null)
                {
                    m_pInstance.Dispose();
                }
                m_pInstance = null;
            }


            /// <summary>
            /// Protected, so outside code obtains the object through Instance() rather than
            /// constructing it.
            /// </summary>
            protected unsafe CqsVmcManager()
            {
                m_pLogin = null;
                m_pMacroLockObject = new AutoResetEvent(true);
                m_pVmcLockObject = new AutoResetEvent(true);
                m_bIsUsingCrashReport = false;
                m_hCrashReportDll = 0;
                m_pCrashInstance = null;

                m_TerminatePhase = TerminatePhase.None;
                m_InitializePhase = InitializePhase.None;
                m_Status = Status.Terminated;
                m_StartTerminate = false;
                m_InitFailedStartTerminate = false;
                m_pStatusMutex = new Mutex(false);
                m_Channel = null;

                m_MemoryLogThread = null;

                m_pListOfRequests = new List<CqsVMCRequestToQueue>();
                m_pListOfRequestsMutex = new Mutex(false);
                m_pProcessRequestThreadEvent = new ManualResetEvent(true);


                // Allocates native memory of Marshal.SizeOf(s_DebugEntity) bytes. This single
                // pointer is passed to every component built below and to CqsRemoteCallbacks, so
                // it has to exist before any of them.
                m_pDebugEntity = (s_DebugEntity*)Module1.@new(((uint)(System.Runtime.InteropServices.Marshal.SizeOf(typeof(s_DebugEntity)))));
                

                m_pEventsHandler = new CqsEventHandler(m_pDebugEntity);
                m_pRequestsManager = new CqsRequestsManager(m_pDebugEntity);
                m_pMacrosManager = new CqsMacrosContainer(m_pDebugEntity);
                m_pDBSettingManager = new CqsDBSettingsManager(m_pDebugEntity);

                // The requests manager is already built here because the monitors manager and the
                // playback listener take it in their constructors; the playback listener also
                // needs the streams manager, so that one comes first too.
                m_pStreamsManager = new CqsStreamsManager(m_pDebugEntity);
                m_pMonitorsManager = new CqsMonitorsManager(m_pRequestsManager, m_pDebugEntity);
                m_pPlaybackListener = new CqsPlaybackListener(m_pStreamsManager,m_pRequestsManager,m_pDebugEntity);


                // Set after construction, because CqsRequestsManager's constructor receives only
                // the debug entity.
                m_pRequestsManager.MacroManager = m_pMacrosManager;

                // A static field, so every CqsRemoteCallbacks user shares this singleton's debug
                // entity.
                CqsRemoteCallbacks.pDebugEntity = m_pDebugEntity;

                //switch to TCP channel, so we can use it remotely
                System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider serverProvider = null;
                System.Runtime.Remoting.WellKnownServiceTypeEntry wSTypeEntry = null;
                // Any exception while creating or registering the channel or the service type is
                // caught, so the constructor still finishes; m_TcpChannel is then null.
                try
                {
                    serverProvider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
                    // The Low filter level restricts which types the binary formatter will
                    // deserialize from incoming remote calls.
                    serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                    // The channel is named VMC_RemoteSettings and listens on the port returned by
                    // RemoteSettingsPort(13001).
                    m_TcpChannel = new System.Runtime.Remoting.Channels.Tcp.TcpServerChannel("VMC_RemoteSettings", RemoteSettingsPort(13001), serverProvider);
                    System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(m_TcpChannel, false);

                    // In Singleton mode one server-side CqsRemoteDBSettingsManager object answers
                    // every remote call made on that URI.
                    wSTypeEntry = new System.Runtime.Remoting.WellKnownServiceTypeEntry(typeof(CqsRemoteDBSettingsManager), "CqsRemoteDBSettingsManager", System.Runtime.Remoting.WellKnownObjectMode.Singleton);
                    System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(wSTypeEntry);
                }
                catch (Exception)
                {
                    //couldn't register remote tcp server
                    m_TcpChannel = null;
                }


                
            }

            #region IDisposable Members

            #region IDisposable Members
            /// <summary>
            /// Ends in ReleaseNativeResources, so Dispose(true) and Dispose(false) release the same
            /// things.
            /// </summary>
            private void DisposeManagedResources()
            {
                ReleaseNativeResources();
            }

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose(bool disposing)
            {
                if (disposing)
                {
                    DisposeManagedResources();
                }
                else
                {
                    ReleaseNativeResources();
                }
            }
            /// <summary>
            /// GC.SuppressFinalize keeps any finalizer from running again after this explicit
            /// release.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            #endregion

            #endregion
            #region "Event Handler"
            /// <summary>
            /// Matches the UnhandledExceptionEventHandler signature. It fetches the native
            /// exception pointers for the current exception with Marshal.GetExceptionPointers and
            /// passes them, together with m_pCrashInstance, to
            /// Module1.GenerateErrorReportForManagedCode.
            /// </summary>
            private unsafe void UEHandler(object sender, UnhandledExceptionEventArgs args)
            {
                System.IntPtr ptr = System.Runtime.InteropServices.Marshal.GetExceptionPointers();

                void *pExceptionPointers = ptr.ToPointer();
                Module1.GenerateErrorReportForManagedCode(m_pCrashInstance, pExceptionPointers);
            }
            #endregion

            #region "Get Methods"

            public Status VmcStatus
            {
                get
                {
                    
                    // The value is copied while the mutex is held and returned after release, so a
                    // caller never keeps the lock.
                    m_pStatusMutex.WaitOne();
          
                    Status copiedStatus = m_Status;
                    m_pStatusMutex.ReleaseMutex();

                    return copiedStatus;
                }
                set
                {
                    m_pStatusMutex.WaitOne();
                    m_Status = value;
                    m_pStatusMutex.ReleaseMutex();
                }
            }
            /// <summary>
            /// With a recorder attached, this is alive only if at most 60000 ticks separate the
            /// recorder's timestamp from Module1.QSR_GetTickCount. For example, timestamp 10000 and
            /// current 65000 give a delta of 55000, which is alive, while current 71000 gives
            /// 61000, which is not.
            /// </summary>
            public unsafe bool IsLorraVelAlive
            {
                get
                {
                    //check to see if LorraVel has set a timestamp during last 60 seconds, otherwise, assume it has died
                    if (m_pRecorder == null)
                    {
                        return false;
                    }
                    ulong timestamp = m_pRecorder->GetLiveApplicationTimestamp();
                    ulong currentTimestamp = Module1.QSR_GetTickCount();

                    ulong deltatimestamp = 0;
                    // A current value below the stored one is taken as a counter wrap. For
                    // example, timestamp 2147483000 and current 500 give 500 + 2147483647 -
                    // 2147483000 = 1147.
                    if (currentTimestamp < timestamp)
                    {
                        deltatimestamp = currentTimestamp + Int32.MaxValue - timestamp;
                    }
                    else
                    {
                        deltatimestamp = currentTimestamp - timestamp;
                    }

                    if (deltatimestamp > 60000)
                    {
                        return false;
                    }

                    return true;
                }
            }

            /// <summary>
            /// Read straight from the playback listener, with no status check.
            /// </summary>
            public UInt32 ListenerPort
            {
                get
                {
                    return m_pPlaybackListener.ListenerPort;
                }
            }
            #endregion

            #region "Public Methods to handle events"
            /// <summary>
            /// Returns 0 instead of a client context whenever VmcStatus is not Initialized;
            /// otherwise the events handler supplies the context.
            /// </summary>
            public UInt32 RegisterClient()
            {
                if (VmcStatus != Status.Initialized)
                {
                    return 0;
                }
                return m_pEventsHandler.RegisterClient();
                
            }
            /// <summary>
            /// Returns null at once when the status is not Initialized; otherwise it returns
            /// whatever the events handler's WaitForEvent yields for that client context.
            /// </summary>
            public VmcEvent PollEvent(UInt32 clientContext)
            {
                if (VmcStatus != Status.Initialized)
                {
                    return null;
                }
                return m_pEventsHandler.WaitForEvent(clientContext);
                
            }
            /// <summary>
            /// Does nothing while no recorder is attached; StopFPS follows the same rule.
            /// </summary>
            public unsafe void StartFPS()
            {
                if (this.m_pRecorder != null)
                {
                    m_pRecorder->StartRecordingFPS();
                }
            }
            public unsafe void StopFPS()
            {
                if (this.m_pRecorder != null)
                {
                    m_pRecorder->StopRecordingFPS();
                }
            }
            public void LogRequests()
            {
                if(m_pRequestsManager !=null)
                {
                m_pRequestsManager.LogCurrentState();
                }
            }
            public void ReleaseAllRequests()
            {
                if (m_pRequestsManager != null)
                {
                    m_pRequestsManager.CancelAllRequests();
                }
            }
            #endregion

            #region "Database Access Methods with Callbacks"

            /// <summary>
            /// Four operations, each for monitors layout, recording site and text settings: a plain
            /// get, a get for update that also returns a key, a set and a cancel. ProcessRequest
            /// chooses its handler from this value.
            /// </summary>
            public enum CqsVMCRequestType
            {
                GetDBMonitorsLayoutSettings,
                GetDBRecordingSiteSettings,
                GetDBTextSettings,

                GetDBMonitorsLayoutSettingsForUpdate,
                GetDBRecordingSiteSettingsForUpdate,
                GetDBTextSettingsForUpdate,
                
                SetDBMonitorsLayoutSettings,
                SetDBRecordingSiteSettings,
                SetDBTextSettings,
                
                CancelDBMonitorsLayoutSettingsUpdate,
                CancelDBRecordingSiteSettingsUpdate,
                CancelDBTextSettingsUpdate

            }

            /// <summary>
            /// One queued unit of work. eType selects the handler, pRequest supplies pUserObject
            /// and pUserCallback, and pMoreInfo carries the input for Set and Cancel requests,
            /// where it is cast to the settings type matching eType.
            /// </summary>
            public class CqsVMCRequestToQueue
            {
                public CqsVMCRequestType eType;
                public CqsRequest pRequest;
                public object pMoreInfo;
                
            }

            #endregion

            /// <summary>
            /// Callable from any thread. The event is set after the mutex is released, which wakes
            /// ProcessRequest for the new entry.
            /// </summary>
            public void QueueRequest(CqsVMCRequestToQueue request)
            {
                m_pListOfRequestsMutex.WaitOne();
                m_pListOfRequests.Add(request);
                m_pListOfRequestsMutex.ReleaseMutex();

                m_pProcessRequestThreadEvent.Set();
            }

            /// <summary>
            /// Creates the Thread object only if none exists yet; marking it as a background thread
            /// means it does not keep the process alive.
            /// </summary>
            private void StartProcessRequestThread()
            {
                ThreadStart processRequestStart = new ThreadStart(ProcessRequest);
                if (m_ProcessRequestThread == null)
                {
                    m_ProcessRequestThread = new Thread(processRequestStart);
                }
                m_ProcessRequestThread.IsBackground = true;
                m_ProcessRequestThread.Start();
            }

            /// <summary>
            /// The worker loop. Under the mutex it peeks at the queue head, or resets the wake
            /// event when the queue is empty, and then waits. The request it found is handled
            /// outside the mutex, so QueueRequest is never held up by database work, and it is
            /// removed only afterwards.
            /// </summary>
            private void ProcessRequest()
            {
                CqsVMCRequestToQueue pQueuedRequest = null;

                // The status is checked at the top of each pass, never while a request is being
                // handled.
                while (VmcStatus != Status.Terminating)
                {
                    m_pListOfRequestsMutex.WaitOne();
                    if (m_pListOfRequests.Count != 0)
                    {
                        pQueuedRequest = m_pListOfRequests[0];
                    }
                    else
                    {
                        m_pProcessRequestThreadEvent.Reset();
                    }
                    m_pListOfRequestsMutex.ReleaseMutex();

                    // When an item was found, QueueRequest has already set the event or is about
                    // to, so this returns right away or shortly; on an empty queue it blocks until
                    // the next QueueRequest.
                    m_pProcessRequestThreadEvent.WaitOne();
                    // An empty queue leaves pQueuedRequest null, so after waking the pass starts
                    // over and reads the queue again.
                    if (pQueuedRequest == null)
                    {
                        continue;
                    }

                    // Each case builds a new result object, fills eReturnValue from the matching
                    // Get, Set or Cancel method, copies pUserObject, and queues pUserCallback on
                    // the thread pool with that result. A type that has no case here is removed
                    // without any callback.
                    switch (pQueuedRequest.eType)
                    {
                        case CqsVMCRequestType.GetDBMonitorsLayoutSettings:
                            {
                                CqsDBMonitorsSettings pMonitorsResult = new CqsDBMonitorsSettings();
                                pMonitorsResult.eReturnValue = GetMonitorsSettings(ref pMonitorsResult.aMonitorsSettings);
                                pMonitorsResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                // A plain read has no update key, so nKey is set to 0.
                                pMonitorsResult.nKey = 0;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pMonitorsResult);
                                break;
                            }
                        case CqsVMCRequestType.GetDBRecordingSiteSettings:
                            {
                                CqsDBRecordingSiteSettings pSiteResult = new CqsDBRecordingSiteSettings();
                                pSiteResult.eReturnValue = GetRecordingSiteSettings(ref pSiteResult.pSettings);
                                pSiteResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                pSiteResult.nKey = 0;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pSiteResult);
                                break;
                            }
                        case CqsVMCRequestType.GetDBTextSettings:
                            {
                                CqsDBTextSettings pTextResult = new CqsDBTextSettings();
                                pTextResult.eReturnValue = GetTextSettings(ref pTextResult.aTextSettings);
                                pTextResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                pTextResult.nKey = 0;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pTextResult);
                                break;
                            }
                        case CqsVMCRequestType.GetDBMonitorsLayoutSettingsForUpdate:
                            {
                                CqsDBMonitorsSettings pMonitorsResult = new CqsDBMonitorsSettings();
                                // The ForUpdate methods fill nKey by reference; the Set and Cancel
                                // cases below read their key from pMoreInfo's nKey.
                                pMonitorsResult.eReturnValue = GetMonitorsSettingsForUpdate(ref pMonitorsResult.aMonitorsSettings, ref pMonitorsResult.nKey);
                                pMonitorsResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pMonitorsResult);
                                break;
                            }
                        case CqsVMCRequestType.GetDBRecordingSiteSettingsForUpdate:
                            {
                                CqsDBRecordingSiteSettings pSiteResult = new CqsDBRecordingSiteSettings();
                                pSiteResult.eReturnValue = GetRecordingSiteSettingsForUpdate(ref pSiteResult.pSettings, ref pSiteResult.nKey);
                                pSiteResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pSiteResult);
                                break;
                            }
                        case CqsVMCRequestType.GetDBTextSettingsForUpdate:
                            {
                                CqsDBTextSettings pTextResult = new CqsDBTextSettings();
                                pTextResult.eReturnValue = GetTextSettingsForUpdate(ref pTextResult.aTextSettings, ref pTextResult.nKey);
                                pTextResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pTextResult);
                                break;
                            }
                        case CqsVMCRequestType.SetDBMonitorsLayoutSettings:
                            {
                                CqsDBMonitorsSettings pMonitorsResult = new CqsDBMonitorsSettings();
                                // pMoreInfo must hold a CqsDBMonitorsSettings here; any other type
                                // makes the cast throw InvalidCastException. The same holds for
                                // the matching casts in the other Set and Cancel cases.
                                CqsDBMonitorsSettings pMonitorsInput = (CqsDBMonitorsSettings)pQueuedRequest.pMoreInfo;
                                pMonitorsResult.eReturnValue = SetMonitorsSettings(pMonitorsInput.aMonitorsSettings, pMonitorsInput.nKey);
                                pMonitorsResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pMonitorsResult);
                                break;
                            }
                        case CqsVMCRequestType.SetDBRecordingSiteSettings:
                            {
                                CqsDBRecordingSiteSettings pSiteResult = new CqsDBRecordingSiteSettings();
                                CqsDBRecordingSiteSettings pSiteInput = (CqsDBRecordingSiteSettings)pQueuedRequest.pMoreInfo;
                                pSiteResult.eReturnValue = SetRecordingSiteSettings(pSiteInput.pSettings, pSiteInput.nKey);
                                pSiteResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pSiteResult);
                                break;
                            }
                        case CqsVMCRequestType.SetDBTextSettings:
                            {
                                CqsDBTextSettings pTextResult = new CqsDBTextSettings();
                                CqsDBTextSettings pTextInput = (CqsDBTextSettings)pQueuedRequest.pMoreInfo;
                                pTextResult.eReturnValue = SetTextSettings(pTextInput.aTextSettings, pTextInput.nKey);
                                pTextResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pTextResult);
                                break;
                            }
                        case CqsVMCRequestType.CancelDBMonitorsLayoutSettingsUpdate:
                            {
                                CqsDBMonitorsSettings pMonitorsResult = new CqsDBMonitorsSettings();
                                CqsDBMonitorsSettings pMonitorsInput = (CqsDBMonitorsSettings)pQueuedRequest.pMoreInfo;
                                pMonitorsResult.eReturnValue = CancelMonitorsSettingsUpdate(pMonitorsInput.nKey);
                                pMonitorsResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pMonitorsResult);
                                break;
                            }
                        case CqsVMCRequestType.CancelDBRecordingSiteSettingsUpdate:
                            {
                                CqsDBRecordingSiteSettings pSiteResult = new CqsDBRecordingSiteSettings();
                                CqsDBRecordingSiteSettings pSiteInput = (CqsDBRecordingSiteSettings)pQueuedRequest.pMoreInfo;
                                pSiteResult.eReturnValue = CancelRecordingSiteSettingsUpdate(pSiteInput.nKey);
                                pSiteResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pSiteResult);
                                break;
                            }
                        case CqsVMCRequestType.CancelDBTextSettingsUpdate:
                            {
                                CqsDBTextSettings pTextResult = new CqsDBTextSettings();
                                CqsDBTextSettings pTextInput = (CqsDBTextSettings)pQueuedRequest.pMoreInfo;
                                pTextResult.eReturnValue = CancelTextSettingsUpdate(pTextInput.nKey);
                                pTextResult.pUserObject = pQueuedRequest.pRequest.pUserObject;
                                ThreadPool.QueueUserWorkItem(pQueuedRequest.pRequest.pUserCallback, pTextResult);
                                break;
                            }
                    }

                    m_pListOfRequestsMutex.WaitOne();
                    // Removal comes after dispatch, so the list head stays the request in progress
                    // until its callback has been queued.
                    m_pListOfRequests.RemoveAt(0);
                    m_pListOfRequestsMutex.ReleaseMutex();
                    pQueuedRequest = null;
                }
            }

            

            #region "Messages received from callbacks"
            
            /// <summary>
            /// If the context does not resolve to a rect, the message is ignored.
            /// </summary>
            public unsafe void OnMsgAlarmAcked(uint nRectContext)
            {
                //resolve context rect
                CqsRect* pRectContext = m_pMonitorsManager.FindRect(nRectContext);
                if (pRectContext != null)
                {
                    //ask watchdog to alert watchmen
                    m_pEventsHandler.OnMsgAlarmAcked(pRectContext);
                }
            }
          
            public void OnMsgChangeMaskState(uint nRectContext, MQS_RESULT result)
            {
                // The rect context is passed to ReleaseRequest as it is, together with the result.
                m_pRequestsManager.ReleaseRequest(nRectContext, result);
            }

            public void OnReplyMonitorDeactivated(uint nMonitorContext, MQS_RESULT result)
            {
                m_pMonitorsManager.OnReplyMonitorTerminated(nMonitorContext, result);
            }


            public void OnReplyDatabaseActivated( MQS_RESULT result)
            {
                m_pStreamsManager.OnReplyDatabaseActivated(result);
            }
            public void OnReplyDatabaseDeactivated(MQS_RESULT result)
            {
                m_pStreamsManager.OnReplyDatabaseDeactivated(result);
   
            }
            /// <summary>
            /// Both components are told, the streams manager first and then the events handler.
            /// </summary>
            public void OnMsgDatabaseDown()
            {
                m_pStreamsManager.OnMsgDatabaseDown();
                m_pEventsHandler.OnMsgRecordingDown();
   
            }

            

            /// <summary>
            /// m_pListOfSites is dereferenced here, so it must be assigned before this reply
            /// arrives; the monitors update is skipped when GetListOfSites returns null.
            /// </summary>
            public unsafe void OnReplyGetListOfConnections(MQS_RESULT result)
            {
                //now reference the new list into the monitors manager
            
                if (m_pListOfSites->GetListOfSites() != null)
                {
                    m_pMonitorsManager.UpdateNewMonitorsConnectionsActions(m_pListOfSites->GetListOfSites());
                }
                
            }
            public void OnMsgMonitorsLayoutChanged()
            {
                m_pEventsHandler.OnMsgMonitorsLayoutChanged();
            }

            public void OnMsgRecordingSiteChanged()
            {
                m_pEventsHandler.OnMsgRecordingSiteChanged();
               
            }
            /// <summary>
            /// Device status goes to the streams manager, while the user, FPS and restart messages
            /// below go to the events handler.
            /// </summary>
            public unsafe void OnMsgDeviceStatus(s_QS_DeviceAddress* pDevAddr)
            {
                
                m_pStreamsManager.OnMsgDeviceStatus(pDevAddr);
            }

            public unsafe void OnMsgUserNotity(s_QS_MoreInfoUserNotify* pUserNotify)
            {
                m_pEventsHandler.OnMsgUserNotify(pUserNotify);
            }

            public unsafe void OnMsgFps(s_QS_MsgFPS* pFPS)
            {
                m_pEventsHandler.OnMsgFPS(pFPS);
            }

            public unsafe void OnMsgUserNotifyDuringInitializing(s_QS_MoreInfoDuringInitialization* pInfo)
            {
                m_pEventsHandler.OnMsgUserNotifyDuringInitializing(pInfo);
            }
            public unsafe void OnMsgRestartApplication(s_QS_MoreInfoRestartApplication* pInfo)
            {
                m_pEventsHandler.OnMsgRestartApplication(pInfo);
            }

            public unsafe void OnMsgRestartComputer(s_QS_MoreInfoRestartComputer* pInfo)
            {
                m_pEventsHandler.OnMsgRestartComputer(pInfo);
            }

            #endregion 
        }
    }
}
