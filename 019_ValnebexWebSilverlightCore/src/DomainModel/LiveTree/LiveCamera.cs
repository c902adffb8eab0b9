/*
 * A live camera whose stream-fed state reaches bindings through the inherited synchronization
 * context. VideoFormat, ImageSource and Fps store the value inside the posted callback, so their
 * getters return the old value until the dispatcher runs it. PictureWidth and PictureHeight store
 * at once and post only the change notification.
 */
using System;
using System.Windows.Media;

namespace Valnebex.Web.Silverlight.Core.DomainModel.LiveTree
{
    /// <summary>
    /// A live camera: what its stream shows (picture, format, frame rate, size) is posted to the
    /// dispatcher, since the stream sets it from its own thread.
    /// </summary>
    public abstract class LiveCamera : LiveDevice
    {
        private VideoFormat _videoFormat;
        private ImageSource _imageSource;
        /// <summary>
        /// Fps starts empty rather than null, so a binding shows nothing before the first rate
        /// arrives.
        /// </summary>
        private string _fps = String.Empty;
        private double _pictureWidth;
        private double _pictureHeight;

        public VideoFormat VideoFormat
        {
            get { return _videoFormat; }
            set
            {
                _synchronizationContext.Post(a =>
                {
                    _videoFormat = value;
                    OnPropertyChanged("VideoFormat");
                }, null);
            }
        }

        public ImageSource ImageSource
        {
            get { return _imageSource; }
            set
            {
                _synchronizationContext.Post(a =>
                {
                    _imageSource = value;
                    OnPropertyChanged("ImageSource");
                }, null);
            }
        }

        public string Fps
        {
            get { return _fps; }
            set
            {
                _synchronizationContext.Post(a =>
                {
                    _fps = value;
                    OnPropertyChanged("Fps");
                }, null);
            }
        }

        public double PictureWidth
        {
            get { return _pictureWidth; }
            set
            {
                // Stored before the post, so a read on the setting thread right after the set
                // already sees the new width.
                _pictureWidth = value;
                _synchronizationContext.Post(a => OnPropertyChanged("PictureWidth"), null);
            }
        }

        public double PictureHeight
        {
            get { return _pictureHeight; }
            set
            {
                _pictureHeight = value;
                _synchronizationContext.Post(a => OnPropertyChanged("PictureHeight"), null);
            }
        }
    }
}
