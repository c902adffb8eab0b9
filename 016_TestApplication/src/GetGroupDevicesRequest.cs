/*
 * Lists the devices of one group; the group URI fills the single placeholder.
 */
namespace TestApplication
{
    class GetGroupDevicesRequest : BaseRequest
    {
        public GetGroupDevicesRequest(): base(
            "list-group-devices?groupuri={0}",
            "Request list of devices in a group.\nParameters: groupuri.") { }
    }
}
