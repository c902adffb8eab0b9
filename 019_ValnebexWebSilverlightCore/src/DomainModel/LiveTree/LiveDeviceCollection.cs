/*
 * Observable list of LiveDevice items that XML serialization maps to a Devices root element with
 * no namespace.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;


namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    [XmlRoot("Devices",Namespace="")]
    public class LiveDeviceCollection : ObservableCollection<LiveDevice>
    {
        
    }
}
