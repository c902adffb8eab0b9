/*
 * Playback camera whose display properties raise change notifications through the inherited
 * synchronization context. VideoFormat, ImageSource and Fps post both the assignment and the
 * notification, so their getters return the old value until the posted callback runs. PictureWidth
 * and PictureHeight store at once and post only the notification. The class attributes select the
 * controller and video templates and allow the device to be dragged and dropped.
 */
using System.Windows.Media;
using System.Xml.Serialization;
using Valnebex.Web.Silverlight.Core.Presentation;
using Valnebex.Web.Silverlight.Core.DomainModel.Video;
using Valnebex.Web.Silverlight.Core.Behaviors;

namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    [ControllerDataTemplate("PlaybackControllerTemplate"), DataTemplate("PlaybackVideoTemplate")]
    [CanDragDropDevice(true)]
    public class PlaybackCamera : PlaybackDevice
    {
        private CameraSystemType _cameraSystemType;
        [XmlAttribute]
        public CameraSystemType SystemType
        {
            get { return _cameraSystemType; }
            set
            {
                _cameraSystemType = value;
                OnPropertyChanged("SystemType");
            }
        }

        private VideoFormat _videoFormat;
        [XmlAttribute]
        public VideoFormat VideoFormat
        {
            get { return _videoFormat; }
            set
            {
                // Compared with the value stored at call time, so two different values set in
                // quick succession are both posted and the last one posted ends up stored.
                if (_videoFormat != value)
                {
                    _synchronizationContext.Post(a =>
                    {
                        _videoFormat = value;
                        OnPropertyChanged("VideoFormat");
                    },null);
                }
            }
        }

        private ImageSource _imageSource;
        public ImageSource ImageSource
        {
            get { return _imageSource; }
            set
            {
                // No equality check here, so every set posts a notification even when the image is
                // unchanged.
                _synchronizationContext.Post(a =>
                {
                    _imageSource = value;
                    OnPropertyChanged("ImageSource");
                },null);
            }
        }

        private string _fps = string.Empty;
        public string Fps
        {
            get { return _fps; }
            set
            {
                _synchronizationContext.Post(a =>
                {
                    _fps = value;
                    OnPropertyChanged("Fps");
                },null);
            }
        }

        private double _pictureWidth;
        public double PictureWidth
        {
            get { return _pictureWidth; }
            set
            {
                // Checked and stored synchronously, so a repeated equal value is ignored at once
                // and the getter sees the new size before the notification runs.
                if (_pictureWidth != value)
                {
                    _pictureWidth = value;
                    _synchronizationContext.Post(a => OnPropertyChanged("PictureWidth"),null);
                }
            }
        }

        private double _pictureHeight;
        public double PictureHeight
        {
            get { return _pictureHeight; }
            set
            {
                if (_pictureHeight != value)
                {
                    _pictureHeight = value;
                    _synchronizationContext.Post(a=>OnPropertyChanged("PictureHeight"),null);
                }
            }
        }

        public VideoSettings VideoSettings
        {
            // Read-only pass-through to the shared VideoSettings instance, the same object for
            // every camera.
            get { return VideoSettings.Intance; }
        }
    }
}
