/*
 * Carry the results of group requests to event handlers. One holds the Cluster read for a groups
 * request, the other the device collection of a group. Each value is set once by the constructor
 * and has a private setter.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.Groups;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;

namespace Valnebex.Web.Silverlight.Core.Services.GroupsTree
{
    public class RequestGroupsEventArgs : EventArgs
    {
        public RequestGroupsEventArgs(Cluster cluster)
        {
            Cluster = cluster;
        }

        public Cluster Cluster { get; private set; }
    }

    public class RequestGroupDevicesEventArgs : EventArgs
    {
        public RequestGroupDevicesEventArgs(LiveDeviceCollection devices)
        {
            Devices = devices;
        }

        public LiveDeviceCollection Devices { get; private set; }
    }
}
