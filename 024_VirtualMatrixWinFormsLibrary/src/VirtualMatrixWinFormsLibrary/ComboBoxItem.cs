/*
 * Wraps a monitor mode so a combo box shows its localized name, which ToString loads from the
 * string table, while GetMonitorMode hands back the enum's underlying value as a uint.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    internal class ComboBoxItem
    {
        private MQS_MonitorMode _monitorMode;
        public ComboBoxItem(MQS_MonitorMode mm)
        {
            _monitorMode = mm;
        }
        public uint GetMonitorMode()
        {
            //Downsize from Enum to untint
            uint value = (uint)_monitorMode;
            return value;
        }
        public override string ToString()
        {
            return WinFormEx.VelverioStringTable.LoadMonitorModeName(_monitorMode);
        }

    }
}
