/*
 * Request that lists all sites; its URL takes no parameters.
 */
namespace TestApplication
{
    class ListOfSitesRequest : BaseRequest
    {
        public ListOfSitesRequest(): base(
            "list-sites",
            "Request list of sites.\nParameters: none.") { }
    }
}
