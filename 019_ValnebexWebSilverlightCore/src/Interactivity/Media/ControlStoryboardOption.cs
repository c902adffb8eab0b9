using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Valnebex.Web.Silverlight.Core.Interactivity.Media
{
    /// <summary>
    /// Describes what kind of option should the storyboard carry out.
    /// </summary>
    public enum ControlStoryboardOption
    {
        /// <summary>
        /// Starts the storyboard.
        /// </summary>
        Play,
        Stop,
        /// <summary>
        /// Pauses when running and resumes when paused.
        /// </summary>
        TogglePlayPause,
        Pause,
        Resume,
        /// <summary>
        /// Jumps the storyboard to its end state.
        /// </summary>
        SkipToFill
    }
}
