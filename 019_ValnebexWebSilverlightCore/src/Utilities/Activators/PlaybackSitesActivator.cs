/*
 * A start-up step that requests the playback sites from PlaybackTreeService and copies them into
 * PlaybackRoot's collection, reporting the outcome through Activated. It subscribes to the
 * service's static completion and failure events and unsubscribes in whichever handler runs, so
 * each activation handles one reply.
 */
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;

namespace Valnebex.Web.Silverlight.Core.Utilities.Activators
{
    /// <summary>
    /// Fills the playback root with the playback sites (list-playback-sites).
    /// </summary>
    public class PlaybackSitesActivator : Activator
    {
        /// <summary>
        /// Must be set before Activate, because the completion handler writes into its collection.
        /// </summary>
        public PlaybackRoot PlaybackRoot { get; set; }

        public override void Activate()
        {
            // The handlers are attached before the request is sent, so a fast reply is not missed.
            PlaybackTreeService.RequestPlaybackSitesCompleted += OnRequestPlaybackSitesCompleted;
            PlaybackTreeService.RequestFailed += OnRequestFailed;
            PlaybackTreeService.RequestPlaybackSitesAsynchronous();
        }

        private void OnRequestPlaybackSitesCompleted(object sender, RequestPlaybackTreeSitesAsyncEventArgs e)
        {
            Unsubscribe();
            // Existing sites are cleared first, so a null site list leaves the root empty and
            // still counts as success.
            PlaybackRoot.PlaybackSites.Clear();
            if (e.PlaybackSites != null)
            {
                foreach (PlaybackSite site in e.PlaybackSites)
                {
                    PlaybackRoot.PlaybackSites.Add(site);
                }
            }
            RaiseActivated(true);
        }

        private void OnRequestFailed(object sender, RequestFailedEventArgs e)
        {
            Unsubscribe();
            RaiseActivated(false);
        }

        private void Unsubscribe()
        {
            PlaybackTreeService.RequestPlaybackSitesCompleted -= OnRequestPlaybackSitesCompleted;
            PlaybackTreeService.RequestFailed -= OnRequestFailed;
        }
    }
}
