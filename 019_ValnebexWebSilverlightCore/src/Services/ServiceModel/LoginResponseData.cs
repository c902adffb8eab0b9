/*
 * Holds the payload of a login reply, adding a User string to the common response data.
 */
namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    public class LoginResponseData : ResponseData
    {
        public string User { get; set; }
    }
}
