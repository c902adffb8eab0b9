namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
    using global::System;

    /// <summary>
    /// Contains parameters to activate a see stream.
    /// </summary>
    public sealed class PlaybackVideoActivateParams : VideoActivateParams
    {
        /// <summary>
        /// Gets or sets the assistant URI.
        /// </summary>
        public string AssistantUri { get; set; }

        /// <summary>
        /// Gets or sets the clip start time.
        /// </summary>
        public DateTime InitTime { get; set; }
    }
}
