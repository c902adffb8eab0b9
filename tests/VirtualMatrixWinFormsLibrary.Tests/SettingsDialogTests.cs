using System;
using System.Windows.Forms;
using WinFormEx;
using Xunit;

namespace VirtualMatrixWinFormsLibrary.Tests
{
    public unsafe class SettingsDialogTests
    {
        static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void TimeSettingsTakesTheDateFromTheCalendarAndTheTimeFromThePicker()
        {
            using (TimeSettings dialog = new TimeSettings(QsApi.CqRecorder_Create(), false, new VelverioAttributes(), "Time"))
            {
                MonthCalendar calendar = (MonthCalendar)Find(dialog, "m_monthCalendar");
                DateTimePicker picker = (DateTimePicker)Find(dialog, "m_dateTimePicker");
                calendar.SetDate(new DateTime(2026, 3, 5));
                picker.Value = new DateTime(2020, 1, 1, 14, 7, 9, 500);
                Assert.Equal(new DateTime(2026, 3, 5, 14, 7, 9), dialog.GetDateTime());
            }
        }

        [Fact]
        public void NetworkSettingsOpensTheAddressFieldsOnlyForAnAddressGivenByHand()
        {
            using (NetWorkSettings dialog = new NetWorkSettings(QsApi.CqRecorder_Create(), false, new VelverioAttributes(), "Network"))
            {
                Control local = Find(dialog, "m_IPControlLocalIP"), mask = Find(dialog, "m_IPControlSubnetMask"), gateway = Find(dialog, "m_IPControlDefaultGateway");
                ((RadioButton)Find(dialog, "m_rbtnObtainIPAdressAuto")).PerformClick();
                Assert.False(local.Enabled || mask.Enabled || gateway.Enabled);
                ((RadioButton)Find(dialog, "m_rbtnSpecifyIPAddress")).PerformClick();
                Assert.True(local.Enabled && mask.Enabled && gateway.Enabled);
            }
        }
    }
}
