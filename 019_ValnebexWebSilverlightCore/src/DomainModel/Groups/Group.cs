/*
 * A named group with a Uri and a collection of live devices, serialized to XML with Name and Uri
 * as attributes and Devices as an array. Name and Uri raise PropertyChanged only when the new
 * value differs from the current one.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Groups
{
    public class Group : NotifyPropertyChangedBase
    {
        private string _name = string.Empty;
        private string _uri = string.Empty;
        private LiveDeviceCollection _liveDevices = new LiveDeviceCollection();

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;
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
                if (_uri == value)
                    return;
                _uri = value;
                OnPropertyChanged("Uri");
            }
        }

        /// <summary>
        /// Each XmlArrayItem maps one concrete device type to its element name, so the serializer
        /// writes and reads Camera, Microphone and PtzCamera elements by type.
        /// </summary>
        [XmlArrayItem(ElementName = "Camera", Type = typeof(LiveSimpleCamera))]
        [XmlArrayItem(ElementName = "Microphone", Type = typeof(LiveMicrophone))]
        [XmlArrayItem(ElementName = "PtzCamera", Type = typeof(LivePtzCamera))]
        [XmlArray]
        public LiveDeviceCollection Devices
        {
            // The collection is created with the group and has no setter, so callers add to or
            // clear this same instance and never replace it.
            get { return _liveDevices; }
        }
    }
}
