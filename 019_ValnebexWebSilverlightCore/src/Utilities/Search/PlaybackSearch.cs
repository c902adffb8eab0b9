/*
 * Looks up a playback site by name or URI through PlaybackTreeService and reports it to a
 * callback. Each call stores the callback, subscribes to the service's failure and completion
 * events and starts an asynchronous request for all playback sites. The first of these events
 * removes both subscriptions and passes the matching site, or null, to the callback. Nothing is
 * cached, so every call fetches the full list.
 */
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;

namespace Valnebex.Web.Silverlight.Core.Utilities.Search
{
    public class PlaybackSearch
    {
        public delegate void PlaybackSearchCompletedEventHandler(PlaybackSite playbackSite);
        private PlaybackSearchCompletedEventHandler _handler;

        public string Site { get; set; }

        /// <summary>
        /// Request to get the site specified.
        /// </summary>
        /// <param name="replyHandler">
        /// Handler to send back the site information.
        /// </param>
        public void RequestFindPlaybackSite(PlaybackSearchCompletedEventHandler replyHandler)
        {
            // Replaced on each call, so the reply goes to the most recent callback.
            _handler = replyHandler;

            PlaybackTreeService.RequestFailed += PlaybackTreeService_RequestFailed;
            PlaybackTreeService.RequestPlaybackSitesCompleted += PlaybackTreeService_RequestPlaybackSitesCompleted;

            PlaybackTreeService.RequestPlaybackSitesAsynchronous();
        }

        private void PlaybackTreeService_RequestPlaybackSitesCompleted(object sender, RequestPlaybackTreeSitesAsyncEventArgs e)
        {
            HandleGetPlaybackSites(true, e.PlaybackSites);
        }

        private void PlaybackTreeService_RequestFailed(object sender, RequestFailedEventArgs e)
        {
            HandleGetPlaybackSites(false, null);
        }

        private void HandleGetPlaybackSites(bool bResult, PlaybackSiteCollection playbackSites)
        {
            PlaybackTreeService.RequestFailed -= PlaybackTreeService_RequestFailed;
            PlaybackTreeService.RequestPlaybackSitesCompleted -= PlaybackTreeService_RequestPlaybackSitesCompleted;

            // On failure, or when no site matches, the handler is called with null so the caller
            // still gets a reply.
            if (playbackSites != null)
            {
                // The first site whose Name or Uri equals Site exactly is reported, and the search
                // stops there.
                foreach (PlaybackSite s in playbackSites)
                {
                    if (s.Name.Equals(Site) || s.Uri.Equals(Site))
                    {
                        if (_handler != null)
                            _handler(s);
                        return;
                    }
                }

            }

            if (_handler != null)
                _handler(null);
        }
    }
}
