/*
 * Observable list of live roots, raising change events as roots are added or removed.
 */
using System.Collections.ObjectModel;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    public class LiveRootCollection : ObservableCollection<LiveRoot>
    {
    }
}
