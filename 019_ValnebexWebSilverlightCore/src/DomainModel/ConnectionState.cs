using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// The connection status of a site.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// The site is connected.
        /// </summary>
        [XmlEnum("Connected")]
        Connected,

        /// <summary>
        /// The site is connected and there is an active file operation.
        /// </summary>
        [XmlEnum("Active")]
        Active,

        /// <summary>
        /// The site is not connected.
        /// </summary>
        [XmlEnum("Disconnected")]
        Disconnected,
    }
}
