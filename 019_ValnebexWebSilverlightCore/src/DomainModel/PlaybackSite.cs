/*
 * XML-serializable description of a playback site. Name, ID, site type and URI map to attributes,
 * and the databases map to a child list of Database elements; every setter stores the value and
 * raises a property-change notification.
 */
using System.ComponentModel;
using System;
using System.Xml;
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Behaviors;

namespace Valnebex.Web.Silverlight.Core.DomainModel
{
    /// <summary>
    /// Carries the same CanDragDropDevice(true) flag as LiveSimpleCamera.
    /// </summary>
    [CanDragDropDevice(true)]
    public class PlaybackSite : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs to create instances while reading.
        /// </summary>
        public PlaybackSite()
        {
        }

        /// <summary>
        /// Starts as an empty collection, so Databases is non-null unless a caller assigns null.
        /// </summary>
        private DatabaseCollection _databases = new DatabaseCollection();
        /// <summary>
        /// With no name given, the list element takes the property name Databases, and each item is
        /// written as a Database element.
        /// </summary>
        [XmlArray()]
        [XmlArrayItem(ElementName = "Database", Type = typeof(Database ))]
        public DatabaseCollection Databases
        {
            get
            {
                return _databases;
            }
            set
            {
                _databases = value;
                OnPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Name and Uri default to empty strings rather than null; ID defaults to 0.
        /// </summary>
        private string _name = string.Empty;
        [XmlAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private ulong _id;
        [XmlAttribute()]
        public ulong ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }

        private SiteType _type;
        [XmlAttribute()]
        public SiteType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        private string _uri = string.Empty;
        [XmlAttribute()]
        public string Uri
        {
            get
            {
                return _uri;
            }
            set
            {
                _uri = value;
                OnPropertyChanged("URI");
            }
        }
    }
}
