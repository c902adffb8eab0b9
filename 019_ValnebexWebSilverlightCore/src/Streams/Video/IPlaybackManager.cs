using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
    /// <summary>
    /// This interface represent a playback manager.
    ///  It should allow to manage a connection with the VASS and all the frames received
    ///  from the VASS.
    /// </summary>
    public interface IPlaybackManager
    {
        /// <summary>
        /// Manage a playback at a certain speed for a recording.
        /// </summary>
        /// <param name="nPlayStep">The step of the playback.</param>
        /// <param name="nPlaySpeed">The speed of the playback. </param>
        bool RequestChangePlaybackSpeed(int nPlayStep, uint nPlaySpeed);

        /// <summary>
        /// Stop a plaback that is currentlly proceeding.
        /// </summary>
        bool RequestPausePlayback();
    }
}
