using System;
using System.Linq;
using System.Xml.Serialization;

using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    /// <summary>
    /// Sites is left null until the deserializer fills it from the Sites element under Data.
    /// </summary>
    public class GetListOfPlaybackSitesResponseData
    {
        // ! This object is expected as part of a response from the host, so no need to create and default it
		[XmlArrayItem("Site")]
		public PlaybackSiteCollection Sites { get; set; }
    }

    /*
	<?xml version="1.0" encoding="utf-8" ?>
	<Response>
		<Header>
			<Result>0</Result>
			<Description>OK</Description>
			<Context>1234</Context>
		</Header>
		<Data>
			<Sites>
				<Site Id="123" Name="Kollector_1" Uri="net.tcp://host.example/IP/Service/123" />
			</Sites>
		</Data>
	</Response>
    */

	[XmlRoot("Response")]
    public class GetListOfPlaybackSitesRespose
    {
        /// <summary>
        /// Header and Data exist up front, so they stay non-null when the XML leaves those elements
        /// out. Data.Sites can still be null.
        /// </summary>
        public GetListOfPlaybackSitesRespose()
        {
            Header = new Header();
            Data = new GetListOfPlaybackSitesResponseData();
        }
        public Header Header { get; set; }
        public GetListOfPlaybackSitesResponseData Data { get; set; }
    }
}
