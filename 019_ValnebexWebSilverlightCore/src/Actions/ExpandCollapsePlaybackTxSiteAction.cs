/*
 * Toggles the tree node that contains the associated panel. When a site with no devices is about
 * to expand, it also asks the playback tree service for that site's devices. It listens for the
 * service's completion event while attached. The handler posts through a dispatcher context and
 * refills the Devices of the site from the last Invoke, ignoring results for other site IDs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;
using Valnebex.Web.Silverlight.Core.System;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ExpandCollapsePlaybackTxSiteAction : Interactivity.TriggerAction<Panel>
    {
        /// <summary>
        /// Static, so all instances share one context; the completion handler posts through it
        /// instead of changing the collection on the thread that raised the event.
        /// </summary>
        private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
        /// <summary>
        /// Taken from the panel's DataContext on each Invoke and null before the first one, which
        /// the completion handler checks.
        /// </summary>
        TxSite _playbackTxSite;

        protected override void OnAttached()
        {
            base.OnAttached();

            PlaybackTreeService.RequestPlaybackDevicesCompleted += OnRequestPlaybackDevicesCompleted;
        }

        protected override void Invoke(object parameter)
        {
            var result = (AssociatedObject as Panel).FindAncestor<TreeViewItem>();
            _playbackTxSite = (TxSite)(AssociatedObject as FrameworkElement).DataContext;

            if (result != null)
            {
                // A request is sent only when the node is collapsed and the site has no devices,
                // so collapsing, or expanding a site that already has devices, sends nothing.
                if(!result.IsExpanded && _playbackTxSite.Devices.Count == 0)
                {
                    PlaybackTreeService.RequestPlaybackDevicesAsynchronous(_playbackTxSite.ID);
                }

                result.IsExpanded = !result.IsExpanded;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            PlaybackTreeService.RequestPlaybackDevicesCompleted -= OnRequestPlaybackDevicesCompleted;
        }

        private void OnRequestPlaybackDevicesCompleted(object sender, RequestPlaybackTreeDevicesAsyncEventArgs e)
        {
            _dispatcherContext.Post(a =>
            {
                // Completions for any site reach this handler, and the ID match keeps another
                // site's devices out of this one.
                if (_playbackTxSite != null && _playbackTxSite.ID == e.TxSiteID)
                {
                    _playbackTxSite.Devices.Clear();
                    foreach (var item in e.Devices)
                    {
                        _playbackTxSite.Devices.Add(item as PlaybackDevice);
                    }
                }
            }, null);
        }
    }
}
