using System;

namespace LorraVel
{
    namespace VirtualMatrix
    {
        // An event that a registered client polls: what happened and, where the recorder sent one, a copy
        // of its more-info block.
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
                RestartComputer
            }

            public Type eType;
            public byte[] pMoreInfo;
        }
    }
}
