using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// Formati disponibili per codificare/decondificare un video
    /// </summary>
    public enum VideoFormat
    {
        /// <summary>
        /// JPEG
        /// </summary>
        [XmlEnum("JPEG")]
        JPEG,

        /// <summary>
        /// MPEG
        /// </summary>
        [XmlEnum("MPEG")]
        MPEG,

        /// <summary>
        /// H.264
        /// </summary>
        [XmlEnum("H264")]
        H264,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
    }
}
