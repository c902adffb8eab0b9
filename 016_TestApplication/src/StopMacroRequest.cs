/*
 * Stops a running macro named by the URI in the placeholder.
 */
namespace TestApplication
{
    class StopMacroRequest : BaseRequest
    {
        public StopMacroRequest(): base(
            "stop-macro?macrouri={0}",
            "Stops a running macro.\nParameters: macrouri.") { }
    }
}
