using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// The two site types.
    /// </summary>
    public enum SiteType
    {
        /// <summary>
        /// The site is a DVR or an EncoderHub.
        /// </summary>
        [XmlEnum("Kollector")]
        Kollector,

        /// <summary>
        /// The site is a work station.
        /// </summary>
        [XmlEnum("Workstation")]
        Workstation,
    }
}
