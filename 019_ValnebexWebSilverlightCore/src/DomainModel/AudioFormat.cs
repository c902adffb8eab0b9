using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// Formati disponibili per codificare/decodificare un audio
    /// </summary>
    public enum AudioFormat
    {
        /// <summary>
        /// Raw
        /// </summary>
        [XmlEnum("PCM")]
        PCM,

        /// <summary>
        /// G.711
        /// </summary>
        [XmlEnum("G711")]
        G711,

        /// <summary>
        /// G.721
        /// </summary>
        [XmlEnum("G721")]
        G721,

        /// <summary>
        /// G.726
        /// </summary>
        [XmlEnum("G726")]
        G726,
    }
}
