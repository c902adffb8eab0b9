using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// DEPRECATED
    /// I valori di campionamento audio disponibili.
    /// </summary>
    public enum SampleRate
    {
        /// <summary>
        /// 8 kHz
        /// </summary>
        [XmlEnum("8000")]
        Rate8000,

        /// <summary>
        /// 16 kHz
        /// </summary>
        [XmlEnum("16000")]
        Rate16000,

        /// <summary>
        /// 24 kHz
        /// </summary>
        [XmlEnum("24000")]
        Rate24000,
    };
}
