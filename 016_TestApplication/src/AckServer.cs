/*
 * Sends a POST to "ack" with no parameters, using BaseRequest's format-and-send path.
 */
namespace TestApplication
{
    class AckServer : BaseRequest
    {
        public AckServer(): base(
            "ack",
            false,
            BaseRequest.RequestType.Post,
            "Acknowledges the server (keeps the session alive).\nParameters: none.") { }
    }
}
