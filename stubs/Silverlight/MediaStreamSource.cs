// Stand-in for the Silverlight media pipeline: MediaStreamSource with its description, sample and
// attribute-key types, and MediaElement.SetSource. There is no decoder or renderer here (WPF's
// MediaElement plays only URIs): the stand-in drives a source as the player does (open, seek to 0, then
// ask each stream for samples one after another until a stream ends) and keeps the last sample.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace System.Windows.Media
{
    /// <summary>
    /// Enums and the two description classes only carry values; MediaStreamSource keeps the streams
    /// that a subclass reports on open and, from thread-pool work items, asks each for samples
    /// until that stream sends a sample without a stream, or until the element is given another
    /// source.
    /// </summary>
    public enum MediaStreamType
    {
        Audio,
        Video,
    }

    public enum MediaStreamSourceDiagnosticKind
    {
        DownloadProgressAsPercent,
        BufferLevelInMilliseconds,
        BufferLevelInBytes,
    }

    public enum MediaSourceAttributesKeys
    {
        CanSeek,
        Duration,
    }

    public enum MediaStreamAttributeKeys
    {
        VideoFourCC,
        CodecPrivateData,
        Width,
        Height,
    }

    public enum MediaSampleAttributeKeys
    {
        FrameWidth,
        FrameHeight,
    }

    public class MediaStreamDescription
    {
        public MediaStreamDescription(MediaStreamType type, IDictionary<MediaStreamAttributeKeys, string> mediaStreamAttributes)
        {
            Type = type;
            MediaAttributes = mediaStreamAttributes;
        }

        public MediaStreamType Type { get; private set; }

        public IDictionary<MediaStreamAttributeKeys, string> MediaAttributes { get; private set; }
    }

    public class MediaStreamSample
    {
        public MediaStreamSample(MediaStreamDescription mediaStreamDescription, Stream stream, long offset, long count,
            long timestamp, IDictionary<MediaSampleAttributeKeys, string> attributes)
        {
            MediaStreamDescription = mediaStreamDescription;
            Stream = stream;
            Offset = offset;
            Count = count;
            Timestamp = timestamp;
            Attributes = attributes;
        }

        public MediaStreamDescription MediaStreamDescription { get; private set; }
        public Stream Stream { get; private set; }
        public long Offset { get; private set; }
        public long Count { get; private set; }
        public long Timestamp { get; private set; }
        public IDictionary<MediaSampleAttributeKeys, string> Attributes { get; private set; }
    }

    public abstract class MediaStreamSource
    {
        private readonly List<MediaStreamDescription> _streams = new List<MediaStreamDescription>();
        private volatile bool _isOpen;

        protected abstract void OpenMediaAsync();
        protected abstract void SeekAsync(long seekToTime);
        protected abstract void GetSampleAsync(MediaStreamType mediaStreamType);
        protected abstract void SwitchMediaStreamAsync(MediaStreamDescription mediaStreamDescription);
        protected abstract void GetDiagnosticAsync(MediaStreamSourceDiagnosticKind diagnosticKind);
        protected abstract void CloseMedia();

        /// <summary>
        /// The last sample that the source delivered, and how many it delivered.
        /// </summary>
        public MediaStreamSample LastSample { get; private set; }

        public long SamplesReceived { get; private set; }

        internal void Open()
        {
            _isOpen = true;
            OpenMediaAsync();
        }

        internal void Close()
        {
            _isOpen = false;
            CloseMedia();
        }

        /// <summary>
        /// In this stub the source attributes, such as Duration and CanSeek, are ignored, while
        /// Silverlight's player reads them.
        /// </summary>
        protected void ReportOpenMediaCompleted(IDictionary<MediaSourceAttributesKeys, string> mediaStreamAttributes,
            IEnumerable<MediaStreamDescription> availableMediaStreams)
        {
            lock (_streams)
            {
                _streams.Clear();
                _streams.AddRange(availableMediaStreams);
            }
            ThreadPool.QueueUserWorkItem(o => SeekAsync(0));
        }

        protected void ReportSeekCompleted(long timeSeekedTo)
        {
            MediaStreamDescription[] streams;
            lock (_streams)
            {
                streams = _streams.ToArray();
            }
            foreach (MediaStreamDescription stream in streams)
            {
                RequestSample(stream.Type);
            }
        }

        /// <summary>
        /// A sample without a stream ends that media stream; any other asks for the next sample.
        /// </summary>
        protected void ReportGetSampleCompleted(MediaStreamSample mediaStreamSample)
        {
            LastSample = mediaStreamSample;
            SamplesReceived++;
            if (mediaStreamSample.Stream != null)
            {
                RequestSample(mediaStreamSample.MediaStreamDescription.Type);
            }
        }

        /// <summary>
        /// In this stub buffering progress is dropped; in Silverlight it shows as the
        /// MediaElement's BufferingProgress.
        /// </summary>
        protected void ReportGetSampleProgress(double bufferingProgress)
        {
        }

        protected void ReportSwitchMediaStreamCompleted(MediaStreamDescription mediaStreamDescription)
        {
        }

        private void RequestSample(MediaStreamType type)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                if (_isOpen)
                {
                    GetSampleAsync(type);
                }
            });
        }
    }
}

namespace System.Windows.Controls
{
    using System.Windows.Media;

    public static class MediaElementSourceExtensions
    {
        private static readonly ConditionalWeakTable<MediaElement, MediaStreamSource> s_sources =
            new ConditionalWeakTable<MediaElement, MediaStreamSource>();

        /// <summary>
        /// Attaches the source to the element: a source attached before is closed, the new one opened.
        /// </summary>
        public static void SetSource(this MediaElement element, MediaStreamSource mediaStreamSource)
        {
            MediaStreamSource previous;
            if (s_sources.TryGetValue(element, out previous))
            {
                s_sources.Remove(element);
                previous.Close();
            }
            s_sources.Add(element, mediaStreamSource);
            mediaStreamSource.Open();
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public static class BitmapImageSourceExtensions
    {
        /// <summary>
        /// Decodes the picture in the stream into the image.
        /// </summary>
        public static void SetSource(this BitmapImage image, Stream streamSource)
        {
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = streamSource;
            image.EndInit();
        }
    }
}
