/*
 * Abstract base for stream activation parameters; only subclasses can be created.
 */
namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
	public abstract class VideoActivateParams
	{
		protected VideoActivateParams()
		{
		}
	}
}
