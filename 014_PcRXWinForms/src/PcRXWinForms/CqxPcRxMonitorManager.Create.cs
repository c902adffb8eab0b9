namespace PcRXWinForms
{
    public partial class CqxPcRxMonitorManager
    {
        /// <summary>
        /// A window that already has a monitor gets that monitor. Otherwise the renderer registers
        /// the window as a monitor under the VMC configuration; null when it gives no device ID.
        /// </summary>
        public unsafe CqxPcRxMonitor CreateMonitorForWindow(ICqdMonitorManager* pMonitors, WindowHandle* hWnd, string szXMLVmcConfiguration)
        {
            CqxPcRxMonitor cqxPcRxMonitor = FindMonitor(hWnd);
            if (cqxPcRxMonitor != null)
            {
                return cqxPcRxMonitor;
            }

            uint nDeviceID = pMonitors->CreateMonitor(hWnd, szXMLVmcConfiguration);
            if (nDeviceID == 0)
            {
                return null;
            }

            cqxPcRxMonitor = new CqxPcRxMonitor(m_pRecorder, pMonitors, hWnd, nDeviceID);
            m_pListOfMonitors.Add(cqxPcRxMonitor);

            return cqxPcRxMonitor;
        }
    }
}
