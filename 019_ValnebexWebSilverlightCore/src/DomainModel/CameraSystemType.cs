using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// The video systems.
    /// </summary>
    public enum CameraSystemType
    {
        /// <summary>
        /// Video is or will be PAL compatible.
        /// </summary>
        [XmlEnum("PAL")]
        PAL,

        /// <summary>
        /// Video is or will be NTSC compatible.
        /// </summary>
        [XmlEnum("NTSC")]
        NTSC,
    }
}
