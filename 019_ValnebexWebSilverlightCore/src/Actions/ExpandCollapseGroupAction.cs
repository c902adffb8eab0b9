/*
 * Expands the tree item that holds a group panel, first loading the group's devices from
 * GroupsTreeService if none are loaded yet. The action subscribes to the service's static
 * completed and failed events just before sending the request. Each handler removes both
 * subscriptions, so only the first reply after a request is handled. When a master view model
 * exists, it shows a loading operation for the request's duration and an error on failure.
 */
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Groups;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.GroupsTree;
using Valnebex.Web.Silverlight.Core.System;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ExpandCollapseGroupAction : TriggerAction<Panel>
    {
        #region Fields (1) 

        /// <summary>
        /// The group whose devices are being loaded; Invoke sets it each time and the completion
        /// handler reads it when the reply arrives.
        /// </summary>
        private Group _group;

        #endregion Fields 

        #region Methods (2) 

        // Protected Methods (1) 

        protected override void Invoke(object parameter)
        {
            MasterViewModel masterModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            var item = AssociatedObject.FindAncestor<TreeViewItem>();
            // The panel's data context must be a Group; any other type makes the cast throw before
            // anything else happens.
            _group = (Group)AssociatedObject.DataContext;
            if (item != null)
            {
                // Devices are requested only when the item is collapsed and the group has none
                // yet, so reopening a loaded group does not call the service again.
                if (!item.IsExpanded && _group.Devices.Count == 0)
                {
                    // Handlers are attached before the request is sent, so a reply that comes back
                    // quickly is not missed.
                    GroupsTreeService.RequestGroupDevicesCompleted += GroupsTreeService_RequestGroupDevicesCompleted;
                    GroupsTreeService.RequestFailed += GroupsTreeService_RequestFailed;
                    GroupsTreeService.RequestGetGroupDevices(_group.Uri);
                    if (masterModel!=null)
                        masterModel.AddOperation(this, string.Format(OperationsStringTable.LoadingGroupDevices, _group.Name));
                }

                if (!item.IsExpanded)
                {
                    item.IsExpanded = true;
                }
            }
        }

        // Private Methods (2) 

        private void GroupsTreeService_RequestFailed(object sender, RequestFailedEventArgs e)
        {
            MasterViewModel masterModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            GroupsTreeService.RequestGroupDevicesCompleted -= GroupsTreeService_RequestGroupDevicesCompleted;
            GroupsTreeService.RequestFailed -= GroupsTreeService_RequestFailed;
            if (masterModel!=null)
            {
                masterModel.RemoveOperation(this);
                masterModel.AddError(e.Description);
            }
            if (masterModel != null) masterModel.RemoveOperation(this);
        }

        private void GroupsTreeService_RequestGroupDevicesCompleted(object sender, RequestGroupDevicesEventArgs e)
        {
            MasterViewModel masterModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            GroupsTreeService.RequestGroupDevicesCompleted -= GroupsTreeService_RequestGroupDevicesCompleted;
            GroupsTreeService.RequestFailed -= GroupsTreeService_RequestFailed;
            if (_group != null)
            {
                // Existing entries are cleared before the reply's devices are added, each marked
                // Connected, so the collection holds exactly what the service returned.
                _group.Devices.Clear();
                foreach (LiveDevice device in e.Devices)
                {
                    device.ConnectionState = ConnectionState.Connected;
                    _group.Devices.Add(device);
                }
            }
            if (masterModel != null) masterModel.RemoveOperation(this);
        }

        #endregion Methods 
    }
}
