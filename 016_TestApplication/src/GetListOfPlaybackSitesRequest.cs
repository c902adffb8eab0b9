/*
 * Request that lists playback sites with their databases; its URL takes no parameters.
 */
namespace TestApplication
{
    class GetListOfPlaybackSitesRequest : BaseRequest
    {
        public GetListOfPlaybackSitesRequest(): base(
            "list-playback-sites",
            "Request list of playback sites and their databases.\nParameters: none.") { }
    }
}
