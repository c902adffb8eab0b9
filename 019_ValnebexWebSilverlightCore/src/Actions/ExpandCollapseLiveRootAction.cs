/*
 * Toggles a live-root tree node when its panel is triggered. It fetches the root's site list from
 * LiveTreeService the first time the node is expanded while empty. The request is asynchronous:
 * completion and failure handlers unsubscribe themselves and post their work through a shared
 * dispatcher context. They then fill the root's sites or report an error, and clear the progress
 * entry registered under this action.
 */
using System;
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Services.LiveTree;
using Valnebex.Web.Silverlight.Core.Services;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.System;

namespace Valnebex.Web.Silverlight.Core.Actions
{
  public class ExpandCollapseLiveRootAction : TriggerAction<Panel>
  {
    LiveRoot _liveRoot;
    /// <summary>
    /// Shared by all instances; posting through it runs the handlers' work on the UI thread, where
    /// the bound collections and view model can be changed.
    /// </summary>
    static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();

    protected override void Invoke(object parameter)
    {
      TreeViewItem treeViewItem = AssociatedObject.FindAncestor<TreeViewItem>();
      _liveRoot = (LiveRoot)AssociatedObject.DataContext;
      if (treeViewItem != null)
      {
        // Only fetches when about to expand a root with no sites, so collapsing or re-expanding a
        // loaded root does not fetch again.
        if (!treeViewItem.IsExpanded && _liveRoot.LiveTreeSites.Count == 0)
        {
          LoadListOfSitesForRootItem(_liveRoot);
        }
        // The node toggles at once; the sites arrive later and fill the expanded node.
        treeViewItem.IsExpanded = !treeViewItem.IsExpanded;
      }
    }

    public void LoadListOfSitesForRootItem(LiveRoot liveRoot)
    {
      MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
      // The completion handler fills whichever root was stored here last.
      _liveRoot = liveRoot;
      LiveTreeService.RequestSitesCompleted += LiveTreeService_RequestSitesCompleted;
      LiveTreeService.RequestFailed += LiveTreeService_RequestSitesFailed;
      LiveTreeService.RequestSitesAsynchronous();

      if (masterViewModel != null)
      {
        // The operation is keyed by this action so the handlers can remove it.
        masterViewModel.AddOperation(this, OperationsStringTable.LoadingSites);
      }
    }

    void LiveTreeService_RequestSitesCompleted(object sender, RequestLiveSitesAsyncEventArgs e)
    {
      LiveTreeService.RequestSitesCompleted -= LiveTreeService_RequestSitesCompleted;
      LiveTreeService.RequestFailed -= LiveTreeService_RequestSitesFailed;
      _dispatcherContext.Post(delegate(object state)
        {
          MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
          if (_liveRoot != null)
          {
            // Clears first so a repeated load replaces the list instead of appending to it.
            _liveRoot.LiveTreeSites.Clear();
            foreach (LiveSite site in e.Sites)
            {
              // Ids are 1-based by insertion order: the first site gets 0 + 1 = 1, the third gets
              // 3.
              site.Id = (UInt64)_liveRoot.LiveTreeSites.Count + 1;
              _liveRoot.LiveTreeSites.Add(site);
            }
          }

          if (masterViewModel != null)
            masterViewModel.RemoveOperation(this);
        }, null);
    }

    void LiveTreeService_RequestSitesFailed(object sender, RequestFailedEventArgs e)
    {
      LiveTreeService.RequestSitesCompleted -= LiveTreeService_RequestSitesCompleted;
      LiveTreeService.RequestFailed -= LiveTreeService_RequestSitesFailed;
      _dispatcherContext.Post(delegate(object state)
      {
        MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
        if (masterViewModel != null)
        {
          masterViewModel.RemoveOperation(this);
          // The failure leaves the root's sites unchanged and reports the service's description as
          // an error.
          masterViewModel.AddError(e.Description);
        }
      }, null);
    }
  }
}
