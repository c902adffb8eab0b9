/*
 * Defines the pause-playback-stream request, which takes a stream context.
 */
namespace TestApplication
{
    class PausePlaybackStreamRequest : BaseRequest
    {
        public PausePlaybackStreamRequest(): base(
            "pause-playback-stream?streamcontext={0}") {}
    }
}
