/*
 * Holds the state of one playback group and raises property-change notifications for it: camera,
 * microphone, start time, last frame time, speed and paused flag. The IsPaused and PlaybackSpeed
 * setters do not store their value right away. They post the update to a synchronization context
 * shared by all instances, so a getter called just after the setter returns the old value until
 * the posted work runs. The other setters store the value and notify synchronously on the calling
 * thread.
 */
using System.ComponentModel;
using System;
using System.Xml.Serialization;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Presentation;



namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    [ControllerDataTemplate("PlaybackControllerTemplate")]
    [DataTemplate("PlaybackGroupVideoTemplate")]
	public class PlaybackGroup : NotifyPropertyChangedBase
	{
        /// <summary>
        /// A new group starts paused.
        /// </summary>
        private bool _isPaused = true;
        public bool IsPaused 
        {
            get { return _isPaused; }
            set { 
                _synchronizationContext.Post(delegate(object a) { _isPaused = value; OnPropertyChanged("IsPaused"); }, null); 
            }
        }

        /// <summary>
        /// Defaults to the moment the instance is created; StreamsManager.ActivatePlaybackGroup
        /// passes it on as the playback start time.
        /// </summary>
        private DateTime _initTime = DateTime.Now;
        public DateTime InitTime
        {
            get { return _initTime; }
            set { _initTime = value; OnPropertyChanged("InitTime"); }
        }

        private DateTime? _lastFrameTime = null;
        public DateTime? LastFrameTime
        {
            get { return _lastFrameTime; }
            set { _lastFrameTime = value; OnPropertyChanged("LastFrameTime"); }
        }

        private PlaybackSpeedEnum _playbackSpeed = PlaybackSpeedEnum.Forward1;
        public PlaybackSpeedEnum PlaybackSpeed
        {
            get { return _playbackSpeed; }
            set 
            {
                _synchronizationContext.Post(delegate(object a)
                {
                    _playbackSpeed = value; OnPropertyChanged("PlaybackSpeed");
                }, null); 
            }
        }

        private PlaybackCamera _playbackCamera;
        public PlaybackCamera Camera
        {
            get
            {
                return _playbackCamera;
            }
            set
            {
                _playbackCamera = value;
                OnPropertyChanged("Camera");

            }
        }

        private PlaybackMicrophone _playbackMicrophone;
        public PlaybackMicrophone Microphone
        {
            get
            {
                return _playbackMicrophone;
            }
            set
            {
                _playbackMicrophone = value;
                OnPropertyChanged("Microphone");
            }
        }


        /// <summary>
        /// Static, so every instance posts its deferred updates through this one context.
        /// </summary>
        static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();
	}
}
