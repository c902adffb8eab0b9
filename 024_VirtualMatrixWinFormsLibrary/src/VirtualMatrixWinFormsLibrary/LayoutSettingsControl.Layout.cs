using System;
using System.Collections.Generic;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// Loading and saving the monitors layout: the layout is locked and read from the VMC's
    /// settings (the remote settings server after InitializeRemoteSettings, else the VMC of this
    /// process), shown as monitors, and written back with the lock's key.
    /// </summary>
    public partial class LayoutSettingsControl
    {
        protected void raise_OnReplyGetMonitorSettings(e_CQ_RESULT eResult)
        {
            ReplyGetMonitorSettingsEventHandler handler = OnReplyGetMonitorSettings;

            if (handler != null)
                handler(eResult);
        }
        protected void raise_OnReplySetMonitorSettings(e_CQ_RESULT eResult)
        {
            ReplySetMonitorSettingsEventHandler handler = OnReplySetMonitorSettings;

            if (handler != null)
                handler(eResult);
        }

        // The reply comes later through OnReplyGetMonitorSettings; the default result says so.
        public e_CQ_RESULT LoadLayout()
        {
            if (m_bIsLocal && m_delegateGet == null)
            {
                CqsRemoteDBSettingsManager pLocalManager = new CqsRemoteDBSettingsManager();
                m_delegateGet = new RemoteGetForUpdateDelegate(pLocalManager.GetMonitorsLayoutSettingsForUpdate);
                m_delegateSet = new RemoteSetLayoutDelegate(pLocalManager.SetMonitorsLayoutSettings);
                m_delegateCancel = new RemoteCancelMonitorsLayoutLock(pLocalManager.CancelMonitorsLayoutLock);
            }
            CwsMonitorSettings[] aMonitorsSettings = null;
            m_delegateGet.BeginInvoke(ref aMonitorsSettings, ref m_LockKey, new AsyncCallback(OnRemoteGetSettingsCallback), null);
            return default(e_CQ_RESULT);
        }

        // The layout as it stands (after a delete, without the deleted monitors) is stored and the
        // lock released; the reply comes through OnReplySetMonitorSettings.
        public void SaveLayout(bool bDelete)
        {
            List<CwsMonitorSettings> aSettings = new List<CwsMonitorSettings>();
            foreach (VirtualMatrixMonitor monitor in m_aMonitorsList)
            {
                aSettings.Add(ToSettings(monitor.Data));
            }
            CwsMonitorSettings[] aMonitorsSettings = aSettings.ToArray();
            m_delegateSet.BeginInvoke(aMonitorsSettings, m_LockKey, new AsyncCallback(OnRemoteSetSettingsCallback), aMonitorsSettings);
        }

        // A layout got for update and not saved gives its lock back (the cancel's reply comes through
        // OnReplySetMonitorSettings).
        public void CancelLayout()
        {
            if (m_delegateCancel != null)
                m_delegateCancel.BeginInvoke(m_LockKey, new AsyncCallback(OnRemoteSetSettingsCallback), null);
        }

        public void DeleteMonitor(VirtualMatrixMonitor monitor)
        {
            GetMonitorState(monitor);
        }

        private void OnPostGetMonitorSettings(object o)
        {
            CqsDBMonitorsSettings dbSettings = o as CqsDBMonitorsSettings;
            if (dbSettings == null || dbSettings.eReturnValue != MQS_RESULT.MQS_OK)
            {
                raise_OnReplyGetMonitorSettings(e_CQ_RESULT.eCQ_ERROR);
                return;
            }

            foreach (VirtualMatrixMonitor monitor in m_aMonitorsList)
            {
                Controls.Remove(monitor);
                monitor.Dispose();
            }
            m_aMonitorsList.Clear();

            if (dbSettings.aMonitorsSettings != null)
            {
                foreach (CwsMonitorSettings settings in dbSettings.aMonitorsSettings)
                {
                    VirtualMatrixMonitor monitor = new VirtualMatrixMonitor(ToData(settings), VirtualMatrixMonitor.MonitorType.Settings, m_eMonitorsSize, m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
                    monitor.MouseDown += OnMonitorMouseDown;
                    monitor.MouseMove += OnMonitorMouseMove;
                    monitor.MouseUp += OnMonitorMouseUp;
                    monitor.KeyDown += OnMonitorKeyDown;
                    monitor.Location = settings.layoutLocation;
                    m_aMonitorsList.Add(monitor);
                    Controls.Add(monitor);
                }
            }
            raise_OnReplyGetMonitorSettings(e_CQ_RESULT.CQ_SUCCESS);
        }

        internal static VirtualMatrixMonitor.MonitorData ToData(CwsMonitorSettings settings)
        {
            VirtualMatrixMonitor.MonitorData data = new VirtualMatrixMonitor.MonitorData();
            data.rxName = settings.rxName;
            data.monitorName = settings.monitorName;
            data.layoutLocation = settings.layoutLocation;
            data.devAddr = settings.devAddr;
            data.secondaryId = settings.secondaryId;
            data.bAllowStreamOverMacro = settings.bAllowStreamOverMacro;
            data.bIsForAlarmDisplay = settings.bIsForAlarmDisplay;
            data.bAutoAlarmSwitch = settings.bAutoAlarmSwitch;
            data.bAllowAutoQuadSwitch = settings.bAllowAutoQuadSwitch;
            data.bLocalAccess = settings.bLocalAccess;
            data.Mode = settings.Mode;
            return data;
        }

        private static CwsMonitorSettings ToSettings(VirtualMatrixMonitor.MonitorData data)
        {
            CwsMonitorSettings settings = new CwsMonitorSettings();
            settings.rxName = data.rxName;
            settings.monitorName = data.monitorName;
            settings.layoutLocation = data.layoutLocation;
            settings.devAddr = data.devAddr;
            settings.secondaryId = data.secondaryId;
            settings.bAllowStreamOverMacro = data.bAllowStreamOverMacro;
            settings.bIsForAlarmDisplay = data.bIsForAlarmDisplay;
            settings.bAutoAlarmSwitch = data.bAutoAlarmSwitch;
            settings.bAllowAutoQuadSwitch = data.bAllowAutoQuadSwitch;
            settings.bLocalAccess = data.bLocalAccess;
            settings.Mode = data.Mode;
            return settings;
        }

        // The registry key (under the product's key) of the display flags; the layout dialog writes them.
        public const string DisplayFlagsKey = "VirtualMatrix\\LayoutDisplay";

        /// <summary>
        /// Reads the display flags (grid, monitor names, secondary IDs, monitor size) the layout dialog saved
        /// last; a flag never saved keeps its present value.
        /// </summary>
        public void ReadDisplayFlags()
        {
            CqwDataRegistry registry = new CqwDataRegistry(DisplayFlagsKey);
            string strValue = null;
            bool bValue;
            int nValue;
            if (registry.ReadData("ShowGrid", ref strValue) && bool.TryParse(strValue, out bValue))
                ShowGrid = bValue;
            if (registry.ReadData("DisplayMonitorName", ref strValue) && bool.TryParse(strValue, out bValue))
                DisplayMonitorName = bValue;
            if (registry.ReadData("DisplayMonitor2ndId", ref strValue) && bool.TryParse(strValue, out bValue))
                DisplayMonitor2ndId = bValue;
            if (registry.ReadData("MonitorsSize", ref strValue) && int.TryParse(strValue, out nValue))
                MonitorsSize = (VirtualMatrixMonitor.MonitorSize)nValue;
        }
    }
}
