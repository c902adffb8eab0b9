/*
 * Passes the get, get-for-update, set and cancel calls of the three settings on to the database
 * settings manager. It adds one step: a monitors layout stored while the VMC runs also makes its
 * new monitors and tells the clients. ReleaseNativeResources tears down the remote settings
 * channel, the request monitoring and the managers, each only when it exists.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using LorraVel.ManagedUtil;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // The database settings requests go to the settings manager; releasing the native resources
        // closes the remote settings channel and the managers.
        public partial class CqsVmcManager
        {
            // The TCP port of the remote settings server: the VmcRemoteSettingsPort setting of the
            // program's config, else the given default. 024's layout editor connects to it.
            public static int RemoteSettingsPort(int nDefaultPort)
            {
                string strPort = ConfigurationManager.AppSettings["VmcRemoteSettingsPort"];
                // A missing or empty value gives nDefaultPort. "9000" gives 9000, and a value that
                // is not a number makes Convert.ToInt32 throw FormatException.
                return string.IsNullOrEmpty(strPort) ? nDefaultPort : Convert.ToInt32(strPort);
            }

            internal MQS_RESULT GetMonitorsSettings(ref CwsMonitorSettings[] aSettings) { return m_pDBSettingManager.GetMonitorsSettings(ref aSettings); }
            internal MQS_RESULT GetMonitorsSettingsForUpdate(ref CwsMonitorSettings[] aSettings, ref int nKey) { return m_pDBSettingManager.GetMonitorsSettingsForUpdate(ref aSettings, ref nKey); }
            internal MQS_RESULT SetMonitorsSettings(CwsMonitorSettings[] aSettings, int nKey)
            {
                MQS_RESULT eResult = m_pDBSettingManager.SetMonitorsSettings(aSettings, nKey);
                // A refused set, such as one with a key that does not hold the lock, changes no
                // monitors and tells no clients.
                if (eResult == MQS_RESULT.MQS_OK)
                {
                    OnMonitorsLayoutSet(aSettings);
                }
                return eResult;
            }

            // A layout stored while the VMC runs: its new monitors are made and their receivers put in the
            // monitors' modes (as Initialize does), then the clients hear that the layout changed.
            private unsafe void OnMonitorsLayoutSet(CwsMonitorSettings[] aSettings)
            {
                // Only a running VMC makes monitors here, and a null layout skips this step.
                if (VmcStatus == Status.Initialized && aSettings != null)
                {
                    // The list from before the change tells which monitors are new, since
                    // CreateMonitors only adds monitors and keeps those it already has. Monitors
                    // left out of the new layout stay.
                    List<IntPtr> aOld = m_pMonitorsManager.GetMonitors();
                    m_pMonitorsManager.CreateMonitors(aSettings);
                    foreach (IntPtr p in m_pMonitorsManager.GetMonitors())
                    {
                        if (!aOld.Contains(p))
                        {
                            SetReceiverMode((CqsMonitor*)p);
                        }
                    }
                }
                // Clients are told of the change even when no monitors were made.
                OnMsgMonitorsLayoutChanged();
            }

            internal MQS_RESULT CancelMonitorsSettingsUpdate(int nKey) { return m_pDBSettingManager.CancelMonitorsSettingsUpdate(nKey); }

            internal MQS_RESULT GetRecordingSiteSettings(ref CwsRecordingSiteSettings pSettings) { return m_pDBSettingManager.GetRecordingSiteSettings(ref pSettings); }
            internal MQS_RESULT GetRecordingSiteSettingsForUpdate(ref CwsRecordingSiteSettings pSettings, ref int nKey) { return m_pDBSettingManager.GetRecordingSiteSettingsForUpdate(ref pSettings, ref nKey); }
            internal MQS_RESULT SetRecordingSiteSettings(CwsRecordingSiteSettings pSettings, int nKey) { return m_pDBSettingManager.SetRecordingSiteSettings(pSettings, nKey); }
            internal MQS_RESULT CancelRecordingSiteSettingsUpdate(int nKey) { return m_pDBSettingManager.CancelRecordingSiteSettingsUpdate(nKey); }

            internal MQS_RESULT GetTextSettings(ref CwsTextSettings[] aSettings) { return m_pDBSettingManager.GetTextSettings(ref aSettings); }
            internal MQS_RESULT GetTextSettingsForUpdate(ref CwsTextSettings[] aSettings, ref int nKey) { return m_pDBSettingManager.GetTextSettingsForUpdate(ref aSettings, ref nKey); }
            internal MQS_RESULT SetTextSettings(CwsTextSettings[] aSettings, int nKey) { return m_pDBSettingManager.SetTextSettings(aSettings, nKey); }
            internal MQS_RESULT CancelTextSettingsUpdate(int nKey) { return m_pDBSettingManager.CancelTextSettingsUpdate(nKey); }

            private unsafe void ReleaseNativeResources()
            {
                // The remote channel goes first, so no more remote settings calls come in while
                // the managers are torn down.
                if (m_TcpChannel != null)
                {
                    System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(m_TcpChannel);
                    m_TcpChannel = null;
                }
                if (m_pRequestsManager != null)
                {
                    // Request monitoring stops before the managers that answer requests are
                    // disposed.
                    m_pRequestsManager.StopMonitorRequests();
                }
                if (m_pDBSettingManager != null)
                {
                    m_pDBSettingManager.Terminate();
                }
                if (m_pMonitorsManager != null)
                {
                    m_pMonitorsManager.Dispose();
                }
                if (m_pStreamsManager != null)
                {
                    m_pStreamsManager.Dispose();
                }
                if (m_pMacrosManager != null)
                {
                    m_pMacrosManager.Dispose();
                }
                if (m_pEventsHandler != null)
                {
                    m_pEventsHandler.Dispose();
                }
                // The pointer is set to null after the delete, so a second call does not delete it
                // again.
                if (m_pDebugEntity != null)
                {
                    Module1.delete(m_pDebugEntity);
                    m_pDebugEntity = null;
                }
            }
        }
    }
}
