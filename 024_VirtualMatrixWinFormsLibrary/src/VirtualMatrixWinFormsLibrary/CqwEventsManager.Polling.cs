/*
 * Delivers this client's events from the process's VMC manager to the host. A loop runs while
 * m_bRunning is set. Each pass asks the manager for the next event queued under m_nRegisterId. If
 * there is no event, or no manager yet, it sleeps 100 ms and polls again. Otherwise it counts the
 * event and raises the handler for its type. Events with extra data first wrap pEvent.pMoreInfo in
 * that event's typed MQS_ buffer. The loop reads m_bRunning only between polls, so clearing it
 * stops the thread after its current poll or sleep.
 */
using System;
using System.Threading;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The polling thread: takes this client's events from the VMC one at a time and raises the
    /// matching event with the event's data.
    /// </summary>
    public partial class CqwEventsManager
    {
        private void PollEvents()
        {
            while (m_bRunning)
            {
                // The manager is looked up on every pass, so the loop keeps working if the
                // instance is destroyed or recreated while it runs; a null instance is treated
                // like an empty queue.
                CqsVmcManager pVmc = CqsVmcManager.Instance();
                VmcEvent pEvent = (pVmc != null) ? pVmc.PollEvent(m_nRegisterId) : null;
                if (pEvent == null)
                {
                    // The VMC waits up to a second for an event once it runs; before that it
                    // answers at once.
                    Thread.Sleep(100);
                    // Skips the counter and the switch, so m_nEventsCounter counts delivered
                    // events only.
                    continue;
                }
                // The count includes events whose type has no case below; those are counted but
                // raise nothing.
                m_nEventsCounter++;
                switch (pEvent.eType)
                {
                    case VmcEvent.Type.AlarmAcked:
                        // Each event gets a new wrapper object around its own pMoreInfo, so a
                        // handler never sees a wrapper that a later event has reused.
                        MQS_MonitorAndRectBuffer pMonitorAndRect = new MQS_MonitorAndRectBuffer();
                        pMonitorAndRect.pManagedBuffer = pEvent.pMoreInfo;
                        raise_OnAlarmAcked(pMonitorAndRect, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.MonitorsLayoutChanged:
                        // Layout and recording-site changes carry no data; both arguments are
                        // IntPtr.Zero.
                        raise_OnMonitorsLayoutChanged(IntPtr.Zero, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.RecordingSiteChanged:
                        raise_OnRecordingSiteChanged(IntPtr.Zero, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.UserNotify:
                        MQS_MoreInfoUserNotify pUserNotify = new MQS_MoreInfoUserNotify();
                        pUserNotify.pManagedBuffer = pEvent.pMoreInfo;
                        raise_OnUserNotify(pUserNotify, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.Fps:
                        MQS_MsgFPS pFps = new MQS_MsgFPS();
                        pFps.pManagedBuffer = pEvent.pMoreInfo;
                        raise_OnMsgFPS(pFps, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.UserNotifyDuringInitializing:
                        MQS_MoreInfoDuringInitialization pDuringInit = new MQS_MoreInfoDuringInitialization();
                        pDuringInit.pManagedBuffer = pEvent.pMoreInfo;
                        raise_OnUserNotifyDuringInitialize(pDuringInit, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.RestartApplication:
                        MQS_MoreInfoRestartApplication pRestartApp = new MQS_MoreInfoRestartApplication();
                        pRestartApp.pManagedBuffer = pEvent.pMoreInfo;
                        raise_OnApplicationRestart(pRestartApp, IntPtr.Zero);
                        break;
                    case VmcEvent.Type.MonitorStateChanged:
                        // Monitor state changes are the one case that passes the event's own
                        // fields (address and state) instead of a wrapped pMoreInfo buffer.
                        raise_OnMonitorStateChanged(pEvent.pMonitorAddress, pEvent.pMonitorState);
                        break;
                    case VmcEvent.Type.RestartComputer:
                        MQS_MoreInfoRestartComputer pRestartComputer = new MQS_MoreInfoRestartComputer();
                        pRestartComputer.pManagedBuffer = pEvent.pMoreInfo;
                        raise_OnComputerRestart(pRestartComputer, IntPtr.Zero);
                        break;
                }
            }
        }
    }
}
