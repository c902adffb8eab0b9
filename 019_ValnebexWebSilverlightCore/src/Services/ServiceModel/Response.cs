using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    /// <summary>
    /// A reply of the web API: &lt;Response&gt;&lt;Header/&gt;&lt;Data/&gt;&lt;/Response&gt;. Replies whose
    /// callers read nothing under Data are read as this type.
    /// </summary>
    [XmlRoot("Response")]
    public class Response
    {
        public Response()
        {
            Header = new Header();
        }

        public Header Header { get; set; }

        public ResponseData Data { get; set; }
    }

    /// <summary>
    /// Base of the payloads under Data.
    /// </summary>
    public class ResponseData
    {
    }

    /// <summary>
    /// The reply of start-live-video-stream; only its Header is read.
    /// </summary>
    [XmlRoot("Response")]
    public class StartLiveCameraResponseData : Response
    {
    }
}
