/*
 * Starts playback in the video matrix for the live camera bound to a button when the action fires.
 * It finds the matrix from the button itself and does nothing if no matrix is found.
 */
using System.Windows.Controls;
using Valnebex.Web.Silverlight.Core.Actions.Utilities;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Interactivity;
using Valnebex.Web.Silverlight.Core.Resources;

namespace Valnebex.Web.Silverlight.Core.Actions
{
    public class ActivatePlaybackForLiveDeviceAction : TriggerAction<Button>
    {
        #region Methods (1) 

        // Protected Methods (1) 

        protected override void Invoke(object parameter)
        {
            var videoMatrix = AssociatedObject.FindVideoMatrix();
            if (videoMatrix == null) return;

            // Any data context other than a LiveCamera, null included, ends the action quietly.
            var device = AssociatedObject.DataContext as LiveCamera;
            if(device == null) return;

            videoMatrix.ActivatePlaybackForLiveDevice(device);
        }

        #endregion Methods 
    }
}
