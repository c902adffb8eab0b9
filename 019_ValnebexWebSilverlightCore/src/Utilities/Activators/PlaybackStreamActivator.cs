/*
 * Turns a site and device into a playback tile in two or three asynchronous steps. Activate starts
 * a live search, and its callback checks the found device. When asked, that callback starts a
 * second search for the playback site, and StartPlayback finishes the work. The found device is
 * kept in _liveDevice between callbacks because StartPlayback reads its Uri, site and name after
 * the second search returns. Each path through the callbacks ends in one RaiseActivated call,
 * false on failure and true on success.
 */
using System;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Utilities.Search;

namespace Valnebex.Web.Silverlight.Core.Utilities.Activators
{
    /// <summary>
    /// Plays back a camera from a time: the camera is found by site and device (name or Uri); it is
    /// played back by its own site, or by the playback site AssistantSite names. The video matrix
    /// shows it, which starts the playback stream.
    /// </summary>
    public class PlaybackStreamActivator : Activator
    {
        public LiveRoot LiveRoot { get; set; }

        public PlaybackRoot PlaybackRoot { get; set; }

        public string Site { get; set; }

        public string Device { get; set; }

        public DateTime InitTime { get; set; }

        public bool UseDifferentAssistant { get; set; }

        public string AssistantSite { get; set; }

        /// <summary>
        /// StartPlayback reads this on both paths, including after the assistant search returns, so
        /// it has to be set before either path reaches StartPlayback.
        /// </summary>
        private LiveDevice _liveDevice;

        public override void Activate()
        {
            // Only starts the search; the outcome arrives later through OnLiveDeviceFound, so
            // Activate returns before anything is known.
            new LiveSearch() { Site = Site, Device = Device }.RequestFindLiveDevice(OnLiveDeviceFound);
        }

        private void OnLiveDeviceFound(LiveDevice liveDevice)
        {
            if (liveDevice == null)
            {
                LiveStreamActivator.ReportError(OperationsStringTable.FailedFindDevice);
                RaiseActivated(false);
                return;
            }
            // A microphone is found like any other device but is refused here with its own
            // message; only other device types go on to become a PlaybackCamera.
            if (liveDevice is LiveMicrophone)
            {
                LiveStreamActivator.ReportError(OperationsStringTable.CannotStartMicQuickPlayback);
                RaiseActivated(false);
                return;
            }
            _liveDevice = liveDevice;

            // Without a different assistant the device's own site plays it back; e.g. a device on
            // site S gets AssistantName S.
            if (!UseDifferentAssistant)
            {
                StartPlayback(liveDevice.SiteName);
                return;
            }
            // The assistant search runs only after the device is known, and its result supplies
            // only the name passed to StartPlayback.
            new PlaybackSearch() { Site = AssistantSite }.RequestFindPlaybackSite(OnAssistantFound);
        }

        private void OnAssistantFound(PlaybackSite playbackSite)
        {
            if (playbackSite == null)
            {
                LiveStreamActivator.ReportError(OperationsStringTable.FailedFindSite);
                RaiseActivated(false);
                return;
            }
            StartPlayback(playbackSite.Name);
        }

        private void StartPlayback(string sAssistantName)
        {
            VideoMatrix videoMatrix = LiveStreamActivator.FindVideoMatrix();
            // No matrix means nowhere to show the camera; this failure is raised without an error
            // report, unlike the search failures.
            if (videoMatrix == null)
            {
                RaiseActivated(false);
                return;
            }
            // AssistantName says which site plays back, while SiteName stays the device's own site
            // even when an assistant is used.
            videoMatrix.AddItem(new PlaybackCamera()
            {
                AssistantName = sAssistantName,
                Uri = _liveDevice.Uri,
                InitTime = InitTime,
                SiteName = _liveDevice.SiteName,
                Name = _liveDevice.Name
            });
            RaiseActivated(true);
        }
    }
}
