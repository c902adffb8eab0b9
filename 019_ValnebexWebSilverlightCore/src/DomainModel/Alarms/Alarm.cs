using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Alarms
{
    /// <summary>
    /// An alarm, read from an Alarm element (attributes) or from an ALARM record of the stream of data.
    /// </summary>
    public class Alarm : NotifyPropertyChangedBase
    {
        [XmlAttribute]
        public AlarmType AlarmType { get; set; }

        [XmlAttribute]
        public ulong AlarmValue { get; set; }

        [XmlAttribute]
        public string SiteName { get; set; }

        [XmlAttribute]
        public string DeviceName { get; set; }

        [XmlAttribute]
        public string SiteUri { get; set; }

        [XmlAttribute]
        public string DeviceUri { get; set; }

        [XmlAttribute]
        public DateTime LocalTime { get; set; }

        [XmlAttribute]
        public DateTime RemoteTime { get; set; }

        [XmlAttribute]
        public long TimeZoneId { get; set; }

        private bool _isAknowledged;

        /// <summary>
        /// Set when the user acknowledges the alarm; the alarm list counts those not yet acknowledged.
        /// </summary>
        [XmlIgnore]
        public bool IsAknowledged
        {
            get { return _isAknowledged; }
            set
            {
                _isAknowledged = value;
                OnPropertyChanged("IsAknowledged");
            }
        }
    }
}
