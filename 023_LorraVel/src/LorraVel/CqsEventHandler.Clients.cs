/*
 * Keeps a queue of events for each registered client. The recorder's OnMsg handlers build a
 * VmcEvent, AddEvent appends that same object to every client's list and signals the client's wait
 * event, and WaitForEvent takes one event from the front on each call. m_pLockWaitEvent guards the
 * table of clients and each client's pListWaitEvent guards its own list; both are taken with
 * WaitOne and given back with Set. A client calls RegisterClient first and passes the returned
 * context to every poll. Once m_Terminating is set, nothing more is queued and polls return null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // Clients register, then poll; every message of the recorder becomes an event in each client's list.
        public partial class CqsEventHandler
        {
            // How long one poll waits for an event before it returns none.
            private const int PollWaitTimeout = 1000;

            /// <summary>
            /// Contexts come from a pre-incremented counter, so the first client gets 1 and the
            /// next gets 2.
            /// </summary>
            public uint RegisterClient()
            {
                m_pLockWaitEvent.WaitOne();
                uint clientContext = ++m_ClientCounter;
                m_pHashOfClients[clientContext] = new Client();
                m_pLockWaitEvent.Set();
                return clientContext;
            }

            // The client leaves: no event is queued for it any more.
            public bool UnRegisterClient(uint clientContext)
            {
                m_pLockWaitEvent.WaitOne();
                // bFound tells the caller whether the context was registered; events still queued
                // for the client go with its entry.
                bool bFound = m_pHashOfClients.ContainsKey(clientContext);
                m_pHashOfClients.Remove(clientContext);
                m_pLockWaitEvent.Set();
                return bFound;
            }

            public VmcEvent WaitForEvent(uint clientContext)
            {
                m_pLockWaitEvent.WaitOne();
                Client pClient = (Client)m_pHashOfClients[clientContext];
                // The table lock is released before the wait below, so a blocked poll does not
                // stop other clients from registering or events from being added.
                m_pLockWaitEvent.Set();
                if (pClient == null)
                {
                    return null;
                }

                // Waits up to PollWaitTimeout, which is 1000 ms. If nothing arrives in that time,
                // the list is still read, holds nothing, and null is returned.
                pClient.pClientWaitEvent.WaitOne(PollWaitTimeout);
                if (m_Terminating)
                {
                    return null;
                }

                VmcEvent pEvent = null;
                pClient.pListWaitEvent.WaitOne();
                if (pClient.pListOfEvents.Count != 0)
                {
                    pEvent = pClient.pListOfEvents[0];
                    pClient.pListOfEvents.RemoveAt(0);
                }
                // The wait event is reset only under the list lock and only when the list is
                // empty, and AddEvent sets it under the same lock, so a newly added event keeps it
                // set. With events left over, the next poll returns without waiting.
                if (pClient.pListOfEvents.Count == 0)
                {
                    pClient.pClientWaitEvent.Reset();
                }
                pClient.pListWaitEvent.Set();
                return pEvent;
            }

            /// <summary>
            /// Copies nSize bytes from the native structure into a managed array, so the event
            /// outlives the caller's memory. A null pointer leaves pMoreInfo unset, as for the
            /// events that carry no details.
            /// </summary>
            private unsafe void AddEvent(VmcEvent.Type eType, void* pMoreInfo, int nSize)
            {
                VmcEvent pEvent = new VmcEvent();
                pEvent.eType = eType;
                if (pMoreInfo != null)
                {
                    pEvent.pMoreInfo = new byte[nSize];
                    Marshal.Copy((IntPtr)pMoreInfo, pEvent.pMoreInfo, 0, nSize);
                }
                AddEvent(pEvent);
            }

            private void AddEvent(VmcEvent pEvent)
            {
                if (m_Terminating)
                {
                    return;
                }
                m_pLockWaitEvent.WaitOne();
                // The same VmcEvent object goes into every client's list, so clients share one
                // instance; with no clients registered the event is dropped.
                foreach (Client pClient in m_pHashOfClients.Values)
                {
                    pClient.pListWaitEvent.WaitOne();
                    pClient.pListOfEvents.Add(pEvent);
                    pClient.pClientWaitEvent.Set();
                    pClient.pListWaitEvent.Set();
                }
                m_pLockWaitEvent.Set();
            }

            public unsafe void OnMsgAlarmAcked(CqsRect* pRect)
            {
                // The rectangle pointer is not read; the event carries only its type.
                AddEvent(VmcEvent.Type.AlarmAcked, null, 0);
            }

            public void OnMsgMonitorStateChanged(LorraVel.ManagedUtil.MQS_DeviceAddressBuffer pMonitorAddress, CwsMonitorState pMonitorState)
            {
                VmcEvent pEvent = new VmcEvent();
                pEvent.eType = VmcEvent.Type.MonitorStateChanged;
                pEvent.pMonitorAddress = pMonitorAddress;
                pEvent.pMonitorState = pMonitorState;
                AddEvent(pEvent);
            }

            public unsafe void OnMsgRecordingDown()
            {
                AddEvent(VmcEvent.Type.RecordingDown, null, 0);
            }

            public unsafe void OnMsgMonitorsLayoutChanged()
            {
                AddEvent(VmcEvent.Type.MonitorsLayoutChanged, null, 0);
            }

            public unsafe void OnMsgRecordingSiteChanged()
            {
                AddEvent(VmcEvent.Type.RecordingSiteChanged, null, 0);
            }

            public unsafe void OnMsgUserNotify(s_QS_MoreInfoUserNotify* pUserNotify)
            {
                AddEvent(VmcEvent.Type.UserNotify, pUserNotify, sizeof(s_QS_MoreInfoUserNotify));
            }

            public unsafe void OnMsgFPS(s_QS_MsgFPS* pFPS)
            {
                AddEvent(VmcEvent.Type.Fps, pFPS, sizeof(s_QS_MsgFPS));
            }

            public unsafe void OnMsgUserNotifyDuringInitializing(s_QS_MoreInfoDuringInitialization* pInfo)
            {
                AddEvent(VmcEvent.Type.UserNotifyDuringInitializing, pInfo, sizeof(s_QS_MoreInfoDuringInitialization));
            }

            public unsafe void OnMsgRestartApplication(s_QS_MoreInfoRestartApplication* pInfo)
            {
                AddEvent(VmcEvent.Type.RestartApplication, pInfo, sizeof(s_QS_MoreInfoRestartApplication));
            }

            public unsafe void OnMsgRestartComputer(s_QS_MoreInfoRestartComputer* pInfo)
            {
                AddEvent(VmcEvent.Type.RestartComputer, pInfo, sizeof(s_QS_MoreInfoRestartComputer));
            }
        }
    }
}
