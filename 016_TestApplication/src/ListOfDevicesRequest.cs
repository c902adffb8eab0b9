/*
 * Lists the devices of one site; the site name fills the placeholder.
 */
namespace TestApplication
{
    class ListOfDevicesRequest : BaseRequest
    {
        public ListOfDevicesRequest(): base(
            "list-devices?sitename={0}",
            "Request list of devices in a site.\nParameters: sitename.") { }
    }
}
