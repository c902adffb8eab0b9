/*
 * XML shapes for a groups list response: a root element named Response holding a header and a data
 * part that carries a Cluster.
 */
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.DomainModel.Groups;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    public class GroupsResponseData : ResponseData
    {
        public Cluster ClusterCollection { get; set; }
    }

    [XmlRoot("Response")]
    public class GetListOfGroupsResponseData
    {
        public GetListOfGroupsResponseData()
        {
            // Both parts start non-null, so a fresh object can be filled directly.
            Header = new Header();
            Data = new GroupsResponseData();
        }

        public Header Header { get; set; }

        public GroupsResponseData Data { get; set; }
    }
}
