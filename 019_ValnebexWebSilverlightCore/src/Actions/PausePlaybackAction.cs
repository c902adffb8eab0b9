/*
 * Pauses whatever the element's DataContext holds when the trigger fires. A single device is
 * passed to SmallMainViewModel. A group is marked paused, its video display is reset and a pause
 * is requested from StreamsManager. Any other DataContext, null included, is ignored.
 */
using System.Windows;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    /// <summary>
    /// Pauses the played-back device or group of the element's DataContext, as SmallMainViewModel
    /// pauses a device.
    /// </summary>
    public class PausePlaybackAction : TriggerAction<FrameworkElement>
    {
        protected override void Invoke(object parameter)
        {
            PlaybackGroup group = AssociatedObject.DataContext as PlaybackGroup;
            // A DataContext that is a PlaybackDevice takes this branch even if it is also a
            // PlaybackGroup.
            if (AssociatedObject.DataContext is PlaybackDevice)
            {
                SmallMainViewModel.PausePlaybackDevice((PlaybackDevice)AssociatedObject.DataContext);
            }
            else if (group != null)
            {
                group.IsPaused = true;
                StreamsManager.Instance.ResetVideoDisplay(group);
                StreamsManager.Instance.RequestPausePlayback(group);
            }
        }
    }
}
