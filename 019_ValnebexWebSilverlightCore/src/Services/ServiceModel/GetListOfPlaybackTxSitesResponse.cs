/*
 * Describes, for XmlSerializer, a reply whose root element is Response, holding a Header and a
 * Data part with a TxSites collection; the constructor fills both parts so a reply missing either
 * element still leaves it non-null.
 */
namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    using global::System.Xml.Serialization;
    using DomainModel.Playback;

    public class GetListOfPlaybackTxSitesResponseData
    {
        public TxSiteCollection TxSites { get; set; }
    }

    [XmlRoot("Response")]
    public class GetListOfPlaybackTxSitesRespose
    {
        // Constructors
        public GetListOfPlaybackTxSitesRespose()
        {
            Header = new Header();
            Data = new GetListOfPlaybackTxSitesResponseData();
        }

        // Properties
        public Header Header { get; set; }
        public GetListOfPlaybackTxSitesResponseData Data { get; set; }
    }
}
