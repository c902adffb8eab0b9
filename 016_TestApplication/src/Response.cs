/*
 * Serves as the XML root for server replies: a header and optional data. A new instance starts
 * with a fresh header.
 */
using System.Xml.Serialization;
using System.Windows.Forms;

namespace TestApplication
{
    [XmlRoot("Response")]
    public class Response
    {
        public Response()
        {
            // default to success
            Header = new Header();
        }

        public Header Header { get; set; }
        public ResponseData Data { get; set; }
    }
}
