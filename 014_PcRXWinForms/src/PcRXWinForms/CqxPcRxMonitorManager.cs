/*
 * Keeps the list of monitors created for windows and finds them either by device ID or by window
 * handle, returning the first match from a linear scan. A monitor is removed from the list before
 * it is disposed. Disposing the manager disposes every listed monitor and empties the list.
 */
using System;
using System.Collections.Generic;

namespace PcRXWinForms
{
    public partial class CqxPcRxMonitorManager : IDisposable
    {
        private unsafe CqRecorder* m_pRecorder;
        private readonly List<CqxPcRxMonitor> m_pListOfMonitors;

        public unsafe CqxPcRxMonitorManager(CqRecorder* pRecorder)
        {
            m_pRecorder = pRecorder;
            m_pListOfMonitors = new List<CqxPcRxMonitor>();
        }

        /// <summary>
        /// Skips null entries, then clears the list so no disposed monitor can be found afterwards.
        /// </summary>
        private void Delete_m_pListOfMonitors()
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            foreach (CqxPcRxMonitor tmpMon in m_pListOfMonitors)
            {
                cqxPcRxMonitor = tmpMon;
                if (cqxPcRxMonitor != null)
                {
                    cqxPcRxMonitor.Dispose();
                }
            }

            m_pListOfMonitors.Clear();
        }

        /// <summary>
        /// The monitor's rectangles are destroyed and it is taken off the list before Dispose, so
        /// later lookups by handle or device ID no longer find it. A handle with no monitor does
        /// nothing.
        /// </summary>
        public unsafe void DestroyMonitorForWindow(ICqdMonitorManager* pMonitors, WindowHandle* hWnd)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            cqxPcRxMonitor = FindMonitor(hWnd);
            if (cqxPcRxMonitor != null)
            {
                cqxPcRxMonitor.DestroyAllRectangles();
                m_pListOfMonitors.Remove(cqxPcRxMonitor);

                if (null != cqxPcRxMonitor)
                {
                    cqxPcRxMonitor.Dispose();
                }
            }
        }
        
        public uint GetMonitorsCount()
        {
            uint nCount = (uint)m_pListOfMonitors.Count;

            return nCount;
        }

        /// <summary>
        /// When device IDs repeat, the monitor earliest in the list wins.
        /// </summary>
        public CqxPcRxMonitor FindMonitor(uint nDeviceID)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            foreach (CqxPcRxMonitor tmpMon in m_pListOfMonitors)
            {
                cqxPcRxMonitor = tmpMon;

                if (cqxPcRxMonitor.GetDeviceID() == nDeviceID)
                {
                    return cqxPcRxMonitor;
                }
            }

            return null;
        }

        /// <summary>
        /// Compares raw pointer values, so a monitor matches only when GetHwnd returns exactly this
        /// handle.
        /// </summary>
        public unsafe CqxPcRxMonitor FindMonitor(WindowHandle* hWnd)
        {
            CqxPcRxMonitor cqxPcRxMonitor = null;

            foreach (CqxPcRxMonitor tmpMon in m_pListOfMonitors)
            {
                cqxPcRxMonitor = tmpMon;
                if (cqxPcRxMonitor.GetHwnd() == hWnd)
                {
                    return cqxPcRxMonitor;
                }
            }

            return null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Delete_m_pListOfMonitors();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
