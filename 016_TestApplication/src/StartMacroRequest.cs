/*
 * Starts the macro whose URI fills the template's single placeholder.
 */
namespace TestApplication
{
    class StartMacroRequest : BaseRequest
    {
        public StartMacroRequest(): base(
            "start-macro?macrouri={0}",
            "Starts a macro.\nParameters: macrouri.") { }
    }
}
