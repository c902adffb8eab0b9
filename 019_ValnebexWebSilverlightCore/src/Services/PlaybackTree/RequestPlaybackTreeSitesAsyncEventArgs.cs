/*
 * Carries to handlers the playback sites that a finished request produced. The value is set only
 * by the constructor and may be null, which PlaybackSitesActivator checks.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel;

namespace Valnebex.Web.Silverlight.Core.Services.PlaybackTree
{
    public class RequestPlaybackTreeSitesAsyncEventArgs : EventArgs
    {
        public RequestPlaybackTreeSitesAsyncEventArgs(PlaybackSiteCollection playbackSites)
        {
            PlaybackSites = playbackSites;
        }

        public PlaybackSiteCollection PlaybackSites { get; private set; }
    }
}
