/*
 * A start-up step that searches for a live device by site and device text. It adds the found
 * device to the VideoMatrix named _videoMatrix in the visual tree and, when asked, sends a PTZ
 * camera to a preset. Activated reports false when no device is found or no matrix exists, and
 * true otherwise, without waiting for any PTZ reply.
 */
using System.Windows;
using Valnebex.Web.Silverlight.Core.Actions.Utilities;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Services.PtzCameraManagement;
using Valnebex.Web.Silverlight.Core.Utilities.Search;

namespace Valnebex.Web.Silverlight.Core.Utilities.Activators
{
    /// <summary>
    /// Finds a live device by site and device (name or Uri) and shows it in the video matrix, which
    /// starts its stream; a PTZ camera can then move to a preset.
    /// </summary>
    public class LiveStreamActivator : Activator
    {
        public LiveRoot LiveRoot { get; set; }

        public string Site { get; set; }

        public string Device { get; set; }

        public bool MoveToPreset { get; set; }

        public uint PresetNumber { get; set; }

        public override void Activate()
        {
            // The search is asynchronous; a null result in the callback is treated as not found.
            new LiveSearch() { Site = Site, Device = Device }.RequestFindLiveDevice(OnLiveDeviceFound);
        }

        private void OnLiveDeviceFound(LiveDevice liveDevice)
        {
            if (liveDevice == null)
            {
                ReportError(OperationsStringTable.FailedFindDevice);
                RaiseActivated(false);
                return;
            }

            // A missing matrix gives failure without adding an error message, unlike a missing
            // device.
            VideoMatrix videoMatrix = FindVideoMatrix();
            if (videoMatrix == null)
            {
                RaiseActivated(false);
                return;
            }
            videoMatrix.AddItem(liveDevice);

            if (MoveToPreset && liveDevice is LivePtzCamera)
            {
                // The preset number is sent as the first parameter and 0 as the second. The send
                // result is ignored, so activation succeeds even if the PTZ request could not
                // start.
                PtzCameraManagementService.Instance.RequestPerformPtzAction(liveDevice.ContextId, PtzCommandEnum.MoveToPreset, PresetNumber, 0);
            }
            RaiseActivated(true);
        }

        internal static VideoMatrix FindVideoMatrix()
        {
            // Searches by element name from the application's root visual. The result is null when
            // the element found is not a VideoMatrix.
            return VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;
        }

        internal static void ReportError(string sError)
        {
            // Errors are dropped when there is no current master view model.
            var masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            if (masterViewModel != null)
            {
                masterViewModel.AddError(sError);
            }
        }
    }
}
