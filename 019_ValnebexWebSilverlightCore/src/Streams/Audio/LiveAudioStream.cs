/*
 * Drives a microphone's live stream through a state machine. Activate sends
 * start-live-audio-stream and moves Deactivated to Activating. StartMicrophoneResponse settles on
 * Activated, registering with EventsManager, or falls back to Deactivated. Deactivate unregisters,
 * sends stop-stream and moves Activated to Deactivating, and StopMicrophoneResponse returns to
 * Deactivated. Calls that arrive in the wrong state are recorded in two delay flags and replayed
 * when the pending reply comes back. All of this runs under a lock on the instance, because
 * replies arrive on callback threads.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using System.Windows;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;
using Valnebex.Web.Silverlight.Core.Streams.Video;

namespace Valnebex.Web.Silverlight.Core.Streams.Audio
{
    /// <summary>
    /// The live stream of a microphone: start-live-audio-stream and stop-stream, as LiveVideoStream
    /// does for a camera; its PCM frames arrive through the events manager.
    /// </summary>
    public class LiveAudioStream : Stream
    {
        /// <summary>
        /// Set when Activate is called in any state but Deactivated. StopMicrophoneResponse then
        /// calls Activate once the stop has finished.
        /// </summary>
        private bool _bDelayActivate;
        /// <summary>
        /// Set when Deactivate is called in any state but Activated. StartMicrophoneResponse then
        /// stops the stream right after a successful start.
        /// </summary>
        private bool _bDelayDeactivate;
        /// <summary>
        /// Set when the stream ends while Activated. A failing stop reply is then not reported as a
        /// second error.
        /// </summary>
        private bool _bIsAudioDown;

        public LiveAudioStream()
            : base(Stream.StreamType.LiveAudio)
        {
        }

        public override bool Activate()
        {
            lock (this)
            {
                // While Activating, Activated or Deactivating, the start is deferred and true is
                // returned as if accepted. For example, Activate during Deactivating sets the
                // flag, and the stop reply then calls Activate again.
                if (CurrentState != State.Deactivated)
                {
                    _bDelayActivate = true;
                    return true;
                }
                // A fresh start clears both pending requests and the down marker left from the
                // previous session.
                _bDelayActivate = false;
                _bDelayDeactivate = false;
                _bIsAudioDown = false;

                // A Device that is not a LiveDevice cannot be started; false is returned and the
                // state is left as Deactivated.
                var liveDevice = Device as LiveDevice;
                if (liveDevice == null)
                    return false;

                // The Uri is URL-encoded because it travels as a query value. The microphone is
                // identified by its context id.
                var startUri = string.Format("{0}start-live-audio-stream?uri={1}&microphonecontext={2}",
                                             SourceHost.BasicUrl, HttpUtility.UrlEncode(liveDevice.Uri), liveDevice.ContextId);
                var request = (HttpWebRequest)WebRequest.Create(startUri);
                try
                {
                    // The callback takes the same lock, so it cannot run before Activating is set
                    // below. If BeginGetResponse throws, the catch keeps the stream Deactivated
                    // and returns false.
                    request.BeginGetResponse(StartMicrophoneResponse, request);
                    CurrentState = State.Activating;
                    MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
                    if (masterVM != null)
                    {
                        masterVM.AddOperation(this, string.Format(OperationsStringTable.StartingMicrophone, liveDevice.Name, liveDevice.SiteName));
                    }
                    return true;
                }
                catch
                {
                    LogService.LogError("LiveAudioStream::Activate: Request failed");
                    CurrentState = State.Deactivated;
                    return false;
                }
            }
        }

        public override bool Deactivate()
        {
            lock (this)
            {
                // During Activating, the stop waits for the start reply. In Deactivated or
                // Deactivating, the flag is set and true is returned; the next Activate clears the
                // flag.
                if (CurrentState != State.Activated)
                {
                    _bDelayDeactivate = true;
                    return true;
                }
                _bDelayDeactivate = false;

                var liveDevice = Device as LiveDevice;
                if (liveDevice == null)
                    return false;

                // Frames stop being routed to this stream before the stop request goes out.
                EventsManager.Instance.Unregister(this);

                // The device's context id is also used as the stream context.
                var stopUri = string.Format("{0}stop-stream?streamcontext={1}", SourceHost.BasicUrl, liveDevice.ContextId);
                var request = (HttpWebRequest)WebRequest.Create(stopUri);
                try
                {
                    request.BeginGetResponse(StopMicrophoneResponse, request);
                    CurrentState = State.Deactivating;
                    MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
                    if (masterVM != null)
                    {
                        masterVM.AddOperation(this, string.Format(OperationsStringTable.StoppingMicrophone, liveDevice.Name, liveDevice.SiteName));
                    }
                    return true;
                }
                catch
                {
                    LogService.LogError("LiveAudioStream::Deactivate: Request failed");
                    // If the stop request cannot be started, the stream counts as stopped anyway,
                    // already unregistered, and false is returned.
                    CurrentState = State.Deactivated;
                    return false;
                }
            }
        }

        /// <summary>
        /// Audio has no video parameters, so this always refuses.
        /// </summary>
        public override bool ChangeParams(VideoActivateParams videoParams)
        {
            return false;
        }

        /// <summary>
        /// The video-only hooks here and below have nothing to do for an audio stream.
        /// </summary>
        public override void SetImageSource(ImageSource source)
        {
        }

        public override void SetVideoFormat(VideoFormat format)
        {
        }

        public override void UpdateFps(string sFpsDescription)
        {
        }

        public override void SetImageSize(Size size)
        {
        }

        public override string GetDeviceName()
        {
            // Precondition: Device is a LiveDevice, or the cast throws.
            return ((LiveDevice)Device).Name;
        }

        public override IEnumerable<ulong> GetContextIds()
        {
            return new ulong[] { ((LiveDevice)Device).ContextId };
        }

        /// <summary>
        /// Stores each frame's time on the device.
        /// </summary>
        public override void SetNewFrameTime(DateTime frameTime)
        {
            ((LiveDevice)Device).LastFrameTime = frameTime;
        }

        public override void OnVideoEventEndOfFile(ulong nContextId)
        {
        }

        /// <summary>
        /// Only an Activated stream reacts to the end of its stream: it marks the microphone down,
        /// reports the error once and posts a deactivation.
        /// </summary>
        public override void OnVideoEventEndOfStream(ulong nContextId)
        {
            var liveDevice = Device as LiveDevice;
            MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

            lock (this)
            {
                if (CurrentState == State.Activated)
                {
                    _bIsAudioDown = true;
                    if (masterVM != null && liveDevice != null)
                    {
                        masterVM.AddError(string.Format(OperationsStringTable.LiveMicrophoneDown, liveDevice.Name, liveDevice.SiteName));
                    }
                    // Deactivate is posted to the synchronization context rather than run on the
                    // thread that delivered the event.
                    SynchronizationContext.Post(OnSwitchToDeactivate, null);
                }
            }
        }

        public override void OnVideoEventUnsupportedFormat(ulong nContextId)
        {
        }

        private void OnSwitchToDeactivate(object obj)
        {
            // If Deactivate refuses, for example because the stop request could not start,
            // listeners still get a failed deactivation.
            if (!Deactivate())
            {
                RaiseDeactivatedEvent(false);
            }
        }

        private void StartMicrophoneResponse(IAsyncResult result)
        {
            var liveDevice = Device as LiveDevice;

            lock (this)
            {
                // The reply is handled under the lock so the state and flags stay consistent with
                // Activate and Deactivate calls from other threads.
                Response response = ResponseHelper.GetResponseFromString(ResponseHelper.GetResponseString(result));
                MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
                if (masterVM != null)
                {
                    masterVM.RemoveOperation(this);
                    // A nonzero Result means failure. The server's description is shown in
                    // preference to the generic message.
                    if (response.Header.Result != 0)
                    {
                        masterVM.AddError(!string.IsNullOrEmpty(response.Header.Description)
                            ? response.Header.Description
                            : string.Format(OperationsStringTable.StartMicrophoneFailed, liveDevice.Name, liveDevice.SiteName));
                    }
                }

                // A failed start returns to Deactivated without registering for events.
                if (response.Header.Result != 0)
                {
                    CurrentState = State.Deactivated;
                    RaiseActivatedEvent(false);
                    return;
                }

                // Only a successful start registers for events; Deactivate undoes this.
                EventsManager.Instance.Register(this);
                CurrentState = State.Activated;
                // A stop requested during the start is carried out now. Success is never raised
                // for the start; the outcome arrives later as the deactivation event, or at once
                // as a failed one.
                if (_bDelayDeactivate)
                {
                    if (!Deactivate())
                    {
                        RaiseDeactivatedEvent(false);
                    }
                    return;
                }
                RaiseActivatedEvent(true);
            }
        }

        private void StopMicrophoneResponse(IAsyncResult result)
        {
            var liveDevice = Device as LiveDevice;

            lock (this)
            {
                Response response = ResponseHelper.GetResponseFromString(ResponseHelper.GetResponseString(result));
                MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
                if (masterVM != null)
                {
                    masterVM.RemoveOperation(this);
                    // If the microphone already went down, a failing stop reply is expected and is
                    // not reported.
                    if (!_bIsAudioDown && response.Header.Result != 0)
                    {
                        masterVM.AddError(!string.IsNullOrEmpty(response.Header.Description)
                            ? response.Header.Description
                            : string.Format(OperationsStringTable.StopMicrophoneFailed, liveDevice.Name, liveDevice.SiteName));
                    }
                }

                // The stream is set to Deactivated whatever the reply's Result.
                CurrentState = State.Deactivated;
                // A start requested during the stop runs now. If it cannot start, listeners get a
                // failed activation instead of a deactivation event.
                if (_bDelayActivate)
                {
                    if (!Activate())
                    {
                        RaiseActivatedEvent(false);
                    }
                    return;
                }
                RaiseDeactivatedEvent(true);
            }
        }
    }
}
