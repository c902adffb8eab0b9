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
                m_pLockWaitEvent = new AutoResetEvent(true);
            }

            public unsafe lq* FindStream(s_QS_DeviceAddress* deviceAddress, CqxStream.e_QS_StreamType type, int nStartIndex)
            {
                return null;
            }

            public void DeleteUnusedStreams(bool bDeleteAll)
            {
            }

            public void OnReplyDatabaseActivated(MQS_RESULT result)
            {
                m_RecordingStatus = (result == MQS_RESULT.MQS_OK) ? Status.Started : Status.Stopped;
            }

            public void OnReplyDatabaseDeactivated(MQS_RESULT result)
            {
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
