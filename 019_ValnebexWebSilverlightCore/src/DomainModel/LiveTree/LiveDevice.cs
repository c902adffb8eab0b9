/*
 * Base class for live devices. Each instance receives a context id from ContextIdManager when it
 * is constructed. Its XML attributes (Name, SiteName, Uri, SecondaryID, ConnectionState) raise
 * PropertyChanged on every set, even when the value has not changed. LastFrameTime is instead
 * posted through a shared DispatcherSynchronizationContext, so the store and its notification run
 * there and not on the caller's thread. Two devices are equal when their Uri matches, or when both
 * Name and SiteName match. LivePtzCamera is a LiveCamera subtype that carries the template and
 * drag-drop attributes.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.Presentation;
using Valnebex.Web.Silverlight.Core.Streams;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    public abstract class LiveDevice : NotifyPropertyChangedBase
    {
        protected static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();

        private ulong _contextId;
        private String _uri = String.Empty;
        private String _name = String.Empty;
        private String _siteName = String.Empty;
        private string _secondaryId = String.Empty;
        private DateTime? _lastFrameTime = null;
        private ConnectionState _connectionState = ConnectionState.Disconnected;

        public LiveDevice()
        {
            // The id is fixed for the life of the instance. ContextId has no setter and no
            // XmlAttribute, so a deserialized device gets a freshly generated id.
            _contextId = ContextIdManager.Instance.GenerateContextId();
        }

        public UInt64 ContextId
        {
            get { return _contextId; }
        }

        [XmlAttribute]
        public String SecondaryID
        {
            get { return _secondaryId; }
            set
            {
                _secondaryId = value;
                OnPropertyChanged("SecondaryID");
            }
        }

        [XmlAttribute]
        public ConnectionState ConnectionState
        {
            get { return _connectionState; }
            set
            {
                _connectionState = value;
                OnPropertyChanged("ConnectionState");
            }
        }


        [XmlAttribute]
        public String Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        [XmlAttribute]
        public string SiteName
        {
            get { return _siteName; }
            set
            {
                _siteName = value;
                OnPropertyChanged("SiteName");
            }
        }

        [XmlAttribute]
        public String Uri
        {
            get { return _uri; }
            set
            {
                _uri = value;
                OnPropertyChanged("Uri");
            }
        }

        public DateTime? LastFrameTime
        {
            get { return _lastFrameTime; }
            set
            {
                // The setter returns before the value is stored, so a read right after a set can
                // still return the old value until the posted callback has run.
                _synchronizationContext.Post((o) =>
                {
                    _lastFrameTime = value;
                    OnPropertyChanged("LastFrameTime");
                }, null);
            }
        }

        /// <summary>
        /// The Uri check comes first. Devices with different Uris, such as "a" and "b", are still
        /// equal if both Name and SiteName match. If the other device's Uri, Name or SiteName was
        /// set to null, calling Equals on it throws NullReferenceException.
        /// </summary>
        public override bool Equals(object obj)
        {
            LiveDevice device = obj as LiveDevice;
            if (device == null)
                return false;

            if (device.Uri.Equals(Uri))
                return true;

            if (device.Name.Equals(Name) && device.SiteName.Equals(SiteName))
                return true;

            return false;
        }
    }

    [DataTemplate("LiveVideoTemplate")]
    [ControllerDataTemplate("PtzControllerTemplate")]
    [Behaviors.CanDragDropDevice(true)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class LivePtzCamera : LiveCamera
    {
    }
}
