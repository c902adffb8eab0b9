/*
 * Loads a live site's devices the first time its tree node is expanded, then opens the node.
 * Invoke takes the site from the panel's DataContext. If the enclosing TreeViewItem is collapsed
 * and the site has no devices, it subscribes to the shared LiveTreeService events, starts the
 * request and shows a loading operation. The completion handler fills the site's device list on
 * the dispatcher thread and clears the operation. The failure handler collapses the node and
 * replaces the operation with an error. Both handlers unsubscribe before posting.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Services.LiveTree;
using Valnebex.Web.Silverlight.Core.System;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ExpandCollapseLiveSiteAction : TriggerAction<Panel>
    {
        protected override void Invoke(Object parameter)
        {
            var masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            var treeViewItem = AssociatedObject.FindAncestor<TreeViewItem>();
            // _liveSite is overwritten on every invoke, so the handlers compare against the site
            // of the most recent click.
            _liveSite = (LiveSite)AssociatedObject.DataContext;

            if (treeViewItem != null)
            {
                if (treeViewItem.IsExpanded == false && _liveSite.Devices.Count == 0)
                {
                    // Handlers are attached for each request. Both this site's completion and failure
                    // detach both of them, so each request's outcome is handled once.
                    LiveTreeService.RequestDevicesCompleted += LiveTreeService_RequestDevicesCompleted;
                    LiveTreeService.RequestFailed += LiveTreeService_RequestFailed;
                    LiveTreeService.RequestSiteDevicesAsynchronous(_liveSite.Name, _liveSite.Id);

                    if (masterViewModel != null)
                        masterViewModel.AddOperation(this, String.Format(Core.Resources.OperationsStringTable.LoadingDevices, _liveSite.Name));
                }
                // Runs whether or not a request was started, so a node whose devices are already
                // loaded just opens.
                if (treeViewItem.IsExpanded == false)
                    treeViewItem.IsExpanded = true;
            }
        }
        
        private void LiveTreeService_RequestDevicesCompleted(object sender, RequestLiveSiteDevicesAsyncEventArgs e)
        {
            var requestedSite = _liveSite;
            // The service events are static and shared, so a completion for another site is
            // ignored here and leaves this instance's handlers attached.
            if (requestedSite == null || requestedSite.Id != e.SiteId)
                return;

            LiveTreeService.RequestDevicesCompleted -= LiveTreeService_RequestDevicesCompleted;
            LiveTreeService.RequestFailed -= LiveTreeService_RequestFailed;

            _dispatcherContext.Post(delegate(Object arg) {
                var masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

                if (_liveSite != null)
                {
                    // Checked again inside the posted delegate because another invoke can replace
                    // _liveSite before the delegate runs.
                    if (_liveSite.Id == e.SiteId && e.Devices != null)
                    {
                        // Clearing first means the list holds exactly the returned devices instead
                        // of appending to what was there.
                        _liveSite.Devices.Clear();
                        for (int i = 0; i < e.Devices.Count; i++)
                        {
                            LiveDevice device = e.Devices[i];
                            device.SiteName = _liveSite.Name;
                            _liveSite.Devices.Add(device);
                        }
                        if (masterViewModel != null)
                            masterViewModel.RemoveOperation(this);
                    }
                }
            }, null);
        }

        private void LiveTreeService_RequestFailed(object sender, Services.RequestFailedEventArgs e)
        {
            /* capture the local variable before syncing */
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            
            LiveTreeService.RequestDevicesCompleted -= LiveTreeService_RequestDevicesCompleted;
            LiveTreeService.RequestFailed -= LiveTreeService_RequestFailed;

            _dispatcherContext.Post(delegate(Object arg)
            {
                var treeViewItem = AssociatedObject.FindAncestor<TreeViewItem>();
                // Refreshes _liveSite from the panel's current DataContext.
                _liveSite = (LiveSite)AssociatedObject.DataContext;

                if (treeViewItem != null)
                    treeViewItem.IsExpanded = false;
            }, null);

            if (masterViewModel != null)
            {
                masterViewModel.RemoveOperation(this);
                masterViewModel.AddError(e.Description);
            }
        }

        private LiveSite _liveSite;

        /// <summary>
        /// Static, so every instance posts through the same context; Post queues the delegate on
        /// the dispatcher, where tree items and bound collections may be changed.
        /// </summary>
        private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
    }
}
