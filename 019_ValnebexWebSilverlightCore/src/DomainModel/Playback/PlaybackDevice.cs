/*
 * Base of played-back devices. Uri, Name, SiteName, AssistantName and InitTime set and notify on
 * the calling thread. LastFrameTime, PlaybackSpeed and IsPaused store and notify only inside a
 * callback posted to the dispatcher. Equality goes by Uri, or by name and site together, which
 * VideoMatrix.FindMatchingItem relies on to find a shown device.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    /// <summary>
    /// A device played back from a recording: its site, the assistant (the site that plays it back),
    /// the start time and the play state. Each instance gets a new ContextId, the stream's context on
    /// the server.
    /// </summary>
    public abstract class PlaybackDevice : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Static, so one context is shared by every playback device of every subclass.
        /// </summary>
        protected static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();

        private readonly ulong _contextId;
        private string _uri = String.Empty;
        private string _name = String.Empty;
        private string _siteName = String.Empty;
        private string _assistantName = String.Empty;
        /// <summary>
        /// InitTime defaults to the moment of construction, in local time.
        /// </summary>
        private DateTime _initTime = DateTime.Now;
        private DateTime? _lastFrameTime;
        private PlaybackSpeedEnum _playbackSpeed = PlaybackSpeedEnum.Forward1;
        private bool _isPaused;

        protected PlaybackDevice()
        {
            // Each constructed instance takes a fresh id from ContextIdManager, including one
            // built by XML deserialization, so two equal devices can still differ in ContextId.
            _contextId = ContextIdManager.Instance.GenerateContextId();
        }

        public ulong ContextId
        {
            get { return _contextId; }
        }

        [XmlAttribute]
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; OnPropertyChanged("Uri"); }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        [XmlAttribute]
        public string SiteName
        {
            get { return _siteName; }
            set { _siteName = value; OnPropertyChanged("SiteName"); }
        }

        public string AssistantName
        {
            get { return _assistantName; }
            set { _assistantName = value; OnPropertyChanged("AssistantName"); }
        }

        public DateTime InitTime
        {
            get { return _initTime; }
            set { _initTime = value; OnPropertyChanged("InitTime"); }
        }

        public DateTime? LastFrameTime
        {
            get { return _lastFrameTime; }
            set
            {
                // The field changes only when the dispatcher runs the callback; setting a value
                // and reading it at once on the same thread still returns the old value.
                _synchronizationContext.Post(a =>
                {
                    _lastFrameTime = value;
                    OnPropertyChanged("LastFrameTime");
                }, null);
            }
        }

        public PlaybackSpeedEnum PlaybackSpeed
        {
            get { return _playbackSpeed; }
            set
            {
                _synchronizationContext.Post(a =>
                {
                    _playbackSpeed = value;
                    OnPropertyChanged("PlaybackSpeed");
                }, null);
            }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                _synchronizationContext.Post(a =>
                {
                    _isPaused = value;
                    OnPropertyChanged("IsPaused");
                }, null);
            }
        }

        /// <summary>
        /// Equal when the Uris match, or when both Name and SiteName match, as live devices are.
        /// </summary>
        public override bool Equals(object obj)
        {
            PlaybackDevice device = obj as PlaybackDevice;
            if (device == null)
                return false;

            // For example, two devices with different Uris, both named Cam1 on site North, still
            // compare equal.
            if (device.Uri.Equals(Uri))
                return true;

            // Name and SiteName comparisons are ordinal and case-sensitive, as string.Equals is.
            return device.Name.Equals(Name) && device.SiteName.Equals(SiteName);
        }
    }
}
