/*
 * Opens or closes the TreeViewItem that contains the panel, and loads a playback database's
 * TxSites from PlaybackTreeService the first time that item is opened. The request is
 * asynchronous: OnAttached subscribes to the service's static completion event and OnDetaching
 * unsubscribes. The completion handler fills the database that was last invoked, so Invoke must
 * run before a response can land.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Controls;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;
using Valnebex.Web.Silverlight.Core.System;
using Database=Valnebex.Web.Silverlight.Core.DomainModel.Playback.Database;


namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ExpandCollapsePlaybackDatabaseAction :
        TriggerAction< Panel >
    {
        /// <summary>
        /// Post on this context queues the TxSites update to the dispatcher instead of running it
        /// on the thread that raises the completion event.
        /// </summary>
        private static DispatcherSynchronizationContext _dispatcherContext =
            new DispatcherSynchronizationContext();

        protected override void OnAttached()
        {
            base.OnAttached();

            PlaybackTreeService.RequestPlaybackTxSitesCompleted += new
                EventHandler<RequestPlaybackTreeTxSitesAsyncEventArgs>( OnRequestPlaybackTxSitesCompleted );
        }

        /// <summary>
        /// Set on every Invoke and read by the completion handler, so only the most recently
        /// clicked database can receive sites.
        /// </summary>
        private Database _playbackDatabase;

        protected override void Invoke( object parameter )
        {
            TreeViewItem ti = AssociatedObject.FindAncestor< TreeViewItem >();
            _playbackDatabase = ( Database ) ( AssociatedObject.DataContext );

            if ( ti != null )
            {
                // IsExpanded is read before the toggle below, so the fetch fires only when the
                // item is about to open and nothing has been loaded yet.
                if ( !ti.IsExpanded && _playbackDatabase.TxSites.Count == 0 )
                {
                    PlaybackTreeService.RequestPlaybackTxSitesAsynchronous( _playbackDatabase.ID );
                }

                ti.IsExpanded = !ti.IsExpanded;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            PlaybackTreeService.RequestPlaybackTxSitesCompleted -= OnRequestPlaybackTxSitesCompleted;
        }

        private void OnRequestPlaybackTxSitesCompleted( object sender,
            RequestPlaybackTreeTxSitesAsyncEventArgs e )
        {
            _dispatcherContext.Post
                (
                    delegate
                    {
                        // The service event is shared by every attached instance, so the ID check
                        // drops responses meant for other databases.
                        if ( _playbackDatabase != null && _playbackDatabase.ID == e.DatabaseID )
                        {
                            // Clearing first keeps a repeated response from adding duplicate
                            // sites.
                            _playbackDatabase.TxSites.Clear();
                            foreach ( TxSite ts in e.TxSites )
                            {
                                _playbackDatabase.TxSites.Add( ts );
                            }
                        }
                    }
                , null );
        }

    }
}
