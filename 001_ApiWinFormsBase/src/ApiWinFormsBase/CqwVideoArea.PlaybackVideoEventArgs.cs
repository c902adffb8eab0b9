using System;
using LorraVel.ManagedUtil;

namespace ApiWinFormsBase
{
    public partial class CqwVideoArea
    {
        /// <summary>What a playback that started in a rectangle plays: the device, the assistant site and the database.</summary>
        public class PlaybackVideoEventArgs : EventArgs
        {
            public MQS_DeviceAddressBuffer deviceAddress;
            public MQS_SiteAddressBuffer assistantSiteAddress;
            public MQS_DBInformationBuffer dbInformation;
        }
    }
}
