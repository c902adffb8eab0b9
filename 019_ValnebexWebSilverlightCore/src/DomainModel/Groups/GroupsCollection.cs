/*
 * Observable list of Group items whose XML root element is ClusterCollection.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Groups
{
	[XmlRoot("ClusterCollection", Namespace = "")]
	public class GroupsCollection : ObservableCollection<Group>
	{
	}
}
