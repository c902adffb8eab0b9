/*
 * Plays the DataContext of the element at the named speed when the trigger fires. A single device
 * is handed, with the Speed text as it is, to SmallMainViewModel. A group is unpaused, has its
 * video display reset, and gets the speed's play step and percent sent through StreamsManager.
 */
using System.Windows;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    /// <summary>
    /// Plays the played-back device or group of the element's DataContext at Speed, named as
    /// SmallMainViewModel names the speeds: F-X1, F-X5, F-X50, B-X5, B-X10 or B-X50.
    /// </summary>
    public class ChangePlaybackSpeedAction : TriggerAction<FrameworkElement>
    {
        public string Speed { get; set; }

        protected override void Invoke(object parameter)
        {
            PlaybackSpeedEnum speed;
            // The device test comes first, so a DataContext that is neither a device nor a group
            // does nothing, and neither does a group whose Speed text StringToPlaybackSpeed
            // rejects.
            PlaybackGroup group = AssociatedObject.DataContext as PlaybackGroup;
            if (AssociatedObject.DataContext is PlaybackDevice)
            {
                SmallMainViewModel.ChangePlaybackSpeedForDevice((PlaybackDevice)AssociatedObject.DataContext, Speed);
            }
            else if (group != null && SmallMainViewModel.StringToPlaybackSpeed(Speed, out speed))
            {
                group.PlaybackSpeed = speed;
                group.IsPaused = false;
                StreamsManager.Instance.ResetVideoDisplay(group);
                StreamsManager.Instance.RequestChangePlaybackSpeed(group,
                    PlaybackSpeedUtil.PlaybackSpeedEnumToPlayStep(speed),
                    PlaybackSpeedUtil.PlaybackSpeedEnumToSpeedPercent(speed));
            }
        }
    }
}
