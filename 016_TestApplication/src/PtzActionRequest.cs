/*
 * Defines the ptz-action request, which takes a camera context, an action and two parameters.
 */
namespace TestApplication
{
    class PtzActionRequest : BaseRequest
    {
        public PtzActionRequest(): base(
            "ptz-action?cameracontext={0}&action={1}&param1={2}&param2={3}") { }
    }
}
