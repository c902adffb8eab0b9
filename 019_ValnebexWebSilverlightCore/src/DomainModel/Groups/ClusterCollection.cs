/*
 * Observable list of Cluster items, so bound views see adds and removes.
 */
using System.Collections.ObjectModel;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Groups
{
    public class ClusterCollection : ObservableCollection<Cluster>
    {
    }
}
