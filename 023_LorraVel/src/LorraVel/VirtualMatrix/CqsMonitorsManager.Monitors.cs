/*
 * Keeps the VMC's monitors as native blocks in three lists (active, deactivating, to delete), with
 * an AutoResetEvent used as the lock around list changes and copies. CreateMonitors makes a
 * monitor and its 65 rectangles for each new device of a layout and numbers them from
 * m_ContextCounter. The Find methods search a copy of a list, so they do not hold the lock while
 * they compare. UpdateNewMonitorsConnectionsActions writes what the receivers show into the
 * rectangles, and FreeAllMonitors frees the blocks of all three lists.
 */
namespace LorraVel.VirtualMatrix
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using LorraVel.ManagedUtil;

    // The VMC's monitors: one per monitor of the layout settings, each with its 65 display areas. Monitors
    // and rectangles have contexts from one counter; what the receivers show comes in with the list of
    // connections.
    public sealed partial class CqsMonitorsManager
    {
        public unsafe CqsMonitorsManager(CqsRequestsManager pRequestsManager, s_DebugEntity* pDebugEntity)
        {
            m_pRequestsManager = pRequestsManager;
            m_pDebugEntity = pDebugEntity;
            // Starts signalled so the first WaitOne passes; each WaitOne in this class is paired
            // with a Set.
            m_pLockWaitEvent = new AutoResetEvent(true);
            m_pRemoteCallbacks = new CqsRemoteCallbacks();
            m_pListOfMonitors = std.qh.New();
            m_pListOfDeactivatingMonitors = std.qh.New();
            m_pListOfMonitorsForDelete = std.qh.New();
            // Monitor and rectangle contexts stay apart from the requests' own (which count from 1).
            m_ContextCounter = 0x40000000;
        }

        // The monitors, copied under the lock.
        private unsafe List<IntPtr> Monitors(std.qh* pList)
        {
            m_pLockWaitEvent.WaitOne();
            // The copy is taken under the lock, so callers can iterate it while monitors are
            // added. Only the list is copied; its pointers still point to the same native
            // monitors.
            List<IntPtr> aMonitors = new List<IntPtr>(std.qh.Items(pList));
            m_pLockWaitEvent.Set();
            return aMonitors;
        }

        public unsafe List<IntPtr> GetMonitors()
        {
            return Monitors(m_pListOfMonitors);
        }

        // A monitor is known by its site ID, device type and device ID.
        public static unsafe bool IsSameDevice(s_QS_DeviceAddress* a, s_QS_DeviceAddress* b)
        {
            // Other fields of the address are not compared.
            return a->site.SiteID.part1 == b->site.SiteID.part1 && a->site.SiteID.part2 == b->site.SiteID.part2 && a->eDeviceType == b->eDeviceType && a->nDeviceID == b->nDeviceID;
        }

        public unsafe CqsMonitor* FindMonitor(s_QS_DeviceAddress* deviceAddress, bool bDeactivating)
        {
            foreach (IntPtr p in Monitors(bDeactivating ? m_pListOfDeactivatingMonitors : m_pListOfMonitors))
            {
                if (IsSameDevice(&((CqsMonitor*)p)->devAddr, deviceAddress))
                {
                    return (CqsMonitor*)p;
                }
            }
            return null;
        }

        public unsafe CqsMonitor* FindMonitor(uint nMonitorContext, bool bDeactivating)
        {
            foreach (IntPtr p in Monitors(bDeactivating ? m_pListOfDeactivatingMonitors : m_pListOfMonitors))
            {
                if (((CqsMonitor*)p)->nContext == nMonitorContext)
                {
                    return (CqsMonitor*)p;
                }
            }
            return null;
        }

        public unsafe CqsRect* FindRect(uint nRectContext)
        {
            foreach (IntPtr p in Monitors(m_pListOfMonitors))
            {
                CqsMonitor* pMonitor = (CqsMonitor*)p;
                // All 65 rectangles are searched, not only those of the monitor's mode, and only
                // active monitors are searched.
                for (uint i = 0; i < CqsMonitor.NumberOfRects; i++)
                {
                    if (pMonitor->pRects[i].nContext == nRectContext)
                    {
                        return pMonitor->pRects + i;
                    }
                }
            }
            return null;
        }

        // One monitor for each monitor of the layout, in the layout's mode; a monitor already made is kept.
        public unsafe void CreateMonitors(CwsMonitorSettings[] aSettings)
        {
            foreach (CwsMonitorSettings pSettings in aSettings)
            {
                // Entries with no address, and entries FindMonitor already finds, are skipped.
                // Calling this again with the same layout therefore makes nothing new.
                if (pSettings.devAddr == null || pSettings.devAddr.IsEmpty())
                {
                    continue;
                }
                s_QS_DeviceAddress devAddr;
                pSettings.devAddr.Extract(&devAddr);
                if (FindMonitor(&devAddr) != null)
                {
                    continue;
                }
                CqsMonitor* pMonitor = (CqsMonitor*)Module1.@new((uint)sizeof(CqsMonitor));
                pMonitor->devAddr = devAddr;
                pMonitor->eMode = pSettings.Mode;
                pMonitor->pRects = (CqsRect*)Module1.@new((uint)(sizeof(CqsRect) * CqsMonitor.NumberOfRects));
                // The blocks are allocated outside the lock. Only the numbering and the list add
                // happen inside it, so one monitor's contexts are consecutive. On a fresh counter
                // the first monitor gets 0x40000001 and its rectangles 0x40000002 to 0x40000042.
                m_pLockWaitEvent.WaitOne();
                pMonitor->nContext = ++m_ContextCounter;
                for (uint i = 0; i < CqsMonitor.NumberOfRects; i++)
                {
                    pMonitor->pRects[i].nContext = ++m_ContextCounter;
                    pMonitor->pRects[i].nIndex = i;
                    pMonitor->pRects[i].pMonitor = pMonitor;
                    // Each rectangle starts not displaying, with stream type RESERVED and no
                    // stream context.
                    pMonitor->pRects[i].Clear();
                }
                std.qh.Items(m_pListOfMonitors).Add((IntPtr)pMonitor);
                m_pLockWaitEvent.Set();
            }
        }

        private unsafe void FreeAllMonitors()
        {
            m_pLockWaitEvent.WaitOne();
            // In each of the three lists the rectangles are freed, then the monitor itself; a list
            // not yet made is skipped.
            foreach (std.qh* pList in new[] { m_pListOfMonitors, m_pListOfDeactivatingMonitors, m_pListOfMonitorsForDelete })
            {
                if (pList == null)
                {
                    continue;
                }
                foreach (IntPtr p in std.qh.Items(pList))
                {
                    Module1.delete(((CqsMonitor*)p)->pRects);
                    Module1.delete((void*)p);
                }
                std.qh.Items(pList).Clear();
            }
            m_pLockWaitEvent.Set();
            m_NumOfMonitorsToDeactivate = 0;
        }

        // What the receivers show (s_QS_DisplayOnMonitor records: monitor device @1128, rectangle @1404 as
        // mode << 16 | rect, source @284, quality @1412, stream mode @1436) becomes what the monitors'
        // rectangles show, for the monitors whose receiver is in the monitor's mode.
        public unsafe void UpdateNewMonitorsConnectionsActions(s_QS_MoreInfoGetListOfConnections* pListOfSites)
        {
            for (uint i = 0; i < pListOfSites->nConnections; i++)
            {
                byte* pRecord = (byte*)(pListOfSites->pConnections + i);
                CqsMonitor* pMonitor = FindMonitor((s_QS_DeviceAddress*)(pRecord + 1128));
                uint eRect = *(uint*)(pRecord + 1404);
                // A record is skipped when its device has no monitor, or when its high 16 bits do
                // not match GetModeIndex of the monitor's mode. Example: 0x00030005 is mode index
                // 3, rectangle 5.
                if (pMonitor == null || eRect >> 16 != CqsVmcManager.GetModeIndex(pMonitor->eMode))
                {
                    continue;
                }
                // GetRect gives null above 64, so an out-of-range rectangle is skipped.
                CqsRect* pRect = pMonitor->GetRect(eRect & 0xFFFF);
                if (pRect == null)
                {
                    continue;
                }
                pRect->bDisplaying = true;
                // Each rectangle matched here is marked as showing live video.
                pRect->eStreamType = MQS_StreamType.LIVEVIDEO;
                pRect->source = *(s_QS_DeviceAddress*)(pRecord + 284);
                // The source name is read from the record as a null-terminated string.
                pRect->SourceName = new string((sbyte*)(pRecord + 304));
                pRect->nQuality = *(uint*)(pRecord + 1412);
                pRect->nMode = *(uint*)(pRecord + 1436);
            }
        }

        public void OnReplyMonitorTerminated(uint nMonitorContext, MQS_RESULT result)
        {
            // The count does not go below 0, and the monitor's context is used as the request's
            // context when releasing.
            if (m_NumOfMonitorsToDeactivate > 0)
            {
                m_NumOfMonitorsToDeactivate--;
            }
            m_pRequestsManager.ReleaseRequest(nMonitorContext, result);
        }
    }
}
