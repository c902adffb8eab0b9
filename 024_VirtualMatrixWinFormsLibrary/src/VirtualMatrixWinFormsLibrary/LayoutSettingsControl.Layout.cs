using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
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
                    VirtualMatrixMonitor monitor = NewMonitor(ToData(settings));
                    m_aMonitorsList.Add(monitor);
                    Controls.Add(monitor);
                }
            }
            raise_OnReplyGetMonitorSettings(e_CQ_RESULT.CQ_SUCCESS);
        }

        // A monitor of the layout at its place, moved and deleted by the user.
        private VirtualMatrixMonitor NewMonitor(VirtualMatrixMonitor.MonitorData data)
        {
            VirtualMatrixMonitor monitor = new VirtualMatrixMonitor(data, VirtualMatrixMonitor.MonitorType.Settings, m_eMonitorsSize, m_bDisplayMonitorName, m_bDisplayMonitor2ndId);
            monitor.MouseDown += OnMonitorMouseDown;
            monitor.MouseMove += OnMonitorMouseMove;
            monitor.MouseUp += OnMonitorMouseUp;
            monitor.KeyDown += OnMonitorKeyDown;
            monitor.Location = data.layoutLocation;
            return monitor;
        }

        /// <summary>
        /// A monitor of a PC-RX site dragged from a site tree (the tree item, as an IntPtr) lands where it is
        /// dropped, in the grid's cell under the pointer when the grid shows, in single mode. A
        /// monitor already in the layout, or a place taken by another monitor, takes no drop.
        /// </summary>
        protected override unsafe void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            object pData = e.Data.GetData(typeof(IntPtr));
            if (pData == null)
                return;
            CxTreeItem* pItem = (CxTreeItem*)((IntPtr)pData).ToPointer();
            if (pItem == null || pItem->m_eType != CxTreeItem.ItemType.eDEVICE || pItem->m_deviceAddress.eDeviceType != (int)e_QS_DeviceType.QS_DEVICE_MONITOR)
                return;
            VirtualMatrixMonitor.MonitorData data = new VirtualMatrixMonitor.MonitorData();
            data.devAddr = new MQS_DeviceAddressBuffer();
            data.devAddr.Fill(&pItem->m_deviceAddress);
            if (ScanForMonitor(data.devAddr) != null)
                return;
            data.monitorName = new string(pItem->m_name);
            data.rxName = pItem->m_pParent == null ? null : new string(pItem->m_pParent->m_name);
            data.Mode = MQS_MonitorMode.SINGLE;
            Point point = PointToClient(new Point(e.X, e.Y));
            if (m_bShowGrid)
            {
                int nCellWidth = 0, nCellHeight = 0;
                GetMatchingCellsSize(ref nCellWidth, ref nCellHeight);
                point.X = DisplayRectangle.X + 3 + (point.X - DisplayRectangle.X) / (nCellWidth + 2) * (nCellWidth + 2) + 1;
                point.Y = DisplayRectangle.Y + 3 + (point.Y - DisplayRectangle.Y) / (nCellHeight + 2) * (nCellHeight + 2) + 1;
            }
            data.layoutLocation = point;
            VirtualMatrixMonitor monitor = NewMonitor(data);
            data.layoutLocation = new Point(point.X - DisplayRectangle.X, point.Y - DisplayRectangle.Y);
            foreach (VirtualMatrixMonitor other in m_aMonitorsList)
            {
                if (!monitor.IsMovePossible(other, monitor.Bounds))
                {
                    monitor.Dispose();
                    return;
                }
            }
            if (!AddMonitor(monitor))
                monitor.Dispose();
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
