/*
 * Toggles a playback site's tree node when the panel's trigger fires. The first time an empty site
 * is opened, it asks the playback tree service for that site's databases. Each attached action
 * listens to the service's static completion event from attach to detach. Because every instance
 * hears every reply, it fills in only the site whose ID matches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;
using Valnebex.Web.Silverlight.Core.System;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ExpandCollapsePlaybackSiteAction : TriggerAction<Panel>
    {

        // ! The relevant item is the list of databases
        private PlaybackSite _playbackSite; 

        #region TriggerAction Overrides
        protected override void OnAttached()
        {
            base.OnAttached();
			PlaybackTreeService.RequestPlaybackDatabasesCompleted += new EventHandler<RequestPlaybackSiteDatabasesAsyncEventArgs>(OnRequestPlaybackDatabasesCompleted);
        }

        protected override void Invoke(object parameter)
        {
            var treeViewItem = AssociatedObject.FindAncestor<TreeViewItem>();
            // The panel's DataContext must be a PlaybackSite. It is kept so the completion handler
            // can match a reply to the site this instance last toggled.
            _playbackSite = (PlaybackSite)AssociatedObject.DataContext;

            if (treeViewItem != null)
            {
                // The fetch happens only when opening a site with no databases; a site that
                // already has them reopens with them as they are.
                if (treeViewItem.IsExpanded == false && _playbackSite.Databases.Count == 0)
                {
                    PlaybackTreeService.RequestPlaybackDatabasesAsynchronous(_playbackSite.ID);
                }
                treeViewItem.IsExpanded = !treeViewItem.IsExpanded;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
			PlaybackTreeService.RequestPlaybackDatabasesCompleted -= new EventHandler<RequestPlaybackSiteDatabasesAsyncEventArgs>(OnRequestPlaybackDatabasesCompleted);
        }
        #endregion

		private void OnRequestPlaybackDatabasesCompleted(object sender, RequestPlaybackSiteDatabasesAsyncEventArgs e)
		{
			_dispatcherContext.Post(delegate
			{
				if (null != _playbackSite && _playbackSite.ID == e.SiteID)
				{
					// Clearing first makes the reply replace the site's list rather than add to
					// it.
					_playbackSite.Databases.Clear();
					foreach (Database db in e.Databases)
					{
						_playbackSite.Databases.Add(db);
					}
				}
			}, null);
		}

		#region Private Members
		/// <summary>
		/// This is static, so all instances share one context, and updates are posted to the
		/// dispatcher instead of running inline.
		/// </summary>
		private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
        #endregion
    }
}
