/*
 * Carries the playback devices delivered for a device-tree request, together with the site they
 * belong to. Both values are set only through the constructors. The parameterless form supplies an
 * empty collection.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Services.PlaybackTree
{
    public class RequestPlaybackTreeDevicesAsyncEventArgs : EventArgs
    {
        public RequestPlaybackTreeDevicesAsyncEventArgs()
            : this(new PlaybackDeviceCollection())
        {
        }

        public RequestPlaybackTreeDevicesAsyncEventArgs(PlaybackDeviceCollection devices)
        {
            Devices = devices;
            // Without an explicit site the id is zero.
            TxSiteID = 0;
        }

        public RequestPlaybackTreeDevicesAsyncEventArgs(PlaybackDeviceCollection devices, ulong siteId)
        {
            Devices = devices;
            TxSiteID = siteId;
        }


        public PlaybackDeviceCollection Devices { get; private set; }

		public UInt64 TxSiteID  { get; private set; }
    }
}
