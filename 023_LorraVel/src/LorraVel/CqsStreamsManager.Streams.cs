/*
 * Tracks the recording state and drives the asynchronous start and stop of recording.
 * StartRecording sets Status.Starting and chains three recorder calls through nested callbacks,
 * each passing its result on or ending in onActivated. StopRecording sets Status.Stopping and
 * deactivates the same database. The OnReply and OnMsg methods then set m_RecordingStatus to
 * Started or Stopped. m_pDatabase is allocated on the first start and reused after that, so a stop
 * needs an earlier start.
 */
using System;
using LorraVel.ManagedUtil;
using System.Threading;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // The streams and groups lists are native lists that the recorder's initialization fills; that
        // native half is not in this build, so the lists stay empty and no stream is found.
        public sealed partial class CqsStreamsManager
        {
            public unsafe CqsStreamsManager(s_DebugEntity* pDebugEntity)
            {
                m_pDebugEntity = pDebugEntity;
                // Created signalled, so the first WaitOne on it does not block.
                m_pLockWaitEvent = new AutoResetEvent(true);
            }

            public unsafe lq* FindStream(s_QS_DeviceAddress* deviceAddress, CqxStream.e_QS_StreamType type, int nStartIndex)
            {
                // Returns null for every address, type and start index.
                return null;
            }

            public void DeleteUnusedStreams(bool bDeleteAll)
            {
            }

            // Recording opens the first database (not an archive) of the recording site: the site is
            // connected, its databases listed, the database activated; onActivated hears the result.
            public unsafe void StartRecording(CqRecorder* pRecorder, s_QS_SiteAddress site, uint nContext, Action<MQS_RESULT> onActivated)
            {
                m_HandlingRequestContext = nContext;
                m_RecordingStatus = Status.Starting;
                // The native database holder and its site and database objects are created once,
                // on the first start, and kept for later starts and for StopRecording.
                if (m_pDatabase == null)
                {
                    m_pDatabase = (CqsDatabase*)Module1.@new((uint)sizeof(CqsDatabase));
                    m_pDatabase->pSite = QsApi.Site_Create(pRecorder);
                    m_pDatabase->pDatabase = QsApi.Database_Create(pRecorder);
                }
                // The pointer is copied into a local, so the nested callbacks capture the local
                // instead of reading the field when they run.
                CqsDatabase* pDatabase = m_pDatabase;
                QsApi.Site_Connect(pDatabase->pSite, &site, null, delegate(e_CQ_RESULT eConnected)
                {
                    // A failed connection ends the chain: its result goes to onActivated and no
                    // list of databases is asked for.
                    if (eConnected != e_CQ_RESULT.isS_OK)
                    {
                        onActivated((MQS_RESULT)eConnected);
                        return;
                    }
                    QsApi.Site_GetListOfDbs(pDatabase->pSite, delegate(e_CQ_RESULT eListed, s_QS_MoreInfoGetListOfDBs* pDbs)
                    {
                        s_QS_DBInformation* pDb = null;
                        // The loop stops at the first entry whose flag is 0, so a later
                        // non-archive database is not chosen; a failed listing skips the loop
                        // without reading pDbs.
                        for (uint i = 0; eListed == e_CQ_RESULT.isS_OK && i < pDbs->numDbs && pDb == null; i++)
                        {
                            // The database's archive flag is at 772.
                            if (*(int*)((byte*)(pDbs->pDbs + i) + 772) == 0)
                            {
                                pDb = pDbs->pDbs + i;
                            }
                        }
                        if (pDb == null)
                        {
                            // Example: a listing that succeeds with two databases, both flagged as
                            // archives, gives MQS_NOTFOUND; a failed listing passes on its own
                            // result.
                            onActivated(eListed != e_CQ_RESULT.isS_OK ? (MQS_RESULT)eListed : MQS_RESULT.MQS_NOTFOUND);
                            return;
                        }
                        // Copied into a local so that its address can be passed to
                        // Database_Activate.
                        s_QS_SiteAddress dbSite = pDatabase->pSite->site;
                        QsApi.Database_Activate(pDatabase->pDatabase, &dbSite, pDb, delegate(e_CQ_RESULT eActivated)
                        {
                            onActivated((MQS_RESULT)eActivated);
                        });
                    });
                });
            }

            public unsafe void StopRecording(uint nContext, Action<MQS_RESULT> onDeactivated)
            {
                m_HandlingRequestContext = nContext;
                m_RecordingStatus = Status.Stopping;
                // Reads m_pDatabase without a check, so it relies on StartRecording having
                // allocated it; CqsVmcManager.StopRecording calls this only when the status is
                // Started.
                QsApi.Object_Deactivate(m_pDatabase->pDatabase, delegate(e_CQ_RESULT eResult)
                {
                    onDeactivated((MQS_RESULT)eResult);
                });
            }

            public void OnReplyDatabaseActivated(MQS_RESULT result)
            {
                // Any result other than MQS_OK leaves recording Stopped, which lets a new start
                // through.
                m_RecordingStatus = (result == MQS_RESULT.MQS_OK) ? Status.Started : Status.Stopped;
            }

            public void OnReplyDatabaseDeactivated(MQS_RESULT result)
            {
                // Stopped whatever the result, even after a failed deactivation.
                m_RecordingStatus = Status.Stopped;
            }

            public void OnMsgDatabaseDown()
            {
                m_RecordingStatus = Status.Stopped;
            }

            public unsafe void OnMsgDeviceStatus(s_QS_DeviceAddress* pDevAddr)
            {
            }
        }
    }
}
