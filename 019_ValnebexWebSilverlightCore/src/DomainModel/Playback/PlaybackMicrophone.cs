
/*
 * A PlaybackDevice subtype that adds no members; its type alone sets it apart.
 */
namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
    public class PlaybackMicrophone : PlaybackDevice
    {
    }
}
