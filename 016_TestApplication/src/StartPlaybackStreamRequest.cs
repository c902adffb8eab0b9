/*
 * Defines the start-playback-stream request, taking a device, an assistant, a stream context and a
 * start time.
 */
namespace TestApplication
{
    class StartPlaybackStreamRequest : BaseRequest
    {
        public StartPlaybackStreamRequest(): base(
            "start-playback-stream?deviceuri={0}&assistanturi={1}&streamcontext={2}&starttime={3}"){}
    }
}
