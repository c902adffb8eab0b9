using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    /// <summary>
    /// A site of the live tree, read from the Site elements of list-sites; its devices are filled
    /// when the site is expanded (list-devices).
    /// </summary>
    public class LiveSite : NotifyPropertyChangedBase
    {
        private ulong _id;
        private string _name = String.Empty;
        private string _uri = String.Empty;
        private LiveDeviceCollection _devices = new LiveDeviceCollection();

        [XmlAttribute("ID")]
        public ulong Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        [XmlAttribute]
        public string Uri
        {
            get { return _uri; }
            set
            {
                _uri = value;
                OnPropertyChanged("Uri");
            }
        }

        [XmlIgnore]
        public LiveDeviceCollection Devices
        {
            get { return _devices; }
        }
    }
}
