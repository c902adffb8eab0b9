/*
 * Defines the change-live-video-params request, whose template takes camera context, quality and
 * mode.
 */
namespace TestApplication
{
    class ChangeLiveVideoParamsRequest : BaseRequest
    {
        public ChangeLiveVideoParamsRequest():
            base("change-live-video-params?cameracontext={0}&quality={1}&mode={2}") {}
    }
}
