using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    public class GetListOfSitesResponseData : ResponseData
    {
        [XmlArrayItem(ElementName = "Site", Type = typeof(LiveSite))]
        public LiveSiteCollection Sites { get; set; }
    }

    /// <summary>
    /// The reply of list-sites: Data holds Sites/Site elements.
    /// </summary>
    [XmlRoot("Response")]
    public class GetListOfSitesRespose
    {
        public GetListOfSitesRespose()
        {
            Header = new Header();
            Data = new GetListOfSitesResponseData();
        }

        public Header Header { get; set; }
        public GetListOfSitesResponseData Data { get; set; }
    }

    public class GetDeviceListResponseData : ResponseData
    {
        [XmlArrayItem(ElementName = "Camera", Type = typeof(LiveSimpleCamera))]
        [XmlArrayItem(ElementName = "Microphone", Type = typeof(LiveMicrophone))]
        [XmlArrayItem(ElementName = "PtzCamera", Type = typeof(LivePtzCamera))]
        public LiveDeviceCollection Devices { get; set; }
    }

    /// <summary>
    /// The reply of list-devices (and of list-group-devices): Data holds Devices with Camera,
    /// PtzCamera and Microphone elements, as a group's devices are read.
    /// </summary>
    [XmlRoot("Response")]
    public class GetDeviceListResponse
    {
        public GetDeviceListResponse()
        {
            Header = new Header();
            Data = new GetDeviceListResponseData();
        }

        public Header Header { get; set; }
        public GetDeviceListResponseData Data { get; set; }
    }

    [XmlRoot("Response")]
    public class GetListOfGroupDevicesResponseData : GetDeviceListResponse
    {
    }
}
