/*
 * An observable list of LiveSite items that XmlSerializer maps to a root element named Sites with
 * no namespace.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    [XmlRoot("Sites", Namespace = "")]
    public class LiveSiteCollection : ObservableCollection<LiveSite>
    {
        public LiveSiteCollection()
            : base()
        {
        }
    }
}
