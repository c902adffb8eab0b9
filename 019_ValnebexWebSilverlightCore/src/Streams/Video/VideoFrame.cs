/*
 * A Frame that also carries width, height and the video format.
 */
using Valnebex.Web.Silverlight.Core.DomainModel;

namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
    public class VideoFrame : Frame
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public VideoFormat VideoFormat { get; set; }
    }
}
