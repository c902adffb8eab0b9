/*
 * Define the XML shapes of two replies. Each is rooted at a Response element with a Header and a
 * Data payload; one payload holds a DatabaseCollection, the other a PlaybackDeviceCollection. The
 * constructors create Header and Data, so a reply missing those elements still yields non-null
 * objects.
 */
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    public class GetListOfPlaybackDatabasesResponseData
    {
        public DatabaseCollection Databases { get; set; }
    }

    [XmlRoot("Response")]
    public class GetListOfPlaybackDatabasesRespose
    {
        public GetListOfPlaybackDatabasesRespose()
        {
            Header = new Header();
            Data = new GetListOfPlaybackDatabasesResponseData();
        }

        public Header Header { get; set; }
        public GetListOfPlaybackDatabasesResponseData Data { get; set; }
    }

    public class GetListOfPlaybackDevicesResponseData
    {
        /// <summary>
        /// Each array item is built as PlaybackCamera or PlaybackMicrophone according to its
        /// element name, so the collection holds the concrete subtypes.
        /// </summary>
        [XmlArrayItem(ElementName = "PlaybackCamera", Type = typeof(PlaybackCamera))]
        [XmlArrayItem(ElementName = "PlaybackMicrophone", Type = typeof(PlaybackMicrophone))]
        public PlaybackDeviceCollection PlaybackDevices { get; set; }
    }

    [XmlRoot("Response")]
    public class GetListOfPlaybackDevicesRespose
    {
        public GetListOfPlaybackDevicesRespose()
        {
            Header = new Header();
            Data = new GetListOfPlaybackDevicesResponseData();
        }

        public Header Header { get; set; }
        public GetListOfPlaybackDevicesResponseData Data { get; set; }
    }
}
