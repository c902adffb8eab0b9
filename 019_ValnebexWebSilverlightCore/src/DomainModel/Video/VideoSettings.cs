/*
 * Holds display settings in one static instance reached through Intance. Each setter stores the
 * value and then raises a property-changed notification under the property's own name, so bound
 * views refresh.
 */
using System.ComponentModel;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Video
{
    /// <summary>
    /// The video display settings that all views share (one instance).
    /// </summary>
    public class VideoSettings : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Created when the type is first used. Any code that wants the shared settings reads it
        /// through Intance.
        /// </summary>
        private static readonly VideoSettings s_instance = new VideoSettings();

        /// <summary>
        /// Starts at 1. The setter does not check the value against the sizes listed below, so any
        /// int is stored and announced.
        /// </summary>
        private int _videoSize = 1;
        private bool _overlayPtzControls;
        private bool _allowQuickPlaybackOnly;
        /// <summary>
        /// Menu bar control starts allowed; every other flag starts false.
        /// </summary>
        private bool _allowMenuBarControl = true;
        private bool _allowPlaybackOnScreenControl;

        public static VideoSettings Intance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// How many videos the matrix shows: 1, 4, 6, 9 or 16.
        /// </summary>
        public int VideoSize
        {
            get { return _videoSize; }
            // The notification is raised on every set, even when the new value equals the old one.
            set { _videoSize = value; OnPropertyChanged("VideoSize"); }
        }

        public bool OverlayPtzControls
        {
            get { return _overlayPtzControls; }
            set { _overlayPtzControls = value; OnPropertyChanged("OverlayPtzControls"); }
        }

        public bool AllowQuickPlaybackOnly
        {
            get { return _allowQuickPlaybackOnly; }
            set { _allowQuickPlaybackOnly = value; OnPropertyChanged("AllowQuickPlaybackOnly"); }
        }

        public bool AllowMenuBarControl
        {
            get { return _allowMenuBarControl; }
            set { _allowMenuBarControl = value; OnPropertyChanged("AllowMenuBarControl"); }
        }

        public bool AllowPlaybackOnScreenControl
        {
            get { return _allowPlaybackOnScreenControl; }
            set { _allowPlaybackOnScreenControl = value; OnPropertyChanged("AllowPlaybackOnScreenControl"); }
        }
    }
}
