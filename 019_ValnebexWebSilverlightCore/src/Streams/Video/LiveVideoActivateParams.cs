namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
    /// <summary>
    /// What start-live-video-stream and change-live-video-params send: quality, mode and frame rate.
    /// </summary>
    public sealed class LiveVideoActivateParams : VideoActivateParams
    {
        public ulong Quality { get; set; }

        public ulong Mode { get; set; }

        public ulong FPS { get; set; }
    }
}
