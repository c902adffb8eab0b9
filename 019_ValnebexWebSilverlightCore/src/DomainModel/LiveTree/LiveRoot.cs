/*
 * Root of the live tree: one site collection, created with the object and never replaced, and a
 * Name that raises PropertyChanged on every set.
 */
using System.ComponentModel;
namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    public class LiveRoot : NotifyPropertyChangedBase
    {
        private LiveSiteCollection _liveTreeSites = new LiveSiteCollection();

        public LiveSiteCollection LiveTreeSites
        {
            get { return _liveTreeSites; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }
    }
}
