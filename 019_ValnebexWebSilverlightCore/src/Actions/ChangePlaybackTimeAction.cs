/*
 * Turns a clicked button into a "waiting for time selection" placeholder in the video matrix. The
 * button's data context is located in the matrix first. A new
 * PlaybackDeviceWaitingForTimeSelection is then added at that same index, seeded with the source's
 * assistant name and last frame time. A PlaybackDevice becomes the source directly. A
 * PlaybackGroup contributes its camera as the source and its microphone as the attached
 * microphone.
 */
using System.Windows;
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Interactivity;
using System.Windows.Controls.Primitives;
using Valnebex.Web.Silverlight.Core.Utilities;
using Valnebex.Web.Silverlight.Core.Actions.Utilities;


namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ChangePlaybackTimeAction : TriggerAction<Button>
    {
        protected override void Invoke(object parameter)
        {
            int nIndex = -1;
            VideoMatrix videoMatrix = null;
            PlaybackGroup scope = null;
            PlaybackDevice device = null;

            // Without a matrix or a matching item there is nowhere to put the placeholder, so both
            // lookups end the action silently.
            videoMatrix = VisualHelpers.FindVideoMatrix(AssociatedObject);
            if (videoMatrix == null)
            {
                return;
            }
            nIndex = videoMatrix.FindIndexForItem(AssociatedObject.DataContext);
            if (nIndex < 0) 
            {
                return;
            }
            if (AssociatedObject.DataContext is PlaybackDevice)
            {
                device = AssociatedObject.DataContext as PlaybackDevice;
                PlaybackDeviceWaitingForTimeSelection waiting = new PlaybackDeviceWaitingForTimeSelection()
                {
                    SourceDevice = device,
                    TxName = device.AssistantName,
                    SelectedTime = device.LastFrameTime
                };
                // The new item goes in at the index of the item it was made from. The chosen time
                // starts at the device's last frame time.
                videoMatrix.AddItem(waiting, nIndex);

            }
            else
                if (AssociatedObject.DataContext is PlaybackGroup)
                {
                    scope = AssociatedObject.DataContext as PlaybackGroup;
                    PlaybackDeviceWaitingForTimeSelection waiting = new PlaybackDeviceWaitingForTimeSelection()
                        {
                            SourceDevice = scope.Camera,
                            AttachedMicrophone = scope.Microphone,
                            TxName = scope.Camera.AssistantName,
                            SelectedTime = scope.Camera.LastFrameTime
                        };
                    videoMatrix.AddItem(waiting, nIndex);
                }
        }
    }
}
