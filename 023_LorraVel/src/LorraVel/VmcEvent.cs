using System;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // An event that a registered client polls: what happened and, where the recorder sent one, a copy
        // of its more-info block; a monitor's state change names the monitor and its new state.
        [Serializable]
        public class VmcEvent
        {
            public enum Type
            {
                AlarmAcked,
                RecordingDown,
                MonitorsLayoutChanged,
                RecordingSiteChanged,
                UserNotify,
                Fps,
                UserNotifyDuringInitializing,
                RestartApplication,
                RestartComputer,
                MonitorStateChanged
            }

            public Type eType;
            public byte[] pMoreInfo;
            public LorraVel.ManagedUtil.MQS_DeviceAddressBuffer pMonitorAddress;
            public CwsMonitorState pMonitorState;
        }
    }
}
