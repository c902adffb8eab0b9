/*
 * Response data that adds a list of playback sites to what ResponseData provides.
 */
using Valnebex.Web.Silverlight.Core.DomainModel;

namespace Valnebex.Web.Silverlight.Core.Services.ServiceModel
{
    public class PlaybackTreeResponseData:ResponseData
    {
        public PlaybackSiteCollection Sites { get; set; }
    }
}
