using System;
using System.Windows.Forms;

// Stand-in for the Cqm kit's alarm notification (CqmAlarmNotification, which the main dialog holds at +31912; the
// kit's C++ half is not in the tree), with the one member that 025 calls: its showing (begy, from "Alarm details" of
// the monitors panel's menu). It lists the alarms that the SDK stand-in reports for the sites of the session (each
// site of the dialog's site tree connected on a CqSite of the session's recorder, its alarm list asked up to now).
// bIsTab (an alarm browser is open as a tab) changes nothing here: no alarm browser is made.
internal unsafe partial class Module1
{
    private static Form s_alarmNotification;

    internal static void begy(CqmAlarmNotification* pNotification, int bIsTab)
    {
        CVirtualMatrixWorkstationDlg* b = (CVirtualMatrixWorkstationDlg*)((byte*)pNotification - 31912);
        Form dialog = (Form)CWnd.GetControl((CWnd*)b);
        if (s_alarmNotification == null || s_alarmNotification.IsDisposed)
        {
            s_alarmNotification = new Form { Text = "Alarm details", ClientSize = new System.Drawing.Size(560, 220), FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterParent };
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Time", 140);
            list.Columns.Add("Site", 110);
            list.Columns.Add("Device", 150);
            list.Columns.Add("Alarm", 140);
            s_alarmNotification.Controls.Add(list);
        }
        Form form = s_alarmNotification;
        ListView alarms = (ListView)form.Controls[0];
        alarms.Items.Clear();
        CxTreeItem* pRoot = b->m_liveTVWallWidget.GetTreeRootItem();
        for (int i = 0; pRoot != null && i < pRoot->m_numChildren; i++)
        {
            CxTreeItem* pSite = pRoot->m_pChildren[i];
            if (pSite->m_eType != CxTreeItem.ItemType.eSITE) continue;
            CqSite* site = QsApi.Site_Create(AppRecorder((CVirtualMatrixWorkstationApp*)b->m_pApp));
            s_QS_SiteAddress address = pSite->m_deviceAddress.site;
            QsApi.Site_Connect(site, &address, "", r =>
            {
                if (r != e_CQ_RESULT.isS_OK || !QsApi.Report_GetAlarmList(site, DateTime.MinValue, DateTime.Now, (result, pMoreInfo) =>
                {
                    ListViewItem[] rows = new ListViewItem[result == e_CQ_RESULT.isS_OK ? pMoreInfo->numAlarms : 0];
                    for (int n = 0; n < rows.Length; n++)
                    {
                        byte* alarm = (byte*)(pMoreInfo->pAlarms + n);
                        rows[n] = new ListViewItem(new[] { QsApi.GetTime((s_QS_Time*)(alarm + 544)).ToString("yyyy-MM-dd HH:mm:ss"), new string((sbyte*)(alarm + 280)), new string((sbyte*)(alarm + 24)), AlarmTypeName(*(int*)(alarm + 536)) });
                    }
                    form.BeginInvoke((MethodInvoker)delegate { alarms.Items.AddRange(rows); QsApi.Release(site); });
                }))
                    form.BeginInvoke((MethodInvoker)delegate { QsApi.Release(site); });
            });
        }
        if (!form.Visible) form.Show(dialog);
        form.Activate();
    }

    // The alarm types as the SDK numbers them (SdkSystem.xml: 1 external, 2 sensor, 3 activity detection).
    private static string AlarmTypeName(int eType)
    {
        return eType == 1 ? "External alarm" : eType == 2 ? "Sensor alarm" : eType == 3 ? "Activity detection" : "Alarm " + eType;
    }
}
