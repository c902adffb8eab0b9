/*
 * Request that lists all groups; its URL takes no parameters.
 */
namespace TestApplication
{
    class GetListOfGroupsRequest : BaseRequest
    {
        public GetListOfGroupsRequest(): base(
            "list-groups",
            "Request list of groups.\nParameters: none.") { }
    }
}
