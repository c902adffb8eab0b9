using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    /// <summary>
    /// A recording database of a playback site; its Tx-sites are filled when it is expanded.
    /// </summary>
    public class Database : NotifyPropertyChangedBase
    {
        private readonly TxSiteCollection _txSites = new TxSiteCollection();

        [XmlAttribute]
        public ulong ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool IsArchive { get; set; }

        [XmlIgnore]
        public TxSiteCollection TxSites
        {
            get { return _txSites; }
        }
    }

    public class DatabaseCollection : ObservableCollection<Database>
    {
    }

    /// <summary>
    /// A transmitting site of a database; its devices are filled when it is expanded.
    /// </summary>
    public class TxSite : NotifyPropertyChangedBase
    {
        private readonly PlaybackDeviceCollection _devices = new PlaybackDeviceCollection();

        [XmlAttribute]
        public ulong ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlIgnore]
        public PlaybackDeviceCollection Devices
        {
            get { return _devices; }
        }
    }

    public class TxSiteCollection : ObservableCollection<TxSite>
    {
    }
}
